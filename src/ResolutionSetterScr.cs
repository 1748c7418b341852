/*
 * In fullscreen, switches to the last listed resolution with its height cut to 80%, so 1920x1080
 * becomes 1920x864.
 */
using UnityEngine;

public class ResolutionSetterScr : MonoBehaviour{

    void Awake(){
        Resolution Resoluter;
        Resoluter = new Resolution();

        if(Screen.fullScreen){
            Resoluter = Screen.resolutions[ (Screen.resolutions.Length-1) ];
            Screen.SetResolution(Resoluter.width, Mathf.RoundToInt(Resoluter.height*0.8f), true, Resoluter.refreshRate);
        }
    }
}
