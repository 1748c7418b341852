/*
 * Activates every object in ToEnable when a collider tagged Player touches this 3D trigger. In
 * SingleUse mode the trigger then deactivates itself.
 */
using UnityEngine;

public class OnTriggerEnabler : MonoBehaviour
{
    public GameObject[] ToEnable;
    public UseType Use;

    public enum UseType
    {
        SingleUse,
        MultiUse
    }

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            for (int i = 0; i < ToEnable.Length; i++)
            {
                ToEnable[i].SetActive(true);
            }

            CheckUseTypeM();
        }
    }

    /// <summary>
    /// Repeating the work while the player stays inside turns the objects back on if something
    /// switched them off during the contact.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            for (int i = 0; i < ToEnable.Length; i++)
            {
                ToEnable[i].SetActive(true);
            }

            CheckUseTypeM();
        }
    }

    /// <summary>
    /// Deactivating the trigger's own GameObject stops all further trigger callbacks; MultiUse
    /// falls through and keeps the trigger live.
    /// </summary>
    void CheckUseTypeM()
    {
        switch (Use)
        {
            case UseType.SingleUse: gameObject.SetActive(false); break;
        }
    }
}
