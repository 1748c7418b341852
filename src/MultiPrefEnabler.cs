/*
 * Keeps this object shown only when every listed PlayerPrefs int equals ChecksFor, and deactivates
 * it at Start otherwise. When it stays shown, it re-enables an ObjectsDisablerOnStartup on the
 * same object if that component is disabled.
 */
using UnityEngine;

public class MultiPrefEnabler : MonoBehaviour
{
    public string[] PrefList;

    public int ChecksFor;

    private bool Active;

    private void Start()
    {
        // An empty PrefList leaves Active true; unset keys read as 0, so a ChecksFor of 0 matches
        // them.
        Active = true;
        for (int i = 0; i < PrefList.Length; i++)
        {
            if (PlayerPrefs.GetInt(PrefList[i]) != ChecksFor)
            {
                Active = false;
                break;
            }
        }
        if (Active)
        {
            if ((bool)GetComponent<ObjectsDisablerOnStartup>() && !GetComponent<ObjectsDisablerOnStartup>().enabled)
            {
                GetComponent<ObjectsDisablerOnStartup>().enabled = true;
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
