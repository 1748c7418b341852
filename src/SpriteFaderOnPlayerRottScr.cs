/*
 * Fades a sprite in while the player faces a chosen rotation and fades it out otherwise. The
 * sprite starts fully transparent. Once the player's Explore_Movement is found, StateChangerM
 * picks the fade direction from the player's CurrRott each frame. The fade step then eases alpha
 * toward SolidAlpha or 0 and settles into Solid or Transparent within a small tolerance.
 */
using UnityEngine;

public class SpriteFaderOnPlayerRottScr : MonoBehaviour
{
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


    private Explore_Movement Explorer;
    private tk2dSprite Spritter;

    /// <summary>
    /// Half-width of the band around the target alpha inside which the fade snaps to the target and
    /// stops.
    /// </summary>
    private float FadeOffset = 0.0125f;

    public float FadeSpeed;
    [Range(0, 1)]
    public float SolidAlpha;
    /// <summary>
    /// SmoothDamp's velocity is kept here and shared by both directions, so a fade that reverses
    /// midway starts with the previous velocity.
    /// </summary>
    private float Reffer;
    public Explore_Movement.PlayerRotts AppearRott;

    public enum Staters
    {
        Transparent,
        FadingIn,
        Solid,
        FadingOut
    };
    public Staters CurrState;

    // Use this for initialization
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        MakeSpritterColorAlphaM(0);
        CurrState = Staters.Transparent;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        if (Explorer == null)
        {
            // No state changes or fading happen until this lookup returns a non-null value.
            Explorer = Trackingtong.ExploreFiller(Explorer);
        }
        else
        {
            StateChangerM();
            switch (CurrState)
            {
                case Staters.FadingIn:
                    {
                        StateAndColorMakerM(Staters.Solid, SolidAlpha);
                        break;
                    }
                case Staters.FadingOut:
                    {
                        StateAndColorMakerM(Staters.Transparent, 0);
                        break;
                    }
            }
        }
    }

    void StateAndColorMakerM(Staters ToMake, float ColorAlphaMaker)
    {
        // SmoothDamp only approaches its target, so this snap ends the fade: with SolidAlpha 0.8,
        // an alpha of 0.79 lies inside 0.7875 to 0.8125, so it is set to 0.8 and the state becomes
        // Solid.
        if (Spritter.color.a > ColorAlphaMaker - FadeOffset && Spritter.color.a < ColorAlphaMaker + FadeOffset)
        {
            MakeSpritterColorAlphaM(ColorAlphaMaker);
            CurrState = ToMake;
        }
        else
        {
            // FadeSpeed acts as SmoothDamp's smoothing time, so a larger value gives a slower
            // fade.
            MakeSpritterColorAlphaM(Mathf.SmoothDamp(Spritter.color.a, ColorAlphaMaker, ref Reffer, FadeSpeed));
        }
    }
    void StateChangerM()
    {
        if (SideDetectM())
        {
            // A fade already heading the right way, or a settled state, is left alone; a fade-out
            // in progress is turned around.
            if (CurrState != Staters.FadingIn && CurrState != Staters.Solid)
            {
                CurrState = Staters.FadingIn;
            }

        }
        else
        {
            if (CurrState != Staters.FadingOut && CurrState != Staters.Transparent)
            {
                CurrState = Staters.FadingOut;
            }
        }

    }

    bool SideDetectM()
    {
        bool Condition = false;
        if (Explorer.CurrRott == AppearRott)
        {
            Condition = true;
        }
        return Condition;
    }


    void MakeSpritterColorAlphaM(float ToMakeAlpha)
    {
        Color Holder = Spritter.color;
        Holder.a = ToMakeAlpha;
        Spritter.color = Holder;
    }
}
