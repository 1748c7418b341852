/*
 * Switches letter sounds and dialog icon placement per speaker while a dialog runs. Awake renames
 * any entry spelled as a form of "you" to the name stored for the current save file. Each frame,
 * for every action listed in Helpers, the speaker name of the current dialog line is compared with
 * each HelperList entry. A matching entry's sounds or icon rect are copied onto the dialog
 * components, and only ChangesSounds applies to AutoDialogScript.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialDiagsHelper : MonoBehaviour
{
	private DialogScript Dialogger;
	private AutoDialogScript AutoDialogger;
	private DialogIconScript DiaggIcon;
	private Rect DiagBaseRect;
	private bool SettedBaseRect;
	public HelpingActions[] Helpers;
	public List<DiagsHelpBuilder> HelperList = new List<DiagsHelpBuilder>();

	public enum HelpingActions
	{
		ChangesSounds,
		ChangesRects
	}

	void Awake()
	{
		Dialogger = GetComponent<DialogScript>();
		DiaggIcon = GetComponent<DialogIconScript>();

		if (GetComponent<AutoDialogScript>())
		{
			AutoDialogger = GetComponent<AutoDialogScript>();
		}

		if (HelperList.Count > 0)
		{
			for (int i =0;i < HelperList.Count; i++)
			{
				bool YouB = false;

				// Matching is exact against these nine spellings, and any other casing keeps its
				// name.
				if (HelperList[i].TargetName == "Yo" ||
				    HelperList[i].TargetName == "YO" ||
				    HelperList[i].TargetName == "yo" ||
				    HelperList[i].TargetName == "yO" ||
				    
				    HelperList[i].TargetName == "You" ||
				    HelperList[i].TargetName == "YOU" ||
				    HelperList[i].TargetName == "you" ||
				    HelperList[i].TargetName == "yOU" ||
				    HelperList[i].TargetName == "yOu")
				{
					YouB = true;
				}

				if (YouB)
				{
					// For example, with CurrentFilePref at 2 the key read is "FileName2".
					HelperList[i].TargetName = PlayerPrefs.GetString("FileName" + PlayerPrefs.GetInt("CurrentFilePref"));
				}
			}
		}
	}

	void Update()
	{
		UberM();
	}
	
	private void UberM()
	{
		if (Dialogger.enabled)
		{
			if (Helpers.Length > 0)
			{
				foreach (HelpingActions ItemHolder in Helpers)
				{
					switch(ItemHolder)
					{
					case HelpingActions.ChangesSounds:
						SoundsChangerM();
						break;
					case HelpingActions.ChangesRects:
						IconChangerM();
						break;
					}
				}
			}
		}

		// AutoDialogScript is optional, and when it is absent only DialogScript is driven.
		if (AutoDialogger != null)
		{
			if (AutoDialogger.enabled)
			{
				if (Helpers.Length > 0)
				{
					foreach (HelpingActions ItemHolder in Helpers)
					{
						if (ItemHolder == HelpingActions.ChangesSounds)
						{
							SoundsChanger2M();
						}
					}
				}
			}
		}
	}

	private void SoundsChanger2M()
	{
		if (AutoDialogger.enabled)
		{
			
			for (int i = 0; i < HelperList.Count; i++)
			{
				// The bound check skips matching once CurrentDialog runs past the list. When
				// several entries share a name, the last one wins.
				if (AutoDialogger.CurrentDialog < AutoDialogger.Dialogs.Count && AutoDialogger.Dialogs[AutoDialogger.CurrentDialog].Name == HelperList[i].TargetName)
				{
					if (AutoDialogger.LetterSounds != HelperList[i].LetterSounds)
					{
						AutoDialogger.LetterSounds = HelperList[i].LetterSounds;
					}
				}
			}
		}
	}

	private void SoundsChangerM()
	{
		if (Dialogger.enabled)
		{

			for (int i = 0; i < HelperList.Count; i++)
			{
				if (Dialogger.CurrentDialog < Dialogger.Dialogs.Count && Dialogger.Dialogs[Dialogger.CurrentDialog].Name == HelperList[i].TargetName)
				{
					if (Dialogger.LetterSounds != HelperList[i].LetterSounds)
					{
						Dialogger.LetterSounds = HelperList[i].LetterSounds;
					}
				}
			}
		}
	}

	private void IconChangerM()
	{
		if (Dialogger.enabled)
		{
			for (int i = 0; i < HelperList.Count; i++)
			{
				if (Dialogger.CurrentDialog < Dialogger.Dialogs.Count && Dialogger.Dialogs[Dialogger.CurrentDialog].Name == HelperList[i].TargetName)
				{
					// The change test looks only at x. An entry whose x equals the current
					// IconPosX is not applied, even if its y or size differs.
					if (DiaggIcon.IconPosX != HelperList[i].HelpIconRect.x)
					{
						DiaggIcon.IconPosY = HelperList[i].HelpIconRect.y;
						DiaggIcon.IconSizeX = HelperList[i].HelpIconRect.width;
						DiaggIcon.IconSizeY = HelperList[i].HelpIconRect.height;
						DiaggIcon.IconPosX = HelperList[i].HelpIconRect.x;
					}
				}
			}
		}
	}
}
