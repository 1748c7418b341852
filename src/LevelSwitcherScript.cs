/*
 * Runs a level exit. When the player first enters the trigger, it saves progress preferences and
 * puts the player in the Teleporting state. Each frame after that, it fades in a full-screen
 * filter while the music volume follows it down. Once the filter is opaque, it enables
 * LevelSwitcherScript2 for the title card. That script sets Done when the card has faded out, and
 * only then does WaitToLoad start the scene load.
 */
using UnityEngine;
using System.Collections;

public class LevelSwitcherScript : MonoBehaviour {
    
    public string NextScene;
    public float Waiter;
    bool Saved;
    public bool Done;
    bool Touched;
    bool LoadStarted;
    public bool SetsPlanter;
    public bool SetsSpecialPastScene;
    public string SpecialPastScene;
    public Texture2D Filter;
    Texture2D GuiFilter;
    public Color GuiColor;
    int ScrWid;
    int ScreHei;
    Matrix4x4 matrix;

    public PrefsBuilderScript FirstUsePref;

    float timertime;
    public float FractionOf1;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();
    IEnumerator WaitToLoad () {
        yield return new WaitForSeconds (0.3f);
        PlayerTempprefSaver.PrefSaver ();
        Trackingtong.DeactivateHandyM ();
        // If the helper reports the scene cannot be loaded, this component is disabled, which
        // stops both Update and OnGUI.
        if(!Trackingtong.CheckIfCanLoadM(NextScene, LaggedSceneLoaderScr.FiltertModes.White)){
            enabled = false;
        }
    }
    void OnTriggerEnter (Collider Scenert) {
        // Touched makes the entry logic run once; later entries are ignored.
        if ((Scenert).gameObject.tag == "Player" && !Touched) {
            PlayerTempprefSaver.PrefSaver ();
            Scenert.GetComponent<Explore_Movement> ().Over_State = Explore_Movement.Player_States.Teleporting;

            Touched = true;
            Explore_Movement.InputType Hutter = Explore_Movement.InputType.MouseAndKey;
            Trackingtong.CheckIfControllerConnectedM (ref Hutter);
            if ((bool)GameObject.FindGameObjectWithTag ("MusicBox")) {

                PlayerPrefs.SetString ("PastSong", GameObject.FindGameObjectWithTag ("MusicBox").GetComponent<AudioSource> ().clip.name);
            }
            if (SetsPlanter) {

                PlayerPrefs.SetInt ("TakenByGhost", 1);
            }
            if (SetsSpecialPastScene) {

                PlayerPrefs.SetString ("PastScene", SpecialPastScene);
            }
            else {

                // PastScene records either the configured SpecialPastScene or the scene being
                // left.
                PlayerPrefs.SetString ("PastScene", Application.loadedLevelName);
            }
            if (FirstUsePref.PrefName.Length > 2 && PlayerPrefs.GetInt (FirstUsePref.PrefName) != FirstUsePref.PrefValue) {
                
                PlayerPrefs.SetInt (FirstUsePref.PrefName, FirstUsePref.PrefValue);
            }
            timertime = Time.time + 0f;
        }
    }
    void Start () {
        Touched = false;
        Saved = false;
        Done = false;
        GuiFilter = Filter;

        // The filter starts fully transparent so the fade in Update begins from zero.
        GuiColor.a =0f;

    }
    void Update () {
        ScrWid = Screen.width;
        ScreHei = Screen.height;

        float Heighter = 768f;
        float Widther = 1024f;
        matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 ((float)Screen.width / Widther, (float)Screen.height / Heighter, 1f));
        if (Touched && !Saved) {

            Saved = true;
        }
        if(Touched){
            Trackingtong.FinalLerpVolToZeroM (GuiColor.a);
            if (GuiColor.a < 1f) {
                // Alpha rises by 1/FractionOf1 per frame with no clamp, so with FractionOf1 60 it
                // is opaque after 60 frames and may pass 1.
                GuiColor.a = GuiColor.a + 1f / FractionOf1;
            }

            if (GuiColor.a >= 1f && !GetComponent<LevelSwitcherScript2>().enabled) {
                
                GetComponent<LevelSwitcherScript2>().enabled = true;
            }
            if (GuiColor.a >= 1f && Done && !LoadStarted) {
                LoadStarted = true;
                StartCoroutine (WaitToLoad ());
            }
        }
    }
    void OnGUI () {

        bool iit = true;
        // Depth 2 draws behind LevelSwitcherScript2's depth-1 title card, since lower GUI depths
        // are drawn on top.
        GUI.depth = 2;
        GUI.color = GuiColor;
        bool Truter = Touched;
        switch (Truter) {
            case true:
                switch (iit) {
                    case true:
                        GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), GuiFilter);
                        break;
                }
                break;

        }
    }
}
