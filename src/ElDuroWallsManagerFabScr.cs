/*
 * Coordinates two DuroWallScr walls for one attack by the enemy the player touched. On each enable
 * it places the walls around the player and raises one or both, waits until they hold, then pushes
 * them once the enemy reaches SecondMoveOut. It sets the enemy's Charging flag at the start and
 * clears it if the player breaks every wall; pushing requires the flag to be clear. The manager is
 * pooled and recycles itself once both walls are inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class ElDuroWallsManagerFabScr : MonoBehaviour {

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    Explore_Movement Explorer;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    GameObject PlayerS;

    public EnemyHealthPointsScript EnemScr;

    public GameObject LeftWall;
    DuroWallScr LeftWallScr;

    public GameObject RightWall;
    DuroWallScr RightWallScr;

    public enum Staters {RisingWalls, HoldingWalls, PushingWalls, Done}
    public Staters CurrState;

    /// <summary>
    /// Component lookups run on the first enable only; StartItM runs on every reuse from the pool.
    /// </summary>
    private void OnEnable() {
        if(Explorer == null) {
            LeftWallScr = LeftWall.GetComponent<DuroWallScr>();
            RightWallScr = RightWall.GetComponent<DuroWallScr>();

            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        } 

        StartItM();
    }

    void StartItM() {
        EnemScr = Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
        EnemScr.Charging = true;

        // Both walls are switched off first, so activating one below re-runs its OnEnable reset
        // even if it was still active.
        LeftWall.SetActive(false);
        RightWall.SetActive(false);
       
        Vector3 PlayerVector = PlayerS.transform.position;
        // With the player at (10, 0), Values[3] at 4 and Values[4] at 3, the walls start at (6,
        // -3) and (14, -3).
        LeftWall.transform.position = new Vector3(PlayerVector.x - Values[3].ParamValue, PlayerVector.y - Values[4].ParamValue, PlayerVector.z);
        RightWall.transform.position = new Vector3(PlayerVector.x + Values[3].ParamValue, PlayerVector.y - Values[4].ParamValue, PlayerVector.z);

        // Result 0 raises both walls with the looping rise sound. Results 1 and 2 both raise only
        // one wall: the left one when EnemyLeft is set, the right one otherwise.
        switch (Trackingtong.RandomizerMethod(3, 0, 12000, 0)) {
            case 0:
                LeftWall.SetActive(true);
                RightWall.SetActive(true);

                Trackingtong.PlayLoopedOnSpecific(LeftWall.GetComponent<AudioSource>(), Sounds[0].Clip);
                Trackingtong.PlayLoopedOnSpecific(RightWall.GetComponent<AudioSource>(), Sounds[0].Clip);
            break;

            case 1:
                if(Explorer.EnemyLeft) {
                    LeftWall.SetActive(true);
                    Trackingtong.PlayLoopedOnSpecific(LeftWall.GetComponent<AudioSource>(), Sounds[0].Clip);
                } else {
                    RightWall.SetActive(true);
                    Trackingtong.PlayLoopedOnSpecific(RightWall.GetComponent<AudioSource>(), Sounds[0].Clip);
                }
            break;

            case 2:
                if (Explorer.EnemyLeft) {
                    LeftWall.SetActive(true);
                    Trackingtong.PlayLoopedOnSpecific(LeftWall.GetComponent<AudioSource>(), Sounds[0].Clip);
                } else {
                    RightWall.SetActive(true);
                    Trackingtong.PlayLoopedOnSpecific(RightWall.GetComponent<AudioSource>(), Sounds[0].Clip);
                }
            break;
        }

        CurrState = Staters.RisingWalls;
    }


    void Update() {
        // Runs before the switch, so leaving the fight breaks both walls and moves to
        // PushingWalls. The check in that same frame can then recycle the manager.
        DetectIfInNonCombatM();

        switch (CurrState) {
            case Staters.RisingWalls:
                RisingWallsM();
            break;

            case Staters.HoldingWalls:
                DetectIfDestoyedWallsM();
                WallsHoldingM();
            break;

            case Staters.PushingWalls:
                PushedWallsM();
            break;
        }
    }

    void DetectIfInNonCombatM() {
        if(Explorer.Over_State != Explore_Movement.Player_States.Fighting) {
            LeftWallScr.DestroyTheWallM();
            RightWallScr.DestroyTheWallM();

            CurrState = Staters.PushingWalls;
        }
    }

    /// <summary>
    /// Both walls being inactive while holding means the player broke them, so the enemy's Charging
    /// flag is cleared before recycling.
    /// </summary>
    void DetectIfDestoyedWallsM() {
        if(LeftWall.activeInHierarchy == false && RightWall.activeInHierarchy == false) {
            if (EnemScr.Charging) {
                EnemScr.Charging = false;
            }

            ObjectPool.Recycle(transform);
        }
    }

    /// <summary>
    /// After a push or a fight exit, the manager waits for both walls to finish and then returns to
    /// the pool.
    /// </summary>
    void PushedWallsM() {
        if(LeftWall.activeInHierarchy == false && RightWall.activeInHierarchy == false) {
            ObjectPool.Recycle(transform);
        }
    }

    /// <summary>
    /// Both walls receive MakePrePushingM, including one that was never raised.
    /// </summary>
    void WallsHoldingM() {
        if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondMoveOut && !EnemScr.Charging) {
            LeftWallScr.MakePrePushingM();
            RightWallScr.MakePrePushingM();
            CurrState = Staters.PushingWalls;

        }
    }

    /// <summary>
    /// Moves on only when every active wall reports Holding, stopping the looping sound of each
    /// raised wall; the branches cover left only, right only and both.
    /// </summary>
    void RisingWallsM() {
        if (LeftWall.activeInHierarchy == true && RightWall.activeInHierarchy == false) {
            if (LeftWallScr.CurrState == DuroWallScr.Staters.Holding) {
                Trackingtong.AuSourceStopper(LeftWall.GetComponent<AudioSource>());

                CurrState = Staters.HoldingWalls;
            }
        }else if (LeftWall.activeInHierarchy == false && RightWall.activeInHierarchy == true) {
            if (RightWallScr.CurrState == DuroWallScr.Staters.Holding) {
                Trackingtong.AuSourceStopper(RightWall.GetComponent<AudioSource>());

                CurrState = Staters.HoldingWalls;
            }
        } else if(LeftWall.activeInHierarchy == true && RightWall.activeInHierarchy == true) {
            if (LeftWallScr.CurrState == DuroWallScr.Staters.Holding && RightWallScr.CurrState == DuroWallScr.Staters.Holding) {
                Trackingtong.AuSourceStopper(LeftWall.GetComponent<AudioSource>());
                Trackingtong.AuSourceStopper(RightWall.GetComponent<AudioSource>());

                CurrState = Staters.HoldingWalls;
            } 
        }
    }
}
