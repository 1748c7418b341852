/*
 * While the dialog component is enabled, the camera follows an anchor placed midway between the
 * player and the Alexa object. Once the dialog is disabled, the camera goes back to following the
 * player. The two states make each switch run once per dialog rather than every frame.
 */
using UnityEngine;

public class FinalAlexaDialogHelper : MonoBehaviour
{
    public enum Staters
    {
        Off = 0,
        On = 1
    }


    public DialogScript Dialogger;
    public GameObject Alexa;
    private GameObject PlayerS;
    public GameObject AnchorObjt;
    private Character_Follow CameraMan;

    public Staters CurrState;

    // Use this for initialization
    void Start()
    {
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
    }

    // Update is called once per frame
    void Update()
    {
        switch (CurrState)
        {
            case Staters.Off:
                {
                    if (Dialogger.enabled)
                    {
                        if (PlayerS == null)
                        {
                            // The player is looked up on the first dialog and then kept.
                            PlayerS = GameObject.FindWithTag("Player");
                        }
                        if (Alexa != null && AnchorObjt != null)
                        {
                            // Lerp at 0.5 gives the midpoint: player at x 0 and Alexa at x 10 put
                            // the anchor at x 5. It is set only when the dialog starts, so it does
                            // not track later movement.
                            AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, Alexa.transform.position, 0.5f);
                        }
                        CameraMan.OtherToFollow = AnchorObjt;
                        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                        CurrState = Staters.On;
                    }
                    break;
                }
            case Staters.On:
                {
                    if (!Dialogger.enabled)
                    {
                        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
                        CurrState = Staters.Off;
                    }
                    break;
                }
        }
    }
}
