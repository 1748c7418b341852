/*
 * Each frame, blends a cloud sprite's color toward the sky manager's current color, keeping the
 * sprite's own alpha.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuizzCloudColorerScr : MonoBehaviour
{
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    tk2dSprite Spritter;

    QuizzSceneSkyColorChangerScr ColorerManager;

    
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        GameObject ManagerObj = GameObject.Find("SkyBox Color Modder Scr");
        if (ManagerObj != null) { ColorerManager = ManagerObj.GetComponent<QuizzSceneSkyColorChangerScr>(); }
    }
    void Update()
    {
        LerpSpeedChangerM();
        ColorChangingM();
    }

    void LerpSpeedChangerM()
    {
        // Values is used as numbered slots: 0 is the next retarget time, 1 the current time, 2–3
        // the interval range, 4 the blend factor and 5–6 the range for that factor.
        Values[1].ParamValue = Time.time;
        if (Values[1].ParamValue > Values[0].ParamValue)
        {
            Values[4].ParamValue = Random.Range(Values[5].ParamValue, Values[6].ParamValue);
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
        }
    }
    void ColorChangingM()
    {
        // Keeps looking up the manager by object name until it exists.
        if (ColorerManager == null) { GameObject ManagerObj = GameObject.Find("SkyBox Color Modder Scr"); if (ManagerObj != null) { ColorerManager = ManagerObj.GetComponent<QuizzSceneSkyColorChangerScr>(); } }
        else
        {
            Color HolderColor = Spritter.color;
            float AlphaHold = HolderColor.a;
            // The factor applies once per frame. For example, 0.1 closes a tenth of the remaining
            // color gap on each frame.
            HolderColor = Color.Lerp(HolderColor, ColorerManager.OtherCurrColor, Values[4].ParamValue);
            HolderColor.a = AlphaHold;
            Spritter.color = HolderColor;
        }
        
    }
}
