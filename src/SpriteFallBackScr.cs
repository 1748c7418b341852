/*
 * Tips the object over around its X axis with a speed that grows up to MaxSpeed degrees per frame,
 * and deactivates it once the X angle reaches 90.
 */
using UnityEngine;

public class SpriteFallBackScr : MonoBehaviour
{
    public float MaxSpeed;
    float CurrSpeed;

    public float SpeedAdder;

    // Use this for initialization
    void Start ()
    {
        CurrSpeed = 0f;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (transform.rotation.eulerAngles.x < 90)
        {
            // The speed grows by SpeedAdder per second, but the result is added to the angle once
            // per frame, so the turn rate depends on frame rate.
            CurrSpeed += SpeedAdder * Time.deltaTime;
            if (CurrSpeed > MaxSpeed)
            {
                CurrSpeed = MaxSpeed;
            }
            Vector3 RotHolder = transform.rotation.eulerAngles;
            float NewX = Mathf.Min(RotHolder.x + CurrSpeed, 90f);
            transform.rotation = Quaternion.Euler(NewX, RotHolder.y, RotHolder.z);
            if (NewX >= 90f)
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
