/*
 * Slides this object horizontally toward TargetPos while the fight runs, then shows the garbage
 * and sound objects once it has passed that x. When the manager reports Done, it hides them and
 * slides back the way it came. Side picks the direction: Left movers travel right on the way in,
 * Right movers travel left.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class GrayKidTrullaMover : MonoBehaviour{
	public enum Sidest {
		Left,
		Right
	}
	public Sidest Side;
	public float Speed;
	public Vector3 TargetPos;
	public GrayKidFightManager Manager;
	private bool Arrived;
	public GameObject GarbageObjt;
	public GameObject SoundsObjt;
	// Start is called before the first frame update
	void Start () {
		Arrived = false;
	}

	// Update is called once per frame
	void Update () {
		if (Manager.CurrManage != GrayKidFightManager.GrayManagerStates.Done){
			switch (Side){
					case Sidest.Left:
					if (transform.position.x > TargetPos.x){
						// SoundsObjt has no null check of its own, so it must be assigned whenever
						// GarbageObjt is. This check runs every frame after arrival, so both
						// objects are activated again each frame.
						if (GarbageObjt != null){
							SoundsObjt.SetActive (true);
							GarbageObjt.SetActive (true);
						}
						Arrived = true;
					} else {
						transform.Translate (Vector3.right * Speed * Time.deltaTime);
					}
					break;
					case Sidest.Right:
					if (transform.position.x < TargetPos.x){
						if (GarbageObjt != null){
							SoundsObjt.SetActive (true);
							GarbageObjt.SetActive (true);
						}
						Arrived = true;
					} else {
						transform.Translate (Vector3.left * Speed * Time.deltaTime);
					}
					break;
			}
		} else {
			// The activeInHierarchy test hides the objects only once. The retreat below has no
			// stopping point, so the mover keeps going for as long as it is enabled.
			if (GarbageObjt != null && GarbageObjt.activeInHierarchy){
				SoundsObjt.SetActive (false);
				GarbageObjt.SetActive (false);
			}
			switch (Side){
				case Sidest.Left:
				transform.Translate (Vector3.left * Speed * Time.deltaTime);
				break;
				case Sidest.Right:
				transform.Translate (Vector3.right * Speed * Time.deltaTime);
				break;
			}
		}
	}
}
