/*
 * Controls a group of four level-up text items, each moved by LevelUpSelectObjtScr2, through three
 * states. Inactive hides them. Active shows them and prints LeftVal and RightVal rounded to whole
 * numbers. Selected keeps only the left value, centred. MakeChosenM enters Selected: it sends the
 * left item to its chosen slot and the middle and right items off upward. Showing an item re-runs
 * its OnEnable, which resets its movement to the idle slot, and the bottom item's active flag
 * stands in for the whole group.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class LevelUpTextAnchorScr : MonoBehaviour
{
	public float LeftVal;
	public float RightVal;

	public GameObject LeftTextObjt;
	LevelUpSelectObjtScr2 LeftTextScr;
	TextMesh LeftTexText;
	public GameObject MidTextObjt;
	LevelUpSelectObjtScr2 MidTextScr;
	public GameObject RightTextObjt;
	LevelUpSelectObjtScr2 RightTextScr;
	TextMesh RightTexText;
	public GameObject BottomTextObjt;
	LevelUpSelectObjtScr2 BottomTextScr;

	public Staters CurrState;

	void OnEnable ()
	{
		// BottomTextScr is the last reference cached, so it serves as the marker that the lookups
		// already ran.
		if(BottomTextScr == null)
		{
			LeftTextScr = LeftTextObjt.GetComponent<LevelUpSelectObjtScr2>();
			LeftTexText = LeftTextObjt.GetComponent<TextMesh>();
			MidTextScr = MidTextObjt.GetComponent<LevelUpSelectObjtScr2>();
			RightTextScr = RightTextObjt.GetComponent<LevelUpSelectObjtScr2>();
			RightTexText = RightTextObjt.GetComponent<TextMesh>();
			BottomTextScr = BottomTextObjt.GetComponent<LevelUpSelectObjtScr2>();
		}

		CurrState = Staters.Inactive;
	}

	void Update ()
	{
		switch(CurrState)
		{
			case Staters.Inactive:
				InactiveM();
			break;

			case Staters.Active:
				ActiveM();
			break;

			case Staters.Selected:
				ChosenM();
			break;
		}
	}

	void ChosenM()
	{
		MakeLeftTextAlignM(1);
		LeftTexText.text = Mathf.RoundToInt(LeftVal).ToString();
	}

	public void MakeChosenM()
	{
		// The bottom item's movement state is left as it is.
		LeftTextScr.CurrPosState = LevelUpSelectObjtScr2.PosStaters.ToChosen;
		MidTextScr.CurrPosState = LevelUpSelectObjtScr2.PosStaters.LeavingFromStart;
		RightTextScr.CurrPosState = LevelUpSelectObjtScr2.PosStaters.LeavingFromStart;
		CurrState = Staters.Selected;
	}

	void ActiveM()
	{
		MakeLeftTextAlignM(0);
		// Showing the items and updating their text happen on separate frames; the frame that
		// shows them leaves the text untouched.
		if(!BottomTextObjt.activeInHierarchy)
		{
			LeftTextObjt.SetActive(true);
			MidTextObjt.SetActive(true);
			RightTextObjt.SetActive(true);
			BottomTextObjt.SetActive(true);
		}

		else
		{
			// RoundToInt turns, for example, 12.7 into 13.
			LeftTexText.text = Mathf.RoundToInt(LeftVal).ToString();
			RightTexText.text = Mathf.RoundToInt(RightVal).ToString();
		}
	}

	void MakeLeftTextAlignM(int To)
	{
		if(To == 0)
		{
			// MiddleRight makes the left number grow leftward from a fixed right edge while the
			// items sit side by side.
			LeftTexText.anchor = TextAnchor.MiddleRight;
		}

		else
		{
			LeftTexText.anchor = TextAnchor.MiddleCenter;
		}
	}

	void InactiveM()
	{
		MakeLeftTextAlignM(0);
		if(BottomTextObjt.activeInHierarchy)
		{
			LeftTextObjt.SetActive(false);
			MidTextObjt.SetActive(false);
			RightTextObjt.SetActive(false);
			BottomTextObjt.SetActive(false);
		}
	}

	public enum Staters
	{
		Inactive,
		Active,
		Selected,
	}
}
