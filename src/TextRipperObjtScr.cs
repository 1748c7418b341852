/*
 * Once the loaded scene differs from the recorded one, this snapshots every object in the scene
 * and waits HoldFrames frames. It then commits one object per frame as an "Original English"
 * localization entry, keyed by the scene's cleaned name and the object's instance ID. Counter,
 * ObjtsInScene and the Holding flag carry this walk across Update calls. EndTheProcessM ends the
 * walk by clearing blank entries and recording the scene as current.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextRipperObjtScr : MonoBehaviour
{
    PlayerTrackingFunctions TrackingFunctions = new PlayerTrackingFunctions();
    public bool Ripping;
    public bool Done;
    public string CurrentScene;
    /// <summary>
    /// HoldFrames is the delay before the walk starts, and FrameHolder is the frame number that
    /// must be passed; a scene change seen at frame 200 with HoldFrames 5 gives 205, so the first
    /// commit happens at frame 206.
    /// </summary>
    public int HoldFrames;
    public int FrameHolder;
    /// <summary>
    /// Holding makes the snapshot happen only once per scene change, and it is cleared only when
    /// the loaded scene matches CurrentScene again.
    /// </summary>
    public bool Holding;
    int Counter;
    List<GameObject> ObjtsInScene;

    // Start is called before the first frame update
    void Start()
    {
        Ripping = false;
        if (Ripping == false)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    private void Update()
    {
        if (TrackingFunctions.ClearSpecialCharactersFromStringM(Application.loadedLevelName) != CurrentScene)
        {
            if (Holding == false)
            {
                Counter = 0;
                ObjtsInScene = TrackingFunctions.GetAllObjtsInSceneM();
                FrameHolder = Time.frameCount + HoldFrames;
                Holding = true;
            }
            if (Time.frameCount > FrameHolder)
            {
                if (Counter >= ObjtsInScene.Count)
                {
                    EndTheProcessM();
                }
                else
                {
                    // Objects destroyed since the snapshot compare equal to null under Unity's
                    // equality, so they are skipped but still advance Counter.
                    if (ObjtsInScene[Counter] != null)
                    {
                        if (Counter >= ObjtsInScene.Count - 1)
                        {
                            TrackingFunctions.CommitAssetLocalizationAssetM("Original English", TrackingFunctions.ClearSpecialCharactersFromStringM(Application.loadedLevelName), ObjtsInScene[Counter].GetInstanceID(), ObjtsInScene[Counter], true);
                        }
                        else
                        {
                            TrackingFunctions.CommitAssetLocalizationAssetM("Original English", TrackingFunctions.ClearSpecialCharactersFromStringM(Application.loadedLevelName), ObjtsInScene[Counter].GetInstanceID(), ObjtsInScene[Counter], false);
                        }
                        Counter = Counter + 1;
                        if (Counter >= ObjtsInScene.Count)
                        {
                            EndTheProcessM();
                        }
                    }
                    else
                    {
                        Counter = Counter + 1;
                        if (Counter >= ObjtsInScene.Count)
                        {
                            EndTheProcessM();
                        }
                    }
                }
            }
        }
        else
        {
            Done = false;
            Holding = false;
        }
    }

    private void EndTheProcessM()
    {
        TrackingFunctions.ClearBlankMinnedTextIntancesM("Original English", TrackingFunctions.ClearSpecialCharactersFromStringM(Application.loadedLevelName));
        CurrentScene = TrackingFunctions.ClearSpecialCharactersFromStringM(Application.loadedLevelName);
        Done = true;
    }

}
