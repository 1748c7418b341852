/*
 * When Use is set, places the moving platform at a random x within its MinX to MaxX range and
 * picks a random starting direction. It then removes this component, so this runs once.
 */
using UnityEngine;

public class HorizontalPlatRandomizer : MonoBehaviour {
    public bool Use;

    void Awake () {
        if (Use) {
            MovingPlatformScript Scr = GetComponent<MovingPlatformScript>();
            transform.position = new Vector3(Random.Range(Scr.MinX, Scr.MaxX), transform.position.y, transform.position.z);
            // The int overload of Random.Range excludes 100, so results 50 to 99 (half of 0 to 99)
            // start the platform moving right.
            if (Random.Range(0, 100) >= 50) {
                Scr.MoveLeft = false;
                Scr.MoveRight = true;
            }
            else {
                Scr.MoveLeft = true;
                Scr.MoveRight = false;
            }
            Destroy(this);
        }
	}
}
