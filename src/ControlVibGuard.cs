/*
 * When Starter is set while the player uses a PC controller, waits SafeTime (0.5 s) and then runs
 * the controller connection check once. The check gets a holder set to MouseAndKey, and Starter is
 * cleared afterwards, so each request runs the check only once.
 */
using UnityEngine;

public class ControlVibGuard : MonoBehaviour 
{
	//Script Finding
	Explore_Movement Explorer;

	public bool Starter;
	bool SettedStart;
	float MaxTime;
	float SafeTime = 0.5f;

	//Scripts
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	// Use this for initialization
	void Start ()
	{
		Explorer = GetComponent<Explore_Movement>();
	}
	
	// Update is called once per frame
	void Update ()
	{

		if(Explorer.CurrentInput == Explore_Movement.InputType.PcController && Starter)
		{
			if(!SettedStart)
			{
				MaxTime = Time.time + SafeTime;
				SettedStart = true;
			}
			else
			{

				if(Time.time >= MaxTime)
				{
					
					Explore_Movement.InputType TypeHold = Explore_Movement.InputType.MouseAndKey;
					Trackingtong.CheckIfControllerConnectedM(ref TypeHold);

					SettedStart = false;
					Starter = false;

				}
					
			}


		}
	}
}
