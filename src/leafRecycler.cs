/*
 * Drops a leaf at a fixed fraction of gravity and returns it to the ObjectPool when it touches a
 * collider tagged Floor.
 */
using UnityEngine;
public class LeafRecycler : MonoBehaviour {
    
    
    public int FractionOfG;
    Vector3 MovementVector;
    void OnTriggerEnter(Collider HeIsHere){

        if (HeIsHere.gameObject.tag == "Floor") {
            ObjectPool.Recycle<LeafRecycler> (this);

        }

    }
    void Start(){
        // With gravity -9.81 and FractionOfG 4 the leaf falls at about -2.45; FractionOfG must not
        // be zero.
        MovementVector.y =Physics.gravity.y / FractionOfG ;
        GetComponent<Rigidbody> ().velocity = MovementVector;
    }
    void Update(){

    }


}
