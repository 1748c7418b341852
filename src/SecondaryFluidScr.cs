/*
 * Bobs the object up and down, moving at Speed units per second and reversing at each bound. For
 * example, with OffsetY at -0.05 and Speed at 0.1, each half-cycle from -0.05 to the top bound of
 * 0.025 takes about 0.75 s.
 */
using UnityEngine;

public class SecondaryFluidScr : MonoBehaviour {

	public float OffsetY;

	public float Speed;

	public enum Directions { Upping, Downing }

	public Directions Direction;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		switch (Direction) {

		case Directions.Upping:

			if (transform.localPosition.y < 0.025f) {

				transform.Translate (Vector3.up * Speed * Time.deltaTime);

			} else {

				Direction = Directions.Downing;

			}
			break;

		case Directions.Downing:

			if (transform.localPosition.y > OffsetY) {

				transform.Translate (Vector3.down * Speed * Time.deltaTime);

			} else {

				Direction = Directions.Upping;

			}

			break;

		}
	}
}
