/*
 * The side Salsero of the final fight. FinalFightSalseroScr switches him on; he rises at Values[0]
 * until world y passes Values[1], prepares his blow for Values[2] seconds, then blows: the Spewer
 * particle object is switched on and its SalseroFinalSpewSCr reports, through MrStitchesHitM, the
 * moment the salsa reaches the Manager's MrStitches. The hit puts MrStitches in BeingPushed and
 * pushes him along x, away from the Salsero, at Values[3] per second for Values[4] seconds; then
 * the push ends (MakePushEndM), the spew stops and the Salsero sinks at Values[0] until y falls
 * below Values[5] and switches himself off, which is the hand-off FinalFightSalseroScr waits for.
 * The camera of StitchesFinalFightManager follows him while he is BlowPrepping or Blowing.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalSideSalseroScr : MonoBehaviour
{
	public enum Staters
	{
		Rising,
		BlowPrepping,
		Blowing,
		Pushing,
		Descending
	}
	public Staters CurrState;

	public StitchesFinalFightManager Manager;
	public GameObject Spewer;
	/// <summary>
	/// Values used: 0 rise and sink speed, 1 top y, 2 blow prep time, 3 push speed, 4 push time,
	/// 5 bottom y.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	private float TimeHolder;
	private float PushDir;

	void OnEnable()
	{
		SpewerAblerM(false);
		CurrState = Staters.Rising;
	}

	void Update()
	{
		UberM();
	}

	void UberM()
	{
		switch (CurrState)
		{
			case Staters.Rising: RisingM(); break;
			case Staters.BlowPrepping: BlowPreppingM(); break;
			case Staters.Pushing: PushingM(); break;
			case Staters.Descending: DescendingM(); break;
		}
	}

	void RisingM()
	{
		if (transform.position.y > Values[1].ParamValue)
		{
			TimeHolder = Time.time + Values[2].ParamValue;
			CurrState = Staters.BlowPrepping;
			return;
		}
		transform.Translate(Vector3.up * Values[0].ParamValue * Time.deltaTime, Space.World);
	}

	void BlowPreppingM()
	{
		if (Time.time > TimeHolder)
		{
			SpewerAblerM(true);
			CurrState = Staters.Blowing;
		}
	}

	/// <summary>
	/// Called by the spew when its particles touch MrStitches. Only a blow in progress pushes, so
	/// a late particle cannot start a second push.
	/// </summary>
	public void MrStitchesHitM()
	{
		if (CurrState != Staters.Blowing)
		{
			return;
		}
		MrStitchesSackFigthScr StitchesScr = Manager.MrStitches.GetComponent<MrStitchesSackFigthScr>();
		if (StitchesScr.CurrState != MrStitchesSackFigthScr.Staters.BeingPushed)
		{
			StitchesScr.CurrState = MrStitchesSackFigthScr.Staters.BeingPushed;
		}
		StitchesScr.PlayDamageSoundM();
		// Pushed away from the Salsero: to the right when he stands left of MrStitches.
		PushDir = Manager.MrStitches.transform.position.x >= transform.position.x ? 1f : -1f;
		TimeHolder = Time.time + Values[4].ParamValue;
		CurrState = Staters.Pushing;
	}

	void PushingM()
	{
		if (Time.time > TimeHolder)
		{
			Manager.MrStitches.GetComponent<MrStitchesSackFigthScr>().MakePushEndM();
			SpewerAblerM(false);
			CurrState = Staters.Descending;
			return;
		}
		Manager.MrStitches.transform.Translate(Vector3.right * PushDir * Values[3].ParamValue * Time.deltaTime, Space.World);
	}

	void DescendingM()
	{
		if (transform.position.y < Values[5].ParamValue)
		{
			gameObject.SetActive(false);
			return;
		}
		transform.Translate(Vector3.up * -Values[0].ParamValue * Time.deltaTime, Space.World);
	}

	void SpewerAblerM(bool Abled)
	{
		if (Spewer == null)
		{
			return;
		}
		if (Abled)
		{
			SalseroFinalSpewSCr SpewScr = Spewer.GetComponent<SalseroFinalSpewSCr>();
			if (SpewScr != null)
			{
				SpewScr.SideSalseroScr = this;
				SpewScr.enabled = true;
			}
		}
		Spewer.SetActive(Abled);
	}
}
