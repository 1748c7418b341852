/*
 * On wake, mutes, unloops and stops every AudioSource among the children, skipping the one on this
 * object itself, which GetComponentsInChildren also returns.
 */
using UnityEngine;

public class FactoryBeltAudioCorrecterScr : MonoBehaviour
{
    void Awake()
    {
        AudioSource[] Mizics = GetComponentsInChildren<AudioSource>();
        if (Mizics.Length != 0)
        {
            for (int i = 0; i < Mizics.Length; i++)
            {
                if (Mizics[i] != null)
                {
                    if (Mizics[i] != GetComponent<AudioSource>())
                    {
                        Mizics[i].mute = true;
                        Mizics[i].loop = false;
                        Mizics[i].Stop();
                    }
                }
            }
        }
    }
}
