/*
 * Holds a soil type, Normal, Snow or Sand, set on its object.
 */
using UnityEngine;

public class FloorTypeScr : MonoBehaviour {

    public enum SoilTypes
    {
        Normal,
        Snow,
        Sand
    }
    public SoilTypes SoilType;
}
