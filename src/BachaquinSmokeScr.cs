/*
 * Every frame, shows the smoke object on the side matching the sprite's facing. An unflipped
 * tk2dSprite enables SmokeL and disables SmokeR; a flipped one does the reverse. Spritter is
 * fetched in Start, so this object needs a tk2dSprite.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//Tracking-Sistem

public class BachaquinSmokeScr : MonoBehaviour
{
    //TrackingFields

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //RegularFields

    private tk2dSprite Spritter;
    public GameObject SmokeL;
    public GameObject SmokeR;

    // Start is called before the first frame update
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!Spritter.FlipX)
        {
            Trackingtong.ObjectCheckEnabler(SmokeL);
            Trackingtong.ObjectCheckDisabler(SmokeR);
        }
        else
        {
            Trackingtong.ObjectCheckEnabler(SmokeR);
            Trackingtong.ObjectCheckDisabler(SmokeL);
        }
    }
}
