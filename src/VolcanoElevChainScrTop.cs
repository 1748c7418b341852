/*
 * Same chain motion as for the inner elevator, driven by the top elevator's CurrState. GoUp chains
 * move down while ascending and up while descending, GoDown chains do the reverse, and there is no
 * movement otherwise.
 */
using UnityEngine;

public class VolcanoElevChainScrTop : MonoBehaviour
{
    public enum Directions
    {
        GoUp,
        GoDown
    }

    public VolcanoTopElevManager Manager;
    float Speed;

    public Directions Direction;

    // Start is called before the first frame update
    void Start()
    {
        // Speed is read once from Manager.Values[2] at Start, so later changes are ignored.
        Speed = Manager.Values[2].ParamValue;
    }

    // Update is called once per frame
    void Update()
    {
        switch (Direction)
        {
            case Directions.GoUp:

                if (Manager.CurrState == VolcanoTopElevManager.Staters.Ascending)
                {
                    transform.Translate(Vector3.down * Speed * Time.deltaTime);
                }
                else if (Manager.CurrState == VolcanoTopElevManager.Staters.Descending)
                {
                    transform.Translate(Vector3.up * Speed * Time.deltaTime);
                }

                break;

            case Directions.GoDown:

                // Checks Descending first, but the outcome mirrors the GoUp case.
                if (Manager.CurrState == VolcanoTopElevManager.Staters.Descending)
                {
                    transform.Translate(Vector3.down * Speed * Time.deltaTime);
                }
                else if (Manager.CurrState == VolcanoTopElevManager.Staters.Ascending)
                {
                    transform.Translate(Vector3.up * Speed * Time.deltaTime);
                }

                break;
        }
    }
}
