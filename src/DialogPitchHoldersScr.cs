/*
 * Keeps speaker-name and pitch pairs. Once the game database holds at least one running string, it
 * copies the first string into the first entry's SpeakerName and disables itself, so the copy
 * happens only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogPitchHoldersScr : MonoBehaviour {
	
	public List<DialogPitchShiftBuilder> PitchHolders = new List<DialogPitchShiftBuilder>();

	
	// Update is called once per frame
	void Update () {
		if(GamePlayerPrefList.Database != null && PitchHolders.Count > 0 && GamePlayerPrefList.Database.RunningLists.StringsList.Count > 0)
		{
			PitchHolders[0].SpeakerName = GamePlayerPrefList.Database.RunningLists.StringsList[0].Text;

			this.enabled = false;
		}
	}
}

[System.Serializable]
public class DialogPitchShiftBuilder
{
	public string SpeakerName;
	[Range(-3f, 3f)]
	public float Pitcher = 1f;

	public DialogPitchShiftBuilder()
	{
		SpeakerName = "";
		// The constructor runs after the field initializer, so a new entry gets 0.92, not 1.
		Pitcher = 0.92f;
	}

	public DialogPitchShiftBuilder(DialogPitchShiftBuilder Builder)
	{
		SpeakerName = Builder.SpeakerName;
		Pitcher = Builder.Pitcher;
	}
}
