/*
 * Damages the player when pollen particles from this emitter touch them during a fight, with a
 * short grace window after each hit. A hit puts the player into the Damaged state and this script
 * into Eyeframing. Update waits for the player to leave Damaged before starting the grace timer,
 * so immunity covers the whole hurt state plus EyeFrameTime. While its owner is in combat, Update
 * also turns the emitter toward the side the player is on.
 */
using UnityEngine;
public class PolenParticlesScr : MonoBehaviour
{
    public enum Staters
    {
        Hitable,
        Eyeframing
    }
    public int PerPartDamage;
    /// <summary>
    /// Start overrides this to 0.25 seconds.
    /// </summary>
    private float EyeFrameTime = 0.5f;
    public EnemyHealthPointsScript MothyScr;
    GameObject PlayerS;
    Explore_Movement Explorer;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    float MaxTimeHolder;
    public Staters CurrState;
    void OnParticleCollision(GameObject TouchedObjt)
    {
        if(TouchedObjt == PlayerS){
            if(Explorer.Over_State == Explore_Movement.Player_States.Fighting){
                if(Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged){
                    // Pollen cannot reach a ducking player, nor one who is already hurt.
                    if(Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Ducking){
                        if (Time.time > MaxTimeHolder)
                        {
                            // Countering gives no protection: it only shows the can't-parry text,
                            // and the damage below still lands.
                            if (Explorer.Countering)
                            {
                                Trackingtong.MakeLetters(PlayerS, NumberersSpawnerScr.AdditActs.CantParry);
                            }
                            PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= PerPartDamage;
                            Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
                            Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                            CurrState = Staters.Eyeframing;
                        }
                    }
                }
            }
        }
    }
    void Start()
    {
        EyeFrameTime = 0.25f;
    }
    void Update()
    {
        // Looks the player up until found; OnParticleCollision relies on the PlayerS and Explorer
        // set here.
        if(Explorer == null){
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();            
        }
        if (MothyScr.InCombat)
        {
            if (MothyScr.PlayerLeft)
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
            }
            // If both side flags are set, this later check wins and the emitter faces +90.
            if (MothyScr.PlayerRight)
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
            }
        }
        switch (CurrState)
        {
            case Staters.Hitable:

                break;
            case Staters.Eyeframing:
                // For example, if the player leaves Damaged at t = 10, MaxTimeHolder becomes 10.25
                // and particle hits before then are ignored.
                if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                {
                    MaxTimeHolder = Time.time + EyeFrameTime;
                    CurrState = Staters.Hitable;
                }
                break;
            default:
                break;
        }
    }
}
