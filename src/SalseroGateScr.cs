/*
 * Moves the object vertically at Speed units per second while CurrState is Downing or Upping,
 * stops at MinPosY or MaxPosY and returns to Idling. Nothing here leaves Idling, so CurrState has
 * to be set from outside to move the gate.
 */
using UnityEngine;

public class SalseroGateScr : MonoBehaviour {

	public float Speed;
    public float MinPosY;
    public float MaxPosY;
    public enum Staters { Idling, Downing, Upping };
    public Staters CurrState = Staters.Idling;
    public tk2dSpriteAnimator[] Dusters;
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    switch (CurrState) {
            case Staters.Downing:
                if (transform.position.y > MinPosY) {
                    transform.Translate(Vector3.down * Speed * Time.deltaTime);
                } else {
                    // The dust animations play only when the gate reaches the bottom, not when it
                    // reaches the top.
                    foreach (tk2dSpriteAnimator Duster in Dusters) {
                        Duster.Play();
                    }
                    CurrState = Staters.Idling;
                }
            break;

            case Staters.Upping:
                if (transform.position.y < MaxPosY) {
                    transform.Translate(Vector3.up * Speed * Time.deltaTime);
                } else {
                    CurrState = Staters.Idling;
                }
            break;

        }
	}
}
