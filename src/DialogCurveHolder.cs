/*
 * Holds inspector-set bounce timing, two animation curves and two colors.
 */
using UnityEngine;

public class DialogCurveHolder : MonoBehaviour {

	public float BounceTime;
	public AnimationCurve BounceCurve;
	public AnimationCurve SecondaryCurve;

	public Color BorderColor;
	public Color InsideColor;
}
