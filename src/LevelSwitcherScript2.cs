/*
 * Draws the title card shown during a level exit: two outlined text lines, an optional third line
 * and an optional icon, all sharing one alpha. With Sets true it fades in, and once opaque it
 * waits Timertorter seconds, clears Sets and fades out. Reaching zero alpha sets Done on the
 * LevelSwitcherScript on the same object, which lets that script start the scene load.
 * LevelSwitcherScript enables this component once its own screen filter is opaque.
 */
using UnityEngine;
using System.Collections;

public class LevelSwitcherScript2 : MonoBehaviour {
    
    public string Texter;
    public string Texter2;
    public string Texter3;
    public float BorderOffset;

    public Texture2D Icon;
    public GUIStyle Stylus;
    public GUIStyle Stylus2;
    public Rect Pos;
    public Rect IconRect;
    public Rect Text3Rect;
    public float DiffY;
    public float DiffX;
    public Color GuiColor;
    public bool Sets;
    public float Timertorter;
    int ScrWid;
    int ScreHei;
    Matrix4x4 matrixt;
    public float FractionOf1;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();
    void Start () {

        // Start forces BorderOffset to 3.25 and, when Sets is true, starts the card transparent.
        BorderOffset = 3.25f;
        switch (Sets) {
            case true:
            
                GuiColor.a =0f;
                break;
        }
        Trackingtong.ScreenMatrixAdjuster (ref matrixt);
    }
    void Update () {
        // The helper refills the matrix every frame, and OnGUI applies it as GUI.matrix.
        Trackingtong.ScreenMatrixAdjuster (ref matrixt);
        switch (Sets) {
            case true:
                switch (true) {
                    case true:


                        if (GuiColor.a < 1f) {
                            // Each frame adds 1/FractionOf1, so with FractionOf1 30 the card is
                            // opaque after 30 frames.
                            GuiColor.a = GuiColor.a + 1f / FractionOf1;
                        }



                        if (GuiColor.a >= 1f) {
                            StartCoroutine (WaitOnScreenTime ());
                        }


                        break;




                }
                break;

            case false:
                if (GuiColor.a > 0f) {

                    GuiColor.a = GuiColor.a - 1f / FractionOf1;

                }
                if (GuiColor.a <= 0f) {
                    
                    GetComponent<LevelSwitcherScript>().Done = true;
                }
                break;
        }

    }

    void OnGUI () {
        GUI.depth = 1;
        GUI.matrix = matrixt;

        // The text is drawn four times in black, offset by BorderOffset left, right, up and down,
        // then once in white on top, giving an outline. The style's color is changed before each
        // pass because both passes share Stylus.
        Stylus.normal.textColor = Color.black;
        GUI.color = GuiColor;
        if (Texter != "") {
            GUI.Label (Trackingtong.RectOffsetsAdderM (Pos, BorderOffset, 0), Texter, Stylus);
            GUI.Label (Trackingtong.RectOffsetsAdderM (Pos, -BorderOffset, 0), Texter, Stylus);
            GUI.Label (Trackingtong.RectOffsetsAdderM (Pos, 0, BorderOffset), Texter, Stylus);
            GUI.Label (Trackingtong.RectOffsetsAdderM (Pos, 0, -BorderOffset), Texter, Stylus);
        }


        if (Texter2 != "") {
            GUI.Label (Trackingtong.RectOffsetsAdderM (new Rect (Pos.x + DiffX, Pos.y + DiffY, Pos.width, Pos.height), BorderOffset, 0), Texter2, Stylus);
            GUI.Label (Trackingtong.RectOffsetsAdderM (new Rect (Pos.x + DiffX, Pos.y + DiffY, Pos.width, Pos.height), -BorderOffset, 0), Texter2, Stylus);
            GUI.Label (Trackingtong.RectOffsetsAdderM (new Rect (Pos.x + DiffX, Pos.y + DiffY, Pos.width, Pos.height), 0, BorderOffset), Texter2, Stylus);
            GUI.Label (Trackingtong.RectOffsetsAdderM (new Rect (Pos.x + DiffX, Pos.y + DiffY, Pos.width, Pos.height), 0, -BorderOffset), Texter2, Stylus);
        }

        Stylus.normal.textColor = Color.white;
        // The white pass uses pure white with only the card's alpha, so the main text stays white
        // whatever RGB GuiColor holds, while the black outline stays black under any tint.
        Color Allalpha = Color.white;
        Allalpha.a = GuiColor.a;
        GUI.color = Allalpha;
        if (Texter != "") {
            GUI.Label (Pos, Texter, Stylus);


        }
        if (Texter2 != "") {

            GUI.Label (new Rect (Pos.x + DiffX, Pos.y + DiffY, Pos.width, Pos.height), Texter2, Stylus);

        }
        GUI.color = GuiColor;
        if (Texter3 != "") {

            GUI.Label (Text3Rect, Texter3, Stylus2);
        }
        if (Icon != null) {

            GUI.DrawTexture (IconRect, Icon);
        }
    }
    IEnumerator WaitOnScreenTime () {
        yield return new WaitForSeconds (Timertorter);
        Sets = false;
    }
}
