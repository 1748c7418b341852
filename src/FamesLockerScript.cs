/*
 * Keeps the frame rate target at 60 in every scene: the object survives scene loads and reapplies
 * the cap once each time the loaded scene's name changes.
 */
using UnityEngine;

public class FamesLockerScript : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Application.targetFrameRate = 60;

    }

    /// <summary>
    /// Starts as null, so the first Update always reapplies the cap and records the scene name.
    /// </summary>
    string SceneChecker;
    private void Update()
    {
        // Only update 60 each time when in a different scene
        if(Application.loadedLevelName != SceneChecker)
        {
            Application.targetFrameRate = 60;
            SceneChecker = Application.loadedLevelName;
        }
    }
}
