/*
 * Plays a sound once whenever the tk2d sprite's current frame name matches any entry in Spriters.
 * It then waits until the frame matches none of those names before it can play again. Sounded
 * switches between these two phases, so a run of consecutive matching frames triggers only once.
 * The clip comes from SoundSelectorM and is routed by Type in the same way as
 * PlaySoundOnEnableScr.
 */
using UnityEngine;

public class PlaySoundOnSpriteScr : MonoBehaviour {
    tk2dSprite SPritter;
    /// <summary>
    /// Names are compared with exact string equality. An empty array means no sound ever plays.
    /// </summary>
    public string[] Spriters;
    bool Sounded;
    public AudioClip Sounder;
    public AudioClip[] MultiSounds;
    public PlaySoundOnEnableScr.Typers Type;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private void Start()
    {
        Sounded = false;
        SPritter = GetComponent<tk2dSprite>();
    }

    // Update is called once per frame
    void Update () {
        if (Sounded == false)
        {
            if(Spriters.Length > 0)
            {
                for (int i = 0; i < Spriters.Length; i++)
                {
                    if (SPritter.CurrentSprite.name == Spriters[i])
                    {
                        switch (Type)
                        {
                            case PlaySoundOnEnableScr.Typers.PlayOnThis:
                                Trackingtong.Testtem(GetComponent<AudioSource>(), SoundSelectorM());
                                break;
                            case PlaySoundOnEnableScr.Typers.PlayOnSecondary:
                                Trackingtong.PlayOneShotOnSecondary(SoundSelectorM());
                                break;
                            case PlaySoundOnEnableScr.Typers.TryOnThis:
                                Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, SoundSelectorM());
                                break;
                        }


                        // Latches and returns, so a single frame plays at most once even if
                        // several names match.
                        Sounded = true;
                        return;
                    }
                }

            }
           
        }
        else
        {
            if(Spriters.Length > 0)
            {
                // Re-arms only when the current frame matches none of the names. Example: with
                // Spriters holding step_a, the frames step_a, step_a, idle play once, and the
                // sound re-arms on idle.
                bool Caened = true;
                for (int i = 0; i < Spriters.Length; i++)
                {
                    if (SPritter.CurrentSprite.name == Spriters[i])
                    {
                        Caened = false;
                        break;
                    }
                }
                if(Caened)
                {
                    Sounded = false;
                }
            }
            
        }
    }

    /// <summary>
    /// Picks a random entry from MultiSounds when it has any. It falls back to Sounder when the
    /// array is empty or the chosen slot is null.
    /// </summary>
    AudioClip SoundSelectorM()
    {
        AudioClip Roger = Sounder;
        if (MultiSounds.Length > 0)
        {
            int Ra = Random.Range(0, MultiSounds.Length);
            if (MultiSounds[Ra] != null)
            {
                Roger = MultiSounds[Ra];
            }
        }
        return Roger;
    }
}
