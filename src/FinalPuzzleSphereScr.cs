/*
 * The explosion sphere that ends the Puzzle Man fight. Activated by PuzzleFightManagerScr, it
 * bursts at once to FastBoomSize and from then on keeps swelling by SlowGrowSpeed per second on
 * every axis. The manager starts its fade once the sphere has grown past FastBoomSize, and sets
 * SlowGrowSpeed to 0 when the fade is done, which holds the sphere at its size.
 */
using UnityEngine;

public class FinalPuzzleSphereScr : MonoBehaviour
{
	public float SlowGrowSpeed;
	public float FastBoomSize;

	void OnEnable()
	{
		transform.localScale = Vector3.one * FastBoomSize;
	}

	void Update()
	{
		transform.localScale += Vector3.one * (SlowGrowSpeed * Time.deltaTime);
	}
}
