/*
 * Winds down a lava stream made of a base sprite, a tiled stream sprite and a top sprite, each
 * with particles or sound. It stays Idle until KillItM is called, then stops the top particles and
 * waits for their lifetime to run out. Next it shrinks the stream a fixed amount per frame, while
 * the top sprite, the volume and the base emission follow the height down. Finally it shrinks and
 * sinks both end sprites over the base particles' duration, then deactivates itself. MaxTimeHolder
 * and SizeHolder take a different meaning in each state, so the states must run in this order.
 */
using UnityEngine;

public class VolcanoidSalsaBurstManagerScr : MonoBehaviour
{
    public GameObject BaseSprite;
    public ParticleSystem BaseParticler;
    public tk2dTiledSprite StreamSpritter;
    public GameObject TopSprite;
    public ParticleSystem TopParticler;
    public float StreamReducerSpeed;

    private float MaxTimeHolder;
    private float SizeHolder;
    public float OffsetY;
    private float TopOffsetHolder;
    private Vector3 TopSizeHolder;
    private Vector3 BaseSizeHolder;
    private Vector3 TopPosHolder;
    private Vector3 BasePosHolder;

    private float MaxVoler;
    private float StreamSizer;
    public enum Staters { Idle, KillingTopParticler, KillingTheStream, Done}
    public Staters CurrState;


    void Start()
    {
        // The volume ceiling is a tenth of the saved SFX volume, and StreamSizer keeps the full
        // stream height for the volume fade.
        MaxVoler = 0.1f * PlayerPrefs.GetFloat("SFXVolume");
        StreamSizer = StreamSpritter.dimensions.y;
        // The start sound is the first sound entry of the enemy health script on a parent, played
        // on both end sprites' sources.
        if (GetComponentInParent<EnemyHealthPointsScript>().Sounds[0].Clip != null)
        {
            AudioClip StartSound = GetComponentInParent<EnemyHealthPointsScript>().Sounds[0].Clip;
            PlayerTrackingFunctions Trackingong = new PlayerTrackingFunctions();
            Trackingong.PlayOneShotOnSpecific(BaseSprite.GetComponent<AudioSource>(), StartSound);
            Trackingong.PlayOneShotOnSpecific(TopSprite.GetComponent<AudioSource>(), StartSound);
        }
        CurrState = Staters.Idle;
    }

    // Update is called once per frame
    void Update()
    {

        switch (CurrState)
        {
            case Staters.Idle:

                break;
            case Staters.KillingTopParticler:

                AwaitingKillTopM();
                break;
            case Staters.KillingTheStream:

                StreamKillingM();
                break;
            case Staters.Done:

                AwaitingDoneM();
                break;
            default:
                break;
        }


    }

    /// <summary>
    /// Before the end time, both end sprites shrink toward zero and move to OffsetY below the
    /// base's captured position. The top sprite also heads to that point, not to a point below its
    /// own start.
    /// </summary>
    void AwaitingDoneM()
    {
        //>Awaits the Timer
        if (Time.time > MaxTimeHolder)
        {
            // The fraction runs from 0 when the stream vanished to 1 after the base particle
            // duration, and then the whole object deactivates.
            this.gameObject.SetActive(false);
        }
        //<
        else
        {
            //>Lerp Timer Maker
            float LerpVal = Mathf.InverseLerp(SizeHolder, MaxTimeHolder, Time.time);
            //<

            //>Lerp the Size to zero for Top
            TopSprite.transform.localScale = Vector3.Lerp(TopSizeHolder, Vector3.zero, LerpVal);
            //<
            //>Lerp the Size to zero for Base
            BaseSprite.transform.localScale = Vector3.Lerp(BaseSizeHolder, Vector3.zero, LerpVal);
            //<

            //>Lerp the BASE Pos
            BaseSprite.transform.position = Vector3.Lerp(BasePosHolder, BasePosHolder + (Vector3.down * OffsetY), LerpVal);
            //<
            //>Lerp the TOP Pos
            TopSprite.transform.position = Vector3.Lerp(TopPosHolder, BasePosHolder + (Vector3.down * OffsetY), LerpVal);
        }
    }




    void StreamKillingM()
    {
        
        if (StreamSpritter.dimensions.y <= 0)
        {
            //>Makes sizes remain static, so they don't grow with lerp
            TopSizeHolder = TopSprite.transform.localScale;
            // Scales and positions are captured once so the final lerp runs from fixed values.
            BaseSizeHolder = BaseSprite.transform.localScale;
            TopPosHolder = TopSprite.transform.position;
            BasePosHolder = BaseSprite.transform.position;
            //<
            StreamSpritter.gameObject.SetActive(false);
            SizeHolder = Time.time;
            // From here SizeHolder is the start time and MaxTimeHolder the end time of the final
            // shrink.
            MaxTimeHolder = Time.time + BaseParticler.duration;
            BaseParticler.Stop();
            CurrState = Staters.Done;
        }
        //Gets a bit shorter
        else
        {
            // The top sprite keeps the gap to the collider top recorded in AwaitingKillTopM, so it
            // rides down with the stream. Base emission falls in step with the height, since
            // MaxTimeHolder holds the starting emission rate and SizeHolder the starting height.
            Vector2 SeekerDisSpri = StreamSpritter.dimensions;
            // Height drops by StreamReducerSpeed each frame, not each second: a height of 8 with a
            // speed of 0.5 reaches zero after 16 frames. It may go below zero on the last step,
            // which the check above catches on the next frame.
            SeekerDisSpri.y -= StreamReducerSpeed;
            StreamSpritter.dimensions = SeekerDisSpri;

           //>Lerps the volume down
            float DistVal = Mathf.InverseLerp(0, StreamSizer, SeekerDisSpri.y);
            // Volume follows the remaining share of the height measured in Start: at half height
            // both sources play at half MaxVoler.
            DistVal = Mathf.Lerp(0, MaxVoler, DistVal);
            TopSprite.GetComponent<AudioSource>().volume = DistVal;
            BaseSprite.GetComponent<AudioSource>().volume = DistVal;
            //<

            //>Ajust height of top every frame
            TopSprite.transform.position = new Vector3(TopSprite.transform.position.x, StreamSpritter.GetComponent<Collider>().bounds.max.y + TopOffsetHolder, TopSprite.transform.position.z);
            //<

            //>Adjust the emission rate of the base every frame
            BaseParticler.emissionRate = Mathf.Lerp(0, MaxTimeHolder, Mathf.InverseLerp(0, SizeHolder, SeekerDisSpri.y));
            //<
        }
    }

    void AwaitingKillTopM()
    {
        if (Time.time > MaxTimeHolder)
        {
            Vector2 SeekerDisSpri = StreamSpritter.dimensions;
            // From here MaxTimeHolder stops being a time and stores the base emission rate, and
            // SizeHolder stores the stream height, for StreamKillingM.
            TopOffsetHolder = TopSprite.transform.position.y - StreamSpritter.GetComponent<Collider>().bounds.max.y;
            MaxTimeHolder = BaseParticler.emissionRate;
            SizeHolder = SeekerDisSpri.y;
            CurrState = Staters.KillingTheStream;
        }
    }

    public void KillItM()
    {
        // Waiting one start lifetime after stopping the top particles lets those already emitted
        // play out before the stream shrinks.
        MaxTimeHolder = Time.time + TopParticler.startLifetime;
        TopParticler.Stop();
        CurrState = Staters.KillingTopParticler;
    }
}
