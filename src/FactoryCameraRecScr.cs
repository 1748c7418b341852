/*
 * Draws a full-screen overlay with icons and a text label through OnGUI, blinking icon 5 and
 * playing a sound as it reappears; after a random delay the overlay colour fades out and the
 * component disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FactoryCameraRecScr : MonoBehaviour
{
    public enum Staters
    {
        Drawing,
        Fading,
        Faded
    }
    public Staters CurrState;
    public List<IconAndRectBuild> IconDrawers = new List<IconAndRectBuild>();
    public List<TextAndRectBuilder> TextDrawers = new List<TextAndRectBuilder>();
    private bool DrawDot = true;
    public float MinDisappearTime;
    public float MaxDisappearTime;
    private Matrix4x4 Matrixter;
    private bool Sounded;
    public AudioClip CameraSound;
    public int GuiLayer;
    public Color GuiColor;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start()
    {
        Sounded = false;
        GuiColor.a = 1;
        StartCoroutine(RecTitiler());
        StartCoroutine(WaitToFade());
    }

    void Update()
    {
        if (CurrState == Staters.Fading)
        {
            if (GuiColor.a > 0)
            {
                // Alpha falls by a fixed 0.01 per frame, not per second: from 1 it takes 100
                // frames, about 1.7 s at 60 fps; disabling the component then stops both Update
                // and OnGUI.
                GuiColor.a -= 0.01f;
            }
            else
            {
                enabled = false;
            }
        }
    }

    void OnGUI()
    {
        if (CurrState != Staters.Faded)
        {
            // A changed matrix is stored and that GUI call draws nothing; drawing happens only on
            // calls where the adjusted matrix equals the stored one.
            if (Matrixter != Trackingtong.ScreenMatrixAdjuster(Matrixter))
            {
                Matrixter = Trackingtong.ScreenMatrixAdjuster(Matrixter);
            }
            else
            {
                GUI.depth = GuiLayer;
                GUI.color = GuiColor;
                // The background is drawn with the identity matrix in raw screen pixels so it
                // covers the whole screen; icons and text use the adjusted matrix.
                GUI.matrix = Matrix4x4.identity;

                GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height),
    IconDrawers[0].Texturer);

                GUI.matrix = Matrixter;

                DrawTexture(1);
                DrawTexture(2);
                DrawTexture(3);
                DrawTexture(4);
                if (DrawDot)
                {
                    DrawTexture(5);
                    // OnGUI runs several times per frame, so Sounded limits the sound to once per
                    // visible phase of the dot, and only once a player is found; it is cleared
                    // while the dot is hidden.
                    if (Sounded == false)
                    {
                        GameObject SoundThisPlease =
Trackingtong.PlayerFindingMethod3();
                        if (SoundThisPlease != null)
                        {
                            Trackingtong.PlayOneShotOnSecondary(CameraSound);
                            Sounded = true;
                        }
                    }
                }
                else
                {
                    if (Sounded == true)
                    {
                        Sounded = false;
                    }
                }

                DrawText(0);
            }
        }
    }

    private void DrawTexture(int Index)
    {
        GUI.DrawTexture(IconDrawers[Index].Recter, IconDrawers[Index].Texturer);
    }

    private void DrawText(int Index)
    {
        GUI.Label(TextDrawers[Index].DrawRect, TextDrawers[Index].ParamText,
            TextDrawers[Index].TextStyle);
    }

    private void DrawText(int Index, string Content)
    {
        GUI.Label(TextDrawers[Index].DrawRect, Content,
TextDrawers[Index].TextStyle);
    }

    IEnumerator WaitToFade()
    {
        yield return new WaitForSeconds(Random.Range(MinDisappearTime, MaxDisappearTime));
        CurrState = Staters.Fading;
    }

    IEnumerator RecTitiler()
    {
        // DrawDot starts true, so the first toggle hides the dot; each run waits 0.8 s and starts
        // a fresh copy of itself, so the dot shows for 0.8 s of every 1.6 s.
        DrawDot = !DrawDot;
        yield return new WaitForSeconds(0.8f);
        StartCoroutine(RecTitiler());
    }
}
