/*
 * Drives a four-phase bar animation (Idle, Growing, Active, Shrinking), each tied to the clip at
 * Anims index 0 to 3. Update hands the current phase's clip to the tracking helper every frame,
 * while ActivateM and DeactivateM change phase from outside. Growing and shrinking end through
 * DelgatorManager, which moves Growing on to Active and Shrinking back to Idle.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaminaBarAnimScr : MonoBehaviour
{
    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Minator;
    public enum Staters {Idle, Growing, Active, Shrinking}
    public Staters CurrState;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    private void OnEnable()
    {
        // Components are cached once, on the first enable; every enable, including later ones,
        // resets to the idle clip and Idle state.
        if (!Minator)
        {
            Spritter = GetComponent<tk2dSprite>();
            Minator = GetComponent<tk2dSpriteAnimator>();
        }

        Minator.Play(Anims[0].Text);
        CurrState = Staters.Idle;
    }
    // Update is called once per frame
    void Update()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                IdleM();
                break;
            case Staters.Growing:
                GrowingM();
                break;
            case Staters.Active:
                ActiveM();
                break;
            case Staters.Shrinking:
                ShrinkingM();
                break;
        }
    }

    public void DeactivateM()
    {
        // Only a Growing or Active bar starts shrinking, and the shrink clip starts at once rather
        // than on the next Update.
        if(CurrState != Staters.Idle && CurrState != Staters.Shrinking)
        {
            Minator.Play(Anims[3].Text);
            CurrState = Staters.Shrinking;
        }
    }

    public void ActivateM()
    {

        if(CurrState == Staters.Idle)
        {
            CurrState = Staters.Growing;
        }else if(CurrState == Staters.Shrinking)
        {
            // Reversing mid-shrink starts the grow clip at the shrink clip's current frame number,
            // e.g. frame 3 continues as grow frame 3 instead of jumping back to the start.
            Minator.PlayFromFrame(Anims[1].Text, Minator.CurrentFrame);
            CurrState = Staters.Growing;
        } else
        {
            // From Growing or Active, growth restarts from frame 0.
            Minator.PlayFromFrame(Anims[1].Text, 0);
            CurrState = Staters.Growing;
        }
    }


    private void IdleM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
    }

    private void GrowingM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[1].Text);
        // Set on every frame of the phase; the assignment replaces any earlier completion handler.
        Minator.AnimationCompleted = DelgatorManager;
    }

    private void ActiveM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
    }

    private void ShrinkingM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[3].Text);
        Minator.AnimationCompleted = DelgatorManager;

    }

    private void DelgatorManager(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
    {
        // Completion in any phase other than Growing or Shrinking changes nothing.
        switch (CurrState)
        {
            case Staters.Growing:
                CurrState = Staters.Active;
            break;

            case Staters.Shrinking:
                CurrState = Staters.Idle;
            break;
        }
    }
}
