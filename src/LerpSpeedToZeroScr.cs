/*
 * Slows a rigidbody toward rest each frame, as chosen by ApplyType: always, only when a downward
 * line cast hits anything, or only when it hits a collider tagged Floor.
 */
using UnityEngine;

public class LerpSpeedToZeroScr : MonoBehaviour {

    

	public float LerpSpeed;

    RaycastHit Hitts;
    public Typers ApplyType;
	void Start () {
	}
    public enum Typers{AllTimes,Grounded,JustFloor }
	void Update () {
        switch (ApplyType) {
            case Typers.AllTimes:
                // Lerp with LerpSpeed as t removes that fraction each frame, so with 0.1 the
                // velocity keeps 90% per frame and about 35% after ten frames; the rate depends on
                // frame rate.
                GetComponent<Rigidbody> ().velocity = Vector3.Lerp (GetComponent<Rigidbody> ().velocity, Vector3.zero, LerpSpeed);
                break;

            case Typers.Grounded:
                if(Physics.Linecast (transform.position, transform.position+Vector3.down *(GetComponent<Collider>().bounds.max.y-GetComponent<Collider>().bounds.min.y+0.005f))){
                    GetComponent<Rigidbody> ().velocity = Vector3.Lerp (GetComponent<Rigidbody> ().velocity, Vector3.zero, LerpSpeed);

                }
                break;
            case Typers.JustFloor:
                if(Physics.Linecast (transform.position, new Vector3( transform.position.x, GetComponent<Collider>().bounds.min.y+0.005f, transform.position.z), out Hitts)){

                    if(Hitts.collider.tag =="Floor"){
                        GetComponent<Rigidbody> ().velocity = Vector3.Lerp (GetComponent<Rigidbody> ().velocity, Vector3.zero, LerpSpeed);

                    }

                }
                break;
        }
	}
}
