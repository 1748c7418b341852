/*
 * Plays a farewell animation on TargetObject, either once its dialogue has ended or straight away,
 * with a one-shot disappearing sound. While the clip plays, the lights under the target fade from
 * their starting intensities to zero over the clip's length. Optional extra actions disable and
 * enable object lists when the clip starts and spawn a pooled item when it ends. On completion
 * PlayedAnimDip deactivates the target and this object. If the sound is still playing, it only
 * hides the target's renderer, and the next Update replays the clip until the sound has ended.
 */
using UnityEngine;
using tk2dRuntime;

public class MakePlayAndDispAfterTalk : MonoBehaviour
{
    public enum TypeOfMakePlay
    {
        PlayAfterTalk,
        PlayOnWake
    }

    public enum AdditionalActions
    {
        None,
        SpawnItem,
        EnablesObjects,
        Both
    }

    public enum SpawnForms
    {
        Old,
        AtPlayer
    }

    public GameObject TargetObject;
    public string AnimToPlay;
    tk2dSpriteAnimator TargetAnimator;
    DialogScript Talker;
    bool StartedTalking;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public TypeOfMakePlay TypeOfPlay;
    public AdditionalActions ExtraAction;
    public SpawnForms SpawnForm;
    public Component SpawnItem;

    public GameObject[] EnableObjects;
    public GameObject[] DisableObjects;

    public AudioClip DisappearingAu;
    /// <summary>
    /// Filled in Start from the lights under TargetObject; Intents holds each light's starting
    /// intensity at the same index.
    /// </summary>
    public Light[] Lightst;
    public float[] Intents;
    /// <summary>
    /// FadePoint is the Time.time at which the clip was last started; FadeEndPoint is set once, to
    /// the first playing frame plus the clip length.
    /// </summary>
    public float FadePoint;
    public float FadeEndPoint;

    /// <summary>
    /// FadedIt fixes FadeEndPoint once, PlayedIt makes the sound start only once, and DidIt stops
    /// the fade after the lights reach zero.
    /// </summary>
    bool FadedIt;
    bool PlayedIt;
    bool DidIt;
    	
	void Start ()
    {
        StartedTalking = false;
        TargetAnimator = TargetObject.GetComponent<tk2dSpriteAnimator>();

        // Lights are recorded only if the target has one; otherwise Lightst keeps its inspector
        // value.
        if(TargetObject.GetComponentInChildren<Light>())
        {
            Lightst = TargetObject.GetComponentsInChildren<Light>();
            if (Lightst.Length != 0)
            {
                Intents = new float[Lightst.Length];
                for (int i = 0; i < Lightst.Length; i++)
                {
                    Intents[i] = Lightst[i].intensity;
                }
            }
        }

        if (TargetObject.GetComponent<DialogScript>())
        {
            Talker = TargetObject.GetComponent<DialogScript>();
            // If the dialogue object has a conversation script, that script is switched off and
            // its talk icon hidden.
            if(Talker.GetComponent<NpcConversationScript>())
            {
                Talker.GetComponent<NpcConversationScript>().enabled = false;
                Talker.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
            }
        }
        
        // Only the SpawnItem setting creates the pool here.
        if(ExtraAction == AdditionalActions.SpawnItem)
        {
            ObjectPool.CreatePool(SpawnItem);
        }
        
    }

    /// <summary>
    /// Completion callback hooked up in TypesMethod. Passing false makes the Both setting spawn its
    /// item here instead of toggling objects.
    /// </summary>
    void PlayedAnimDip(tk2dSpriteAnimator Pritter, tk2dSpriteAnimationClip Clipper)
    {
        if (TargetObject.GetComponent<AudioSource>().isPlaying == false)
        {
            TargetObject.SetActive(false);
            if (ExtraAction == AdditionalActions.Both || ExtraAction == AdditionalActions.SpawnItem)
            {
                ExtraActionMethod(false);
            }
            gameObject.SetActive(false);
        }
        else
        {
            // Only the renderer is hidden, so the target stays active and its AudioSource keeps
            // playing.
            TargetObject.GetComponent<Renderer>().enabled = false;
        }
    }
	
	void Update ()
    {
        TypesMethod();
	}

