/*
 * Starts a group of kid objects and tracks them together. ActivateTheChildren turns each kid on
 * and sets its mover to Moving. Update then reports Done once every mover has reached Idle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinalKidsManagerScr : MonoBehaviour
{
	public GameObject[] LittleOnes;
	FinalKidsMoverScr[] LittlerScrs;
	public enum Staters
	{
		Idle,Moving,Done
	}
	public Staters CurrState;

	void Start()
	{
		// LittlerScrs[i] belongs to LittleOnes[i]. The array is filled in Start, so
		// ActivateTheChildren relies on Start having run.
		LittlerScrs = new FinalKidsMoverScr[LittleOnes.Length];
		for (int i=0;i<LittleOnes.Length;i++)
		{
			LittlerScrs[i]=LittleOnes[i].GetComponent<FinalKidsMoverScr>();
		}
	}

	void Update()
	{
		switch (CurrState)
		{
			case Staters.Moving:
				bool True=true;
				for (int i=0;i<LittleOnes.Length;i++)
				{
					// Any kid still moving keeps the group in Moving; an empty array finishes at
					// once.
					if (LittlerScrs[i].CurrState != FinalKidsMoverScr.Staters.Idle) True=false;
				}
				if (True)
				{
					CurrState=Staters.Done;
				}
				break;
		}
	}
	public void ActivateTheChildren()
	{
		for (int i=0;i<LittleOnes.Length;i++)
		{
			LittleOnes[i].SetActive(true);
			LittlerScrs[i].CurrState=FinalKidsMoverScr.Staters.Moving;
		}
		CurrState = Staters.Moving;
	}
}
