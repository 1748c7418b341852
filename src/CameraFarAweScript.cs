/*
 * Changes the follow camera's explore distance while the player's x lies within MinX..MaxX, and
 * restores the distance recorded at Start once the player leaves. On each crossing, the zoom speed
 * is switched to TempSpeed, and a coroutine puts the saved speed back after WaitTime. A non-zero
 * InBetweenHeigh also swaps the explore height inside the zone. Nothing is checked until a player
 * has been found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFarAweScript : MonoBehaviour {
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public float MinX;
    public float MaxX;
    public float InBetweenDist;
    private float NormalDist;
    public float TempSpeed;
    private float NormalSpeed;
    private bool SpeedSwitched;
    public float WaitTime;
    public float InBetweenHeigh;
    private float NormalHeigh;

    private Character_Follow CameraMan;
    private GameObject PlayerS;
    private void Start() {
        CameraMan = this.GetComponent<Character_Follow>();
        NormalDist = CameraMan.Explore_Distance;
    }
    private void Update() {
        if (PlayerS == null) {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else {
            if (PlayerS.transform.position.x >= MinX && PlayerS.transform.position.x <= MaxX) {
                // Comparing with the target makes each switch happen once per crossing, because
                // the distance equals the target afterwards.
                if(CameraMan.Explore_Distance != InBetweenDist) {
                    if (!SpeedSwitched) {
                        NormalSpeed = CameraMan.ZoomSpeed;
                        SpeedSwitched = true;
                    }
                    CameraMan.ZoomSpeed = TempSpeed;
                    StartCoroutine(WaitToNormalizeSpeed());
                    CameraMan.Explore_Distance = InBetweenDist;
                    if (InBetweenHeigh != 0) {
                        NormalHeigh = CameraMan.Heigh_for_Explore;
                        CameraMan.Heigh_for_Explore = InBetweenHeigh;
                    }
                }
            }
            else {
                if (CameraMan.Explore_Distance != NormalDist) {
                    if (!SpeedSwitched) {
                        NormalSpeed = CameraMan.ZoomSpeed;
                        SpeedSwitched = true;
                    }
                    CameraMan.ZoomSpeed = TempSpeed;
                    StartCoroutine(WaitToNormalizeSpeed());
                    CameraMan.Explore_Distance = NormalDist;
                    // This restores the height that was saved when the player entered the zone.
                    if (InBetweenHeigh != 0) {
                        CameraMan.Heigh_for_Explore = NormalHeigh;
                    }
                }
            }
        }
    }
    /// <summary>
    /// NormalSpeed is read when the wait ends, so it uses the speed saved before TempSpeed was applied.
    /// </summary>
    IEnumerator WaitToNormalizeSpeed() {
        yield return new WaitForSeconds(WaitTime);
        CameraMan.ZoomSpeed = NormalSpeed;
        SpeedSwitched = false;
    }
}
