/*
 * Keeps a boss hand's hit colliders in step with its attack state and its facing. Each frame,
 * Update reads the state of the PuzzleHandFightScr on the same object and maps it to a collider
 * index: 1 while Rocketting, 2 while Smashing, and 0 in every other state. CollsAblingM then turns
 * off all four collider sets when the index is 0. For a nonzero index it leaves only entry index-1
 * of the set matching FacingDirection switched on, and disables the other three sets. So in every
 * array, slot 0 serves the rocket attack and slot 1 serves the smash.
 */
using UnityEngine;

public class HandCollsManagerScr : MonoBehaviour
{
	PuzzleHandFightScr HandScr;
	/// <summary>
	/// 0 means no hit collider; n &gt; 0 selects slot n-1 in the array for the current facing.
	/// </summary>
	int CurrColl;

	//========================ARROWS OF COLLS
	public GameObject[] FrontColls;
	public GameObject[] LeftColls;
	public GameObject[] RightColls;
	public GameObject[] BackColls;
	//========================

	// Use this for initialization
	void Start () 
	{
		// Must be on the same GameObject, because Update dereferences it every frame.
		HandScr = GetComponent<PuzzleHandFightScr>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(HandScr.CurrState)
		{
			case PuzzleHandFightScr.Staters.Idle:
				CurrColl = 0;
			break;

			case PuzzleHandFightScr.Staters.RocketWait:
				CurrColl = 0;
			break;

			case PuzzleHandFightScr.Staters.RocketPrepping:
				CurrColl = 0;
			break;

			case PuzzleHandFightScr.Staters.Rocketting:
				CurrColl = 1;
			break;

			case PuzzleHandFightScr.Staters.SmashPrepping:
				CurrColl = 0;
			break;

			case PuzzleHandFightScr.Staters.Smashing:
				CurrColl = 2;
			break;

			case PuzzleHandFightScr.Staters.SmashRising:
				CurrColl = 0;
			break;

			case PuzzleHandFightScr.Staters.ShootPrepping:
				CurrColl = 0;
			break;

			case PuzzleHandFightScr.Staters.Shooting:
				CurrColl = 0;
			break;

			case PuzzleHandFightScr.Staters.AfterShoot:
				CurrColl = 0;
			break;

			case PuzzleHandFightScr.Staters.MovingToBeam:
				CurrColl = 0;
			break;

			case PuzzleHandFightScr.Staters.BeamPrepping:
				CurrColl = 0;
			break;

			case PuzzleHandFightScr.Staters.Beaming:
				CurrColl = 0;
			break;

			case PuzzleHandFightScr.Staters.Glitched:
				CurrColl = 0;
			break;
		}

		CollsAblingM();
	}

	void CollsAblingM()
	{
		if(CurrColl == 0)
		{
			DisableColls(FrontColls);
			DisableColls(LeftColls);
			DisableColls(RightColls);
			DisableColls(BackColls);
		}
		else
		{
			switch(HandScr.FacingDirection)
			{
			case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
				DisableButColl(CurrColl-1, FrontColls);
				DisableColls(LeftColls);
				DisableColls(RightColls);
				DisableColls(BackColls);
				break;

			case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
				DisableColls(FrontColls);
				DisableButColl(CurrColl-1, LeftColls);
				DisableColls(RightColls);
				DisableColls(BackColls);
				break;

			case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
				DisableColls(FrontColls);
				DisableColls(LeftColls);
				DisableButColl(CurrColl-1, RightColls);
				DisableColls(BackColls);
				break;

			case PuzzleFightManagerScr.FacingDirections.BackToCamera:
				DisableColls(FrontColls);
				DisableColls(LeftColls);
				DisableColls(RightColls);
				DisableButColl(CurrColl-1, BackColls);
				break;
			}
		}
	}

	/// <summary>
	/// Switches slot ToLeaveOn on and every other slot off, skipping null slots. SetActive is
	/// called only when activeInHierarchy differs, so repeated frames cause no toggling. If
	/// ToLeaveOn is out of range, every slot ends up disabled.
	/// </summary>
	void DisableButColl(int ToLeaveOn, GameObject[] CollsArray)
	{
		for(int i=0; i<CollsArray.Length; i++)
		{
			if(CollsArray[i] != null)
			{
				if(i == ToLeaveOn)
				{
					if(CollsArray[i].activeInHierarchy == false)
					{
						CollsArray[i].SetActive(true);
					}
				}
				else
				{
					if(CollsArray[i].activeInHierarchy == true)
					{
						CollsArray[i].SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Same null-skipping pass, but it turns off every active entry.
	/// </summary>
	void DisableColls(GameObject[] CollsArray)
	{
		for(int i=0; i<CollsArray.Length; i++)
		{
			if(CollsArray[i] != null)
			{
				if(CollsArray[i].activeInHierarchy == true)
				{
					CollsArray[i].SetActive(false);
				}
			}
		}
	}
}
