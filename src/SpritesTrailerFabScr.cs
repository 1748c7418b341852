/*
 * One pooled afterimage. On enable it copies the current frame, flip and scales of the manager's
 * target sprite and takes a random trail color at zero alpha. It then fades in, holds for
 * HoldTimer seconds, fades out and returns itself to the pool. TrailerManager must already be set
 * when it is enabled, because OnEnable reads it immediately.
 */
using UnityEngine;

public class SpritesTrailerFabScr : MonoBehaviour {

    public SpritesTrailRenderScr TrailerManager;
    private tk2dSprite Spritter;
    public float AppearSpeed,DisappearSpeed;
    public float HoldTimer;
    private float MaxTimeHolder;

    public enum Staters
    {
        Appearing,
        Holding,
        Disappearing
    };
    public Staters CurrState;

    private void OnEnable()
    {
        if(Spritter == null)
        {
            Spritter = GetComponent<tk2dSprite>();
        }
        // Captures the target's frame at spawn time, so the afterimage keeps the pose from that
        // moment.
        Spritter.Collection = TrailerManager.TargetSpritter.Collection;
        Spritter.SetSprite(TrailerManager.TargetSpritter.CurrentSprite.name);
        // TrailColors must not be empty, because the integer Random.Range over a zero length
        // throws here.
        Color hld = TrailerManager.TrailColors[Random.Range(0, TrailerManager.TrailColors.Length)];
        Spritter.color = new Color(hld.r, hld.g, hld.b, 0);
        transform.localScale = TrailerManager.TargetObjtSizer;
        Spritter.scale = TrailerManager.TargetSprtSizer;
        Spritter.FlipX = TrailerManager.TargetSpritter.FlipX;
        Spritter.FlipY = TrailerManager.TargetSpritter.FlipY;
        CurrState = Staters.Appearing;
    }

    // Update is called once per frame
    void Update ()
    {
        switch (CurrState)
        {
            case Staters.Appearing:
                {
                    AppearingM();
                    break;
                }
            case Staters.Holding:
                {
                    HoldingM();
                    break;
                }
            case Staters.Disappearing:
                {
                    DisappearingM();
                    break;
                }
        }
    }
    void DisappearingM()
    {
        Color hld = Spritter.color;
        if(hld.a > 0)
        {
            // Fixed steps per frame: a DisappearSpeed of 0.05 fades out in about 20 frames, and
            // alpha may pass below 0 by one step before recycling.
            hld.a -= DisappearSpeed;
            Spritter.color = hld;
        }
        else
        {
            // Recycling disables the object; the next spawn runs OnEnable again, which resets the
            // sprite and the state.
            ObjectPool.Recycle(transform);
        }
    }
    void HoldingM()
    {
        if (Time.time > MaxTimeHolder)
        {
            CurrState = Staters.Disappearing;
        }
    }
    void AppearingM()
    {
        Color hld = Spritter.color;
        if (hld.a < 1.0f)
        {
            // Alpha can pass 1 by up to one AppearSpeed step before the hold begins.
            hld.a += AppearSpeed;
            Spritter.color = hld;
        }
        else
        {
            // The hold deadline is set once, on the first frame that alpha reaches 1.
            MaxTimeHolder = Time.time + HoldTimer;
            CurrState = Staters.Holding;
        }
    }
}
