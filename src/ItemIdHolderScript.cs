using UnityEngine;

/// <summary>
/// Holds only an item ID for other scripts to read; it has no behaviour of its own.
/// </summary>
public class ItemIdHolderScript : MonoBehaviour
{
    public int ItemId;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
