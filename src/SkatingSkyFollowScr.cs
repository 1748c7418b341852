/*
 * Moves the sky with the player's height: player y within MinCharPosY to MaxCharPosY maps linearly
 * onto MinOffset to MaxOffset, clamped at both ends, with local x fixed at 0 and z at 14.
 */
using UnityEngine;

public class SkatingSkyFollowScr : MonoBehaviour
{
    public float MinOffset; //min offset in y
    public float MaxOffset; // max oservet in y
    public float MinCharPosY; //min char pos y
    public float MaxCharPosY; //max char pos y
    GameObject PlayerS;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start()
    {

    }

    void Update()
    {
        // The search repeats every frame, and the sky stays put until the player is found.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            // For example, with a range of 0 to 10, offsets of -1 to 3 and player y of 5,
            // InverseLerp gives 0.5, so the sky's local y becomes 1.
            transform.localPosition = new Vector3(0, 
                Mathf.Lerp(MinOffset, MaxOffset, Mathf.InverseLerp(MinCharPosY, MaxCharPosY, PlayerS.transform.position.y)), 14);
        }    
    }
}
