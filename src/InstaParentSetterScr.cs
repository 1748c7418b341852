/*
 * When enabled, detaches from its parent, then reparents under the Parenter of a
 * NumberersSpawnerScr on the object tagged "Item Database", if both exist.
 */
using UnityEngine;

public class InstaParentSetterScr : MonoBehaviour
{
    void OnEnable()
    {
        transform.parent = null;
        if(GameObject.FindWithTag("Item Database") != null && GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>())
        {
            NumberersSpawnerScr NumberScr = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
            if(NumberScr.Parenter != null)
            {
                transform.parent = NumberScr.Parenter.transform;
            }
        }
    }
}
