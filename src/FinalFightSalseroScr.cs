/*
 * Chains two dancer objects. Start activates SideSalsero, and once that object has deactivated
 * itself the BackSalsero is activated. The sequence is Done when the back dancer's script reports
 * AtTop. Starting and Done do no per-frame work.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinalFightSalseroScr : MonoBehaviour
{
	public GameObject MrStitches;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public GameObject SideSalsero;
	public FinalSideSalseroScr SideSalseroScr;

	public GameObject BackSalsero;
	public FinalBackSalseroScr BackSalseroScr;

	public GameObject PlayerS;
	public Explore_Movement Explorer;

	public enum Staters
	{
		Starting,
		SideSalseroOn,
		BackSalseroOn,
		Done
	}
	public Staters CurrState;

	void Start()
	{
		// Starting lasts only inside this call; Start moves on to SideSalseroOn before returning.
		CurrState = Staters.Starting;

		Trackingtong.PlayerFindingMethod2(ref PlayerS);
		Explorer = PlayerS.GetComponent<Explore_Movement>();
		SideSalseroScr = SideSalsero.GetComponent<FinalSideSalseroScr>();
		BackSalseroScr = BackSalsero.GetComponent<FinalBackSalseroScr>();

		SideSalsero.SetActive(true);
		CurrState = Staters.SideSalseroOn;
	}

	void Update() {UberM();}

	void UberM()
	{
		switch (CurrState)
		{            
			case Staters.SideSalseroOn: SideSalseroOnM(); break;
			case Staters.BackSalseroOn: BackSalseroOnM(); break;
		}
	}

	void BackSalseroOnM()
	{
		if (BackSalseroScr.CurrState == FinalBackSalseroScr.Staters.AtTop) CurrState = Staters.Done;
	}

	void SideSalseroOnM()
	{
		// The side dancer turning itself off is the only hand-off signal, so it is polled every
		// frame.
		if (!SideSalsero.activeInHierarchy)
		{
			BackSalsero.SetActive(true);
			CurrState = Staters.BackSalseroOn;
		}
	}
}
