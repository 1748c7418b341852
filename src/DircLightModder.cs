/*
 * Each physics step the player stays inside this trigger, sets every light to the intensity stored
 * at the same index.
 */
using UnityEngine;

public class DircLightModder : MonoBehaviour
{
    public Light[] LightS;
    public float[] IntentS;

    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // IntentS must hold at least as many entries as LightS, or the indexing throws.
            for (int a = 0; a < LightS.Length; a++)
            {
                if (LightS[a].intensity != IntentS[a])
                {
                    LightS[a].intensity = IntentS[a];
                }
            }
        }
    }

	// Use this for initialization
	void Start()
    {
        for (int a=0; a<LightS.Length; a++)
        {
        }
    }
}
