/*
 * Lets the player use a door while standing in its trigger: one button press either starts a
 * fade-out and scene load, checks the inventory for a key, or stops the player and opens a dialog
 * on a locked door. Update finds the player and its movement script lazily, then dispatches on
 * CurrDoorState and TypeOfDoor. OnGUI draws the fade overlay whose alpha TransitioningMethod
 * raises. When it is opaque, PastScene and an optional pref are written and the load is requested.
 */
using UnityEngine;
using System.Collections;

public class EnterableDoorScript : MonoBehaviour {

	public string LoadScene;
	public PrefsBuilderScript PrefOnUse;
	public bool SpecialScene;
	public string SpecialPastScene;
	public enum DoorStates {Idling, Talking, CheckingForKey, Transitioning};
	public enum DoorTypes{PressAndEnter, NeedsKey, PlotLocked, Locked, Transitioning}
	public GameObject ActionIcon;
	ActionIconChangerOnInput IconChangerScript;
	bool PlayerHere;
	public GameObject PlayerS;
	public Explore_Movement Inputter;
	public string LockPref;
	public int KeyID;
	public bool UseSecondary;
	public int SecondaryKeyID;
	
	public GameObject HandledDoor;
	public string[] DoorSprites;
	public bool MakesOpenNoise;
	public AudioClip OpenNoise;
	public bool MakesCloseNoise;
	public AudioClip CloseNoise;
	
	public bool KnockSounds;
	public AudioClip KnockSound;
	public AudioClip UnlockingSound;
	
	public bool Transist;
	public GameObject[] TransistingObjects;
	
	public DoorStates CurrDoorState;
	public DoorTypes TypeOfDoor;
	/// <summary>
	/// The overlay tint, white with alpha starting at 0 in Start. TransitioningMethod ramps the
	/// alpha toward 1.
	/// </summary>
	Color TemperColor = Color.white;
	public Texture2D Filter;

