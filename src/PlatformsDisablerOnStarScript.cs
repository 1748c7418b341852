/*
 * At start, finds every object tagged Platform and switches off both its PlatformScript and its
 * collider; each such object must carry both components.
 */
using UnityEngine;

public class PlatformsDisablerOnStarScript : MonoBehaviour {
    

    // Use this for initialization
    void Start ()
    {
        GameObject[] PlatsFinds = GameObject.FindGameObjectsWithTag("Platform");
        for (int i = 0; i < PlatsFinds.Length; i++)
        {
            PlatsFinds[i].GetComponent<PlatformScript>().enabled = false;
            PlatsFinds[i].GetComponent<Collider>().enabled = false;
        }
	}

    // Update is called once per frame
    void Update () {

	}
}
