/*
 * Spins the object clockwise about its z axis at RottSpeed degrees per second while in Rotting;
 * Idle leaves it still.
 */
using UnityEngine;

public class EarthBallMenuScr : MonoBehaviour
{
    public float RottSpeed;
    public enum Staters {Idle, Rotting}
    public Staters CurrState;
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        switch (CurrState) {
            case Staters.Rotting:
                transform.Rotate(RottSpeed * -Vector3.forward * Time.deltaTime);
                break;
        }
    }
}
