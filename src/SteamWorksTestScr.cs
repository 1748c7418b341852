using UnityEngine;

public class SteamWorksTestScr : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Only reads the persona name once SteamManager reports initialized; otherwise it just
        // logs the failure.
        if (SteamManager.Initialized)
        {
            Debug.Log(Steamworks.SteamFriends.GetPersonaName());
        } else 
        {
            Debug.Log("Failed Initialize");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
