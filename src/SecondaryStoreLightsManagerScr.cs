/*
 * Mirrors OriginalObjt's active-in-hierarchy state onto MemeObjt every frame, calling SetActive
 * only when the two differ.
 */
using UnityEngine;

public class SecondaryStoreLightsManagerScr : MonoBehaviour {

    public GameObject MemeObjt;

    public GameObject OriginalObjt;


	// Update is called once per frame
	void Update () {
		
        if(OriginalObjt.activeInHierarchy)
        {
            if(!MemeObjt.activeInHierarchy)
            {
                MemeObjt.SetActive(true);
            }

        }
        else
        {
            if(MemeObjt.activeInHierarchy)
            {
                MemeObjt.SetActive(false);

            }
        }
	}
}
