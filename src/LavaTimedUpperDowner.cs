/*
 * Cycles the lava up and down one level at a time on a timer. Choosing waits WaitTime, then
 * MoveLavaM asks the manager for one step. Idling then waits for the lava to start moving, and
 * Moving waits for it to stand still before the wait begins again.
 */
using UnityEngine;

public class LavaTimedUpperDowner : MonoBehaviour
{
	private void OnEnable()
	{
		this.TargetTime = Time.time + this.WaitTime;
		this.CurrState = LavaTimedUpperDowner.Staters.Choosing;
	}

	/// <summary>
	/// At either end the request reverses and so does Direction. Example with three levels: at
	/// level 2 going up, DownSwitchPressM is called and Direction becomes GoingDown; at level 0
	/// going down, UpSwitchPressM is called and Direction becomes GoingUp.
	/// </summary>
	private void MoveLavaM()
	{
		LavaTimedUpperDowner.GoingDirection direction = this.Direction;
		if (direction != LavaTimedUpperDowner.GoingDirection.GoingUp)
		{
			if (direction != LavaTimedUpperDowner.GoingDirection.GoingDown)
			{
				return;
			}
			if (this.Manager.CurrSalsaLevel <= 0)
			{
				this.Manager.UpSwitchPressM(0f, false, false);
				this.Direction = LavaTimedUpperDowner.GoingDirection.GoingUp;
				return;
			}
			this.Manager.DownSwitchPressM(0f, false, false);
		}
		else
		{
			if (this.Manager.CurrSalsaLevel >= this.Manager.SalsaLevels.Count - 1)
			{
				this.Manager.DownSwitchPressM(0f, false, false);
				this.Direction = LavaTimedUpperDowner.GoingDirection.GoingDown;
				return;
			}
			this.Manager.UpSwitchPressM(0f, false, false);
			return;
		}
	}

	private void Update()
	{
		this.UberM();
	}

	private void UberM()
	{
		switch (this.CurrState)
		{
		case LavaTimedUpperDowner.Staters.Choosing:
			if (Time.time >= this.TargetTime)
			{
				this.CurrState = LavaTimedUpperDowner.Staters.Idling;
				this.MoveLavaM();
				return;
			}
			break;
		// If the manager never reports Ascending or Descending after a request, the cycle stays in
		// this state.
		case LavaTimedUpperDowner.Staters.Idling:
			if (this.Manager.CurrSalsaState == LocalLavaManager.SalsaStates.Ascending || this.Manager.CurrSalsaState == LocalLavaManager.SalsaStates.Descending)
			{
				this.CurrState = LavaTimedUpperDowner.Staters.Moving;
				return;
			}
			break;
		case LavaTimedUpperDowner.Staters.Moving:
			if (this.Manager.CurrSalsaState == LocalLavaManager.SalsaStates.Idle)
			{
				this.TargetTime = Time.time + this.WaitTime;
				this.CurrState = LavaTimedUpperDowner.Staters.Choosing;
			}
			break;
		}
	}

	public LocalLavaManager Manager;

	public float WaitTime;

	private float TargetTime;

	public LavaTimedUpperDowner.Staters CurrState;

	public LavaTimedUpperDowner.GoingDirection Direction;

	public enum GoingDirection
	{
		GoingUp,
		GoingDown
	}

	public enum Staters
	{
		Choosing,
		Idling,
		Moving
	}
}
