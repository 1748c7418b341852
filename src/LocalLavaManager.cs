/*
 * Moves a lava object between a list of fixed heights when switches are pressed. A press method
 * records the request, starts the lava loop sound and sets a delay timer. Each frame, UberM waits
 * for that timer to pass. EndCount1 or EndCount2 then changes the current level, resets both
 * switches and sets the lava Ascending or Descending. While it moves, the lava is pushed at a
 * fixed speed and the camera shakes; on reaching the target height the platforms float again, the
 * loop stops and the state returns to Idle. Counting blocks any new press until the delay ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LocalLavaManager : MonoBehaviour
{
    /// <summary>
    /// True from a press until its delay has run out. Every press method ignores calls while it is
    /// set, so only one press is ever pending.
    /// </summary>
    public bool Counting;
    /// <summary>
    /// Time.time at which the pending press takes effect: the press time plus Vals[0]. A press at
    /// 10.0 with a delay of 0.5 is applied on the first frame after 10.5.
    /// </summary>
    private float MaxTimeHolder;

    public GameObject LavaObject;
    /// <summary>
    /// Lava heights in world Y, indexed by CurrSalsaLevel. SwitchesSettingM treats index 0 as the
    /// bottom and Count - 1 as the top.
    /// </summary>
    public List<FloatsBuilder> SalsaLevels = new List<FloatsBuilder>();
    /// <summary>
    /// The end routines use this to index SalsaLevels directly, so presses must keep it within
    /// 0..SalsaLevels.Count - 1.
    /// </summary>
    public int CurrSalsaLevel;
    /// <summary>
    /// Height the lava moves toward, copied from SalsaLevels when a press is applied.
    /// </summary>
    private float TargetLevel;
    /// <summary>
    /// Each entry must carry LavaPlatBeahaviour; PlatformsSetterM switches them to Moving and
    /// Floating together with the lava.
    /// </summary>
    public GameObject[] Platforms;

    /// <summary>
    /// Y the player is put back to after the level changes, when the press asked for transport.
    /// </summary>
    private float PlayerPressY;

    public GameObject DownerSwitch;
    private tk2dSprite DownerSwitchSpritter;
    private BoxCollider DownerSwitchBigColl;
    private BoxCollider DownerSwitchSmallColl;

    public GameObject UpperSwitch;
    private tk2dSprite UpperSwitchSpritter;
    private BoxCollider UpperSwitchBigColl;
    private BoxCollider UpperSwitchSmallColl;

    public AnimationCurve ShakeCurve;

    /// <summary>
    /// Found lazily by UberM; nothing else runs until the player exists.
    /// </summary>
    GameObject PlayerS;
    Explore_Movement Explorer;

    public List<FloatsBuilder> Vals = new List<FloatsBuilder>();
    // 0: Execution Time
    // 1: Speed
    //2: Time to shake
    //3: Intensity

    public SalsaStates CurrSalsaState;
    /// <summary>
    /// Chooses the end routine: PressMode1 adds Moddert to the level, PressMode2 sets the level to
    /// Moddert.
    /// </summary>
    public PressModes PressMode;

    public List<AudioClipsBuilder> SoundClips = new List<AudioClipsBuilder>();
    // 0: Press
    // 2: Lava Loop

    public bool CheckDister;
    /// <summary>
    /// With CheckDister set, shake and loop sound happen only while the player is inside a box
    /// around the lava's position, DisterX to each side and DisterY above and below.
    /// </summary>
    public float DisterX;
    public float DisterY;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Whether the pending press asked for sound; the press clip plays again when the delay ends.
    /// </summary>
    bool SoundedPressed;
    /// <summary>
    /// Set only when the loop was started under the distance check, so the loop can still be
    /// stopped after the player has left the box.
    /// </summary>
    bool Sounding;

    private void Start()
    {
        Sounding = false;
        Counting = false;
        BoxCollider[] Bikers = new BoxCollider[2];

        // GetComponents returns colliders in component order; index 0 is used as the big collider
        // and 1 as the small one, so each switch needs at least two in that order.
        Bikers = DownerSwitch.GetComponents<BoxCollider>();
        DownerSwitchBigColl = Bikers[0];
        DownerSwitchSmallColl = Bikers[1];

        Bikers = UpperSwitch.GetComponents<BoxCollider>();
        UpperSwitchBigColl = Bikers[0];
        UpperSwitchSmallColl = Bikers[1];

        DownerSwitchSpritter = DownerSwitch.GetComponent<tk2dSprite>();
        UpperSwitchSpritter = UpperSwitch.GetComponent<tk2dSprite>();
    }
    private void Update()
    {
        UberM();
    }
    private void UberM()
    {
        // Until a player is found, the search result is stored and the rest of the frame is
        // skipped.
        if(PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
            return;
        }
        // On the first frame with a player, both switches are set from CurrSalsaLevel and Explorer
        // is cached for the press methods.
        if (Explorer == null)
        {
            SwitchesSettingM();
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }

        switch (CurrSalsaState)
        {
            case SalsaStates.Idle:
                // Once the delay has passed, the pending press is applied and Counting is cleared
                // so switches work again.
                if (Counting && Time.time > MaxTimeHolder)
                {
                    switch (PressMode)
                    {
                        case PressModes.PressMode1:
                            EndCount1();
                            break;
                        case PressModes.PressMode2:
                            EndCount2();
                            break;
                    }
                    if(SoundedPressed)
                    {
                        Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
                    }
                    Counting = false;
                    return;
                }
                
                break;
            // The shake is requested every frame, so it lasts as long as the lava moves.
            case SalsaStates.Ascending:
                LavaCamShakeCheckM();
                LavaAscendingM();
                    break;
            case SalsaStates.Descending:
                LavaCamShakeCheckM();
                LavaDescendingM();
                    break;
        }
    }
    private void LavaCamShakeCheckM()
    {
        if (!CheckDister)
        {
            Trackingtong.ShakeTheCamM(Vals[2].ParamValue, Vals[3].ParamValue, ShakeCurve);
        }
        else
        {
            if (PlayerS.transform.position.x <= LavaObject.transform.position.x + DisterX && PlayerS.transform.position.x >= LavaObject.transform.position.x - DisterX && PlayerS.transform.position.y <= LavaObject.transform.position.y + DisterY && PlayerS.transform.position.y >= LavaObject.transform.position.y - DisterY)
            {
                Trackingtong.ShakeTheCamM(Vals[2].ParamValue, Vals[3].ParamValue, ShakeCurve);
            }
        }
    }
    private void LavaDescendingM()
    {
        SalsaMovingM(Vector3.down);
        // The check runs after the move, so the lava can pass TargetLevel by up to one frame's
        // step (speed × deltaTime) and is left there.
        if(LavaObject.transform.position.y <= TargetLevel)
        {
            PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Floating);
            CheckIfStopSoundM();
            CurrSalsaState = SalsaStates.Idle;
        }
    }
    private void LavaAscendingM()
    {
        SalsaMovingM(Vector3.up);
        if (LavaObject.transform.position.y >= TargetLevel)
        {
            PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Floating);
            CheckIfStopSoundM();
            CurrSalsaState = SalsaStates.Idle;
        }
    }
    private void SalsaMovingM(Vector3 Direction)
    {
        // Vals[1] is the speed in units per second, scaled by frame time.
        LavaObject.transform.Translate(Vals[1].ParamValue * Direction * Time.deltaTime);
    }
    /// <summary>
    /// At the bottom level the down switch shows pressed (sprite 2, small collider) and the up
    /// switch ready; at the top it is the reverse; in between both are ready. With three levels,
    /// level 0 disables down, 2 disables up and 1 enables both.
    /// </summary>
    private void SwitchesSettingM()
    {
        if(CurrSalsaLevel <= 0)
        {
            DownerSwitchSpritter.SetSprite("Local lava switch 2");
            DownerSwitchBigColl.enabled = false;
            DownerSwitchSmallColl.enabled = true;

            UpperSwitchSpritter.SetSprite("Local lava switch 1");
            UpperSwitchBigColl.enabled = true;
            UpperSwitchSmallColl.enabled = false;

            return;
        }
        if (CurrSalsaLevel >= SalsaLevels.Count - 1)
        {
            DownerSwitchSpritter.SetSprite("Local lava switch 1");
            DownerSwitchBigColl.enabled = true;
            DownerSwitchSmallColl.enabled = false;

            UpperSwitchSpritter.SetSprite("Local lava switch 2");
            UpperSwitchBigColl.enabled = false;
            UpperSwitchSmallColl.enabled = true;

            return;
        }
        DownerSwitchSpritter.SetSprite("Local lava switch 1");
        DownerSwitchBigColl.enabled = true;
        DownerSwitchSmallColl.enabled = false;

        UpperSwitchSpritter.SetSprite("Local lava switch 1");
        UpperSwitchBigColl.enabled = true;
        UpperSwitchSmallColl.enabled = false;
    }

    /// <summary>
    /// Asks to lower the lava by one level, applied by EndCount1 after Vals[0] seconds. With
    /// TransportPlayer the player is held in Interacting until then and moved back to Y = Heigh.
    /// </summary>
    public void DownSwitchPressM(float Heigh, bool TransportPlayer, bool Sound)
    {
        if (!Counting)
        {
            PlayerPressY = Heigh;
            if (TransportPlayer)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            }

            if (DownerSwitchSpritter != null)
            {
                DownerSwitchSpritter.SetSprite("Local lava switch 2");
            }
            SoundedPressed = Sound;
            if (SoundedPressed)
            {
                Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
            }

            if (DownerSwitchBigColl != null)
            {
                DownerSwitchBigColl.enabled = false;
                DownerSwitchSmallColl.enabled = true;
            }

            // Read by EndCount1: -1 lowers the level by one and makes the lava descend.
            Moddert = -1;
            Downt = false;
            Transportert = TransportPlayer;
            MaxTimeHolder = Time.time + Vals[0].ParamValue;
            // The loop starts at press time, before the lava moves, and is stopped when the lava
            // reaches its target.
            CheckIfPlaySoundM();
            PressMode = PressModes.PressMode1;
            Counting = true;
        }
    }
    private void CheckIfPlaySoundM()
    {
        if (!CheckDister)
        {
            Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);
        }
        else
        {
            if (PlayerS.transform.position.x <= LavaObject.transform.position.x + DisterX && PlayerS.transform.position.x >= LavaObject.transform.position.x - DisterX && PlayerS.transform.position.y <= LavaObject.transform.position.y + DisterY && PlayerS.transform.position.y >= LavaObject.transform.position.y - DisterY)
            {
                Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);
                Sounding = true;
            }
        }
    }
    /// <summary>
    /// Stops the loop if it was started without the distance check, if the player is inside the
    /// box, or if Sounding shows it was started under the check.
    /// </summary>
    private void CheckIfStopSoundM()
    {
        if (!CheckDister)
        {
            Trackingtong.StopLoopedInSecondary();
        }
        else
        {
            if (PlayerS.transform.position.x <= LavaObject.transform.position.x + DisterX && PlayerS.transform.position.x >= LavaObject.transform.position.x - DisterX && PlayerS.transform.position.y <= LavaObject.transform.position.y + DisterY && PlayerS.transform.position.y >= LavaObject.transform.position.y - DisterY)
            {
                Trackingtong.StopLoopedInSecondary();
                Sounding = false;
            }
            else
            {
                if (Sounding)
                {
                    Trackingtong.StopLoopedInSecondary();
                    Sounding = false;
                }
            }
        }
    }
    /// <summary>
    /// Same flow as DownSwitchPressM, but Moddert = 1 raises the level by one.
    /// </summary>
    public void UpSwitchPressM(float Heigh, bool TransportPlayer, bool Sound)
    {
        if (!Counting)
        {
            PlayerPressY = Heigh;
            if (TransportPlayer)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            }

            if (UpperSwitchSpritter != null)
            {
                UpperSwitchSpritter.SetSprite("Local lava switch 2");
            }
            SoundedPressed = Sound;
            if (SoundedPressed)
            {
                Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
            }

            UpperSwitchBigColl.enabled = false;
            UpperSwitchSmallColl.enabled = true;

            Moddert = 1;
            Downt = false;
            Transportert = TransportPlayer;
            MaxTimeHolder = Time.time + Vals[0].ParamValue;
            CheckIfPlaySoundM();
            PressMode = PressModes.PressMode1;
            Counting = true;
        }
    }
    /// <summary>
    /// Absolute form: MakeLevel becomes the new CurrSalsaLevel in EndCount2, and the direction
    /// comes from comparing it with the old level.
    /// </summary>
    public void DownSwitchPressM2(float Heigh, bool TransportPlayer, int MakeLevel, bool Sound)
    {
        if (!Counting)
        {
            PlayerPressY = Heigh;
            if (TransportPlayer)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            }

            if (DownerSwitchSpritter != null)
            {
                DownerSwitchSpritter.SetSprite("Local lava switch 2");
            }
            SoundedPressed = Sound;
            if (SoundedPressed)
            {
                Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
            }

            DownerSwitchBigColl.enabled = false;
            DownerSwitchSmallColl.enabled = true;

            Moddert = MakeLevel;
            Downt = false;
            Transportert = TransportPlayer;
            MaxTimeHolder = Time.time + Vals[0].ParamValue;
            CheckIfPlaySoundM();
            PressMode = PressModes.PressMode2;
            Counting = true;
        }
    }
    public void UpSwitchPressM2(float Heigh, bool TransportPlayer, int MakeLevel, bool Sound)
    {
        if (!Counting)
        {
            PlayerPressY = Heigh;
            if (TransportPlayer)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            }

            if (UpperSwitchSpritter != null)
            {
                UpperSwitchSpritter.SetSprite("Local lava switch 2");
            }
            SoundedPressed = Sound;
            if (SoundedPressed)
            {
                Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
            }

            UpperSwitchBigColl.enabled = false;
            UpperSwitchSmallColl.enabled = true;

            Moddert = MakeLevel;
            Downt = false;
            Transportert = TransportPlayer;
            MaxTimeHolder = Time.time + Vals[0].ParamValue;
            CheckIfPlaySoundM();
            PressMode = PressModes.PressMode2;
            Counting = true;
        }
    }

    private IEnumerator SetterWaiterR(int Modder, bool Down, bool Transporter)
    {
        yield return new WaitForSeconds(Vals[0].ParamValue);
        CurrSalsaLevel += Modder;
        SwitchesSettingM();
        if (Transporter)
        {
            if (Down && CurrSalsaLevel > 0)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
            else if (!Down && CurrSalsaLevel < SalsaLevels.Count - 1)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
        }
        TargetLevel = SalsaLevels[CurrSalsaLevel].ParamValue;


        LavaSetterM(Modder);
        if (Transporter)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }
    }
    int Moddert;
    bool Downt;
    bool Transportert;
    /// <summary>
    /// Level 1 with Moddert -1 becomes level 0, TargetLevel becomes SalsaLevels[0].ParamValue and
    /// the state Descending. The switches are refreshed before the player is moved and released
    /// back to Exploring.
    /// </summary>
    private void EndCount1()
    {
        CurrSalsaLevel += Moddert;
        SwitchesSettingM();
        // Every press method sets Downt to false, so the player is moved only when the new level
        // is below the top.
        if (Transportert)
        {
            if (Downt && CurrSalsaLevel > 0)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
            else if (!Downt && CurrSalsaLevel < SalsaLevels.Count - 1)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
        }
        TargetLevel = SalsaLevels[CurrSalsaLevel].ParamValue;


        LavaSetterM(Moddert);
        if (Transportert)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }
    }
    /// <summary>
    /// The old level is kept in Sucker to choose the direction. From level 3 to Moddert 1, 3 &gt; 1
    /// gives Descending. Equal levels give Ascending, and the lava stops after one step because it
    /// is already at or above the target.
    /// </summary>
    private void EndCount2()
    {
        int Sucker = CurrSalsaLevel;
        CurrSalsaLevel = Moddert;
        SwitchesSettingM();
        if (Transportert)
        {
            if (Downt && CurrSalsaLevel > 0)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
            else if (!Downt && CurrSalsaLevel < SalsaLevels.Count - 1)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
        }
        TargetLevel = SalsaLevels[CurrSalsaLevel].ParamValue;

        if (Sucker > CurrSalsaLevel)
        {
            LavaSetterM(-1);
        }
        else
        {
            LavaSetterM(1);
        }

        if (Transportert)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }
    }
    private IEnumerator SetterWaiterR2(int Modder, bool Down, bool Transporter)
    {
        yield return new WaitForSeconds(Vals[0].ParamValue);
        int Sucker = CurrSalsaLevel;
        CurrSalsaLevel = Modder;
        SwitchesSettingM();
        if (Transporter)
        {
            if (Down && CurrSalsaLevel > 0)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
            else if (!Down && CurrSalsaLevel < SalsaLevels.Count - 1)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
        }
        TargetLevel = SalsaLevels[CurrSalsaLevel].ParamValue;

        if (Sucker > CurrSalsaLevel)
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
    /// Zero and positive values give Ascending, negative values give Descending; the platforms are
    /// set Moving along with the lava.
    /// </summary>
    private void LavaSetterM(int Val)
    {
        if (Val >= 0)
        {
            CurrSalsaState = SalsaStates.Ascending;
        }
        else
        {
            CurrSalsaState = SalsaStates.Descending;
        }
        PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Moving);
    }
    private void LavaSetterM2(int Val)
    {
        if (Val >= 0)
        {
            CurrSalsaState = SalsaStates.Ascending;
        }
        else
        {
            CurrSalsaState = SalsaStates.Descending;
        }
        PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Moving);
    }
    /// <summary>
    /// Grounded platforms keep their state; all others follow the state passed in.
    /// </summary>
    private void PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates ToState)
    {
        if(Platforms.Length != 0)
        {
            foreach(GameObject p in Platforms)
            {
                LavaPlatBeahaviour Pc = p.GetComponent<LavaPlatBeahaviour>();
                if(Pc.CurrState != LavaPlatBeahaviour.LavaPlatStates.Grounded)
                {
                    Pc.CurrState = ToState;
                }
            }
        }
    }
    public enum SalsaStates
    {
        Idle,
        Descending,
        Ascending
    }
    public enum PressModes
    {
        PressMode1,
        PressMode2
    }
}
