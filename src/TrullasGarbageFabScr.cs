/*
 * Drives a pooled piece of debris. On enable it picks a random scale, roll, bounce count, launch
 * impulse and lifetime from Values, and Update returns it to ObjectPool when the lifetime runs
 * out. Values needs at least 13 entries; entries 0 and 9 are overwritten at run time.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrullasGarbageFabScr : MonoBehaviour
{
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public AudioClip CrashSound;
    public enum Dirs { Left, Right, Both};
    public Dirs Direction;
    private Vector3 PreStepVelocity;

    private void FixedUpdate()
    {
        // Velocity before the physics step resolves any contacts.
        PreStepVelocity = GetComponent<Rigidbody>().velocity;
    }

    private void OnCollisionEnter(Collision Colls)
    {
        GetComponent<AudioSource>().PlayOneShot(CrashSound);
        if (Values[9].ParamValue > 0)
        {
            Vector3 Blub = PreStepVelocity;
            // Reflects about the first contact's normal. Example: (3,-4,0) against a floor normal
            // (0,1,0) becomes (3,4,0); with Values[12] at 0.5 the result is (1.5,2,0).
            Blub = Vector3.Reflect(Blub, Colls.contacts[0].normal);
            GetComponent<Rigidbody>().velocity = Vector3.Lerp(Vector3.zero, Blub, Values[12].ParamValue);
            // The bounce count is a float, so a starting value of 2.4 allows three bounces: 2.4,
            // 1.4 and 0.4 are all above 0.
            Values[9].ParamValue--;
        }
    }

    private void OnCollisionStay(Collision Colls)
    {
        // Values[7] is compared with the squared speed. Inside this physics callback,
        // Time.deltaTime gives the fixed step.
        if (GetComponent<Rigidbody>().velocity.sqrMagnitude >= Values[7].ParamValue)
        {
            GetComponent<Rigidbody>().velocity = Vector3.Lerp(GetComponent<Rigidbody>().velocity, Vector3.zero, Values[8].ParamValue * Time.deltaTime);
        }
    }

    private void OnEnable()
    {
        //BasicSetup
        Values[9].ParamValue = Random.Range(Values[10].ParamValue, Values[11].ParamValue);
        // The same random factor is used on all three axes, so scaling stays uniform.
        float BaseShacker = Random.Range(Values[5].ParamValue, Values[6].ParamValue);
        transform.localScale = new Vector3(BaseShacker, BaseShacker, BaseShacker);
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
        //ForceInit
        BaseShacker = Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        Vector3 BaseSpeeder = new Vector3();
        switch (Direction)
        {
            case Dirs.Left:
                {
                    // The random direction is not normalised, so the launch strength varies with
                    // its length as well as with BaseShacker.
                    BaseSpeeder = new Vector3(Random.Range(-1f, 0f), Random.Range(0f, 1f), 0);
                }break;
            case Dirs.Right:
                {
                    BaseSpeeder = new Vector3(Random.Range(0f, 1f), Random.Range(0f, 1f), 0);
                }
                break;
            case Dirs.Both:
                {
                    BaseSpeeder = new Vector3(Random.Range(-1f, 1f), Random.Range(0f, 1f), 0);
                }
                break;
        }
        GetComponent<Rigidbody>().AddForce(BaseSpeeder * BaseShacker, ForceMode.Impulse);
        // Stores the absolute time at which Update recycles this object.
        Values[0].ParamValue = Time.time + Random.Range(Values[1].ParamValue, Values[2].ParamValue);
    }

    private void Update()
    {
        if (Time.time > Values[0].ParamValue)
        {
            ObjectPool.Recycle(transform);
        }
    }
}
