// The level-design pref switches: objects shown or hidden by a pref, and triggers that write prefs.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelDesignPrefTests : StandInTest
{
	static GameObject EnablerObject(string pref, bool checkForActive, bool checkForInactive)
	{
		GameObject go = new GameObject("Door Blocker");
		go.SetActive(false);
		PrefEnabler enabler = go.AddComponent<PrefEnabler>();
		enabler.PrefToCheck = pref;
		enabler.CheckForActive = checkForActive;
		enabler.CheckForInactive = checkForInactive;
		go.SetActive(true);
		return go;
	}

	[Fact]
	public void PrefEnablerHidesItsObjectInAwakeWhenThePrefMismatches()
	{
		PlayerPrefs.SetInt("BridgeBuilt", 1);
		Assert.True(EnablerObject("BridgeBuilt", true, false).activeSelf);
		Assert.False(EnablerObject("BridgeBuilt", false, true).activeSelf);
		Assert.False(EnablerObject("NeverSet", true, false).activeSelf);
	}

	[Fact]
	public void PrefOnTriggerCollisionSetterWritesItsPrefsWhenThePlayerEnters()
	{
		GameObject trigger = new GameObject("Pref Trigger");
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		PrefOnTriggerCollisionSetter setter = trigger.AddComponent<PrefOnTriggerCollisionSetter>();
		setter.ListOfPref = new List<PrefsBuilderScript> { new PrefsBuilderScript("SawTheKing", 1), new PrefsBuilderScript("Chapter", 3) };
		GameObject npc = new GameObject("Npc");
		Collider npcCollider = npc.AddComponent<BoxCollider>();
		GameObject player = new GameObject("Main Character(Clone)");
		player.tag = "Player";
		Collider playerCollider = player.AddComponent<BoxCollider>();
		StandIn.Step(1f / 60f);

		StandIn.SendMessage(trigger, "OnTriggerEnter", npcCollider);
		Assert.Equal(0, PlayerPrefs.GetInt("SawTheKing"));

		StandIn.SendMessage(trigger, "OnTriggerEnter", playerCollider);
		Assert.Equal(1, PlayerPrefs.GetInt("SawTheKing"));
		Assert.Equal(3, PlayerPrefs.GetInt("Chapter"));
	}
}
