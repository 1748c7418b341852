/*
 * A pooled crash effect. Enabling it switches on its light and sprite objects and starts every
 * assigned particle system. Each frame it checks whether everything has finished and returns
 * itself to ObjectPool once the light and sprite objects are inactive and no particle system is
 * alive, so something must switch those objects off before recycling can happen.
 */
using UnityEngine;

public class BigCrashEffectManagerScr : MonoBehaviour
{
    public GameObject LightObjt;
    public GameObject SpritesObjt;

    public ParticleSystem[] Particlers;

    bool Done;

    void OnEnable()
    {
        LightObjt.SetActive(true);
        SpritesObjt.SetActive(true);

        if(Particlers.Length != 0)
        {
            for (int a = 0; a < Particlers.Length; a++)
            {
                if(Particlers[a] != null)
                {
                    Particlers[a].Play();
                }
            }
        }
    }

    void Update()
    {
        // Done starts true each frame, and any part still running clears it.
        Done = true;

        if (LightObjt.activeInHierarchy)
        {
            Done = false;
        }

        if (SpritesObjt.activeInHierarchy)
        {
            Done = false;
        }

        if(Particlers.Length != 0)
        {
            for (int a = 0; a < Particlers.Length; a++)
            {
                if (Particlers[a] != null && Particlers[a].IsAlive())
                {
                    Done = false;
                }
            }
        }

        if (Done)
        {
            ObjectPool.Recycle(transform);
        }
    }
}
