/*
 * Serializable entry that holds an object name, a preference key string and a GameObject
 * reference, set in the Inspector.
 */
using UnityEngine;


[System.Serializable]
public class ObjectsAndPrefList
{
    public string ObjectToEnableName;
    public string ObjectPrefToCheck;
    public GameObject ObjectToEnable;
}