    void TypesMethod()
    {
        switch(TypeOfPlay)
        {
            case TypeOfMakePlay.PlayAfterTalk:
                {
                    // This mode needs a DialogScript on the target, since Talker is read here. The
                    // clip starts only after Talker has been seen enabled and then disabled.
                    if(StartedTalking == false && Talker.enabled == true)
                    {
                        StartedTalking = true;
                    }
                    else if(StartedTalking == true && Talker.enabled == false)
                    {
                        // Runs on the first frame and again after each completion while the target
                        // stays active; every pass repeats the object toggling and resets
                        // FadePoint.
                        if(TargetAnimator.IsPlaying(AnimToPlay) == false)
                        {
                            if (ExtraAction == AdditionalActions.Both || ExtraAction == AdditionalActions.EnablesObjects)
                            {
                                ExtraActionMethod(true);
                            }
                            if (PlayedIt == false)
                            {
                                // The looped helper is followed by loop = false so the
                                // disappearing clip plays once; PlayedIt keeps replays from
                                // restarting it.
                                Trackingtong.AuSourceStopper(TargetObject.GetComponent<AudioSource>());
                                Trackingtong.PlayLoopedOnSpecific(TargetObject.GetComponent<AudioSource>(), DisappearingAu);
                                TargetObject.GetComponent<AudioSource>().loop = false;
                                PlayedIt = true;
                            }
                            FadePoint = Time.time;
                            TargetAnimator.Play(AnimToPlay);
                        }
                        else
                        {
                            if(FadedIt == false)
                            {
                                FadeEndPoint = Time.time + TargetAnimator.CurrentClip.frames.Length / TargetAnimator.ClipFps;
                                FadedIt = true;
                            }
                            if (Lightst.Length != 0 && DidIt == false)
                            {
                                for (int i = 0; i < Lightst.Length; i++)
                                {
                                    // Example: FadePoint 10, FadeEndPoint 12 and Time.time 11 give
                                    // 0.5, so a light that started at 4 is now at 2.
                                    Lightst[i].intensity = Mathf.Lerp(Intents[i], 0, Mathf.InverseLerp(FadePoint,FadeEndPoint, Time.time));
                                }

                                // Past the end, every light is set to zero and DidIt stops further
                                // fading.
                                if (FadeEndPoint < Time.time)
                                {
                                    for (int i = 0; i < Lightst.Length; i++)
                                    {
                                        Lightst[i].intensity = 0;
                                    }

                                    DidIt = true;
                                }
                            }
                        }
                        TargetAnimator.AnimationCompleted = PlayedAnimDip;
                    }
                    break;
                }
            // Runs the same sequence as PlayAfterTalk without waiting for dialogue.
            case TypeOfMakePlay.PlayOnWake:
                {
                    if (TargetAnimator.IsPlaying(AnimToPlay) == false)
                    {
                        if (ExtraAction == AdditionalActions.Both || ExtraAction == AdditionalActions.EnablesObjects)
                        {
                            ExtraActionMethod(true);
                        }
                        if (PlayedIt == false)
                        {
                            Trackingtong.AuSourceStopper(TargetObject.GetComponent<AudioSource>());
                            Trackingtong.PlayLoopedOnSpecific(TargetObject.GetComponent<AudioSource>(), DisappearingAu);
                            TargetObject.GetComponent<AudioSource>().loop = false;
                            PlayedIt = true;
                        }
                        FadePoint = Time.time;
                        TargetAnimator.Play(AnimToPlay);
                    }
                    else
                    {
                        if (FadedIt == false)
                        {
                            FadeEndPoint = Time.time + TargetAnimator.CurrentClip.frames.Length / TargetAnimator.ClipFps;
                            FadedIt = true;
                        }
                        if (Lightst.Length != 0 && DidIt == false)
                        {
                            for (int i = 0; i < Lightst.Length; i++)
                            {
                                Lightst[i].intensity = Mathf.Lerp(Intents[i], 0, Mathf.InverseLerp(FadePoint, FadeEndPoint, Time.time));
                            }

                            if (FadeEndPoint < Time.time)
                            {
                                for (int i = 0; i < Lightst.Length; i++)
                                {
                                    Lightst[i].intensity = 0;
                                }

                                DidIt = true;
                            }
                        }
                    }
                    TargetAnimator.AnimationCompleted = PlayedAnimDip;
                    break;
                }
        }
    }

    /// <summary>
    /// Old spawns at the target's x and y with a fixed z, and AtPlayer spawns at the player's
    /// position; with no SpawnItem nothing spawns.
    /// </summary>
    void FabSpawningM()
    {
        if(SpawnItem != null)
        {
            switch(SpawnForm)
            {
                case SpawnForms.Old:
                    ObjectPool.Spawn(SpawnItem, new Vector3(TargetObject.transform.position.x, TargetObject.transform.position.y, -0.091F));
                    break;
                case SpawnForms.AtPlayer:
                    Vector3 TempVect = Trackingtong.PlayerFindingMethod3().transform.position;
                    ObjectPool.Spawn(SpawnItem, TempVect);
                    break;
            }
        }
    }

    /// <summary>
    /// SpawnItem and EnablesObjects ignore Enabling. Both uses it to toggle objects when the clip
    /// starts (true) and to spawn the item on completion (false). Disabling runs before enabling,
    /// so an object that is in both lists ends up active.
    /// </summary>
    void ExtraActionMethod(bool Enabling)
    {
        switch (ExtraAction)
        {
            case AdditionalActions.SpawnItem:
                {
                    FabSpawningM();
                    break;
                }
            case AdditionalActions.EnablesObjects:
                {
                    if (DisableObjects.Length != 0)
                    {
                        foreach (GameObject DisableObject in DisableObjects)
                        {
                            DisableObject.SetActive(false);
                        }
                    }
                    if (EnableObjects.Length != 0)
                    {
                        for (int i = 0; i < EnableObjects.Length; i++)
                        {
                            EnableObjects[i].SetActive(true);
                        }
                    }
                    break;
                }
            case AdditionalActions.Both:
                {
                    if (Enabling == true)
                    {
                        if (DisableObjects.Length != 0)
                        {
                            foreach (GameObject DisableObject in DisableObjects)
                            {
                                DisableObject.SetActive(false);
                            }
                        }
                        if (EnableObjects.Length != 0)
                        {
                            for (int i = 0; i < EnableObjects.Length; i++)
                            {
                                EnableObjects[i].SetActive(true);
                            }
                        }
                    }
                    else if (Enabling == false)
                    {
                        FabSpawningM();
                    }
                    break;
                }
        }
    }
}
