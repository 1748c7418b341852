/*
 * Moves a vertical elevator between six fixed stops. Start places it at a stop chosen from the
 * PastScene string. Each frame UberM syncs the veranda colliders to the sprite and shows or hides
 * the up and down switches for the current state. While travelling, it moves the elevator and
 * checks for arrival. A switch press goes through MakeElevState, which sets TargetStop, parks the
 * elevator in Waiting and starts WaitToStart; that coroutine later sets the direction. On arrival
 * MakeIdleM copies TargetStop into CurrStop and returns to Idling. Vals index 0 is the speed,
 * indexes 1 to 6 are stop heights and index 7 is the start delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VolcanoInsideElevManager : MonoBehaviour
{
    public GameObject ElevatorObj;
    /// <summary>
    /// Taken from ElevatorObj in Start; its current sprite name also decides which veranda
    /// colliders VarandaCollManager enables.
    /// </summary>
    tk2dSprite ElevatorSpritter;
    /// <summary>
    /// Two collider pairs, one for each side. On a side where the sprite is open, the Open collider
    /// is on and the Closed one is off. VarandaCollManager keeps this matched to the sprite every
    /// frame.
    /// </summary>
    public BoxCollider VarandaOpenR, VarandaClosedR, VarandaOpenL, VarandaClosedL;
    
    public GameObject UpSwitch;
    public GameObject DownSwitch;
    GameObject PlayerS;
    Explore_Movement Explorer;

    /// <summary>
    /// Every animator here is played both when the elevator leaves an idle stop and when it arrives
    /// at one.
    /// </summary>
    public tk2dSpriteAnimator[] Dusters;
    /// <summary>
    /// Overwritten in Start with every AudioSource under ElevatorObj, so anything assigned in the
    /// inspector is replaced.
    /// </summary>
    public AudioSource[] Sounders;

    /// <summary>
    /// Idling means parked at CurrStop, and Waiting is the pause between a switch press and the
    /// start of travel; the elevator does not move in either state.
    /// </summary>
    public enum MovingStaters { Descending, Ascending, Idling, Waiting };
    /// <summary>
    /// Listed from top to bottom, and each stop's height is Vals at its position plus one. For
    /// example, FinalAscend reads Vals[1], ThirdStop reads Vals[4] and RockBottom reads Vals[6].
    /// </summary>
    public enum Stoppers { FinalAscend, FirstStop, SecondStop, ThirdStop, FourthStop, RockBottom };

    /// <summary>
    /// The stop last arrived at. It drives the idle switch layout and the stop reached by a press
    /// while Idling.
    /// </summary>
    public Stoppers CurrStop;
    /// <summary>
    /// Where the elevator is heading; MakeIdleM copies it into CurrStop on arrival.
    /// </summary>
    public Stoppers TargetStop;
    public MovingStaters MoveState;
    public List<FloatsBuilder> Vals = new List<FloatsBuilder>();
    public List<AudioClipsBuilder> SoundClips = new List<AudioClipsBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Start is called before the first frame update
    void Start()
    {
        Sounders = ElevatorObj.GetComponentsInChildren<AudioSource>();
        ElevatorSpritter = ElevatorObj.GetComponent<tk2dSprite>();
        // The PastScene string picks the starting stop, height, sprite and collider layout. Any
        // value not listed below falls to the default case.
        string PlayerLastMap = PlayerPrefs.GetString("PastScene");
        switch (PlayerLastMap)
        {
            // This is the only start that is already moving. The elevator starts at the top height
            // Vals[1] with the closed sprite, heading down to FirstStop with the travel loop
            // playing. It skips the Waiting delay and the dusters.
            case "Island Volcano Climb 1":
                MoveElevToHeigh(Vals[1].ParamValue);

                ElevatorSpritter.SetSprite("Volcano Elevator 1");
                VarandaClosedL.enabled = true;
                VarandaClosedR.enabled = true;
                VarandaOpenL.enabled = false;
                VarandaOpenR.enabled = false;

                MoveState = MovingStaters.Descending;
                CurrStop = Stoppers.FinalAscend;
                TargetStop = Stoppers.FirstStop;

                Trackingtong.PlayLoopedOnSpecific(ElevatorObj.GetComponent<AudioSource>(), SoundClips[2].Clip);
                break;
            // Each door case parks the elevator idle at the matching stop with sprite 2, which is
            // open on the right side only.
            case "Island Volcano Inside 1 Door 1":
                MoveElevToHeigh(Vals[2].ParamValue);

                ElevatorSpritter.SetSprite("Volcano Elevator 2");
                VarandaClosedL.enabled = true;
                VarandaClosedR.enabled = false;
                VarandaOpenL.enabled = false;
                VarandaOpenR.enabled = true;

                CurrStop = Stoppers.FirstStop;

                MoveState = MovingStaters.Idling;
                break;
            case "Island Volcano Inside 1 Door 2":
                MoveElevToHeigh(Vals[3].ParamValue);

                ElevatorSpritter.SetSprite("Volcano Elevator 2");
                VarandaClosedL.enabled = true;
                VarandaClosedR.enabled = false;
                VarandaOpenL.enabled = false;
                VarandaOpenR.enabled = true;

                CurrStop = Stoppers.SecondStop;

                MoveState = MovingStaters.Idling;
                break;
            case "Island Volcano Inside 1 Door 3":
            // Shares the ThirdStop setup with the door 3 case.
            case "ForestScene1CheckSpawn":
                MoveElevToHeigh(Vals[4].ParamValue);

                ElevatorSpritter.SetSprite("Volcano Elevator 2");
                VarandaClosedL.enabled = true;
                VarandaClosedR.enabled = false;
                VarandaOpenL.enabled = false;
                VarandaOpenR.enabled = true;

                CurrStop = Stoppers.ThirdStop;

                MoveState = MovingStaters.Idling;
                break;
            case "Island Volcano Inside 1 Door 4":
                MoveElevToHeigh(Vals[5].ParamValue);

                ElevatorSpritter.SetSprite("Volcano Elevator 2");
                VarandaClosedL.enabled = true;
                VarandaClosedR.enabled = false;
                VarandaOpenL.enabled = false;
                VarandaOpenR.enabled = true;

                CurrStop = Stoppers.FourthStop;

                MoveState = MovingStaters.Idling;
                break;
            // Every other PastScene value parks at RockBottom with sprite 3, which is open on both
            // sides.
            default:
                MoveElevToHeigh(Vals[6].ParamValue);

                ElevatorSpritter.SetSprite("Volcano Elevator 3");
                VarandaClosedL.enabled = false;
                VarandaClosedR.enabled = false;
                VarandaOpenL.enabled = true;
                VarandaOpenR.enabled = true;

                CurrStop = Stoppers.RockBottom;

                MoveState = MovingStaters.Idling;
                break;
        }
    }

    /// <summary>
    /// Changes only the world Y and keeps X and Z, so the elevator jumps straight to a stop height.
    /// </summary>
    void MoveElevToHeigh(float Heigh)
    {
        ElevatorObj.transform.position = new Vector3(ElevatorObj.transform.position.x, Heigh,
               ElevatorObj.transform.position.z);
    }

    void Update()
    {
        UberM();
    }

    /// <summary>
    /// Runs in this order each frame: colliders follow the sprite, switches follow the state, then
    /// the elevator moves and checks the target height. Because the move comes before the check,
    /// arrival is seen on the first frame the position reaches or passes the target. The elevator
    /// stops where it is, which can be up to one frame's step past the stop height.
    /// </summary>
    void UberM()
    {
        
        VarandaCollManager();
        SwitchesManagerM();
        switch (MoveState)
        {
            case MovingStaters.Idling:
                ElevatorMoverM(Vector3.zero);
                break;
            case MovingStaters.Descending:
                ElevatorMoverM(Vector3.down);
                // Each target's height is taken from Vals at the stop's position plus one. A
                // target with no case here is never checked for arrival while descending.
                switch (TargetStop)
                {
                    case Stoppers.FirstStop:
                        HeighDetectionM(Vals[2].ParamValue);
                        break;
                    case Stoppers.SecondStop:
                        HeighDetectionM(Vals[3].ParamValue);
                        break;
                    case Stoppers.ThirdStop:
                        HeighDetectionM(Vals[4].ParamValue);
                        break;
                    case Stoppers.FourthStop:
                        HeighDetectionM(Vals[5].ParamValue);
                        break;
                    case Stoppers.RockBottom:
                        HeighDetectionM(Vals[6].ParamValue);
                        break;
                    default:
                        break;
                }
                break;
            case MovingStaters.Ascending:
                ElevatorMoverM(Vector3.up);
                switch (TargetStop)
                {
                    case Stoppers.FinalAscend:
                        // The top target is checked 2 units above Vals[1], so an upward trip ends
                        // higher than where Start places the elevator. For example, with Vals[1] =
                        // 10, Start puts it at y 10, but the climb stops only once y >= 12.
                        HeighDetectionM(Vals[1].ParamValue + 2f);
                        break;
                    case Stoppers.FirstStop:
                        HeighDetectionM(Vals[2].ParamValue);
                        break;
                    case Stoppers.SecondStop:
                        HeighDetectionM(Vals[3].ParamValue);
                        break;
                    case Stoppers.ThirdStop:
                        HeighDetectionM(Vals[4].ParamValue);
                        break;
                    case Stoppers.FourthStop:
                        HeighDetectionM(Vals[5].ParamValue);
                        break;
                    default:
                        break;
                }
                break;
            case MovingStaters.Waiting:
                ElevatorMoverM(Vector3.zero);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Starts the same clip looped on every AudioSource collected in Start.
    /// </summary>
    void PlayLoopedOnSounder(AudioClip Sounds)
    {
        for (int i = 0; i < Sounders.Length; i++)
        {
            Trackingtong.PlayLoopedOnSpecific(Sounders[i], Sounds);
        }
    }

    /// <summary>
    /// Stops every AudioSource collected in Start.
    /// </summary>
    void StopSounders()
    {
        for (int i = 0; i < Sounders.Length; i++)
        {
            Trackingtong.AuSourceStopper(Sounders[i]);
        }
    }

    void ElevatorMoverM(Vector3 Direction)
    {
        // Vals[0] acts as the speed in units per second, and the Time.deltaTime scale keeps travel
        // independent of frame rate. For example, a speed of 3 at 60 fps moves 0.05 units per
        // frame. Translate uses the object's local axes here.
        ElevatorObj.transform.Translate(Direction * Vals[0].ParamValue * Time.deltaTime);
    }
    /// <summary>
    /// Chooses the collider layout from the current sprite name: sprite 2 opens the right side,
    /// sprite 3 opens both, and any other sprite closes both. Each branch tests one collider as a
    /// quick check and rewrites all four only when that collider is out of step. A sprite change
    /// made in MakeIdleM or MakeElevState is therefore reflected on the next frame.
    /// </summary>
    void VarandaCollManager()
    {
        if (ElevatorSpritter.CurrentSprite.name == "Volcano Elevator 2")
        {
            if (!VarandaOpenR.enabled)
            {
                VarandaClosedR.enabled = false;
                VarandaClosedL.enabled = true;
                VarandaOpenL.enabled = false;
                VarandaOpenR.enabled = true;
                return;
            }
        }
        else if (ElevatorSpritter.CurrentSprite.name == "Volcano Elevator 3")
        {
            if (!VarandaOpenL.enabled)
            {
                VarandaClosedR.enabled = false;
                VarandaClosedL.enabled = false;
                VarandaOpenR.enabled = true;
                VarandaOpenL.enabled = true;
                return;
            }
        }
        else
        {
            if (!VarandaClosedR.enabled)
            {
                VarandaOpenR.enabled = false;
                VarandaOpenL.enabled = false;
                VarandaClosedL.enabled = true;
                VarandaClosedR.enabled = true;
            }
        }
    }

    /// <summary>
    /// Compares the current Y with the target in the direction of travel, using &lt;= going down
    /// and &gt;= going up. Arrival therefore still fires if a frame step jumps past the target.
    /// Idling and Waiting never trigger arrival.
    /// </summary>
    void HeighDetectionM(float TargetHeigh)
    {
        switch (MoveState)
        {
            case MovingStaters.Descending:
                if (ElevatorObj.transform.position.y <= TargetHeigh)
                {

                    MakeIdleM();
                }
                break;
            case MovingStaters.Ascending:
                if (ElevatorObj.transform.position.y >= TargetHeigh)
                {
                    MakeIdleM();
                }
                break;
            case MovingStaters.Idling:
                break;
            case MovingStaters.Waiting:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Arrival handler: the target becomes the current stop, the dust animators play, and the
    /// sprite changes to an open one.
    /// </summary>
    void MakeIdleM()
    {
        CurrStop = TargetStop;
        foreach (tk2dSpriteAnimator Duster in Dusters)
        {
            Duster.Play();
        }
        // RockBottom gets sprite 3, which VarandaCollManager opens on both sides; every other stop
        // gets sprite 2, which opens on the right only.
        if (CurrStop == Stoppers.RockBottom)
        {
            ElevatorSpritter.SetSprite("Volcano Elevator 3");
        }
        else
        {
            ElevatorSpritter.SetSprite("Volcano Elevator 2");
        }
        // Stops the looped clip that Start or WaitToStart put on ElevatorObj's own AudioSource,
        // then plays SoundClips[1] once.
        ElevatorObj.GetComponent<AudioSource>().Stop();
        Trackingtong.PlayOneShotOnSecondary(SoundClips[1].Clip);
        MoveState = MovingStaters.Idling;
    }
    /// <summary>
    /// Runs every frame to decide which switches are shown. While idle at FirstStop, ThirdStop or
    /// FourthStop, the down switch is hidden once that floor's PlayerPrefs key is nonzero. A
    /// missing key reads as 0, so both switches show. SecondStop always shows both, RockBottom
    /// shows only up, and idle at FinalAscend leaves the switches as they were. While moving, only
    /// the switch that reverses travel is shown, and Waiting hides both.
    /// </summary>
    void SwitchesManagerM()
    {
        switch (MoveState)
        {
            case MovingStaters.Idling:
                switch (CurrStop)
                {
                    case Stoppers.FirstStop:
                        if (PlayerPrefs.GetInt("FirstFloorSalsa") == 0)
                        {
                            SwitcherAblerM(true, true);
                        }
                        else
                        {
                            SwitcherAblerM(true, false);
                        }
                        break;
                    case Stoppers.SecondStop:
                        SwitcherAblerM(true, true);
                        break;
                    case Stoppers.ThirdStop:
                        if (PlayerPrefs.GetInt("SecondFloorSalsa") == 0)
                        {
                            SwitcherAblerM(true, true);
                        }
                        else
                        {
                            SwitcherAblerM(true, false);
                        }
                        break;
                    case Stoppers.FourthStop:
                        if (PlayerPrefs.GetInt("ThirdFloorSalsa") == 0)
                        {
                            SwitcherAblerM(true, true);
                        }
                        else
                        {
                            SwitcherAblerM(true, false);
                        }
                        break;
                    case Stoppers.RockBottom:
                        SwitcherAblerM(true, false);
                        break;
                    default:
                        break;
                }
                break;
            case MovingStaters.Waiting:
                SwitcherAblerM(false, false);
                break;
            case MovingStaters.Descending:
                SwitcherAblerM(true, false);
                break;
            case MovingStaters.Ascending:
                SwitcherAblerM(false, true);
                break;
            default:
                break;
        }
    }
    #region SwitchMethods
    /// <summary>
    /// Calls SetActive only when activeInHierarchy differs from the wanted state, so this per-frame
    /// call does not reactivate or deactivate a switch that is already right.
    /// </summary>
    void SwitcherAblerM(bool UpSwitchAble, bool DownSwitchAble)
    {
        if (UpSwitch.activeInHierarchy && !UpSwitchAble)
        {
            UpSwitch.SetActive(UpSwitchAble);
        }
        else if (!UpSwitch.activeInHierarchy && UpSwitchAble)
        {
            UpSwitch.SetActive(UpSwitchAble);
        }
        if (DownSwitch.activeInHierarchy && !DownSwitchAble)
        {
            DownSwitch.SetActive(DownSwitchAble);
        }
        else if (!DownSwitch.activeInHierarchy && DownSwitchAble)
        {
            DownSwitch.SetActive(DownSwitchAble);
        }

    }

    /// <summary>
    /// Plays SoundClips[3] on every press, then picks the stop one above. While Descending that
    /// means one above TargetStop, so the elevator turns back. While Idling it means one above
    /// CurrStop. For example, heading down to ThirdStop, a press retargets SecondStop. Presses
    /// while Ascending or Waiting, or while idle at FinalAscend, only play the sound.
    /// </summary>
    public void UpSwitchPressM()
    {
        Trackingtong.PlayOneShotOnSecondary(SoundClips[3].Clip);
        switch (MoveState)
        {
            case MovingStaters.Descending:
                switch (TargetStop)
                {
                    
                    case Stoppers.FirstStop:
                        MakeElevState(Stoppers.FinalAscend,  MovingStaters.Ascending);
                        break;
                    case Stoppers.SecondStop:
                        MakeElevState(Stoppers.FirstStop, MovingStaters.Ascending);
                        break;
                    case Stoppers.ThirdStop:
                        MakeElevState(Stoppers.SecondStop, MovingStaters.Ascending);
                        break;
                    case Stoppers.FourthStop:
                        MakeElevState(Stoppers.ThirdStop, MovingStaters.Ascending);
                        break;
                    case Stoppers.RockBottom:
                        MakeElevState(Stoppers.FourthStop, MovingStaters.Ascending);
                        break;
                    default:
                        break;
                }
                break;
            case MovingStaters.Idling:
                switch (CurrStop)
                {
                    case Stoppers.FirstStop:
                        MakeElevState(Stoppers.FinalAscend, MovingStaters.Ascending);
                        break;
                    case Stoppers.SecondStop:
                        MakeElevState(Stoppers.FirstStop, MovingStaters.Ascending);
                        break;
                    case Stoppers.ThirdStop:
                        MakeElevState(Stoppers.SecondStop, MovingStaters.Ascending);
                        break;
                    case Stoppers.FourthStop:
                        MakeElevState(Stoppers.ThirdStop, MovingStaters.Ascending);
                        break;
                    case Stoppers.RockBottom:
                        MakeElevState(Stoppers.FourthStop, MovingStaters.Ascending);
                        break;
                    default:
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Mirrors UpSwitchPressM for downward moves: one stop below TargetStop while Ascending, or one
    /// below CurrStop while Idling. The one exception is FirstStop: when SecondFloorSalsa is
    /// exactly 1, SecondStop is skipped. For example, idle at FirstStop with that key at 1, a press
    /// targets ThirdStop at height Vals[4]. Presses while idle at RockBottom only play the sound.
    /// </summary>
    public void DownSwitchPressM()
    {
        Trackingtong.PlayOneShotOnSecondary(SoundClips[3].Clip);
        switch (MoveState)
        {
            case MovingStaters.Ascending:
                
                switch (TargetStop)
                {
                    case Stoppers.FinalAscend:
                        MakeElevState(Stoppers.FirstStop, MovingStaters.Descending);
                        break;
                    case Stoppers.FirstStop:
                        if (PlayerPrefs.GetInt("SecondFloorSalsa") == 1)
                        {
                            MakeElevState(Stoppers.ThirdStop, MovingStaters.Descending);
                        }
                        else
                        {
                            MakeElevState(Stoppers.SecondStop, MovingStaters.Descending);
                        }
                        break;
                    case Stoppers.SecondStop:
                        MakeElevState(Stoppers.ThirdStop, MovingStaters.Descending);
                        break;
                    case Stoppers.ThirdStop:
                        MakeElevState(Stoppers.FourthStop, MovingStaters.Descending);
                        break;
                    case Stoppers.FourthStop:
                        MakeElevState(Stoppers.RockBottom, MovingStaters.Descending);
                        break;
                    default:
                        break;
                }
                break;
            case MovingStaters.Idling:
                switch (CurrStop)
                {
                    case Stoppers.FirstStop:
                        if (PlayerPrefs.GetInt("SecondFloorSalsa") == 1)
                        {
                            MakeElevState(Stoppers.ThirdStop, MovingStaters.Descending);
                        }
                        else
                        {
                            MakeElevState(Stoppers.SecondStop, MovingStaters.Descending);
                        }
                        break;
                    case Stoppers.SecondStop:
                        MakeElevState(Stoppers.ThirdStop, MovingStaters.Descending);
                        break;
                    case Stoppers.ThirdStop:
                        MakeElevState(Stoppers.FourthStop, MovingStaters.Descending);
                        break;
                    case Stoppers.FourthStop:
                        MakeElevState(Stoppers.RockBottom, MovingStaters.Descending);
                        break;
                    default:
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Sets TargetStop first, then plays SoundClips[0] and enters Waiting. Waiting stops movement
    /// and hides both switches until WaitToStart sets the direction, so no second press can start
    /// another coroutine during the delay.
    /// </summary>
    void MakeElevState(Stoppers Target, MovingStaters Mover)
    {
        TargetStop = Target;
        // Only a start from a parked stop plays the dusters and closes the elevator with sprite 1;
        // a reversal mid-travel keeps the current sprite.
        if (MoveState == MovingStaters.Idling)
        {
            foreach (tk2dSpriteAnimator Duster in Dusters)
            {
                Duster.Play();
            }
            ElevatorSpritter.SetSprite("Volcano Elevator 1");
        }
        Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
        MoveState = MovingStaters.Waiting;
        StartCoroutine(WaitToStart(Mover));
    }

    /// <summary>
    /// Waits Vals[7] seconds, then sets the direction it was given. Both directions start
    /// SoundClips[2] looped on ElevatorObj's AudioSource, and HeighDetectionM ends the trip.
    /// </summary>
    IEnumerator WaitToStart(MovingStaters MoveWay)
    {
        yield return new WaitForSeconds(Vals[7].ParamValue);
        MoveState = MoveWay;
        if (MoveWay == MovingStaters.Ascending)
        {
            Trackingtong.PlayLoopedOnSpecific(ElevatorObj.GetComponent<AudioSource>(), SoundClips[2].Clip);
        }
        else if (MoveWay == MovingStaters.Descending)
        {
            Trackingtong.PlayLoopedOnSpecific(ElevatorObj.GetComponent<AudioSource>(), SoundClips[2].Clip);
        }
    }
    #endregion
}
