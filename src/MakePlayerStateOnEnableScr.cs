/*
 * Each time it is enabled, sets the player's Over_State and its left and right flags from the
 * inspector values, then disables itself so it acts once per enable.
 */
using UnityEngine;

public class MakePlayerStateOnEnableScr : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public bool Lefter;
    public bool Righter;
    public Explore_Movement.Player_States Stater;

    void OnEnable()
    {
        Explore_Movement Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
        Explorer.Over_State = Stater;
        Explorer.left = Lefter;
        Explorer.right = Righter;
        enabled = false;
    }
}
