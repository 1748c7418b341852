/*
 * Holds a chandelier rigidly in place until the player collides with it. It then shakes it along
 * two curves for ShakeTime seconds and releases it to fall under gravity. Once it drops below
 * DisappearY it deactivates itself. The shake loops one sound and the release swaps it for a
 * one-shot drop sound on the same AudioSource.
 */
using UnityEngine;

public class FallingChandellierScr : MonoBehaviour
{
    Vector3 iniPos;

    public float ShakeOffset;
    public AnimationCurve ShakeCurveX;
    public AnimationCurve ShakeCurveY;

    public float ShakeTime;
    float StartTime, MaxTime;

    public AudioClip ShakingSound, DroppingSound;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public enum Staters
    {
        Idle, Shaking, Falling
    }

    public Staters CurrState;

    public float DisappearY;

    private void OnCollisionEnter(Collision Detektor)
    {
        if(Detektor.gameObject.tag == "Player" && CurrState != Staters.Falling)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),ShakingSound);
            StartTime = Time.time;
            // The shake window is set from the moment of contact, so a later collision restarts it
            // from that time.
            MaxTime = StartTime + ShakeTime;
            CurrState = Staters.Shaking;
        }
    }

    private void Start()
    {
        iniPos = transform.position;
        // Freezing every position axis keeps the physics body from moving until the shake ends.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
    }

    private void Update()
    {
        UberM();
    }

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Shaking:
                ShakingM();
                break;

            case Staters.Falling:
                FallingM();
                break;
        }
    }

    void FallingM()
    {
        if(transform.position.y < DisappearY)
        {
            gameObject.SetActive(false);
        }
    }

    void ShakingM()
    {
        float CT = Time.time;

        if(CT >= MaxTime)
        {
            GetComponent<Rigidbody>().useGravity = true;
            // Only rotation and Z stay frozen, so the body falls straight within the X/Y plane.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), DroppingSound);
            CurrState = Staters.Falling;
        }
        else
        {
          // InverseLerp turns the elapsed time into 0..1 progress that both curves sample.
          // Example: StartTime 10 and ShakeTime 2 give MaxTime 12, so CT 11 samples the curves at
          // 0.5 and offsets the position by ShakeOffset times each curve value.
          transform.position = new Vector3(iniPos.x + (ShakeOffset * ShakeCurveX.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, CT))), iniPos.y + (ShakeOffset * ShakeCurveY.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, CT))), iniPos.z);
        }
    }
}
