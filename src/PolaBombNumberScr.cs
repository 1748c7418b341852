/*
 * Shows a bomb's remaining whole seconds on this object's Text while the bomb is Arrived, and
 * beeps through the bomb each time the shown number changes; other states show an empty label, or
 * 0 while Shooting.
 */
using UnityEngine;
using UnityEngine.UI;


public class PolaBombNumberScr : MonoBehaviour
{

    private Text Texter;

    public PoladroidBombFabScr BombScr;

    // Start is called before the first frame update
    void Start()
    {
        Texter = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        switch(BombScr.CurrState)
        {

            case PoladroidBombFabScr.Staters.Starting:
            MakeTextM("");
            break;
            case PoladroidBombFabScr.Staters.Falling:
            MakeTextM("");
            break;
            case PoladroidBombFabScr.Staters.Rolling:
            MakeTextM("");
            break;

            case PoladroidBombFabScr.Staters.Arrived:
            // Values[0].ParamValue is used as an end time on the Time.time clock, e.g. 12.6 at
            // time 10 shows 3.
            MakeText2M(Mathf.RoundToInt(BombScr.Values[0].ParamValue - Time.time).ToString());


            break;

            case PoladroidBombFabScr.Staters.Shooting:
            MakeTextM("0");
            break;
            case PoladroidBombFabScr.Staters.Exploding:
            MakeTextM("");
            break;

        }
    }


    void MakeTextM(string Maker)
    {
        if (Texter.text != Maker)
        {
   
            Texter.text = Maker;
        }
    }

     /// <summary>
     /// The beep plays only when the text changes, once per new number.
     /// </summary>
     void MakeText2M(string Maker)
    {
        if (Texter.text != Maker)
        {
            BombScr.PlayBeepSoundsM();
            Texter.text = Maker;
        }
    }
}
