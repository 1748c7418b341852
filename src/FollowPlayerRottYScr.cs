/*
 * Copies the player's Y rotation onto this object every frame, keeping its own X and Z Euler
 * angles; the player's transform is looked up whenever PlayFormer is unset.
 */
using UnityEngine;

public class FollowPlayerRottYScr : MonoBehaviour {

    public Transform PlayFormer;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private void Update()
    {
        if (PlayFormer == null)
        {
            PlayFormer = Trackingtong.PlayerFindingMethod3().transform;
        }else
        {
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, PlayFormer.transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
        }
    }
}
