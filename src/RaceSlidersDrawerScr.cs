/*
 * Draws a race progress bar with OnGUI: a line texture and two icons, one for the player and one
 * for OtherRacer. Each icon slides along its own screen range according to how far its owner has
 * moved between two world x positions. Update waits until the Explore_Movement on PlayerS is
 * found, then recomputes positions every frame and runs a fade state machine. The bar fades in
 * while the player is exploring, face-planting or tossed, and fades out in any other state.
 */
using System.Collections.Generic;
using UnityEngine;

public class RaceSlidersDrawerScr : MonoBehaviour{
    public enum Staters{Active,FadingIn,FadingOut,Booting,Faded}

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Indices used: 0 is the alpha step per frame, 1 and 2 the world x of start and finish, 3 and
    /// 4 the player icon's screen x range, and 5 and 6 the other icon's. At least seven entries are
    /// needed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    
    public Color GuiColorer = Color.white;

    public GameObject PlayerS;
    private Explore_Movement Explorer;

    public GameObject OtherRacer;
    private float PlayerProgress;
    private float OtherProgress;

    public int Depther;
    private Matrix4x4 Matrixt;

	public IconAndRectBuild LineDraw;
	public IconAndRectBuild PlayerDraw;
	public IconAndRectBuild OtherDraw;

	public Staters CurrState;


    void Start(){
        // Starts invisible. Booting has no handler, so the bar stays hidden until CurrState is set
        // to another state.
        GuiColorer.a = 0f;
        CurrState = Staters.Booting;
    }


    void Update(){
        UberM();
    }

	void OnGUI(){
        Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);

        GUI.depth = Depther;
        GUI.color = GuiColorer;
        GUI.matrix = Matrixt;

        GUI.DrawTexture(LineDraw.Recter, LineDraw.Texturer);

        // Whichever racer is ahead is drawn last, so its icon sits on top when the two overlap.
        if(PlayerProgress > OtherProgress){
            GUI.DrawTexture(OtherDraw.Recter, OtherDraw.Texturer);
            GUI.DrawTexture(PlayerDraw.Recter, PlayerDraw.Texturer);
        }else{
            GUI.DrawTexture(PlayerDraw.Recter, PlayerDraw.Texturer);
            GUI.DrawTexture(OtherDraw.Recter, OtherDraw.Texturer);
        }
	}

    void UberM(){
        if(Explorer == null){
            if(PlayerS != null){
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }else{
            PositionsDrawerM();

            switch(CurrState){ default: return;
                case Staters.Active: ActiveM(); return;
                case Staters.FadingOut: FadingOutM(); return;
                case Staters.Faded: FadedM(); return;
                case Staters.FadingIn: FadingInM(); return;
                case Staters.Booting: return;
            }
        } 
    }

    void PositionsDrawerM(){
        // InverseLerp clamps to 0..1. For example, with start 0 and finish 100, a player at x 25
        // gives 0.25, and a screen range of 10 to 210 then puts the icon at x 60. Before the start
        // or past the finish, the icon stays at the end of its range.
        PlayerProgress = Mathf.InverseLerp(Values[1].ParamValue, Values[2].ParamValue, PlayerS.transform.position.x);
        OtherProgress = Mathf.InverseLerp(Values[1].ParamValue, Values[2].ParamValue, OtherRacer.transform.position.x);

        PlayerDraw.Recter.x = Mathf.Lerp(Values[3].ParamValue, Values[4].ParamValue, PlayerProgress);
        OtherDraw.Recter.x = Mathf.Lerp(Values[5].ParamValue, Values[6].ParamValue, OtherProgress);
    }

    void FadedM(){
        // The same three showing states are tested in FadedM, FadingInM, FadingOutM and ActiveM.
        if(Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Over_State == Explore_Movement.Player_States.FacePlanting || Explorer.Over_State == Explore_Movement.Player_States.Tossed){
            CurrState = Staters.FadingIn;
        }
    }

    void FadingInM(){
            if(Explorer.Over_State != Explore_Movement.Player_States.Exploring && Explorer.Over_State != Explore_Movement.Player_States.FacePlanting && Explorer.Over_State != Explore_Movement.Player_States.Tossed){
                CurrState = Staters.FadingOut;
            }else{
                // Adds the step until alpha reaches 1; with a step of 0.05, that takes 20 frames.
                if(GuiColorer.a < 1f){
                    GuiColorer.a += Values[0].ParamValue;
                }else{
                    CurrState = Staters.Active;
                }
            }
    }

    void FadingOutM(){
        // Switching direction mid-fade keeps the current alpha, so the bar never jumps.
        if(Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Over_State == Explore_Movement.Player_States.FacePlanting || Explorer.Over_State == Explore_Movement.Player_States.Tossed){
            CurrState = Staters.FadingIn;
        }else{
            if(GuiColorer.a > 0f){
                GuiColorer.a -= Values[0].ParamValue;
            }else{
                CurrState = Staters.Faded;
            }
        }
    }

    void ActiveM(){
        if(Explorer.Over_State != Explore_Movement.Player_States.Exploring && Explorer.Over_State != Explore_Movement.Player_States.FacePlanting && Explorer.Over_State != Explore_Movement.Player_States.Tossed){
            CurrState = Staters.FadingOut;
        }
    }
}