	PlayerTrackingFunctions Tracker = new PlayerTrackingFunctions();
	/// <summary>
	/// PlayerHere gates every press handler and the action icon, so input only counts while the
	/// player is inside this trigger.
	/// </summary>
	void OnTriggerEnter (Collider Detektor){
		if(Detektor.gameObject.tag == "Player"){
			PlayerHere = true;
		}
	}
	void OnTriggerExit (Collider Detektor){
		if(Detektor.gameObject.tag == "Player"){
			PlayerHere = false;
		}
	}
	/// <summary>
	/// Sets the door sprite from the saved lock state before play, and plays the close sound only
	/// when the previous scene was LoadScene, meaning the player came through this door.
	/// </summary>
	void Start () {
		TemperColor.a = 0.0f;
		if(HandledDoor != null){
			switch(TypeOfDoor){
			case DoorTypes.PressAndEnter:
				if(DoorSprites[0] != ""){
					HandledDoor.GetComponent<tk2dSprite>().SetSprite(DoorSprites[0]);
				}
				break;
			case DoorTypes.NeedsKey:
				// A lock pref of 1 keeps the door keyed and shows DoorSprites[1]. Any other value
				// turns it into a plain door, but only if DoorSprites[0] is non-empty. Otherwise
				// it stays NeedsKey.
				if(PlayerPrefs.GetInt(LockPref) == 1){
					if(DoorSprites[1] != ""){
						HandledDoor.GetComponent<tk2dSprite>().SetSprite(DoorSprites[1]);
					}
				}else if(DoorSprites[0] != ""){
					TypeOfDoor = DoorTypes.PressAndEnter;
					HandledDoor.GetComponent<tk2dSprite>().SetSprite(DoorSprites[0]);
				}			
				break;
			}
		}
		if(MakesCloseNoise){
			// TransitioningMethod stores this scene's name as PastScene before loading, so in the
			// destination scene only the door leading back here matches.
			if(PlayerPrefs.GetString("PastScene") == LoadScene){
				Tracker.Testtem(GetComponent<AudioSource>(),CloseNoise);
			}
		}
	}	
	void Update () {

		IconsSetterOnStateMethod();
		Tracker.ActionIconEnabler(ActionIcon,PlayerHere);
		
		// The lookups repeat each frame until they succeed. Door logic runs only once PlayerS is
		// set, so nothing reacts on the frame the player is first found.
		if(Inputter == null){
			Inputter = Tracker.ExploreFiller(Inputter);
		}
		if(PlayerS == null){
			PlayerS = Tracker.PlayerFindingMethod(PlayerS);
		}else{
			// Only Idling and Transitioning have handling here. A door whose type is PlotLocked or
			// Transitioning ignores presses.
			switch (CurrDoorState){
			case DoorStates.Idling:
				switch(TypeOfDoor){
				case DoorTypes.PressAndEnter:
					TypePressAndEnterDoorMethod();
					break;
				case DoorTypes.NeedsKey:
					TypeNeedsKeyDoorMethod();
					break;
				case DoorTypes.Locked:
					TypeLockedPressM();
					break;
				}
			break;
			case DoorStates.Transitioning:
				TransitioningMethod ();
					break;
			}
		}
	}
	void OnGUI () {
		if(CurrDoorState == DoorStates.Transitioning){
			GUI.depth = 2;
			GUI.color = TemperColor;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), Filter);
		}
	}
	void TypePressAndEnterDoorMethod(){
		// Both player states must be at their zero value, so a press while the player is already
		// interacting is ignored. Both input types listen for the same button.
		if(PlayerHere && Inputter.Over_State == 0 && Inputter.Exp_State == 0){
			
			switch(Inputter.CurrentInput){
				case Explore_Movement.InputType.MouseAndKey:
				{
					if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2")){
						PressAndEntedPressedMethod();
					}
				}break;
				case Explore_Movement.InputType.PcController:
				{
					if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2")){
						PressAndEntedPressedMethod();
					}
				}break;
			}
			
		}
	}
	void TypeNeedsKeyDoorMethod(){
		if(PlayerHere && Inputter.Over_State == 0 && Inputter.Exp_State == 0){
			
			switch(Inputter.CurrentInput){
				case Explore_Movement.InputType.MouseAndKey:
				{
					if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2")){
						PressAndCheckForkeyMethod();
					}
				}break;
				case Explore_Movement.InputType.PcController:
				{
					if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2")){
						PressAndCheckForkeyMethod();
					}
				}break;
			}
		}
	}
	void TypeLockedPressM(){
		if(PlayerHere && Inputter.Over_State == 0 && Inputter.Exp_State == 0){
			
			switch(Inputter.CurrentInput){
				case Explore_Movement.InputType.MouseAndKey:
				{					
					if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2")){
						PressLockedKeyM();
					}
				}break;
				case Explore_Movement.InputType.PcController:
				{
					if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2")){
						PressLockedKeyM();
					}
				}break;
			}
		}
	}
	/// <summary>
	/// Freezes the player facing its current direction and silences and clears every AudioSource on
	/// it, so no footstep or loop keeps playing under the dialog. It then knocks if enabled and
	/// opens the attached DialogScript.
	/// </summary>
	void PressLockedKeyM(){
		Inputter.Over_State = Explore_Movement.Player_States.Interacting;
		PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
		if(Inputter.right){
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
		}else{
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Idle");
		}
		AudioSource[] PlayerSODS = PlayerS.GetComponents<AudioSource>();
		for (int i = 0; i < PlayerSODS.Length; i++) {
			 PlayerSODS[i].Stop();
			 PlayerSODS[i].clip = null;
			 PlayerSODS[i].loop = false;
		}
		CheckForKnockM();
		GetComponent<DialogScript>().CombatDialog = false;
		GetComponent<DialogScript>().enabled = true;
	}
	void PressAndCheckForkeyMethod(){
		// CheckInventory is always true, so the second branch below runs whenever either key was
		// found.
		bool CheckInventory = true;
		Inputter.Over_State = Explore_Movement.Player_States.Interacting;
		PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
		if(Inputter.right){
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
		}else{
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Idle");
		}
		// Holds whether a key was found. The secondary ID is tried only when UseSecondary is set
		// and the main key is missing.
		bool UsedSecondary = PlayerS.GetComponent<PlayerInventory>().CheckIfInventoryContains(KeyID);
		if(!UsedSecondary && UseSecondary){
			UsedSecondary = PlayerS.GetComponent<PlayerInventory>().CheckIfInventoryContains(SecondaryKeyID);
		}
		if(UsedSecondary == false){
			GetComponent<DialogScript>().CombatDialog = false;
			GetComponent<DialogScript>().enabled = true;
		}else if(UsedSecondary == CheckInventory){
			// For the listed key IDs the key stays in the inventory and the lock pref is left as
			// is, with only the unlock sound played. For every other ID the pref is set to 0 and
			// the key removed, so Start shows the door unlocked next time.
			if(KeyID != 61 && KeyID != 65 && KeyID != 66 && KeyID != 67 && KeyID != 68 && KeyID != 69 && KeyID != 70){
				PlayerPrefs.SetInt(LockPref,0);
				PlayerS.GetComponent<PlayerInventory>().RemoveItem(KeyID);
			}else{
				PlayerTrackingFunctions Tracka = new PlayerTrackingFunctions();
				Tracka.PlayOneShotOnSecondary(UnlockingSound);
			}
			StartCoroutine(LockedToOpenRutine());
		}
	}
	/// <summary>
	/// Over_State stays Interacting during the one-second wait, which blocks further presses until
	/// the door has changed type.
	/// </summary>
	IEnumerator LockedToOpenRutine(){
		yield return new WaitForSeconds(1.0f);
		if(Transist){
			TypeOfDoor = DoorTypes.Transitioning;
			// With Transist set the type becomes Transitioning, which Update never dispatches, so
			// the door goes inert and the listed objects are enabled instead.
			if(TransistingObjects.Length != 0){
				for (int i = 0; i < TransistingObjects.Length; i++) {
					if(TransistingObjects[i] != null){
						TransistingObjects[i].SetActive(true);
					}
				}
			}
		}else{
			// If sprites exist but DoorSprites[0] is empty, the type stays NeedsKey and the next
			// press checks the key again.
			if(DoorSprites.Length != 0){
				if(DoorSprites[0] != ""){
					TypeOfDoor = DoorTypes.PressAndEnter;
					HandledDoor.GetComponent<tk2dSprite>().SetSprite(DoorSprites[0]);
				}
			}else{
				TypeOfDoor = DoorTypes.PressAndEnter;
			}
		}
		Inputter.Over_State = Explore_Movement.Player_States.Exploring;
	}
	void PressAndEntedPressedMethod(){
		Inputter.Over_State = Explore_Movement.Player_States.Interacting;
		PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
		if(Inputter.right){
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
		}else{
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Idle");
		}
		// Saves the temporary player prefs before the fade begins, so they are stored before the
		// scene changes.
		PlayerTempprefSaver.PrefSaver();
		CurrDoorState = DoorStates.Transitioning;
		if(MakesOpenNoise){
			Tracker.Testtem(GetComponent<AudioSource>(),OpenNoise);
		}
	}
	/// <summary>
	/// The alpha grows by 0.04 per frame, so the screen is opaque after about 25 frames regardless
	/// of frame rate.
	/// </summary>
	void TransitioningMethod () {
		Tracker.FinalLerpVolToZeroM(TemperColor.a);
		if(TemperColor.a < 1){
			TemperColor.a += 0.04f;
		}else if(TemperColor.a >= 1.0f){
			if(SpecialScene){
				PlayerPrefs.SetString("PastScene",SpecialPastScene);
			}else{
				PlayerPrefs.SetString("PastScene",Application.loadedLevelName);
			}
			// Only pref names longer than one character are written.
			if(PrefOnUse.PrefName.Length > 1){
				PlayerPrefs.SetInt(PrefOnUse.PrefName,PrefOnUse.PrefValue);
			}
			// When CheckIfCanLoadM returns false the component disables itself. This stops both
			// Update and this door's overlay, so the prefs are not rewritten every frame.
			if(!Tracker.CheckIfCanLoadM(LoadScene,LaggedSceneLoaderScr.FiltertModes.Black)){
				enabled = false;
			}
		}
	}
	void IconsSetterOnStateMethod(){
		switch (TypeOfDoor){			
			case DoorTypes.Locked:
				break;			
			case DoorTypes.NeedsKey:
				break;			
			case DoorTypes.PlotLocked:
				break;
			}
	}
	void CheckForKnockM(){
		if(KnockSounds){
			Tracker.PlayOneShotOnSecondary(KnockSound);
		}
	}
}
