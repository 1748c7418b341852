/*
 * Pooled particle effect for charging the sword. When enabled, it finds the player once, places
 * itself at the player plus PlayerOffset, loops its particles and ramps a light along LightCurve.
 * It ends as soon as the player leaves combat, stops holding the sword or reaches the charge level
 * available. It then stops looping, plays out at EndPlaybackSpeed and returns itself to the pool
 * once no particles remain.
 */
using UnityEngine;

public class PlayerSwordChargePartsScr : MonoBehaviour
{
    public enum Staters
    {
        Booting,
        Holding,
        Ending,
    }

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    public float NormalPlaybackSpeed;
    public float EndPlaybackSpeed;
    public Light Lighter;
    public float MaxIntent;
    public float LightCurveTime;
    private float StartCurveTime;
    private float EndCurveTime;
    public AnimationCurve LightCurve;
    public Vector3 PlayerOffset;
    public Staters CurrState;

    private void OnEnable()
    {
        // Resets on every enable because the object is reused from the pool. The player lookup is
        // cached after the first time.
        if(Explorer == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3();
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        if(Lighter != null)
        {
            Lighter.intensity = 0;
        }
        GetComponent<ParticleSystem>().Stop();
        GetComponent<ParticleSystem>().Clear();
        CurrState = Staters.Booting;
    }

    private void Update()
    {
        UberM();
    }

    private void UberM()
    {
        switch(CurrState)
        {
            case Staters.Booting:
                BootingM();
                DisablingM();
                break;
            case Staters.Holding:
                DisablingM();
                break;
            case Staters.Ending:
                EndingM();
                break;
        }
        LightingM();
    }

    private void LightingM()
    {
        // Example: with LightCurveTime 0.5 and a start at time 2, the curve is sampled at 0.5 when
        // the time is 2.25. After the window ends, the light keeps its last value.
        if(Lighter != null && Time.time <= EndCurveTime)
        {
            Lighter.intensity = MaxIntent * LightCurve.Evaluate(Mathf.InverseLerp(StartCurveTime, EndCurveTime, Time.time));
        }
    }

    private void DisablingM()
    {
        if(Explorer.Over_State != Explore_Movement.Player_States.Fighting)
        {
            DisableMeM();
        }
        else
        {
            if(Explorer.Fight_States != Explore_Movement.Fighting_States.HoldingSword)
            {
                DisableMeM();
            }
            else
            {
                // Ends at the first charge level when a second level is not available, otherwise
                // at the second.
                if (!Explorer.CanChargeSword2)
                {
                    if (Explorer.ChargedSword1)
                    {
                        DisableMeM();
                    }
                }
                else
                {
                    if (Explorer.ChargedSword2)
                    {
                        DisableMeM();
                    }
                }
            }
        }
    }

    private void DisableMeM()
    {
        // Turning off looping lets the existing particles finish, so EndingM can wait for IsAlive
        // to turn false.
        GetComponent<ParticleSystem>().loop = false;
        GetComponent<ParticleSystem>().playbackSpeed = EndPlaybackSpeed;
        CurrState = Staters.Ending;
    }

    private void EndingM()
    {
        if(!GetComponent<ParticleSystem>().IsAlive())
        {
            ObjectPool.Recycle<Transform>(this.transform);
        }
    }

    private void BootingM()
    {
        // Position is set only here, once per use.
        this.transform.position = PlayerS.transform.position + PlayerOffset;
        GetComponent<ParticleSystem>().loop = true;
        GetComponent<ParticleSystem>().Play();
        GetComponent<ParticleSystem>().playbackSpeed = NormalPlaybackSpeed;
        StartCurveTime = Time.time;
        EndCurveTime = StartCurveTime + LightCurveTime;
        CurrState = Staters.Holding;
    }
}
