/*
 * When enabled, sets the scene type on the MusicBox-tagged box. It then either starts BeatSoul
 * aligned to the main source's sample position, or stops BeatSoul and clears its Beated flag.
 * Finally it deactivates itself, so each enable applies exactly one switch.
 */
using UnityEngine;
public class SingleMusicBoxSwitcher : MonoBehaviour
{
    public MusicBoxScript.SceneTypes SwitchTo;
    void OnEnable()
    {
        MusicBoxScript MusicBox = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>();
        MusicBox.SceneType = SwitchTo;
        switch (SwitchTo)
        {
            case MusicBoxScript.SceneTypes.Normal:

                MusicBox.BeatSoul.Play();
                MusicBox.BeatSoul.timeSamples = MusicBox.GetComponent<AudioSource>().timeSamples;
                break;

            case MusicBoxScript.SceneTypes.Muted:
                MusicBox.BeatSoul.Stop();
                MusicBox.BeatSoul.GetComponent<SpectrumDetektor>().Beated = false;
                break;
        }
        gameObject.SetActive(false);
    }

}
