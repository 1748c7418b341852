/*
 * Lets the player toggle one song on the shared music box by interacting inside this trigger.
 * Update finds the player and its movement script on separate frames, then shows the icon while
 * the player is present and handles the interaction.
 */
using UnityEngine;

public class SingleSongMakePlayScr : MonoBehaviour
{
    private GameObject PlayerS;
    private Explore_Movement Explorer;

    public bool PlayerHere;

    public GameObject InteractIcon;
    public AudioClip ButtonSound, Song;
    void OnTriggerEnter(Collider Detekor)
    {
        // Trigger events are ignored until Update has found the player.
        if (PlayerS != null)
        {
            if (Detekor.gameObject == PlayerS)
            {
                PlayerHere = true;

            }
        }
    }
    /// <summary>
    /// Stay marks presence again, so a player already inside when PlayerS is found becomes present.
    /// </summary>
    void OnTriggerStay(Collider Detekor)
    {
        if (PlayerS != null)
        {
            if (Detekor.gameObject == PlayerS)
            {
                PlayerHere = true;

            }
        }
    }
    void OnTriggerExit(Collider Detekor)
    {
        if (PlayerS != null)
        {
            if (Detekor.gameObject == PlayerS)
            {
                PlayerHere = false;

            }
        }
    }
    // Use this for initialization
    void Start()
    {
        PlayerHere = false;
        Trackingtong.ActionIconEnabler(InteractIcon, PlayerHere);
    }

    // Update is called once per frame
    void Update()
    {
        if (Explorer == null)
        {

            if (PlayerS == null)
            {
                PlayerS = Trackingtong.PlayerFindingMethod3();

            }
            else
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else
        {
            Trackingtong.ActionIconEnabler(InteractIcon, PlayerHere);
            if (PlayerHere)
            {
                // The button sound plays on every accepted interaction, before the toggle is
                // decided.
                if (Trackingtong.CheckIfCanInteract(Explorer))
                {
                    Trackingtong.PlayOneShotOnSecondary(ButtonSound);
                    MusicBoxScript MusicBox = Trackingtong.MusicBoxFinder();
                    // Pressing while this song plays stops the main source, BeatSoul and
                    // BattleSoul, which makes the switch a toggle. Any other clip, or silence,
                    // starts this song.
                    if (MusicBox.GetComponent<AudioSource>().isPlaying)
                    {
                        if (MusicBox.GetComponent<AudioSource>().clip != Song)
                        {
                            Trackingtong.MakeTotalMusicBoxPlay(Song, true, true, true);
                        }
                        else
                        {
                            MusicBox.GetComponent<AudioSource>().Stop();
                            MusicBox.BeatSoul.Stop();
                            MusicBox.BattleSoul.Stop();
                        }

                    }
                    else
                    {
                        Trackingtong.MakeTotalMusicBoxPlay(Song, true, true, true);
                    }

                }
            }

        }

    }
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


}
