/*
 * Plays a character's part in a cutscene. Start hides three GUI components on the player and
 * enables the DialogScript after half a second. While the dialog runs, the idle clip follows the
 * speaker's name. Once the dialog component is disabled, the character plays FinalAnimation and
 * glides toward TargetPosition. WaitToDisp then restores the GUI and camera follow. After a
 * further 2.2 seconds it plays the hit sound, enables ObjectsToEnable, returns the player to
 * Exploring and, if Disappears is set, recycles itself into the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime.TileMap;

public class LittleTimDialogsAnim : MonoBehaviour
{
	tk2dSpriteAnimator Animal;

	bool StartedDialog;
	bool StartedDisp;
	public Vector3 TargetPosition;
	public float Speed;

	public AudioClip HitsSound;

	public GameObject[] ObjectsToEnable;
	public string FinalAnimation;

	public bool Disappears;

	GameObject PlayerS;
	IEnumerator WaitToDisp ()
	{
		yield return new WaitForSeconds(0.5f);
		PlayerS.GetComponent<GuiCharacterElements>().enabled = true;
		PlayerS.GetComponent<GuiCharacterElements2>().enabled = true;
		PlayerS.GetComponent<GuiCharacterElements3>().enabled = true;
		// The camera is found by object name and switched back to following the player.
		GameObject.Find("Main Camera").GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
		yield return new WaitForSeconds(2.2f);
		if(HitsSound != null)
			GetComponent<AudioSource>().PlayOneShot(HitsSound);
		if(ObjectsToEnable.Length != 0)
		{
			for(int i = 0; i < ObjectsToEnable.Length; i++)
			{
				ObjectsToEnable[i].SetActive(true);
			}
		}
		GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
		if(Disappears)
		{
			ObjectPool.Recycle<LittleTimDialogsAnim>(this);
		}
	}

	IEnumerator DialogStarter()
	{
		yield return new WaitForSeconds(0.5f);
		GetComponent<DialogScript>().enabled = true;
	}

	void Start ()
	{
		PlayerS = GameObject.Find("Main Character(Clone)");
		PlayerS.GetComponent<GuiCharacterElements>().enabled = false;
		PlayerS.GetComponent<GuiCharacterElements2>().enabled = false;
		PlayerS.GetComponent<GuiCharacterElements3>().enabled = false;
		Animal = GetComponent<tk2dSpriteAnimator>();
		StartedDialog = false;
		StartedDisp = false;
		StartCoroutine(DialogStarter());
	}

	void Update ()
	{
		if(StartedDialog)
		{
			// The speaker name selects the idle clip every frame; any other name leaves the
			// current clip playing.
			if(GetComponent<DialogScript>().Name == "Tim")
			{
				Animal.Play("Tim Tim Idle");
			}

			if(GetComponent<DialogScript>().Name == "Timbolt")
			{
				Animal.Play("Tim Timbolt Idle");
			}
		}

		// StartedDialog is set only after DialogScript has been seen enabled. This keeps the
		// disabled state before DialogStarter runs from being mistaken for the end of the dialog.
		if(!StartedDialog && GetComponent<DialogScript>().enabled == true)
		{
			StartedDialog = true;
		}

		if(StartedDialog && GetComponent<DialogScript>().enabled == false)
		{
			if(!Animal.IsPlaying(FinalAnimation))
			{
				Animal.Play(FinalAnimation);
			}

			// Starts the coroutine only once after the dialog ends.
			if(!StartedDisp)
			{
				StartedDisp = true;
				StartCoroutine(WaitToDisp());
			}

			// Translate moves in local space by default. Each step is a Speed·deltaTime share of
			// the remaining gap, so the approach slows near the target. Unity's Vector3 inequality
			// is approximate, so movement stops once the character is close enough.
			if(transform.position != TargetPosition)
			{
				transform.Translate(((TargetPosition - transform.position) * Speed * Time.deltaTime));
			}
		}
	}
}
