/*
 * Hides its GameObject in Awake depending on one stored integer pref.
 */
using UnityEngine;

public class PrefEnabler : MonoBehaviour
{
    public string PrefToCheck;
    public bool CheckForActive;
    public bool CheckForInactive;

    /// <summary>
    /// Awake runs even on a disabled component, so unticking it skips both checks. A missing key
    /// reads as 0. With both flags set, values 0 and 1 both hide the object.
    /// </summary>
    private void Awake()
    {
        if (this.enabled == true)
        {
            if (CheckForActive == true)
            {
                if (PlayerPrefs.GetInt(PrefToCheck) == 0)
                {
                    this.gameObject.SetActive(false);
                }
            }
            if (CheckForInactive == true)
            {
                if (PlayerPrefs.GetInt(PrefToCheck) == 1)
                {
                    this.gameObject.SetActive(false);
                }
            }
        }
    }
    private void Update()
    {
    }
}
