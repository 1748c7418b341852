/*
 * Each time this pooled breath sprite is enabled, it mirrors horizontally to match the spawner's
 * Left flag. The spawner is found by name only once.
 */
using UnityEngine;

public class IceBreathFlipperScr : MonoBehaviour {
    private PlayerIceBreathManagerScr Manager;
	
    void OnEnable () {
        if (Manager == null) {
            Manager = GameObject.Find("Player Cold-Breath Spawner").GetComponent<PlayerIceBreathManagerScr>();
        }
        GetComponent<tk2dSprite>().FlipX = Manager.Left;
	}
}
