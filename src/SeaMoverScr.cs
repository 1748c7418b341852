/*
 * Moves the object up and down without end between its starting height and that height plus
 * OffsetY, at Speed units per second.
 */
using UnityEngine;

public class SeaMoverScr : MonoBehaviour
{
    float BaseY;
    public float OffsetY;
    public float Speed;

    public enum Staters
    {
        Rising=1,Downing=2
    };

    public Staters CurrState;
    // Start is called before the first frame update
    void Start()
    {
        BaseY = transform.position.y;
        // OffsetY changes here from a relative offset into the absolute top height; for example, a
        // start of 0 and an offset of 2 give a top of 2.
        OffsetY = transform.position.y + OffsetY;

        CurrState = Staters.Rising;
    }

    // Update is called once per frame
    void Update()
    {
        switch (CurrState)
        {
            case Staters.Rising:
                if (transform.position.y <= OffsetY)
                {
                    // Translate defaults to local space, so a rotated object moves along its own
                    // up axis. The state flips only after the height passes the limit, so it
                    // overshoots by up to one frame's step.
                    transform.Translate(Vector3.up * Speed * Time.deltaTime);

                }
                else
            {

                CurrState = Staters.Downing;
            }

                break;

            case Staters.Downing:
               if (transform.position.y >= BaseY)
                {
                    transform.Translate(Vector3.down * Speed * Time.deltaTime);

                }
                else
            {

                CurrState = Staters.Rising;
            }
                break;
        }
    }
}
