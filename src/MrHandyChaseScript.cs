using UnityEngine;

/// <summary>
/// Both methods are empty, so adding this component has no effect.
/// </summary>
public class MrHandyChaseScript : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
