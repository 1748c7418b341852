/*
 * Eases the skybox "_Tint" colour toward a randomly picked target and picks a new target at random
 * intervals between MinColorTime and MaxColorTime, while a paired colour from OtherColors blends
 * alongside it.
 */
using UnityEngine;

public class QuizzSceneSkyColorChangerScr : MonoBehaviour{

    public Color[] Colors;
    public Color CurrColor;
    private Color TargetColor;

    public Color[] OtherColors;
    public Color OtherCurrColor;
    private Color OtherTargetColor;

    public float LerpSpeed;

    private float StartTimeHolder;
    private float MaxTimeHolder;
    public float MinColorTime;
    public float MaxColorTime;

    void Start(){
        CurrColor = MakeColor();
        TargetColor = MakeColor2();
        // An absolute time, not a duration, so Update compares it directly with Time.time.
        MaxTimeHolder = Time.time + Random.Range(MinColorTime, MaxColorTime);
    }


    void Update(){

        StartTimeHolder = Time.time;

        // On the frame a new target is picked, neither colour blends, but the tint is still
        // written below.
        if(StartTimeHolder > MaxTimeHolder){
            TargetColor = MakeColor2();
            MaxTimeHolder = StartTimeHolder + Random.Range(MinColorTime, MaxColorTime);
        }else{
            // A fixed fraction per frame eases in: with LerpSpeed 0.1, each frame closes 10% of
            // the remaining gap.
            OtherCurrColor = Color.Lerp( OtherCurrColor, OtherTargetColor, LerpSpeed);
            CurrColor = Color.Lerp(CurrColor, TargetColor, LerpSpeed);
        }
        RenderSettings.skybox.SetColor("_Tint", CurrColor);
    }


    /// <summary>
    /// One index serves both arrays, so OtherColors needs at least as many entries as Colors.
    /// </summary>
    private Color MakeColor(){
        int Col = Random.Range(0, Colors.Length);
        OtherCurrColor = OtherColors[Col];
        return Colors[Col];
    }

    private Color MakeColor2(){
        int Col = Random.Range(0, Colors.Length);
        OtherTargetColor = OtherColors[Col];
        return Colors[Col];
    }
}
