/*
 * Runs a talking character. Trigger contact with the Player-tagged object, plus distance checks
 * for characters that also have enemy components, sets PlayerHere. Each frame, Update first waits
 * until the player is found, then starts a conversation when CheckIfCanInteract allows it, and
 * finally updates the talk icon and the end-of-dialogue hooks. Starting a conversation picks a
 * DialogsArray entry from PlayerPrefs flags, hands its lines to the sibling DialogScript and
 * enables it, then runs that entry's AtStart object toggles and the AdditActions. DialogScript's
 * enabled flag is the shared signal: the icon state, the AtEnd toggles, unflipping and movement
 * resuming all react to it turning off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NpcConversationScript : MonoBehaviour
{

	/// <summary>
	/// Normal shows a faded, animated icon while the player is away; Off hides the icon until the
	/// player is near.
	/// </summary>
	public enum OffDialogBoxMode {Normal, Off}

    /// <summary>
    /// TransparentIdle loops the idle bubble frames at half alpha, Active shows the icon at full
    /// alpha with ActionIconChangerOnInput on, and Inactive hides the icon.
    /// </summary>
    public enum IconState { TransparentIdle, Active, Inactive }

    /// <summary>
    /// Filled in Start with nine names only when TalkIcon has ActionIconChangerOnInput.
    /// </summary>
    private string[] IdleSprites;

    /// <summary>
    /// Seconds each idle frame stays on screen; nine frames at 0.15 s give a loop of about 1.35 s.
    /// </summary>
    private float Timer = 0.15f;

    private tk2dSprite Spritter;

    private int CurrSprite;

    /// <summary>
    /// Time.time at which the next idle frame is due; it starts at 0, so the first check advances
    /// at once.
    /// </summary>
    private float MaxTimeHolder;

    private float Transparency = 0.5f;

    

    public enum TypeOfNpc {JustTalker, WantSomething, TalksAndWants, BoozeGhost}
    
    public enum SpriteLookingTo{Left, Right}

    public enum AdditionalTalkActions {FlipsOnTalk, PowerStopsOnWalk, RoamingStopsOnWalk}


    private string PressIconX;

    private string PressIconEnter;

    public GameObject TalkIcon;



    /// <summary>
    /// Activated after the last pref of PrefOnTalk or PrefOfWant is written, so nothing here is
    /// turned on when that list is empty.
    /// </summary>
    public GameObject[] EnablesOnPref;


    public bool PlayerHere;

    private Explore_Movement Player;

    private GameObject PlayerS;

    /// <summary>
    /// Flag i selects DialogsArray[i]; a flag counts as set only when its PlayerPrefs value is
    /// exactly 1.
    /// </summary>
    public string[] PrefListToCheck;

    /// <summary>
    /// Kept after the conversation starts so the AtEnd toggles in DialogEndAblerM act on the same
    /// entry as the AtStart ones.
    /// </summary>
    private int DialogToSet;

    public bool LeadsToBattle;

    public int IdOfWant;

    /// <summary>
    /// When true, the wanted item is taken only once the flag at PrefListToCheck[ReqDialogNumber]
    /// equals 1.
    /// </summary>
    public bool PreDialogReq;

    public int ReqDialogNumber;

    public TypeOfNpc TypeOfNPC;

    public SpriteLookingTo LookingTo;

    public AdditionalTalkActions[] AdditActions;

    public List<PrefsBuilderScript> PrefOnTalk = new List<PrefsBuilderScript>();

    public List<DialogPrefChooserScript> DialogsArray = new List<DialogPrefChooserScript>();

    public List<PrefsBuilderScript> PrefOfWant = new List<PrefsBuilderScript>();

    public IconState CurrIconState;

    public OffDialogBoxMode OffMode;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter(Collider Boxer)
	{
		if(Boxer.gameObject.tag == "Player")
		{
			PlayerHere = true;
		}
	}

	void OnTriggerExit(Collider Boxer)
	{
		if(Boxer.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}


	// Use this for initialization
	void Awake () 
	{
		// Unity calls Awake even on a disabled component, and Update will not run to manage the
		// icon, so it is hidden here.
		if(!enabled)
		{
			TalkIcon.SetActive(false);
		}
	}

	void Start () 
	{
		PlayerHere = false;
        // The icon animation in SpriteManagerM reads Spritter and IdleSprites, so it relies on
        // TalkIcon carrying both components.
        if (TalkIcon.GetComponent<tk2dSprite>())
        {

            Spritter = TalkIcon.GetComponent<tk2dSprite>();
        }

        if (TalkIcon.GetComponent<ActionIconChangerOnInput>())
        {
            CurrSprite = 0;
            IdleSprites = new string[9];

            // Names are 1-based and slots 0-based: IdleSprites[0] is "NPC Speech bubble 1" and
            // IdleSprites[8] is "NPC Speech bubble 9".
            for (int i = 1; i < 10; i++)
            {
                IdleSprites[i - 1] = "NPC Speech bubble " + i;
            }
        }
	}

	void Update ()
	{
        // Until a player is found the frame ends here, so there is no interaction and no icon
        // update.
        if (Player == null)
        {
            Player = Trackingtong.ExploreFiller(Player);
            return;
        }
        
        if(PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
   
        // Runs before the interaction check, so a sprite flipped for a conversation that has just
        // closed is restored before a new one can start.
        UnflipperAfterTalkMethod();
        
        if (PlayerHere)
        {
            // Characters that also carry enemy health and bribe components recheck proximity by
            // distance. ComponentPos takes the player's z, so only x and y count. A spider loses
            // the player beyond 0.65 of the collider height; any other such enemy loses the player
            // beyond 2.2 of its width, e.g. width 2 gives 4.4.
            if (GetComponent<EnemyHealthPointsScript>() && GetComponent<EnemyBribeScr>())
            {
                Vector3 ComponentPos = new Vector3(transform.position.x, transform.position.y, Player.transform.position.z);
                if (GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
                {
                    if ((GetComponent<BoxCollider>() && Vector3.Distance(Player.transform.position, ComponentPos) > GetComponent<BoxCollider>().size.y * 0.65f))
                    {
                        PlayerHere = false;
                    }
                }
                else if (GetComponent<BoxCollider>() && Player != null && Vector3.Distance(Player.transform.position, ComponentPos) > GetComponent<BoxCollider>().size.x * 2.2f)
                {
                    PlayerHere = false;
                }
            }
			
            // Only the JustTalker and WantSomething types have a handler here; the other types do
            // nothing on interaction.
            if(Trackingtong.CheckIfCanInteract(Player))
			{
                switch (TypeOfNPC)
                {
                    case TypeOfNpc.JustTalker:
                    JustTalkerMethod();
                    break;
                    
                    case TypeOfNpc.WantSomething:
                    WantsSomethingMethod();
                    break;

                }
			}


        }
        else if (GetComponent<EnemyHealthPointsScript>() && GetComponent<EnemyBribeScr>())
        {
            // A spider picks the player up within 0.4 of the collider height and drops them only
            // beyond 0.65 of it. For a height of 5 that is 2 and 3.25, so small moves near the
            // edge do not toggle the state. This check uses the full position, including z.
            if (GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
            {
                if ((GetComponent<BoxCollider>() && Vector3.Distance(Player.transform.position, transform.position) <= GetComponent<BoxCollider>().size.y * 0.4f))
                {
                    PlayerHere = true;
                }
            }
        }
	
        // Both run every frame once the player is found, whether or not the player is near.
        SpriteManagerM();
        DialogEndAblerM();
	}



    

    /// <summary>
    /// While the dialogue is open the icon is always Inactive; otherwise OffMode and PlayerHere
    /// decide. The guards only write the state when it changes.
    /// </summary>
    void SpriteStaterSetterM()
    {

        if (GetComponent<DialogScript>().enabled)
        {
            if (CurrIconState != IconState.Inactive)
            {
                CurrIconState = IconState.Inactive;
                return;
            }
        }
        else
        {
            switch (OffMode)
            {
                case OffDialogBoxMode.Normal:
                if (PlayerHere)
                {
                    if (CurrIconState == IconState.Active)
                    {
                        return;
                    }

                    CurrIconState = IconState.Active;
                    return;
                }
                else if (CurrIconState != IconState.TransparentIdle)
                {
                    CurrIconState = IconState.TransparentIdle;
                }
                break;
                
                case OffDialogBoxMode.Off:
                if (PlayerHere)
                {
                    if (CurrIconState != IconState.Active)
                    {
                        CurrIconState = IconState.Active;
                    }
                }
                else if (CurrIconState != IconState.Inactive)
                {
                    CurrIconState = IconState.Inactive;
                }
                break;
            }
        }
    }


    /// <summary>
    /// Sets the state first, then applies it to the icon, touching objects, colours and components
    /// only when they differ from what is wanted.
    /// </summary>
    void SpriteManagerM()
    {
        SpriteStaterSetterM();
        switch (CurrIconState)
        {
            case IconState.TransparentIdle:
            if (!TalkIcon.activeInHierarchy)
            {
                TalkIcon.SetActive(true);
            }

            // The current frame is shown before the timer check; after index 8 it wraps back to 0.
            MakeSpritterM(IdleSprites[CurrSprite]);
            if (Time.time > MaxTimeHolder)
            {
                if(CurrSprite >= IdleSprites.Length -1)
                {
                    CurrSprite = 0;
                }
                else
                {
                    CurrSprite++;
                }
                MaxTimeHolder = Time.time + Timer;
            }

            if (Spritter.color.a != Transparency)
            {
                Spritter.color = new Color(Spritter.color.r, Spritter.color.g, Spritter.color.b, Transparency);
            }
            // The input-driven icon component is on only in the Active state; it is switched off
            // here and back on below.
            if (TalkIcon.GetComponent<ActionIconChangerOnInput>().enabled)
            {
                TalkIcon.GetComponent<ActionIconChangerOnInput>().enabled = false;
            }
            break;

            case IconState.Active:
            if (!TalkIcon.activeInHierarchy)
            {
                TalkIcon.SetActive(true);
            }
 
            if (Spritter.color.a != 1)
            {
                Spritter.color = new Color(Spritter.color.r, Spritter.color.g, Spritter.color.b, 1);
            }
            if (!TalkIcon.GetComponent<ActionIconChangerOnInput>().enabled)
            {
                TalkIcon.GetComponent<ActionIconChangerOnInput>().enabled = true;
            }
            break;

            case IconState.Inactive:
            if (TalkIcon.activeInHierarchy)
            {
                TalkIcon.SetActive(false);
            }
            break;
        }
    }

    /// <summary>
    /// Calls SetSprite only when the name differs, so an unchanged frame is not reset each frame.
    /// </summary>
    void MakeSpritterM(string ToMake)
    {
        if (Spritter.CurrentSprite.name != ToMake)
        {
            Spritter.SetSprite(ToMake);
        }
    }


    /// <summary>
    /// Takes the wanted item when the player holds it and any required flag is set. It then picks
    /// and starts a dialogue the same way JustTalkerMethod does, including clamping the index to
    /// DialogsArray.
    /// </summary>
    void WantsSomethingMethod()
    {
        PlayerInventory InventoryC = PlayerS.GetComponent<PlayerInventory>();
        if (InventoryC.CheckIfInventoryContains(IdOfWant))
        {
            bool CanActivateGift = false;
            if (PreDialogReq)
            {
                if (PlayerPrefs.GetInt(PrefListToCheck[ReqDialogNumber]) == 1)
                {
                    CanActivateGift = true;
                }
            }
            else
            {
                CanActivateGift = true;
            }


            if (CanActivateGift)
            {
                // Runs on every interaction that meets the conditions, so each one removes one
                // more item of IdOfWant while the player still holds it.
                InventoryC.RemoveItem(IdOfWant);

                for (int i = 0; i < PrefOfWant.Count; i++)
                {
                    PlayerPrefs.SetInt(PrefOfWant[i].PrefName, PrefOfWant[i].PrefValue);
                    if (i == PrefOfWant.Count - 1 && EnablesOnPref.Length != 0)
                    {
                        for (int t = 0; t < EnablesOnPref.Length; t++)
                        {
                            EnablesOnPref[t].SetActive(true);
                        }
                    }
                }
            }
        }

        // The loop does not break, so the highest index whose flag is 1 wins: flags at 0 and 2
        // give entry 2. PlayerPrefs.GetInt returns 0 for missing keys, so no set flag falls back
        // to entry 0.
        bool LookForDialogTriggers = false;
        if (PrefListToCheck.Length != 0)
        {
            for (int i = 0; i < PrefListToCheck.Length; i++)
            {
                if (PlayerPrefs.GetInt(PrefListToCheck[i]) == 1)
                {
                    DialogToSet = i;
                    LookForDialogTriggers = true;
                }
            }
        }

        if (!LookForDialogTriggers)
        {
            DialogToSet = 0;
        }

        if(PrefListToCheck.Length == 0)
        {
            DialogToSet = 0;
        }

        if (DialogToSet > DialogsArray.Count - 1)
        {
            DialogToSet = DialogsArray.Count - 1;
        }

        // The lines are assigned before DialogScript is enabled further down, so the conversation
        // opens on the chosen set.
        GetComponent<DialogScript>().Dialogs = DialogsArray[DialogToSet].Dialogs;

        // Only cleared here and never set true, so a battle dialogue depends on CombatDialog
        // already being true on DialogScript.
        if (!LeadsToBattle)
        {
            GetComponent<DialogScript>().CombatDialog = false;
        }
        // An entry can write its own pref when chosen, which can change the entry picked on the
        // next talk.
        if (DialogsArray[DialogToSet].SetsPref)
        {
            PlayerPrefs.SetInt(DialogsArray[DialogToSet].PrefToSet, DialogsArray[DialogToSet].PrefValue);
        }
       
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
        GetComponent<DialogScript>().enabled = true;

        // AtStart toggles run right after the dialogue is enabled; AtEnd toggles run later, from
        // DialogEndAblerM.
        CheckEnable(DialogScript.SoundDetectTypes.AtStart);
        CheckDisable(DialogScript.SoundDetectTypes.AtStart);
        AdditionalActionsMethod();
    }

    /// <summary>
    /// True once DialogScript has been seen enabled and its end has not yet been handled.
    /// </summary>
    bool Ended;

    /// <summary>
    /// Works as an edge detector over frames. It notes DialogScript turning on, and on the first
    /// frame it is off again it runs the AtEnd toggles once and resets.
    /// </summary>
    void DialogEndAblerM()
    {
        if (Ended == false)
        {
            if (GetComponent<DialogScript>().enabled)
            {
                Ended = true;
            }            
        }
        else if (Ended == true)
        {
            if (!GetComponent<DialogScript>().enabled)
            {
                CheckEnable(DialogScript.SoundDetectTypes.AtEnd);
                CheckDisable(DialogScript.SoundDetectTypes.AtEnd);
                Ended = false;
            }
        }
    }


    /// <summary>
    /// Acts only when the entry's EnableDetect matches the moment given; null slots are skipped.
    /// </summary>
    void CheckEnable(DialogScript.SoundDetectTypes Detekt)
    {
        if(DialogsArray[DialogToSet].EnableDetect == Detekt)
        {
            if(DialogsArray[DialogToSet].EnableObjts.Length != 0)
            {
                for(int i = 0; i < DialogsArray[DialogToSet].EnableObjts.Length; i++)
                {
                    if (DialogsArray[DialogToSet].EnableObjts[i] != null)
                    {
                        DialogsArray[DialogToSet].EnableObjts[i].SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mirror of CheckEnable for DisableDetect and DisableObjts, turning objects off.
    /// </summary>
    void CheckDisable(DialogScript.SoundDetectTypes Detekt)
    {
        if (DialogsArray[DialogToSet].DisableDetect == Detekt)
        {
            if (DialogsArray[DialogToSet].DisableObjts.Length != 0)
            {
                for (int i = 0; i < DialogsArray[DialogToSet].DisableObjts.Length; i++)
                {
                    if (DialogsArray[DialogToSet].DisableObjts[i] != null)
                    {
                        DialogsArray[DialogToSet].DisableObjts[i].SetActive(false);
                    }
                }
            }
        }
    }



    /// <summary>
    /// PrefOnTalk is applied once. If the first pref already holds its value, the loop breaks at i
    /// == 0 and neither the prefs nor EnablesOnPref are touched again, so entry 0 works as the done
    /// marker.
    /// </summary>
    void JustTalkerMethod()
    {
        if (PrefOnTalk.Count > 0)
        {
            for (int i = 0; i < PrefOnTalk.Count; i++)
            {
                if (PlayerPrefs.GetInt(PrefOnTalk[0].PrefName) == PrefOnTalk[0].PrefValue && i == 0)
                {
                    break;
                }
                PlayerPrefs.SetInt(PrefOnTalk[i].PrefName, PrefOnTalk[i].PrefValue);
                if (i == PrefOnTalk.Count - 1 && EnablesOnPref.Length != 0)
                {
                    for (int t = 0; t < EnablesOnPref.Length; t++)
                    {
                        EnablesOnPref[t].SetActive(true);
                    }
                }
            }
        }

        bool LookForDialogTriggers = false;
        if (PrefListToCheck.Length != 0)
        {
            for (int i = 0; i < PrefListToCheck.Length; i++)
            {
                if (PlayerPrefs.GetInt(PrefListToCheck[i]) == 1)
                {                    
                    DialogToSet = i;
                    LookForDialogTriggers = true;
                }
            }
        }

        if (!LookForDialogTriggers)
        {
            DialogToSet = 0;
        }

        if (PrefListToCheck.Length == 0)
        {
            DialogToSet = 0;
        }

        // Clamps a flag index past the list end to the last entry: with 3 entries, a flag at index
        // 5 selects entry 2.
        if (DialogToSet > DialogsArray.Count - 1)
        {
            DialogToSet = DialogsArray.Count - 1;
        }

        GetComponent<DialogScript>().Dialogs = DialogsArray[DialogToSet].Dialogs;

        if (!LeadsToBattle)
        {
            GetComponent<DialogScript>().CombatDialog = false;
        }
        if (DialogsArray[DialogToSet].SetsPref)
        {
            PlayerPrefs.SetInt(DialogsArray[DialogToSet].PrefToSet, DialogsArray[DialogToSet].PrefValue);
        }

        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;

        GetComponent<DialogScript>().enabled = true;

        CheckEnable(DialogScript.SoundDetectTypes.AtStart);
        CheckDisable(DialogScript.SoundDetectTypes.AtStart);

        AdditionalActionsMethod();
    }

    /// <summary>
    /// Runs each listed action in array order, once per conversation start.
    /// </summary>
    void AdditionalActionsMethod()
    {
        if(AdditActions.Length != 0)
        {
            for(int i =0; i < AdditActions.Length; i++)
            {
                ActionsProcesorMethod(AdditActions[i]);
            }
        }
    }



    /// <summary>
    /// True when a FlipsOnTalk turn actually flipped the sprite, so UnflipperAfterTalkMethod knows
    /// there is a flip to undo.
    /// </summary>
    bool FlippedToTalk;

    /// <summary>
    /// When true, the flip is undone after the conversation and LookingTo stays as it was. When
    /// false, the flip stays and LookingTo is updated to the new side.
    /// </summary>
    public bool ReturnsToNormal;
  
    /// <summary>
    /// Both branches wait for DialogScript to be disabled. The mover is re-enabled when a stop
    /// action is listed, returning after the first match.
    /// </summary>
    void UnflipperAfterTalkMethod()
    {
   
        if(FlippedToTalk && !GetComponent<DialogScript>().enabled)
        {
            if(ReturnsToNormal)
            {
                GetComponent<tk2dSprite>().FlipX = !GetComponent<tk2dSprite>().FlipX;
            }
            FlippedToTalk = false;
        }
        
        if(StoppedPower){
            if(!GetComponent<DialogScript>().enabled)
            {
                for(int i = 0; i < AdditActions.Length; i++)
                {
                    if(AdditActions[i] == AdditionalTalkActions.PowerStopsOnWalk || AdditActions[i] == AdditionalTalkActions.RoamingStopsOnWalk)
                    {
                        GetComponent<NpcMoverScript>().enabled = true;
                        return;
                    }
                }
            }
        }
    }

    void ActionsProcesorMethod(AdditionalTalkActions Action)
    {

        switch(Action)
        {
            case AdditionalTalkActions.FlipsOnTalk:
            // Picks the normal or the inversed test from the mover state. Moving against the way
            // the art faces uses the inversed test; Looking, Flipping or no mover use the normal
            // one.
            switch (LookingTo)
            {
                case SpriteLookingTo.Left:
                if (GetComponent<NpcMoverScript>())
                {
                    switch (GetComponent<NpcMoverScript>().State)
                    {
                        case NpcMoverScript.MovingStates.Left:
                        NormalLeftFlipM();
                        break;

                        case NpcMoverScript.MovingStates.Right:
                        InversedLeftFlipM();
                        break;

                        case NpcMoverScript.MovingStates.Looking:
                        NormalLeftFlipM();
                        break;

                        case NpcMoverScript.MovingStates.Flipping:
                        NormalLeftFlipM();
                        break;
                    }
                }
                else
                {
                    NormalLeftFlipM();
                }
                break;

                case SpriteLookingTo.Right:
                if (GetComponent<NpcMoverScript>())
                {
                    switch (GetComponent<NpcMoverScript>().State)
                    {
                        case NpcMoverScript.MovingStates.Left:
                        InversedRightFlipM();
                        break;

                        case NpcMoverScript.MovingStates.Right:
                        NormalRightFlipM();
                        break;

                        case NpcMoverScript.MovingStates.Looking:
                        NormalRightFlipM();
                        break;

                        case NpcMoverScript.MovingStates.Flipping:
                        NormalRightFlipM();
                        break;
                    }
                }
                else
                {
                    NormalRightFlipM();
                }                
                break;
            }
            break;

            // Stops motion and plays the idle animation without calling StopAll on the mover.
            case AdditionalTalkActions.PowerStopsOnWalk:
            if (GetComponent<NpcMoverScript>())
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<tk2dSpriteAnimator>().Play(GetComponent<NpcMoverScript>().IdleAnim);
                StoppedPower = true;
            }
            break;

             // Also calls StopAll and sets Resume on the mover before stopping motion.
             case AdditionalTalkActions.RoamingStopsOnWalk:
            if (GetComponent<NpcMoverScript>())
            {
                GetComponent<NpcMoverScript>().StopAll();
                GetComponent<NpcMoverScript>().Resume = true;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<tk2dSpriteAnimator>().Play(GetComponent<NpcMoverScript>().IdleAnim);
                StoppedPower = true;
            }
            break;
        }
    }


    /// <summary>
    /// Flips when the player is level with or to the right. With the NPC at x=3 and the player at
    /// x=5 this flips, while NormalRightFlipM does not.
    /// </summary>
    void InversedRightFlipM()
    {
        if (Player.transform.position.x < transform.position.x)
        {
            FlippedToTalk = false;
        }
        else{
            GetComponent<tk2dSprite>().FlipX = !GetComponent<tk2dSprite>().FlipX;
            if(!ReturnsToNormal)
            {
                LookingTo = SpriteLookingTo.Left;
            }
            FlippedToTalk = true;
        }
    }
    /// <summary>
    /// Flips only when the player is strictly to the left.
    /// </summary>
    void NormalRightFlipM()
    {
        if (Player.transform.position.x >= transform.position.x)
        {
            FlippedToTalk = false;
        }
        else{
            GetComponent<tk2dSprite>().FlipX = !GetComponent<tk2dSprite>().FlipX;
            if(!ReturnsToNormal)
            {
                LookingTo = SpriteLookingTo.Left;
            }
            FlippedToTalk = true;
        }
    }
    /// <summary>
    /// Flips only when the player is strictly to the right.
    /// </summary>
    void NormalLeftFlipM()
    {
        if (Player.transform.position.x <= transform.position.x)
        {
            FlippedToTalk = false;
        }
        else{
            GetComponent<tk2dSprite>().FlipX = !GetComponent<tk2dSprite>().FlipX;
            if(!ReturnsToNormal)
            {
                LookingTo = SpriteLookingTo.Right;
            }
            FlippedToTalk = true;
        }
    }
    /// <summary>
    /// Flips when the player is level with or to the left.
    /// </summary>
    void InversedLeftFlipM()
    {
        if (Player.transform.position.x > transform.position.x)
        {
            FlippedToTalk = false;
        }
        else{
            GetComponent<tk2dSprite>().FlipX = !GetComponent<tk2dSprite>().FlipX;
            if(!ReturnsToNormal)
            {
                LookingTo = SpriteLookingTo.Right;
            }
            FlippedToTalk = true;
        }
    }
    /// <summary>
    /// Set by the stop actions and read by UnflipperAfterTalkMethod to re-enable the mover after
    /// the conversation.
    /// </summary>
    bool StoppedPower;
}
