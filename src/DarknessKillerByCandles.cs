/*
 * Watches a set of ghost lamps every frame. Once the lamp check passes, it switches off every
 * listed darkness object and then this object itself, which also stops the check from running
 * again.
 */
using UnityEngine;

/// <summary>
/// Special script made to kill off darkness from Ancient Cave levels when the correct amount of Ghost Lamps are lit
/// Checks the Ghost Lamps for Health. If they're running they satisfy the requirement needed to turn off the Darkness
/// </summary>
public class DarknessKillerByCandles : MonoBehaviour
{
    public GameObject[] DarknessObjects;
    public GhostLampScript[] Lamps;

    public bool IsDark = true;

    private void Update()
    {
        // The scan stops at the first Off lamp. Only reaching the last index with that lamp
        // Healthy clears IsDark, and nothing here sets it back.
        for (int i = 0; i < Lamps.Length; i++)
        {
            if (Lamps[i].CurrLampState == GhostLampScript.LampStates.Off)
            {
                break;
            }

            if (i == Lamps.Length - 1 && Lamps[i].CurrLampState == GhostLampScript.LampStates.On)
            {
                IsDark = false;
            }
        }

        if (!IsDark)
        {
            // Deactivate the darkness objects listed individually as well as this object
            for (int i = 0; i < DarknessObjects.Length; i++)
            {
                DarknessObjects[i].SetActive(false);
            }

            gameObject.SetActive(false);
        }
    }
}
