/*
 * Each time the object is enabled, sets its world rotation to the Euler angles in Rott.
 */
using UnityEngine;

public class SetRotationOnEnable : MonoBehaviour {

    public Vector3 Rott;

    private void OnEnable()
    {
        
           transform.rotation =  Quaternion.Euler(Rott);
           
          
        
    }


}
