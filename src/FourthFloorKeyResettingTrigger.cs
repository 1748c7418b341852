/*
 * When a Player-tagged collider enters this trigger, finds the spawner's live instance by its
 * "(Clone)" instance name and, if it carries LavaFallingKeyScr, recycles it.
 */
using UnityEngine;

public class FourthFloorKeyResettingTrigger : MonoBehaviour
{
    public ObjectSpawnerOnCmdScr SPawner;

    private void OnTriggerEnter(Collider other)
    {
		if (other.gameObject.tag == "Player")
        {
			if (GameObject.Find(SPawner.Fabb.name + "(Clone)") != null && GameObject.Find(SPawner.Fabb.name + "(Clone)").GetComponent<LavaFallingKeyScr>() != null)
			{
				GameObject.Find(SPawner.Fabb.name + "(Clone)").GetComponent<LavaFallingKeyScr>().RecycleMeM();
			}
		}
	}
}
