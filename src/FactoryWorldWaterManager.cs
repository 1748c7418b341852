/*
 * Drives a fluid body between a fixed set of heights using up and down wall switches. It also
 * keeps the chosen level in PlayerPrefs so the level survives a reload. At Start it restores the
 * level and sorts each switch's two box colliders into big and small sets. Each frame it waits for
 * the player, then moves the fluid toward TargetLevel while in a moving state, and drops to Idle
 * on arrival. A press marks the switches at once, waits Vals[0] seconds in a coroutine, then
 * changes CurrFluidLevel. After that it refreshes every switch, can move the player to the press
 * height, saves the level and starts the move.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.InputSystem;

public class FactoryWorldWaterManager : MonoBehaviour
{
    /// <summary>
    /// Idle stops all movement; UberM reads Ascending or Descending each frame to choose the move
    /// direction, and LavaSetterM is what sets them.
    /// </summary>
    public enum SalsaStates
    {
        Idle,
        Descending,
        Ascending
    }
    
    /// <summary>
    /// When the loaded scene's name equals this, Start writes 1 under every level key, so the
    /// restore loop ends on the last index.
    /// </summary>
    public string TBurScene;
    /// <summary>
    /// PlayerPrefs keys, one per level and indexed like FluidLevels; PrefSetterM stores 1 under the
    /// active level's key and 0 under the rest.
    /// </summary>
    public List<StringsBuilder> FluidLevelsPref = new List<StringsBuilder>();
    public GameObject FluidObject;
    /// <summary>
    /// World y heights of the fluid, where the list index is the level number; 0 is the bottom end
    /// and Count-1 the top end of the switch range.
    /// </summary>
    public List<FloatsBuilder> FluidLevels = new List<FloatsBuilder>();
    /// <summary>
    /// Index into FluidLevels. A press does not change it right away; it changes only after the
    /// coroutine's Vals[0] delay.
    /// </summary>
    public int CurrFluidLevel;
    /// <summary>
    /// World y the fluid is moving toward; it is set from FluidLevels in the coroutines before the
    /// state leaves Idle.
    /// </summary>
    private float TargetLevel;
    /// <summary>
    /// Y height the player is placed at after a transported press, taken from the switch's Heigh
    /// argument.
    /// </summary>
    private float PlayerPressY;

    /// <summary>
    /// Vals[0] is the delay in seconds before a press takes effect, Vals[1] the move speed in units
    /// per second, and Vals[2] and Vals[3] are handed to the camera shake.
    /// </summary>
    public List<FloatsBuilder> Vals = new List<FloatsBuilder>();

    public string UseableSprite;
    public string PressedSprite;
    public GameObject[] DownerSwitches;
    /// <summary>
    /// The switch sprite and collider arrays are built in CollsFillersM and share one index per
    /// switch, so entry x in each refers to the same switch object.
    /// </summary>
    private tk2dSprite[] DownerSwitchSpritters;
    /// <summary>
    /// First box collider of each switch, enabled while the switch can be pressed; the Small arrays
    /// hold each switch's second collider, enabled while it shows pressed.
    /// </summary>
    private BoxCollider[] DownerSwitchBigColls;
    private BoxCollider[] DownerSwitchSmallColls;
    public GameObject[] UpperSwitches;
    private tk2dSprite[] UpperSwitchSpritters;
    private BoxCollider[] UpperSwitchBigColls;
    private BoxCollider[] UpperSwitchSmallColls;

    public AnimationCurve ShakeCurve;

    private GameObject PlayerS;
    private Explore_Movement Explorer;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public SalsaStates CurrFluidState;
    /// <summary>
    /// When true, no camera shake is played while the fluid moves.
    /// </summary>
    public bool CheckDister;
    public float DisterX;
    public float DisterY;

    public List<AudioClipsBuilder> SoundClips = new List<AudioClipsBuilder>();

    /// <summary>
    /// Stays false until the first SwitchesSettingM call, so the initial switch setup makes no
    /// sound and only later refreshes play SoundClips[1].
    /// </summary>
    private bool SoundPassed;

    /// <summary>
    /// Set true on an Idle frame and cleared on a moving frame.
    /// </summary>
    private bool SoundStopped;

    void Start()
    {
        // StartFluidLevelSetterM must run before CollsFillersM, because CollsFillersM reads the
        // restored CurrFluidLevel to decide whether the down switches start pressed.
        SoundPassed = false;
        StartFluidLevelSetterM();
        CollsFillersM();
    }

    void Update()
    {
        UberM();
    }

    private void UberM()
    {
        // The player lookup is retried every frame until it returns an object; no other work runs
        // before that.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            // On the first frame the player is known, the switches are set to match the current
            // level. This repeats only while Explorer is still null, and the swim failsafe runs
            // once it is found.
            if(Explorer == null)
            {
                SwitchesSettingM();
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            else
            {
                ExplorerSwimFailsafeM();
            }

            switch (CurrFluidState)
            {
                case SalsaStates.Ascending:
                    LavaCamShakeCheckM();
                    LavaAscendingM();
                    if (SoundStopped)
                    {
                        SoundStopped = false;
                    }
                    break;
                
                case SalsaStates.Descending:
                    LavaCamShakeCheckM();
                    LavaDescendingM();
                    if (SoundStopped)
                    {
                        SoundStopped = false;
                    }
                    break;
                
                case SalsaStates.Idle:
                    if(!SoundStopped)
                    {
                        SoundStopped = true;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Clears the player's water flags and turns ground checks back on whenever the player is still
    /// marked InWater but stands fully above the fluid.
    /// </summary>
    private void ExplorerSwimFailsafeM()
    {
        // The 0.1 margin means the player's collider bottom must clear the fluid collider's top by
        // more than 0.1 units before the flags are cleared.
        if (PlayerS.GetComponent<Collider>().bounds.min.y > (FluidObject.GetComponent<Collider>().bounds.max.y + 0.1f) 
            && Explorer.InWater)
        {
            Explorer.WaterBottom = false;
            Explorer.ChuteRelease = false;
            Explorer.DoGroundChecks = true;
            Explorer.InRapidWater = false;
            Explorer.InWater = false;
        }
    }

    private void LavaCamShakeCheckM()
    {
        if (!CheckDister)
        {
            Trackingtong.ShakeTheCamM(Vals[2].ParamValue, Vals[3].ParamValue, ShakeCurve);
        }
    }

    /// <summary>
    /// The fluid stops on the first frame its y is at or below TargetLevel. It is not snapped to
    /// the target, so it can pass it by up to one frame's step. The looping sound started by the
    /// press methods is stopped here.
    /// </summary>
    private void LavaDescendingM()
    {
        SalsaMovingM(Vector3.down);

        if (FluidObject.transform.position.y <= TargetLevel)
        {
            Trackingtong.StopLoopedInSecondary();
            
            PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Floating);

            CurrFluidState = SalsaStates.Idle;
        }
    }

    /// <summary>
    /// Mirror of LavaDescendingM: the fluid stops on the first frame y reaches or exceeds
    /// TargetLevel, then the looping sound stops and the state returns to Idle.
    /// </summary>
    private void LavaAscendingM()
    {
        SalsaMovingM(Vector3.up);

        if (FluidObject.transform.position.y >= TargetLevel)
        {
            Trackingtong.StopLoopedInSecondary();
            
            PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Floating);

            CurrFluidState = SalsaStates.Idle;
        }
    }

    /// <summary>
    /// Translate uses the object's local space by default. For example, Vals[1] = 2 and deltaTime =
    /// 0.02 move the fluid 0.04 units this frame.
    /// </summary>
    private void SalsaMovingM(Vector3 Direction)
    {
        FluidObject.transform.Translate(Vals[1].ParamValue * Direction 
                                                                    * Time.deltaTime);
    }

    /// <summary>
    /// Brings every switch in line with CurrFluidLevel. With 3 levels, level 0 shows the down
    /// switches pressed and the up switches usable, level 2 shows the reverse, and level 1 shows
    /// both usable.
    /// </summary>
    private void SwitchesSettingM()
    {
        if (SoundPassed)
        {
            Trackingtong.PlayOneShotOnSecondary(SoundClips[1].Clip);
        }
        else
        {
            SoundPassed = true;
        }
        
        // At or below the bottom index the down switches show pressed: their small colliders are
        // enabled and their big ones disabled.
        if (CurrFluidLevel <= 0)
        {
            SetSpriteInSpriters(DownerSwitchSpritters, PressedSprite);
            CollidersAblerAndDisabler(DownerSwitchSmallColls, DownerSwitchBigColls);

            SetSpriteInSpriters(UpperSwitchSpritters, UseableSprite);
            CollidersAblerAndDisabler(UpperSwitchBigColls, UpperSwitchSmallColls);
        } 
        else if(CurrFluidLevel >= FluidLevels.Count-1)
        {
            // At or above the top index, Count-1, the up switches show pressed and the down
            // switches usable.
            SetSpriteInSpriters(DownerSwitchSpritters, UseableSprite);
            CollidersAblerAndDisabler(DownerSwitchBigColls, DownerSwitchSmallColls);

            SetSpriteInSpriters(UpperSwitchSpritters, PressedSprite);
            CollidersAblerAndDisabler(UpperSwitchSmallColls, UpperSwitchBigColls);
        }
        else
        {
            // For a middle level both sets show usable with their big colliders enabled, apart
            // from the target-level override inside the helpers.
            SetSpriteInSpriters(DownerSwitchSpritters, UseableSprite);
            CollidersAblerAndDisabler(DownerSwitchBigColls, DownerSwitchSmallColls);

            SetSpriteInSpriters(UpperSwitchSpritters, UseableSprite);
            CollidersAblerAndDisabler(UpperSwitchBigColls, UpperSwitchSmallColls);
        }
    }

    /// <summary>
    /// For each index x it enables ToEnable[x] and disables ToDisable[x]; this relies on both
    /// arrays following the same switch order.
    /// </summary>
    private void CollidersAblerAndDisabler(BoxCollider[] ToEnable, BoxCollider[] ToDisable)
    {
        for (int x = 0; x < ToEnable.Length; x++)
        {
            // Override case: a switch with FactoryFluidSwitchScr set to TargetLevel and Upper
            // stays pressed once CurrFluidLevel is at or above its TargetLevel, whatever array
            // pair is passed in.
            if (ToEnable[x].GetComponent<FactoryFluidSwitchScr>())
            {
                if (ToEnable[x].GetComponent<FactoryFluidSwitchScr>().PressType == FactoryFluidSwitchScr.PressesType.TargetLevel)
                {
                    if (ToEnable[x].GetComponent<FactoryFluidSwitchScr>().Direction == FactoryFluidSwitchScr.Directions.Upper)
                    {
                        if (CurrFluidLevel >= ToEnable[x].GetComponent<FactoryFluidSwitchScr>().TargetLevel)
                        {
                            // The first collider is disabled and the second enabled on the switch
                            // object. This is the same first and second order CollsArrayGetter
                            // used to fill the big and small arrays, so the switch is held in its
                            // pressed collider state.
                            BoxCollider[] TempCollArray = ToEnable[x].gameObject.GetComponents<BoxCollider>();

                            TempCollArray[0].enabled = false;
                            TempCollArray[1].enabled = true;
                        }
                        else
                        {
                            ToEnable[x].enabled = true;
                            ToDisable[x].enabled = false;
                        }
                    }
                    else
                    {
                        ToEnable[x].enabled = true;
                        ToDisable[x].enabled = false;
                    }
                }
                else
                {
                    ToEnable[x].enabled = true;
                    ToDisable[x].enabled = false;
                }
            }
            else
            {
                ToEnable[x].enabled = true;
                ToDisable[x].enabled = false;
            }
        }
    }

    /// <summary>
    /// Gives every sprite SpriteName, except that an Upper TargetLevel switch whose target level
    /// has been reached always gets PressedSprite. For example, with TargetLevel 2, levels 2 and
    /// higher show pressed even during a general reset to usable.
    /// </summary>
    private void SetSpriteInSpriters(tk2dSprite[] Spriters, string SpriteName)
    {
        for (int x = 0; x < Spriters.Length; x++)
        {
            if (Spriters[x].GetComponent<FactoryFluidSwitchScr>())
            {
                if (Spriters[x].GetComponent<FactoryFluidSwitchScr>().PressType == FactoryFluidSwitchScr.PressesType.TargetLevel)
                {
                    if (Spriters[x].GetComponent<FactoryFluidSwitchScr>().Direction ==
                        FactoryFluidSwitchScr.Directions.Upper)
                    {
                        if (CurrFluidLevel >= Spriters[x].GetComponent<FactoryFluidSwitchScr>().TargetLevel)
                        {
                            Spriters[x].SetSprite(PressedSprite);
                        }
                        else
                        {
                            Spriters[x].SetSprite(SpriteName);
                        }
                    }
                    else
                    {
                        Spriters[x].SetSprite(SpriteName);
                    }
                }
                else
                {
                    Spriters[x].SetSprite(SpriteName);
                }
            }
            else
            {
                Spriters[x].SetSprite(SpriteName);
            }
        }
    }
    
    /// <summary>
    /// Handles a one-step down press. It stores the press height, locks the player in Interacting
    /// if TransportPlayer is set, and marks the down switches pressed. It then plays the press
    /// one-shot and the looping move sound, and hands off to SetterWaiterR with -1.
    /// </summary>
    public void DownSwitchPressM(float Heigh, bool TransportPlayer)
    {
        PlayerPressY = Heigh;
        if (TransportPlayer)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
        
        // The switches change at once, but the level itself only changes after the Vals[0] delay
        // inside the coroutine.
        SetSpriteInSpriters(DownerSwitchSpritters, PressedSprite);
        CollidersAblerAndDisabler(DownerSwitchSmallColls, DownerSwitchBigColls);

        // SoundClips[0] is a one-shot. SoundClips[2] loops on the secondary source until
        // LavaDescendingM or LavaAscendingM stops it on arrival.
        Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
        Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);
        
        StartCoroutine(SetterWaiterR(-1, true, TransportPlayer));
    }

    /// <summary>
    /// Up counterpart of DownSwitchPressM: it marks the up switches pressed and runs SetterWaiterR
    /// with +1.
    /// </summary>
    public void UpSwitchPressM(float Heigh, bool TransportPlayer)
    {
        PlayerPressY = Heigh;
        
        if (TransportPlayer)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
        
        SetSpriteInSpriters(UpperSwitchSpritters, PressedSprite);
        CollidersAblerAndDisabler(UpperSwitchSmallColls, UpperSwitchBigColls);

        Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
        Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);

        StartCoroutine(SetterWaiterR(1, false, TransportPlayer));
    }

    /// <summary>
    /// Same as DownSwitchPressM, except the coroutine jumps straight to level MakeLevel instead of
    /// stepping by one.
    /// </summary>
    public void DownSwitchPressM2(float Heigh, bool TransportPlayer, int MakeLevel)
    {
        PlayerPressY = Heigh;
        
        if (TransportPlayer)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
        
        SetSpriteInSpriters(DownerSwitchSpritters, PressedSprite);
        CollidersAblerAndDisabler(DownerSwitchSmallColls, DownerSwitchBigColls);

        Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
        Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);
        
        StartCoroutine(SetterWaiterR2(MakeLevel, true, TransportPlayer));
    }

    /// <summary>
    /// Up counterpart of DownSwitchPressM2; the direction of travel is still decided in
    /// SetterWaiterR2 by comparing the old and new level.
    /// </summary>
    public void UpSwitchPressM2(float Heigh, bool TransportPlayer, int MakeLevel)
    {
        PlayerPressY = Heigh;
        
        if (TransportPlayer)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
        
        SetSpriteInSpriters(UpperSwitchSpritters, PressedSprite);
        CollidersAblerAndDisabler(UpperSwitchSmallColls, UpperSwitchBigColls);

        Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
        Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);

        StartCoroutine(SetterWaiterR2(MakeLevel, false, TransportPlayer));
    }

    /// <summary>
    /// Moves to absolute level ToLevel. TransportPlayer is set to false right away, so on this path
    /// the player is neither locked nor repositioned.
    /// </summary>
    public void DownSwitchPressM3(int ToLevel, float Heigh, bool TransportPlayer)
    {
        PlayerPressY = Heigh;

        TransportPlayer = false;
        
        if (TransportPlayer)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
        
        SetSpriteInSpriters(DownerSwitchSpritters, PressedSprite);
        CollidersAblerAndDisabler(DownerSwitchSmallColls, DownerSwitchBigColls);

        Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
        Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);

        StartCoroutine(SetterWaiterR3(ToLevel, true, TransportPlayer));
    }

    /// <summary>
    /// Up counterpart of DownSwitchPressM3, with the same forced false TransportPlayer.
    /// </summary>
    public void UpSwitchPressM3(int ToLevel, float Heigh, bool TransportPlayer)
    {
        PlayerPressY = Heigh;

        TransportPlayer = false;
        
        if (TransportPlayer)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
        
        SetSpriteInSpriters(UpperSwitchSpritters, PressedSprite);
        CollidersAblerAndDisabler(UpperSwitchSmallColls, UpperSwitchBigColls);

        Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
        Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);

        StartCoroutine(SetterWaiterR3(ToLevel, false, TransportPlayer));
    }
    
    /// <summary>
    /// Runs after the delay. It shifts the level by Modder, refreshes the switches, which plays
    /// SoundClips[1] now that SoundPassed is true, and then moves the player if asked. Last, it
    /// saves the level and starts the fluid in the direction Modder gives.
    /// </summary>
    private IEnumerator SetterWaiterR(int Modder, bool Down, bool Transporter)
    {
        yield return new WaitForSeconds(Vals[0].ParamValue);
        
        CurrFluidLevel += Modder;
        
        SwitchesSettingM();

        if (Transporter)
        {
            // The player is moved only if the new level is not the end being moved toward. For
            // example, going down from 1 to 0 leaves the player where they are, while going down
            // from 2 to 1 sets their y to PlayerPressY.
            if (Down && CurrFluidLevel > 0)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x,
                                                        PlayerPressY, PlayerS.transform.position.z);
            }
            else if (!Down && CurrFluidLevel < FluidLevels.Count-1)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x,
                                                        PlayerPressY, PlayerS.transform.position.z);
            }
        }

        // TargetLevel has to be set before LavaSetterM leaves Idle; otherwise the first moving
        // frame would compare against the previous target.
        TargetLevel = FluidLevels[CurrFluidLevel].ParamValue;
        PrefSetterM(CurrFluidLevel);
        
        // The sign of Modder picks the direction: -1 gives Descending and +1 gives Ascending.
        LavaSetterM(Modder);
        
        if (Transporter)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }
    }
    
    /// <summary>
    /// Like SetterWaiterR, but it sets CurrFluidLevel to the absolute index Modder. The direction
    /// then comes from comparing it with the level saved beforehand.
    /// </summary>
    private IEnumerator SetterWaiterR2(int Modder, bool Down, bool Transporter)
    {
        yield return new WaitForSeconds(Vals[0].ParamValue);

        int TemperER = CurrFluidLevel;
        
        CurrFluidLevel = Modder;
        
        SwitchesSettingM();

        if (Transporter)
        {
            if (Down && CurrFluidLevel > 0)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x,
                                                                PlayerPressY, PlayerS.transform.position.z);
            }
            else if (!Down && CurrFluidLevel < FluidLevels.Count-1)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x,
                                                                 PlayerPressY, PlayerS.transform.position.z);
            }
        }

        TargetLevel = FluidLevels[CurrFluidLevel].ParamValue;
        PrefSetterM(CurrFluidLevel);
        // A lower new level descends. An equal or higher one ascends, so pressing for the current
        // level counts as upward and usually stops at once, because y already meets TargetLevel.
        if (TemperER > CurrFluidLevel)
        {
            LavaSetterM(-1);
        }
        else
        {
            LavaSetterM(1);
        }
        
        if (Transporter)
        {
            // Restores Exploring, like SetterWaiterR.
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }
    }
    
    /// <summary>
    /// Same sequence as SetterWaiterR2, used by the M3 press methods.
    /// </summary>
    private IEnumerator SetterWaiterR3(int Modder, bool Down, bool Transporter)
    {
        yield return new WaitForSeconds(Vals[0].ParamValue);

        int TemperER = CurrFluidLevel;
        
        CurrFluidLevel = Modder;
        
        SwitchesSettingM();

        if (Transporter)
        {
            if (Down && CurrFluidLevel > 0)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x,
                                                                PlayerPressY, PlayerS.transform.position.z);
            }
            else if (!Down && CurrFluidLevel < FluidLevels.Count-1)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x,
                                                                 PlayerPressY, PlayerS.transform.position.z);
            }
        }

        TargetLevel = FluidLevels[CurrFluidLevel].ParamValue;
        PrefSetterM(CurrFluidLevel);
        
        if (TemperER > CurrFluidLevel)
        {
            LavaSetterM(-1);
        }
        else
        {
            LavaSetterM(1);
        }

        if (Transporter)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
    }

    /// <summary>
    /// Zero and positive values both give Ascending; only negative values give Descending.
    /// </summary>
    private void LavaSetterM(int Val)
    {
        if (Val >= 0)
        {
            CurrFluidState = SalsaStates.Ascending;
        }
        else
        {
            CurrFluidState = SalsaStates.Descending;
        }
    
        PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Moving);
    }
    
    private void LavaSetterM2(int Val)
    {
        if (Val >= 0)
        {
            CurrFluidState = SalsaStates.Ascending;
        }
        else
        {
            CurrFluidState = SalsaStates.Descending;
        }
    
        PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Moving);
    }

    private void PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates ToState)
    {
    }

    /// <summary>
    /// Restores the saved level. It loops over every key, and each key holding 1 overwrites
    /// CurrFluidLevel and snaps the fluid's y to that level. For example, if keys 0 and 2 both hold
    /// 1, the result is level 2.
    /// </summary>
    private void StartFluidLevelSetterM()
    {
        for (int x = 0; x < FluidLevelsPref.Count; x++)
        {
            if(TBurScene != null && Application.loadedLevelName == TBurScene)
            {
                PlayerPrefs.SetInt(FluidLevelsPref[x].Text, 1);
            }
            
            if (PlayerPrefs.GetInt(FluidLevelsPref[x].Text) == 1)
            {
                CurrFluidLevel = x;
                
                // CurrFluidLevel is clamped to Count-1 when FluidLevelsPref has more entries than
                // FluidLevels.
                if (CurrFluidLevel > FluidLevels.Count-1)
                {
                    CurrFluidLevel = FluidLevels.Count-1;
                }
                
                FluidObject.transform.position = new Vector3(FluidObject.transform.position.x, FluidLevels[x].ParamValue,
                    FluidObject.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Splits the switches' box colliders into big and small arrays, fills the sprite arrays, and
    /// presses the down switches if the restored level is 0.
    /// </summary>
    private void CollsFillersM()
    {
        bool Larger = true;

        // Each switch is given two slots. Colliders are copied in per-switch order, and a switch
        // with more than two colliders can fill slots meant for the next one.
        BoxCollider[] DownerTempCollArray = new BoxCollider[DownerSwitches.Length * 2];
        CollsArrayGetter(ref DownerTempCollArray, DownerSwitches);
        DownerSwitchBigColls = new BoxCollider[DownerSwitches.Length];
        DownerSwitchSmallColls = new BoxCollider[DownerSwitches.Length];

        BoxCollider[] UpperTempCollArray = new BoxCollider[UpperSwitches.Length * 2];
        CollsArrayGetter(ref UpperTempCollArray, UpperSwitches);
        UpperSwitchBigColls = new BoxCollider[UpperSwitches.Length];
        UpperSwitchSmallColls = new BoxCollider[UpperSwitches.Length];
        
        bool LargerOrSmaller = false;

        // Positions alternate between arrays. With switches A and B holding A0, A1, B0, B1, the
        // result is big = [A0, B0] and small = [A1, B1]. Larger is always true, so the else branch
        // takes every odd position.
        for (int x = 0; x < DownerTempCollArray.Length; x++)
        {
            if (!LargerOrSmaller)
            {
                for (int y = 0; y < DownerSwitchBigColls.Length; y++)
                {
                    if (DownerSwitchBigColls[y] == null)
                    {
                        DownerSwitchBigColls[y] = DownerTempCollArray[x];
                        break;
                    }
                }
            }
            else if(LargerOrSmaller == Larger)
            {
                for (int y = 0; y < DownerSwitchSmallColls.Length; y++)
                {
                    if (DownerSwitchSmallColls[y] == null)
                    {
                        DownerSwitchSmallColls[y] = DownerTempCollArray[x];
                        break;
                    }
                }
            }

            LargerOrSmaller = !LargerOrSmaller;
        }
        
        LargerOrSmaller = false;
        
        for (int x = 0; x < UpperTempCollArray.Length; x++)
        {
            if (!LargerOrSmaller)
            {
                for (int y = 0; y < UpperSwitchBigColls.Length; y++)
                {
                    if (UpperSwitchBigColls[y] == null)
                    {
                        UpperSwitchBigColls[y] = UpperTempCollArray[x];
                        break;
                    }
                }
            }
            else if(LargerOrSmaller == Larger)
            {
                for (int y = 0; y < UpperSwitchSmallColls.Length; y++)
                {
                    if (UpperSwitchSmallColls[y] == null)
                    {
                        UpperSwitchSmallColls[y] = UpperTempCollArray[x];
                        break;
                    }
                }
            }

            LargerOrSmaller = !LargerOrSmaller;
        }

        DownerSwitchSpritters = new tk2dSprite[DownerSwitches.Length];
        UpperSwitchSpritters = new tk2dSprite[UpperSwitches.Length];

        for (int x = 0; x < DownerSwitches.Length; x++)
        {
            DownerSwitchSpritters[x] = DownerSwitches[x].GetComponent<tk2dSprite>();
        }
        
        for (int x = 0; x < UpperSwitches.Length; x++)
        {
            UpperSwitchSpritters[x] = UpperSwitches[x].GetComponent<tk2dSprite>();
        }
        
        // Only the bottom end is set here; the full switch state is set later by SwitchesSettingM
        // once the player is found.
        if (CurrFluidLevel == 0)
        {
            SetSpriteInSpriters(DownerSwitchSpritters, PressedSprite);
            CollidersAblerAndDisabler(DownerSwitchSmallColls, DownerSwitchBigColls);
        }
    }

    /// <summary>
    /// Copies every BoxCollider of each object, in order, into the first empty slot of CollsArray.
    /// Colliders that find no empty slot are dropped.
    /// </summary>
    private void CollsArrayGetter(ref BoxCollider[] CollsArray, GameObject[] ObtsArray)
    {
        for (int x = 0; x < ObtsArray.Length; x++)
        {
            BoxCollider[] FoundColliders = ObtsArray[x].GetComponents<BoxCollider>();
            for (int y = 0; y < FoundColliders.Length; y++)
            {
                for (int z = 0; z < CollsArray.Length; z++)
                {
                    if (CollsArray[z] == null)
                    {
                        CollsArray[z] = FoundColliders[y];
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keeps exactly one key at 1. Every key is first zeroed, then ActiveLevel's key is set, which
    /// is what StartFluidLevelSetterM reads back.
    /// </summary>
    private void PrefSetterM(int ActiveLevel)
    {
        for (int x = 0; x < FluidLevelsPref.Count; x++)
        {
            PlayerPrefs.SetInt(FluidLevelsPref[x].Text, 0);
        }

        PlayerPrefs.SetInt(FluidLevelsPref[ActiveLevel].Text, 1);
    }
}
