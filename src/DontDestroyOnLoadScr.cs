/*
 * Marks its object to survive later scene loads once Start has run.
 */
using UnityEngine;

public class DontDestroyOnLoadScr : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        DontDestroyOnLoad(gameObject);
	}
}
