/*
 * Keeps a speech balloon at an offset from the boss, mirroring the horizontal offset when the boss
 * sprite is flipped, and flips the balloon so its sprite points back toward the boss.
 */
using UnityEngine;

public class BossBalloonScr : MonoBehaviour
{
    tk2dSprite Spritter;
    public Transform BossTrans;
    tk2dSprite BossSpritter;
    public Vector3 OffsetFrom;

    // Start is called before the first frame update
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        BossSpritter = BossTrans.gameObject.GetComponent<tk2dSprite>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3
        (
            BossTrans.position.x + OffsetFrom.x * (BossSpritter.FlipX ? -1 : 1), 
            BossTrans.position.y + OffsetFrom.y,
            BossTrans.position.z + OffsetFrom.z
        );

        // With OffsetFrom.x = 2 and the boss unflipped, the balloon sits right of the boss and
        // gets FlipX true. When the boss is flipped it sits 2 units left and stays unflipped.
        if(transform.position.x <= BossTrans.position.x)
        {
            Spritter.FlipX = false;
        }
        else
        {
            Spritter.FlipX = true;
        }
    }
}
