/*
 * Grows the object's scale toward FinalSizer with per-frame lerps: x and z use WidthLerpSpeed, y
 * uses HeighLerpSpeed. Growth stops once y and z are within DetectOffset of their targets.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinalGlitchWallScr : MonoBehaviour
{
	public Vector3 FinalSizer;
	public float WidthLerpSpeed;
	public float HeighLerpSpeed;
	public float DetectOffset;

	public enum Staters
	{
		Growing, Done
	}
	public Staters CurrState;

	void Start()
	{
		CurrState = Staters.Growing;
	}

	void Update()
	{
		if (CurrState == Staters.Growing)
		{
			Vector3 Measure = transform.localScale;

			// Only y and z decide completion; x stays wherever its lerp had reached.
			if (Measure.y > FinalSizer.y - DetectOffset && Measure.y < FinalSizer.y + DetectOffset &&
				Measure.z > FinalSizer.z - DetectOffset && Measure.z < FinalSizer.z + DetectOffset)
			{
				CurrState = Staters.Done;
				return;
			}
			// The factor is speed times deltaTime, so each frame covers that fraction of the
			// remaining gap. Mathf.Lerp clamps factors above 1, which snaps the scale to the
			// target.
			Measure = new Vector3(Mathf.Lerp(Measure.x, FinalSizer.x, WidthLerpSpeed * Time.deltaTime), Mathf.Lerp(Measure.y, FinalSizer.y, HeighLerpSpeed * Time.deltaTime),
				Mathf.Lerp(Measure.z, FinalSizer.z, WidthLerpSpeed * Time.deltaTime));
			transform.localScale = Measure;
		}
	}
}
