/*
 * Runs a bar patron as a state machine that Update drives once the player is found. In Waiting, an
 * interaction either starts a dialog chosen from PlayerPrefs flags, or, when the player carries a
 * cocktail, consumes the first one, adds its value to a saved alcohol grade and plays the drinking
 * animation. That animation's completion callback picks Pleased, Drunk or Displeased, based on
 * whether the drink matched IdOfWant and on the grade against AlcoholThreshold. Each reaction
 * state waits for the dialog component to disable itself, then writes its flags, enables objects
 * and settles in Done or returns to Waiting.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrinksBlowieScript : MonoBehaviour
{
    /// <summary>
    /// Pref name and value pairs written on first talk, on success and on getting drunk; element 0
    /// of PrefOnTalk and PrefOnDrunk, and the first and last of PrefOnSucces, are read back to tell
    /// which stage was reached.
    /// </summary>
    public List<PrefsBuilderScript> PrefOnTalk = new List<PrefsBuilderScript>();
    public List<PrefsBuilderScript> PrefOnSucces = new List<PrefsBuilderScript>();
    public List<PrefsBuilderScript> PrefOnDrunk = new List<PrefsBuilderScript>();
    public string EnablePref;
    public string AlcoholGradePref;
    /// <summary>
    /// A wrong drink that brings the grade to this value or above gets the patron drunk.
    /// </summary>
    public int AlcoholThreshold;
    /// <summary>
    /// Running total loaded from AlcoholGradePref in Start and saved after every drink, so it
    /// carries across sessions.
    /// </summary>
    int AlcoholGrade;
    public string DrinkingAnim;
    public string DrunkAnim;
    public string DispleasedAnim;
    public string PleasedAnim;
    /// <summary>
    /// Taken from whichever clip the animator is on at Start, and replayed while waiting.
    /// </summary>
    string IdleAnim;
    /// <summary>
    /// Indexed by role: 0 first talk, 1 repeat talk, 2 drunk, and from 3 onward one set per
    /// cocktail, so item ID 12 maps to 3, 13 to 4 and so on.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    /// <summary>
    /// Element 0 is used for talking once the drunk flag is set.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs2 = new List<DialogPrefChooserScript>();
    public GameObject SceneSwitcher;
    public GameObject[] DisablesOnActive;
    public GameObject[] EnablesOnTalk;
    public GameObject[] EnablesOnSucces;
    public GameObject[] EnablesOnDrunk;
    /// <summary>
    /// Item ID of the cocktail that pleases the patron.
    /// </summary>
    public int IdOfWant;
    public enum NpcStates { Waiting, Drinking, Pleased, Displeased, Drunk, Talking, Done }
    public NpcStates CurrState;
    GameObject PlayerS;
    Explore_Movement Explorer;
    PlayerInventory Pinventory;
    tk2dSpriteAnimator Amminator;
    DialogScript Dialogger;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Enter and Stay both set this and Exit clears it; Waiting reads it to show the talk icon and
    /// allow interaction.
    /// </summary>
    bool PlayerHere;
    public GameObject TalkIcon;
    public GameObject TransparenTalk;
    public Component QuestRewardFab;
    /// <summary>
    /// Item ID of the cocktail taken; its inventory slot is kept in Indexer.
    /// </summary>
    int FoundDrink;
    int Indexer;
    /// <summary>
    /// Whether the last drink matched IdOfWant; it is read only when the drinking animation
    /// completes.
    /// </summary>
    bool Pleased;
    /// <summary>
    /// Limits the drinking sound to once per drink.
    /// </summary>
    bool DrinkSounded;
    /// <summary>
    /// Used by index: 0 waiting loop, 1 drinking sound, 2 pleased loop, 3 drunk loop, 4 displeased
    /// sound, so all five must be filled.
    /// </summary>
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    bool Hicced;
    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && PlayerHere == false)
        {
            PlayerHere = true;
        }
    }
    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && PlayerHere == false)
        {
            PlayerHere = true;
        }
    }
    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && PlayerHere == true)
        {
            PlayerHere = false;
        }
    }
	// Use this for initialization
	void Start()
    {
        // The pool is created up front; the reward is spawned from it when the pleased dialog
        // closes.
        ObjectPool.CreatePool(QuestRewardFab);
        // Without EnablePref set to 1 the patron deactivates itself, but the rest of Start still
        // runs in this call.
        if (PlayerPrefs.GetInt(EnablePref) != 1)
        {
            gameObject.SetActive(false);
        }
        // Objects the patron replaces are hidden as soon as it starts.
        if (DisablesOnActive.Length != 0)
        {
            for (int a = 0; a < DisablesOnActive.Length; a++)
            {
                DisablesOnActive[a].SetActive(false);
            }
        }
        // Every line of every dialog set has its ItemThrowPoint set to None before any of them is
        // used.
        for (int a=0; a<Dialogs.Count; a++)
        {
            for (int b = 0; b < Dialogs[a].Dialogs.Count; b++)
            {
                Dialogs[a].Dialogs[b].ItemThrowPoint = DialogScript.SoundDetectTypes.None;
            }
        }

        AlcoholGrade = PlayerPrefs.GetInt(AlcoholGradePref);
        Dialogger = GetComponent<DialogScript>();
        Dialogger.CombatDialog = false;
        Amminator = GetComponent<tk2dSpriteAnimator>();
        IdleAnim = Amminator.CurrentClip.name;
	}
	
	// Update is called once per frame
	void Update()
    {
	    // Player lookup repeats until it succeeds; after that the movement and inventory
	    // components are fetched again every frame before the state machine runs.
	    if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }

        else
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            Pinventory = PlayerS.GetComponent<PlayerInventory>();
            OverManagingMethod();
        }
	}

    void OverManagingMethod()
    {
        // Done has no case, so once the patron reaches it only the icon update below keeps
        // running.
        switch (CurrState)
        {
            case NpcStates.Waiting:
                WaitingMethod();
                break;
            case NpcStates.Talking:
                TalkingMethod();
                break;
            case NpcStates.Drinking:
                DrinkingMethod();
                break;
            case NpcStates.Pleased:
                PleasedMethod();
                break;
            case NpcStates.Displeased:
                DispleasedMethod();
                break;
            case NpcStates.Drunk:
                DrunkMethod();
                break;
        }
        TransparentIconM();
    }

    /// <summary>
    /// While Waiting, the faint talk icon shows whenever the full TalkIcon is hidden and is hidden
    /// otherwise; in every other state it is hidden.
    /// </summary>
    void TransparentIconM()
    {
        if (CurrState == NpcStates.Waiting)
        {
            if (TalkIcon.activeInHierarchy == false)
            {
                if (TransparenTalk.activeInHierarchy == false)
                {
                    TransparenTalk.SetActive(true);
                }
            }
            else if (TransparenTalk.activeInHierarchy == true)
            {
                TransparenTalk.SetActive(false);
            }
        }
        else if (TransparenTalk.activeInHierarchy == true)
        {
            TransparenTalk.SetActive(false);
        }
    }

    void WaitingMethod()
    {
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[0].Clip);
        Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
        if (IdleAnim != null)
        {
            if (!Amminator.IsPlaying(IdleAnim))
            {
                Amminator.Play(IdleAnim);
            }
        }
        if (PlayerHere == true)
        {
            // On interaction the player is locked into Interacting and turned to face right before
            // the patron decides how to respond.
            if (Trackingtong.CheckIfCanInteract(Explorer))
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Explorer.right = true;
                Explorer.left = false;
                int CocktailCounter = Pinventory.CheckHowManyOfType(ItemAspects.ItemType.Cocktail, 0);
                // First visit: no cocktail, talk flag not yet written and not drunk; writes every
                // talk flag and plays Dialogs[0].
                if (CocktailCounter == 0 && PlayerPrefs.GetInt(PrefOnTalk[0].PrefName) != PrefOnTalk[0].PrefValue && PlayerPrefs.GetInt(PrefOnDrunk[0].PrefName) != PrefOnDrunk[0].PrefValue)
                {
                    for (int a=0; a<PrefOnTalk.Count; a++)
                    {
                        PlayerPrefs.SetInt(PrefOnTalk[a].PrefName, PrefOnTalk[a].PrefValue);
                        // Enabling only on the last iteration turns EnablesOnTalk on once, after
                        // all talk flags are written.
                        if (a == PrefOnTalk.Count - 1 && EnablesOnTalk.Length != 0)
                        {
                            for (int b=0; b<EnablesOnTalk.Length; b++)
                            {
                                EnablesOnTalk[b].SetActive(true);
                            }
                        }
                    }
                    Dialogger.Dialogs = Dialogs[0].Dialogs;
                    Dialogger.enabled = true;
                    CurrState = NpcStates.Talking;
                }

                else if (CocktailCounter == 0 && PlayerPrefs.GetInt(PrefOnTalk[0].PrefName) == PrefOnTalk[0].PrefValue && PlayerPrefs.GetInt(PrefOnDrunk[0].PrefName) != PrefOnDrunk[0].PrefValue)
                {
                    // Reached when the patron was talked to before but is not drunk: replays
                    // Dialogs[1] and writes nothing.
                    Dialogger.Dialogs = Dialogs[1].Dialogs;
                    Dialogger.enabled = true;
                    CurrState = NpcStates.Talking;
                }

                else if (CocktailCounter == 0 && PlayerPrefs.GetInt(PrefOnDrunk[0].PrefName) == PrefOnDrunk[0].PrefValue)
                {
                    // Reached once the drunk flag is set.
                    Dialogger.Dialogs = Dialogs2[0].Dialogs;
                    Dialogger.enabled = true;
                    CurrState = NpcStates.Talking;
                }

                // Carrying a cocktail always leads to drinking; the first cocktail in inventory
                // order is the one consumed.
                if (CocktailCounter > 0)
                {
                    Indexer = 0;
                    for (int a=0; a<Pinventory.Inventory.Count; a++)
                    {
                        if (Pinventory.Inventory[a].TypeOfItem == ItemAspects.ItemType.Cocktail)
                        {
                            Indexer = a;
                            FoundDrink = Pinventory.Inventory[a].ItemID;
                            break;
                        }
                    }
                    // Dialog index is item ID minus 12 plus 3, so ID 12 uses Dialogs[3] and ID 14
                    // uses Dialogs[5]; PublicSpawnItemM receives that set's first line.
                    Dialogger.PublicSpawnItemM(Dialogs[FoundDrink - 12 + 3].Dialogs[0]);
                    Dialogger.Dialogs = Dialogs[FoundDrink - 12 + 3].Dialogs;
                    // The drink's ItemValue1 is added to the grade, so a grade of 2 plus a drink
                    // worth 3 saves 5; it is read before RemoveItem, while the slot at Indexer
                    // still holds the drink.
                    AlcoholGrade += Pinventory.Inventory[Indexer].ItemValue1;
                    PlayerPrefs.SetInt(AlcoholGradePref, AlcoholGrade);
                    Pinventory.RemoveItem(FoundDrink);
                    if (FoundDrink == IdOfWant)
                    {
                        Pleased = true;
                    }
                    else
                    {
                        Pleased = false;
                    }
                    // The reaction is decided in DrinkingAnimDelegate when this clip completes;
                    // resetting DrinkSounded lets the drinking sound play once for this drink.
                    Amminator.Play(DrinkingAnim);
                    GetComponent<AudioSource>().Stop();
                    DrinkSounded = false;
                    CurrState = NpcStates.Drinking;
                }                
            }
        }
    }
    /// <summary>
    /// The dialog component disabling itself marks the end of the conversation, which returns the
    /// patron to Waiting.
    /// </summary>
    void TalkingMethod()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        if (Dialogger.enabled == false)
        {
            CurrState = NpcStates.Waiting;
        }
    }
    void DrinkingMethod()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        if (DrinkSounded == false)
        {
            // The drinking sound is timed to the animation passing frame 9.
            if (Amminator.CurrentFrame > 9)
            {
                Trackingtong.PlayOneShotOnSecondary(AuClips[1].Clip);
                DrinkSounded = true;
            }
        }
        // Assigning the delegate replaces any previous handler, so repeating it every frame leaves
        // exactly one callback.
        Amminator.AnimationCompleted = DrinkingAnimDelegate;
    }
    void PleasedMethod()
    {
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[2].Clip);
        // The last success flag marks the work as done: until it is written, every flag is set,
        // EnablesOnSucces is turned on and both colliders are disabled, and afterwards this block
        // is skipped.
        if (PlayerPrefs.GetInt(PrefOnSucces[PrefOnSucces.Count - 1].PrefName) != PrefOnSucces[PrefOnSucces.Count - 1].PrefValue)
        {
            for (int a = 0; a < PrefOnSucces.Count; a++)
            {
                if (a == PrefOnSucces.Count - 1 && EnablesOnSucces.Length != 0)
                {
                    for (int b = 0; b < EnablesOnSucces.Length; b++)
                    {
                        EnablesOnSucces[b].SetActive(true);
                    }
                }
                GetComponent<BoxCollider>().enabled = false;
                GetComponent<CapsuleCollider>().enabled = false;
                PlayerPrefs.SetInt(PrefOnSucces[a].PrefName, PrefOnSucces[a].PrefValue);                
            }
        }

        // When the pleased dialog closes, trophy 22 is unlocked, the reward is spawned at the
        // player's position and the patron settles in Done.
        if (Dialogger.enabled == false)
        {
            Trackingtong.UnlockTrophyM(22);
            ObjectPool.Spawn(QuestRewardFab, PlayerS.transform.position);
            CurrState = NpcStates.Done;
        }
    }
    void DrunkMethod()
    {
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[3].Clip);
        // After the drunk dialog closes, the drunk flags are written, EnablesOnDrunk is turned on,
        // interaction colliders are disabled and the saved alcohol grade is reset to 0.
        if (Dialogger.enabled == false)
        {
            for (int a = 0; a < PrefOnDrunk.Count; a++)
            {
                PlayerPrefs.SetInt(PrefOnDrunk[a].PrefName, PrefOnDrunk[a].PrefValue);
                if (a == PrefOnDrunk.Count - 1 && EnablesOnDrunk.Length != 0)
                {
                    for (int b = 0; b < EnablesOnDrunk.Length; b++)
                    {
                        EnablesOnDrunk[b].SetActive(true);
                    }
                }
            }
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<CapsuleCollider>().enabled = false;
            PlayerPrefs.SetInt(AlcoholGradePref, 0);
            CurrState = NpcStates.Done;
        }
        else
        {
            if (Dialogger.CurrentDialog >= 7)
            {
                Trackingtong.MakeAnimPlay(Amminator, DrunkAnim);
            }
        }
    }
    void DispleasedMethod()
    {
        // When the displeased dialog closes, the scene switcher object is enabled and the patron
        // waits again, so another drink can be offered.
        if (Dialogger.enabled == false)
        {
            SceneSwitcher.SetActive(true);
            CurrState = NpcStates.Waiting;
        }
    }
    /// <summary>
    /// Called by the animator when a clip completes. The dialog shown for Pleased and Displeased is
    /// the drink's own set, Dialogs[ID - 9], assigned when the drink was taken.
    /// </summary>
    void DrinkingAnimDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Amminator.AnimationCompleted = null;
        if (Pleased == true)
        {
            if (PleasedAnim != null)
            {
                Amminator.Play(PleasedAnim);
            }
            // The pleased state starts only while the first success flag is unwritten; afterwards
            // the drink's dialog plays as a plain talk, which returns the patron to Waiting.
            if (PlayerPrefs.GetInt(PrefOnSucces[0].PrefName) != PrefOnSucces[0].PrefValue)
            {
                Dialogger.enabled = true;
                CurrState = NpcStates.Pleased;
            }
            else
            {
                Dialogger.enabled = true;
                CurrState = NpcStates.Talking;
            }
        }
        else
        {
            // A wrong drink at or over the threshold leads to Displeased if the drunk flag was
            // already written, and to the Drunk dialog Dialogs[2] otherwise; for example,
            // threshold 5, grade 6 and drunk flag unset give Drunk.
            if (AlcoholGrade >= AlcoholThreshold)
            {
                if (PlayerPrefs.GetInt(PrefOnDrunk[0].PrefName) == PrefOnDrunk[0].PrefValue)
                {
                    if (DispleasedAnim != null)
                    {
                        Amminator.Play(DispleasedAnim);
                    }
                    Dialogger.enabled = true;
                    Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[4].Clip);
                    CurrState = NpcStates.Displeased;
                }
                else
                {
                    Dialogger.Dialogs = Dialogs[2].Dialogs;
                    Dialogger.enabled = true;
                    CurrState = NpcStates.Drunk;
                    
                }                
            }
            else
            {
                // Below the threshold a wrong drink only displeases the patron.
                if (DispleasedAnim != null)
                {
                    Amminator.Play(DispleasedAnim);
                }
                Dialogger.enabled = true;
                Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[4].Clip);
                CurrState = NpcStates.Displeased;
            }
        }
    }
}
