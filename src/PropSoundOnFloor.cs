/*
 * Plays ImpactSound through this object's AudioSource when a collision begins against an object
 * tagged Floor, Platform, BackPlane or BackPlatform.
 */
using UnityEngine;

public class PropSoundOnFloor : MonoBehaviour
{
    public AudioClip ImpactSound;

    private void OnCollisionEnter(Collision JumperDetector)
    {
        if (JumperDetector.gameObject.tag == "Floor" || JumperDetector.gameObject.tag == "Platform" || JumperDetector.gameObject.tag == "BackPlane" || JumperDetector.gameObject.tag == "BackPlatform")
        {
            // PlayOneShot lets overlapping impacts layer instead of cutting each other off.
            this.GetComponent<AudioSource>().PlayOneShot(ImpactSound);
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
