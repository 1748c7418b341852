/*
 * Serializable group of x, y and z curves with offset bounds and a time value.
 */
using UnityEngine;

[System.Serializable]
public class CurvesBuilder {
	public float Offset;
	public float MinOffset, MaxOffset;
	public float CurveTime;
	public AnimationCurve CurveX, CurveY, CurveZ;
}
