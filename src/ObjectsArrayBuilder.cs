/*
 * Serializable named group of GameObjects, so Inspector lists can hold labeled arrays.
 */
using UnityEngine;

[System.Serializable]
public class ObjectsArrayBuilder
{
    public string Name;
    public GameObject[] Objects;
}
