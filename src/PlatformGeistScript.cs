/*
 * Makes a ghost platform vanish for a while after the player stands on it. When the PlatformScript
 * reports the player on it in Normal state, the Angry flag blocks restarts and WaitToDisp runs:
 * wait WaitToAngry, play Anims[1], wait AngryTime, fade to OpacityAtDisp and switch off
 * PlatformScript and the BoxCollider, wait WaitToCalm, then restore. The lights turn orange while
 * Anims[1] plays; otherwise they are blue and dimmed with the sprite's alpha. RestoreMeM is public
 * so pits can reset the platform at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformGeistScript : MonoBehaviour
{
    public List<AudioClipsBuilder> AuClips = new List <AudioClipsBuilder> ();
    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Aminator;
    private BoxCollider Boxer;
    private PlatformScript PlatScript;
    private bool Angry;
    public string[] Anims;
    public float WaitToAngry;
    public float AngryTime;
    public float WaitToCalm;
    public float OpacityAtDisp;
    public Light FrontLight;
    private float FrontIntent;
    public Light BackLight;
    private float BackIntent;
    public Color BlueColor;
    public Color OrangeColor;

    /// <summary>
    /// The lights' starting intensities become the base values that alpha scales.
    /// </summary>
    void Start ()
    {
        FrontIntent = FrontLight.intensity;
        BackIntent = BackLight.intensity;
        Spritter = GetComponent<tk2dSprite> ();
        Aminator = GetComponent<tk2dSpriteAnimator> ();
        Boxer = GetComponent<BoxCollider> ();
        PlatScript = GetComponent<PlatformScript> ();
        Angry = false;
    }
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    void Update ()
    {
        bool IsOn = true;
        LightsSetterM ();
        if (PlatScript.PlayerOnThis)
        {
            if (PlatScript.PlayerOnThis == IsOn && !Angry)
            {
                if (PlatScript.Checker != null)
                {
                    if (PlatScript.Checker.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        StartCoroutine (WaitToDisp ());
                        Angry = true;
                    }
                }
            }
        }
        else
        {
            // While the player is off it and no sequence is running, RestoreMeM is called every
            // frame.
            if (!Angry)
            {
                RestoreMeM (); //Later down the line maybe a function mightn't be required here, fine for now
            }
        }
    }
    public void RestoreMeM()
    {
        // Cancels any pending WaitToDisp, so a reset in mid-sequence also stops the fade from ever
        // happening.
        StopAllCoroutines();
        PlatScript.PlayerOnThis = false;
        PlatScript.enabled = true;
        Spritter.color = new Color (Spritter.color.r, Spritter.color.g, Spritter.color.b, 1);
        Aminator.Play (Anims [0]);
        Angry = false;
    }
    private IEnumerator WaitToDisp ()
    {
        yield return new WaitForSeconds (WaitToAngry);
        // The clip at AuClips index 1 is played only when Anims[1] is not already running.
        if (!Aminator.IsPlaying (Anims [1])) //Do not allow aminator to replay animation again when it is already playing...obviously!
        {
            Trackingtong.Testtem (GetComponent<AudioSource> (), AuClips [1].Clip);
        }
        Aminator.Play (Anims [1]);
        yield return new WaitForSeconds (AngryTime);
        Spritter.color = new Color (Spritter.color.r, Spritter.color.g, Spritter.color.b, OpacityAtDisp);
        PlatScript.enabled = false;
        Boxer.enabled = false;
        yield return new WaitForSeconds (WaitToCalm);
        PlatScript.PlayerOnThis = false;
        PlatScript.enabled = true;
        Spritter.color = new Color (Spritter.color.r, Spritter.color.g, Spritter.color.b, 1);
        Aminator.Play (Anims [0]);
        Angry = false;
    }
    private void LightsSetterM()
    {
        if (Aminator.IsPlaying (Anims [1]))
        {
            if (BackLight.color != OrangeColor)
            {
                FrontLight.color = OrangeColor;
                BackLight.color = OrangeColor;
            }
        }
        else
        {
            if (BackLight.color != BlueColor)
            {
                FrontLight.color = BlueColor;
                BackLight.color = BlueColor;
            }
            // Example: base intensity 2 with alpha 0.3 gives 0.6. While the lights are orange,
            // intensity keeps its last value.
            FrontLight.intensity = FrontIntent * Spritter.color.a;
            BackLight.intensity = BackIntent * Spritter.color.a;
        }
    }
}
