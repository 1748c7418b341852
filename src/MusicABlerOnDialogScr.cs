/*
 * Changes the music scene type for the length of one conversation. When Dialogger becomes enabled,
 * it saves MuscBoxer's current SceneType and asks Trackingtong to switch to ToType. When the
 * dialog is disabled again, it writes the saved type back and stops.
 */
using UnityEngine;

public class MusicABlerOnDialogScr : MonoBehaviour
{
    public enum Staters
    {
        AwaitingDialog,
        Talking,
        Done
    }

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public MusicBoxScript MuscBoxer;

    public DialogScript Dialogger;

    public MusicBoxScript.SceneTypes ToType;

    public MusicBoxScript.SceneTypes PreType;

    public Staters CurrState;

    private void Start()
    {
        CurrState = Staters.AwaitingDialog;
    }

    private void Update()
    {
        switch (CurrState)
        {
            case Staters.AwaitingDialog:
                if (Dialogger.enabled)
                {
                    // The current type is captured before the switch so it can be restored
                    // afterward.
                    PreType = MuscBoxer.SceneType;
                    Trackingtong.MakeSceneType3M(ToType, 0f);
                    CurrState = Staters.Talking;
                }
                break;
            case Staters.Talking:
                if (!Dialogger.enabled)
                {
                    MuscBoxer.SceneType = PreType;
                    CurrState = Staters.Done;
                }
                break;
            // Done ignores later dialogs, so the music swaps for only one conversation.
            case Staters.Done:
                break;
        }
    }
}
