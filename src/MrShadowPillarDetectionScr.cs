/*
 * Makes a spot start a jump scare through the manager on its first contact with the Player tag
 * after each enable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MrShadowPillarDetectionScr : MonoBehaviour
{
    public MrShadowManagerScr Manager;
    private bool FoundOnEnable;

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (!FoundOnEnable)
            {
                Manager.MakeJumpScareM();
                FoundOnEnable = true;

            }

        }

    }

    /// <summary>
    /// Repeats the same check on every step of contact; the flag limits it to one call.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (!FoundOnEnable)
            {
                Manager.MakeJumpScareM();
                FoundOnEnable = true;

            }

        }
    }

    private void OnEnable()
    {
        FoundOnEnable = false;
    }
}
