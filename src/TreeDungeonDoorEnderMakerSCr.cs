using UnityEngine;

/// <summary>
/// At Start, sets how the door scene ends, then disables itself. The demo flag is checked first, so
/// a demo always gets the Cutscene ending and the demo's next scene, whatever the cutscene flag
/// says. Otherwise the saved cutscene flag chooses between Cutscene and Normal.
/// </summary>
public class TreeDungeonDoorEnderMakerSCr : MonoBehaviour
{
    public PrefsBuilderScript CutscenePref;
    public DungeonDoorManager DoorScr;


    void Start()
    {
        if(PlayerPrefs.GetInt("GameIsDemo") == 1)
        {
            DoorScr.EnderType = DungeonDoorManager.OverEnders.Cutscene;
            DoorScr.NextScene = "Demo Tree Text Scene";
        }
        else if (PlayerPrefs.GetInt(CutscenePref.PrefName) == CutscenePref.PrefValue)
        {
            DoorScr.EnderType = DungeonDoorManager.OverEnders.Cutscene;
        }
        else
        {
            DoorScr.EnderType = DungeonDoorManager.OverEnders.Normal;
        }
        
        enabled = false;
    }

}
