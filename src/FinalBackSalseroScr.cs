/*
 * Rises along its local up axis at Values[2] per second until world y passes Values[3], then rests
 * AtTop. Descending, which is set from outside, sinks at the same speed and deactivates the object
 * once world y falls below Values[4].
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalBackSalseroScr : MonoBehaviour
{
    public enum Staters
    {
        Rising = 0,
        AtTop = 1,
        Descending = 2

    }
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public Staters CurrState;

    // Use this for initialization
    void Start()
    {
        CurrState = Staters.Rising;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    private void UberM()
    {
        switch (CurrState)
        {
            case Staters.Rising:
                {
                    RisingM();
                    break;
                }
            case Staters.Descending:
                {
                    DescendingM();
                    break;
                }
        }
    }

    private void RisingM()
    {
        if(transform.position.y > Values[3].ParamValue)
        {
            CurrState = Staters.AtTop;
            return;
        }
        // Translate defaults to local space while the checks read world y, so a rotated object
        // moves off the vertical.
        transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);
    }
    private void DescendingM()
    {
        if (transform.position.y < Values[4].ParamValue)
        {
            gameObject.SetActive(false);
            return;
        }
        transform.Translate(Vector3.up * -Values[2].ParamValue * Time.deltaTime);
    }
}
