/*
 * Keeps this object on the enemy's side of the player, mirroring OffsetFromPlayer in x when the
 * enemy is on the left. OnEnable places the object directly, flips the sprite and shows the arrow.
 * Update re-places it each frame using the offset rotated into the parent's axes. The arrow is
 * hidden on both enable and disable.
 */
using UnityEngine;

public class SlingObjtsAnchorScr : MonoBehaviour
{
    public Explore_Movement Explorer;
    tk2dSprite Spritter;
    public Vector3 OffsetFromPlayer;
    public GameObject TheArrow;

    private void OnEnable()
    {
        // Hidden first, then shown again at the end of FlippingAndPoosingM, so the arrow appears
        // only after the object is positioned.
        TheArrow.SetActive(false);
        if (Spritter == null)
            Spritter = GetComponent<tk2dSprite>();
        FlippingAndPoosingM();
    }

    private void OnDisable()
    {
        TheArrow.SetActive(false);
    }

    private void Update()
    {
        FlippingAndPoosing2M();
    }

    private void FlippingAndPoosing2M()
    {
        // When both enemy flags are equal, neither branch runs and the position is left unchanged.
        if (Explorer.EnemyRight == true && Explorer.EnemyLeft == false)
        {
           MoveMeToPosAndFlipM(VectorAdaptingM(OffsetFromPlayer), false);
        }
        else
            if (Explorer.EnemyRight == false && Explorer.EnemyLeft == true)
        {
            MoveMeToPosAndFlipM(VectorAdaptingM(new Vector3(-OffsetFromPlayer.x, OffsetFromPlayer.y, OffsetFromPlayer.z)), true);
        }
    }

    /// <summary>
    /// Builds the offset along the parent's world right, up and forward axes. For example, with the
    /// parent turned 180 degrees around y, right is (-1,0,0), so an offset of (1,2,0) becomes
    /// (-1,2,0).
    /// </summary>
    private Vector3 VectorAdaptingM(Vector3 ToAdapt)
    {
        return Vector3.zero + transform.parent.transform.right * ToAdapt.x + 
            transform.parent.transform.up * ToAdapt.y + 
            transform.parent.transform.forward * ToAdapt.z;
    }

    private void MoveMeToPosAndFlipM(Vector3 TargetPos, bool SpritterFlip)
    {
        // Writes only when the target differs, so the sprite flip is set only on frames where the
        // position changes.
        if (transform.localPosition != TargetPos)
        {
            Spritter.FlipX = SpritterFlip;
            transform.localPosition = TargetPos;
        }
    }

    /// <summary>
    /// Uses OffsetFromPlayer as a plain local offset and flips the sprite when the enemy is on the
    /// left.
    /// </summary>
    private void FlippingAndPoosingM()
    {
        if (Explorer.EnemyRight == true && Explorer.EnemyLeft == false)
        {
            if (transform.localPosition != OffsetFromPlayer)
            {
                Spritter.FlipX = false;
                transform.localPosition = OffsetFromPlayer;
            }
        }
        else
        if (Explorer.EnemyRight == false && Explorer.EnemyLeft == true)
        {
            if (transform.localPosition != new Vector3(-OffsetFromPlayer.x, OffsetFromPlayer.y, OffsetFromPlayer.z))
            {
                Spritter.FlipX = true;
                transform.localPosition = new Vector3(-OffsetFromPlayer.x, OffsetFromPlayer.y, OffsetFromPlayer.z);
            }
        }
        if (TheArrow.activeInHierarchy == false)
        {
            TheArrow.SetActive(true);
        }
    }
}
