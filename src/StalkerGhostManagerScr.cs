using UnityEngine;

/// <summary>
/// Both methods are empty, so the component does nothing per frame.
/// </summary>
public class StalkerGhostManagerScr : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
