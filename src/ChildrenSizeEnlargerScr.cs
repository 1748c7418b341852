/*
 * Multiplies the local scale of this object and of every descendant, including inactive ones, by
 * ScalerMult, once in Awake.
 */
using UnityEngine;

public class ChildrenSizeEnlargerScr : MonoBehaviour {

    public float ScalerMult;
	// Use this for initialization
	void Awake ()
    {
        Transform[] Chill = GetComponentsInChildren<Transform>(true);

        if(Chill.Length != 0)
        {
            for(int i=0; i<Chill.Length; i++)
            {
                // Scales compound down the hierarchy: with ScalerMult = 2, a direct child ends up
                // four times its former world size.
                Chill[i].localScale = Chill[i].localScale * ScalerMult;

            }
        }
    }
}
