/*
 * Each time it is enabled, deactivates every listed object that is active in the hierarchy; Update
 * does nothing. Entries must not be null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectsDisablerOnStartup : MonoBehaviour
{
    public List<GameObject> ObjectsToDisable = new();

    void OnEnable()
    {
        for (int i = 0; i < ObjectsToDisable.Count; i++)
        {
            if (ObjectsToDisable[i].activeInHierarchy == true)
                ObjectsToDisable[i].SetActive(false);
        }
    }

    void Update()
    {
        
    }
}
