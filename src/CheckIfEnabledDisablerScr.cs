/*
 * Deactivates its own GameObject in the first frame in which ToCheck is active in the hierarchy.
 */
using UnityEngine;

public class CheckIfEnabledDisablerScr : MonoBehaviour {

    public GameObject ToCheck;

    void Update()
    {
        if (ToCheck.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }

    }

}
