/*
 * Runs a two-state machine every frame around a dialog component. While inactive, it waits for the
 * dialog to become enabled, caches the Character_Follow on the MainCamera-tagged object, and
 * switches to active. While active, with the dialog still enabled, it points the camera at another
 * object, chosen by the current speaker's name or by how far the dialog index has advanced. When
 * the dialog is disabled, it hands the camera back to following the player. Single use then
 * deactivates this GameObject; multi use clears the number latches and returns to inactive.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogCameraMoverScr : MonoBehaviour {

	public enum Staters {Inactive, Active}
	public Staters CurrState;

	public DialogScript Dialogger;

	Character_Follow CameraMan;

	public enum SwitcherTyper {NameBased, NumberBased}
	public SwitcherTyper SwitchType;

	public enum Typers {SingleUse, MultiUse}
	public Typers UseType;

	/// <summary>
	/// Read only in NameBased mode; each Name is compared with the Name of the dialog entry at
	/// CurrentDialog.
	/// </summary>
	public List<DialogCameraNamesBldr> Characters = new List<DialogCameraNamesBldr>();

	public List<DialogCameraNumberBldr> Numberers = new List<DialogCameraNumberBldr>();
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		UberM();
	}

	void UberM ()
	{
		switch(CurrState)
		{
			case Staters.Inactive: InactiveM(); break;
			case Staters.Active: ActiveM(); break;
		}
	}

	void ActiveM ()
	{
		// With no Dialogger assigned, the active state does nothing, so the camera is never
		// released.
		if(Dialogger != null)
		{
			if(Dialogger.enabled == false)
			{
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

				switch(UseType)
				{
					case Typers.SingleUse: gameObject.SetActive(false); break;

					case Typers.MultiUse:
						// Clearing every latch lets each number entry fire again the next time the
						// dialog runs.
						for(int u = 0; u < Numberers.Count; u++)
						{
							Numberers[u].Switched = false;
						}
						CurrState = Staters.Inactive; break;
				}
			}
			else
			{
				switch(SwitchType)
				{
					case SwitcherTyper.NameBased: NameBasedSwitcherM(); break;

					case SwitcherTyper.NumberBased: NumberBasedSwitcherM(); break;
				}
			}
		}
	}

	void NumberBasedSwitcherM ()
	{
		if(Numberers.Count > 0)
		{
			for(int u = 0; u < Numberers.Count; u++)
			{
				// The >= test fires an entry once the dialog reaches or passes its Number, so
				// Number 2 still fires if the index jumps from 1 to 3. When several entries
				// qualify in one frame, the last one in list order sets the target.
				if(Dialogger.CurrentDialog >= Numberers[u].Number && Numberers[u].MovesTo && Numberers[u].Switched == false)
				{
					if(Numberers[u].SwitchObjt != null)
					{
						CameraMan.OtherToFollow = Numberers[u].SwitchObjt;
					}
					else
					{
						CameraMan.OtherToFollow = GameObject.FindWithTag("Player");
					}

					if(CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
					{
						CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
					}

					// Latches the entry so it fires once per dialog; a multi-use mover resets
					// Switched when the dialog ends.
					Numberers[u].Switched = true;
				}
			}
		}
	}

	void NameBasedSwitcherM ()
	{
		if(Characters.Count > 0)
		{
			for(int u = 0; u < Characters.Count; u++)
			{
				// This path has no latch, so it reassigns the target every frame while the name
				// matches, and later matching entries override earlier ones.
				if(Dialogger.CurrentDialog < Dialogger.Dialogs.Count && Dialogger.Dialogs[Dialogger.CurrentDialog].Name == Characters[u].Name && Characters[u].MovesTo)
				{
					if(Characters[u].SwitchObjt != null)
					{
						CameraMan.OtherToFollow = Characters[u].SwitchObjt;
					}
					else
					{
						CameraMan.OtherToFollow = GameObject.FindWithTag("Player");
					}

					if(CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
					{
						CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
					}
				}
			}
		}
	}

	void InactiveM()
	{
		if(Dialogger.enabled == true)
		{
			if(CameraMan == null)
			{
				// Looked up only on the first activation and reused after that.
				CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			}

			CurrState = Staters.Active;
		}
	}
}

[System.Serializable]
public class DialogCameraNamesBldr
{
	public string Name;
 	public bool MovesTo;
 	public GameObject SwitchObjt;
}

[System.Serializable]
public class DialogCameraNumberBldr
{
	public int Number;
 	public bool MovesTo;
 	public bool Switched;
	public GameObject SwitchObjt;
}
