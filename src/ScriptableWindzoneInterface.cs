/*
 * Base of the scripted wind zones. It holds the zone's main wind strength, WindMain, which the
 * zone script sets each frame; Init puts the zone at rest before the script starts driving it.
 */
using UnityEngine;

public class ScriptableWindzoneInterface : MonoBehaviour
{
	public float WindMain;

	public void Init()
	{
		WindMain = 0f;
	}
}
