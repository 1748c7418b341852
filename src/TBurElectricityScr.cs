/*
 * Animates an electric hazard that grows from zero scale at its local origin to TargetPos and
 * TargetSizes over ResizeTime seconds each time it is enabled, then holds at full size until
 * MakeShrinkM is called from outside. Update routes each frame by CurrState: Growing turns into
 * Maxed once Time.time passes EndTime, and Shrinking turns into Disabled and stops the
 * AudioSource. Growing and shrinking share StartTime and EndTime, so each phase must reset them
 * before it starts. The hazard only hurts the player while it is Maxed.
 */
using UnityEngine;

public class TBurElectricityScr : MonoBehaviour
{
    public Vector3 TargetPos;
    public Vector2 TargetSizes;
    public float ResizeTime;
    private float StartTime;
    private float EndTime;
    public int Damage;
    public float PushForce;
    public enum Staters
    {
        Growing, Maxed, Shrinking, Disabled
    }
    public Staters CurrState;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Damage is skipped if the player is already Tossed, or is both swimming and in rapid water.
    /// Swimming in calm water still gets hit.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player"
            && CurrState == Staters.Maxed)
        {
            GameObject Player = Detektor.gameObject;
            if (Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Tossed)
            {
                if (Player.GetComponent<Explore_Movement>().Exp_State != Explore_Movement.Exploring_States.Swinming ||
                        !Player.GetComponent<Explore_Movement>().InRapidWater)
                {
                    Vector3 dirToOpponent = Player.transform.position - gameObject.transform.position;
                    // Zeroing z keeps the push in the 2D plane. For example, a player at (3,1,2)
                    // and a hazard at (1,0,0) give a direction of (2,1,0).
                    dirToOpponent = new Vector3(dirToOpponent.x, dirToOpponent.y, 0f);
                    Trackingtong.PlayerDamageAndToss(Player, Damage, dirToOpponent, PushForce);
                }
            }
        }
    }
    private void OnEnable()
    {
        // Only the scale is reset here, because the first GrowingM frame moves localPosition back
        // to zero.
        transform.localScale = new Vector3(0, 0, 0);
        StartTime = Time.time;
        EndTime = StartTime + ResizeTime;
        CurrState = Staters.Growing;
    }

    private void Update()
    {
        UberM();
    }

    private void UberM()
    {
        switch (CurrState)
        {
            case Staters.Growing:
                GrowingM();
                break;
            case Staters.Shrinking:
                ShrinkingM();
                break;
            case Staters.Maxed: break;
            case Staters.Disabled: break;
            default: break;
        }
    }

    private void ShrinkingM()
    {
        if (Time.time <= EndTime)
        {
            // InverseLerp maps the elapsed time onto 0..1. With ResizeTime 2, one second after
            // MakeShrinkM the value is 0.5, so the hazard sits halfway between full size and zero.
            float timer = Mathf.InverseLerp(StartTime, EndTime, Time.time);
            transform.localPosition = Vector3.Lerp(TargetPos, Vector3.zero, timer);
            transform.localScale = Vector3.Lerp(new Vector3(TargetSizes.x, TargetSizes.y, 1), Vector3.zero, timer);
        }
        else
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            CurrState = Staters.Disabled;
        }
    }

    public void MakeShrinkM()
    {
        // The clock restarts so the shrink lasts ResizeTime no matter how long the hazard stayed
        // Maxed.
        StartTime = Time.time;
        EndTime = StartTime + ResizeTime;
        CurrState = Staters.Shrinking;
    }

    private void GrowingM()
    {
        if (Time.time <= EndTime)
        {
            float timer = Mathf.InverseLerp(StartTime, EndTime, Time.time);
            transform.localPosition = Vector3.Lerp(Vector3.zero, TargetPos, timer);
            transform.localScale = Vector3.Lerp(Vector3.zero, new Vector3(TargetSizes.x, TargetSizes.y, 1), timer);
        }
        else
        {
            CurrState = Staters.Maxed;
        }
    }
}
