/*
 * Each frame, tracks the queen horizontally with a small fixed leftward offset, keeping the
 * shadow's own height and depth.
 */
using UnityEngine;

public class MothQueenShadowFollow : MonoBehaviour
{
    public GameObject Queen;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(Queen.transform.position.x + (0.08526134f * -1), transform.position.y, transform.position.z);
    }
}
