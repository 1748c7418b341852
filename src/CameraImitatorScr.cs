/*
 * Component whose Start and Update do nothing, so attaching it adds no behaviour.
 */
using UnityEngine;

public class CameraImitatorScr : MonoBehaviour {
    void Start() {
    }
    void Update() {

    }
}
