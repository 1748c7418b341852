/*
 * Sets the rigidbody's velocity straight toward the player at a fixed speed and flips the sprite
 * to face them, re-aiming when enabled and then periodically.
 */
using UnityEngine;

public class MoveOnEnableToPlayer : MonoBehaviour
{
    public float Speed;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public int FramesForCorrection = 5;
    private int FramesHolder = 0;
    void OnEnable()
    {
        UpdateDirM();
    }
    void Update()
    {
        if (Time.frameCount > FramesHolder)
        {
            UpdateDirM();
        }
    }
    void UpdateDirM()
    {
        GameObject PlayerFound = Trackingtong.PlayerFindingMethod3();
        GetComponent<Rigidbody>().velocity = (PlayerFound.transform.position - transform.position).normalized * Speed;
        if(PlayerFound.transform.position.x > transform.position.x)
        {
            GetComponent<tk2dSprite>().FlipX = false;
        }
        else
        {
            GetComponent<tk2dSprite>().FlipX = true;
        }

        // At frame 100 with FramesForCorrection 5, this stores 105, and Update re-aims once the
        // frame count is above it, at frame 106.
        FramesHolder = Time.frameCount + FramesForCorrection;
    }
}
