/*
 * Ties a particle system to the sliding moth queen. While its ChargingMothQueenScript is inactive
 * the particles get zero start lifetime; while it is active they get 200 and the object turns
 * toward the charge direction.
 */
using UnityEngine;

public class ScriptParticulasSlidingQueenC : MonoBehaviour
{
    private ChargingMothQueenScript Checker;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        bool Allow=true;
        if(Checker == null)
        {
            // Looked up once by name, so a GameObject called "Sliding Moth Queen" carrying that
            // component must exist; otherwise GetComponent on the null result throws.
            Checker = GameObject.Find("Sliding Moth Queen").GetComponent<ChargingMothQueenScript>();
        }


        if (!Checker.Active)
        {
            // Lifetime is written only when it differs from the target value.
            if (GetComponent<ParticleSystem>().startLifetime != 0)
            {
                GetComponent<ParticleSystem>().startLifetime = 0;
            }
            return;
        }
        else  if(Checker.Active==Allow){}else {return;}

        if (GetComponent<ParticleSystem>().startLifetime != 200)
        {
            GetComponent<ParticleSystem>().startLifetime = 200;
        }

        if (Checker.LeftCharge && transform.rotation.y != 270)
        {
            transform.rotation = Quaternion.Euler(0f,270f,0f);
        }

        // If both charges are set, this later check runs last and leaves the rotation at 90
        // degrees.
        if (Checker.RightCharge&& transform.rotation.y != 90)
        {
            transform.rotation = Quaternion.Euler(0f,90f,0f);
        }
    }
}
