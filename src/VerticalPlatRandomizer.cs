/*
 * When Use is set, Awake gives the attached moving platform a random height within its MinY–MaxY
 * range and an even chance of starting upward or downward. It then destroys only this component.
 */
using UnityEngine;

public class VerticalPlatRandomizer : MonoBehaviour {
    public bool Use;
	// Use this for initialization
	void Awake () {
        if (Use==true)
        {
            MovingPlatformScript Plat = GetComponent<MovingPlatformScript>();
            transform.position = new Vector3(transform.position.x, Random.Range(Plat.MinY, Plat.MaxY), transform.position.z);
            if (Random.Range(0, 100) >= 50)
            {
                Plat.MoveUp = false;
                Plat.MoveDown = true;
            }
            else
            { 
                Plat.MoveUp = true;
                Plat.MoveDown = false;
            }
            Destroy(this);
        }

    }
}
