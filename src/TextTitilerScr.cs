/*
 * Blinks a TextMesh by flipping its alpha between 0 and 1 every TiltTime seconds. OnEnable
 * restarts the timer, so each activation waits a full TiltTime before the first flip.
 */
using UnityEngine;

public class TextTitilerScr : MonoBehaviour {

    public float TiltTime;

    private float TimeHolder;
    private TextMesh Texter;

	// Use this for initialization
	void Start () {
        Texter = GetComponent<TextMesh>();
	}

    void OnEnable()
    {
        TimeHolder = Time.time + TiltTime;
    }
	
	// Update is called once per frame
	void Update () {
        if (Time.time > TimeHolder)
        {
            // Any alpha other than exactly 1, such as 0.5, is set to 1 first.
            if (Texter.color.a != 1)
                Texter.color = new Color(Texter.color.r, Texter.color.g, Texter.color.b, 1);
            else
                Texter.color = new Color(Texter.color.r, Texter.color.g, Texter.color.b, 0);
            TimeHolder = Time.time + TiltTime;
        }
	}
}
