/*
 * Removes its Hash entry from the shared DrawManagerScr.Drawer when this object is destroyed.
 */
using UnityEngine;

public class DictionaryElementScript : MonoBehaviour
{
    public int Hash;

    void OnDestroy()
    {
        DrawManagerScr.Drawer.RemoveElement(Hash);
    }
}
