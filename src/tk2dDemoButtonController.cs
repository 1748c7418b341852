/*
 * Rotates this object about its own up axis every frame, at a speed that SpinLeft, SpinRight and
 * StopSpinning set.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour
{
	float spinSpeed = 0.0f;

	// Update is called once per frame
	void Update()
	{
		transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
	}

	void SpinLeft()
	{
		spinSpeed = 4.0f;
	}

	void SpinRight()
	{
		spinSpeed = -4.0f;
	}

	void StopSpinning()
	{
		spinSpeed = 0.0f;
	}
}
