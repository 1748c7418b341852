/*
 * Places this object next to Gregory each frame, using an offset picked by Gregory's current tk2d
 * sprite name. That name is matched against ParamName in OffsetsX, and the same index is read from
 * OffsetsY.
 */
using System.Collections.Generic;
using UnityEngine;

public class FollowSpriteOffsets : MonoBehaviour {

    public List<FloatsBuilder> OffsetsX = new List<FloatsBuilder>();
    public List<FloatsBuilder> OffsetsY = new List<FloatsBuilder>();

    public GameObject Gregory;
    private tk2dSprite GregSpritter;

    private void Start()
    {
        GregSpritter = Gregory.GetComponent<tk2dSprite>();
    }
    private void Update()
    {
        PositionerMethod();
    }

    private void PositionerMethod()
    {

        for (var i = 0; i < OffsetsX.Count; i++)
        {
            // OffsetsY needs at least as many entries as OffsetsX. The loop doesn't stop at a
            // match, so with duplicate names the last one wins, and with no match the position is
            // left unchanged.
            if (GregSpritter.CurrentSprite.name == OffsetsX[i].ParamName)
            {
                var Flp = GregSpritter.FlipX;
                if (Flp)
                {
                    if (Flp == true)
                    {
                        // When the sprite is flipped the X offset is added, and otherwise it is
                        // subtracted; Y is always added. With Gregory at x 2 and an offset of 0.4,
                        // the result is 2.4 when flipped and 1.6 when not.
                        transform.position = new Vector3(Gregory.transform.position.x + OffsetsX[i].ParamValue, Gregory.transform.position.y + OffsetsY[i].ParamValue, transform.position.z);
                    }
                }else
                {
                    transform.position = new Vector3(Gregory.transform.position.x - OffsetsX[i].ParamValue, Gregory.transform.position.y + OffsetsY[i].ParamValue, transform.position.z);
                }
            }
        }
    }
}
