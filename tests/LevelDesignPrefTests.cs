// The level-design pref switches: objects shown or hidden by a pref, and triggers that write prefs.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelDesignPrefTests : StandInTest
{
	/// <summary>
	/// Adds the PrefEnabler while the object is inactive, so the pref name and both checks are set
	/// before SetActive(true) runs its Awake.
	/// </summary>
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
		// With BridgeBuilt at 1, CheckForActive keeps the object shown and CheckForInactive hides
		// it; an unset pref hides an object that checks for active.
		Assert.True(EnablerObject("BridgeBuilt", true, false).activeSelf);
		Assert.False(EnablerObject("BridgeBuilt", false, true).activeSelf);
		Assert.False(EnablerObject("NeverSet", true, false).activeSelf);
	}

	[Fact]
	public void PrefOnTriggerCollisionSetterWritesItsPrefsWhenThePlayerEnters()
	{
		GameObject floor = new GameObject("Floor");
		floor.tag = "Floor";
		// The floor's top is at y 0, where the one-unit boxes placed at y 0.5 rest.
		floor.transform.position = new Vector3(0f, -0.5f, 0f);
		floor.transform.localScale = new Vector3(20f, 1f, 1f);
		floor.AddComponent<BoxCollider>();
		GameObject trigger = new GameObject("Pref Trigger");
		trigger.transform.position = new Vector3(0f, 0.5f, 0f);
		// Scaled to 4, the trigger spans x from -2 to 2; the start positions at -4 and 4 are
		// outside it.
		trigger.transform.localScale = new Vector3(4f, 1f, 1f);
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		PrefOnTriggerCollisionSetter setter = trigger.AddComponent<PrefOnTriggerCollisionSetter>();
		setter.ListOfPref = new List<PrefsBuilderScript> { new PrefsBuilderScript("SawTheKing", 1), new PrefsBuilderScript("Chapter", 3) };
		// Both stand on the floor outside the trigger: a walking npc (moved by its script) and the player.
		GameObject npc = new GameObject("Npc");
		npc.transform.position = new Vector3(-4f, 0.5f, 0f);
		npc.AddComponent<BoxCollider>();
		npc.AddComponent<Rigidbody>().isKinematic = true;
		GameObject player = new GameObject("Main Character(Clone)");
		player.tag = "Player";
		player.transform.position = new Vector3(4f, 0.5f, 0f);
		player.AddComponent<BoxCollider>();
		player.AddComponent<Rigidbody>();
		// One step so the bodies are known outside the trigger before they are moved in.
		StandIn.Step(1f / 60f);

		// The npc's box now spans x -2 to -1, inside the trigger, but it is not tagged Player.
		npc.transform.position = new Vector3(-1.5f, 0.5f, 0f);
		Run(0.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("SawTheKing"));

		player.transform.position = new Vector3(1.5f, 0.5f, 0f);
		Run(0.1f);
		// Every entry of ListOfPref is written once the player is in.
		Assert.Equal(1, PlayerPrefs.GetInt("SawTheKing"));
		Assert.Equal(3, PlayerPrefs.GetInt("Chapter"));
	}
}
