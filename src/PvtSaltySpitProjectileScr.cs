/*
 * Pooled spit shot thrown in an arc toward the player's side. It sticks spit onto the player if it
 * hits the player or their shield while they are ducking or being attacked. If it flies past the
 * player's x position without hitting, the player gets StaminaRecovery stamina once. After
 * LifeTime seconds it recycles itself whatever has happened.
 */
using UnityEngine;

public class PvtSaltySpitProjectileScr : MonoBehaviour
{
    public enum Directions { GoingLeft, GoingRight };

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public float StaminaRecovery;
    GameObject PlayerS;
    Explore_Movement Explorer;

    public float StartSpeed;
    public Vector3 LaunchVect;

    public float LifeTime;
    float StartTime;

    public AudioClip ImpactSound;

    public Directions GoingWhere;

    bool FeededPlayer;

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS) 
        {
            // In any other battle state, the shot passes through the player with no effect.
            if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking
                || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded)
            {
                Explorer.MakeSpitStuckM();
                Trackingtong.PlayOneShotOnSecondary(ImpactSound);
                ObjectPool.Recycle(transform);
            }
        }
        else if(Detektor.gameObject == Explorer.PlayerShield)
        {
            if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking
                || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded)
            {

                // Hitting the shield also runs the parry check before the spit sticks.
                Trackingtong.CheckIfWasTryingToParryUnParryableM(Explorer);
                Explorer.MakeSpitStuckM();
                Trackingtong.PlayOneShotOnSecondary(ImpactSound);
                ObjectPool.Recycle(transform);

            }
        }
    }
    void OnEnable()
    {
        StartTime = Time.time;

        // The player is looked up only once and the result is kept across pool reuses.
        if (Explorer == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }

        // Velocity is zeroed so that motion left over from the previous use doesn't add to the new
        // impulse.
        GetComponent<Rigidbody>().velocity = Vector3.zero;

        if (PlayerS.transform.position.x < transform.position.x)
        {
            // Mirrors the launch direction on x. For example, with LaunchVect (1, 2, 0),
            // StartSpeed 3 and the player on the left, the impulse is (-3, 6, 0).
            GetComponent<Rigidbody>().AddForce(new Vector3(-LaunchVect.x, LaunchVect.y, LaunchVect.z) * StartSpeed, ForceMode.Impulse);
            GoingWhere = Directions.GoingLeft;
        }
        else
        {
            GetComponent<Rigidbody>().AddForce(LaunchVect * StartSpeed, ForceMode.Impulse);
            GoingWhere = Directions.GoingRight;
        }

        // Reset so that every launch can refill stamina once.
        FeededPlayer = false;
    }
    void Update()
    {
        if(Time.time > StartTime + LifeTime) { ObjectPool.Recycle(transform); }        
        StaminaFeederM();

    }

    void StaminaFeederM()
    {
        if (FeededPlayer == false)
        {
            bool Gluck = false;
            switch (GoingWhere)
            {
                case Directions.GoingLeft:
                    // A miss means the shot has passed the player's x position in its direction of
                    // travel. For example, a shot going left that started at x = 5, with the
                    // player at x = 2, counts as a miss once its x drops below 2.
                    if (transform.position.x < PlayerS.transform.position.x) { Gluck = true; }
                    break;
                case Directions.GoingRight:
                    if (transform.position.x > PlayerS.transform.position.x) { Gluck = true; }
                    break;
            }
            if (Gluck) { AttackMissPlayerStaminaRegenM(); FeededPlayer = true; }
        }
    }
    void AttackMissPlayerStaminaRegenM() { PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRecovery); }
}
