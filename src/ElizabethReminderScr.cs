/*
 * Shows a fading control hint that cycles through icons. ActivateM fades it in, Holding keeps it
 * until DeactivateM or a scene change, and FadingOut returns it to Inactive; while visible, the
 * icon advances every PerIconTime seconds. Drawing goes through DrawManagerScr.Drawer under one
 * hash key, using the keyboard or controller textures to match the player's input. ClearTheGUI
 * records that the key holds a drawing, so it is cleared once when the hint ends or the component
 * is disabled.
 */
using UnityEngine;

public class ElizabethReminderScr : MonoBehaviour {
    /// <summary>
    /// Key under which DrawManagerScr stores and later clears this hint's texture.
    /// </summary>
    int IconDrawingHash = Animator.StringToHash("ElizabethReminderIconDrawingHash");

    Explore_Movement Explorer;

    public int Depther;

    public Rect IconRect;
    int CurrIcon;
    public Texture2D[] ControllerTextures;
    public Texture2D[] KeyboardTextures;

    Matrix4x4 Matrixt;

    Color Colort = Color.white;

    public float FadeSpeed;

    float MaxTimeHolder;
    public float PerIconTime;
    public AudioClip StartingSound;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    string LoadedScene;

    public enum Staters { Inactive, FadingIn, Holding, FadingOut}
    public Staters CurrState;

    bool ClearTheGUI;
	
	void Start () {
        Colort.a = 0;

        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);

        CurrState = Staters.Inactive;
    }
	
	void Update () {
        UberM();	
	}

    /// <summary>
    /// Redraws every frame with the current alpha while not Inactive; the first Inactive frame
    /// after drawing clears the key once.
    /// </summary>
    void RafaGUI() {
        if (DrawManagerScr.Drawer != null) {
            if (CurrState != Staters.Inactive) {
                switch (Explorer.CurrentInput) {
                    case Explore_Movement.InputType.MouseAndKey:
                        DrawManagerScr.Drawer.DrawTextureM(IconDrawingHash, Depther, Colort, Trackingtong.CenteredRectTurnerM(IconRect), KeyboardTextures[CurrIcon % KeyboardTextures.Length]);
                    break;

                    case Explore_Movement.InputType.PcController:
                        DrawManagerScr.Drawer.DrawTextureM(IconDrawingHash, Depther, Colort, Trackingtong.CenteredRectTurnerM(IconRect), ControllerTextures[CurrIcon % ControllerTextures.Length]);
                    break;
                }

                ClearTheGUI = true;
            } else {
                if(ClearTheGUI) {
                    DrawManagerScr.Drawer.ClearSpecificFabM(IconDrawingHash);
                    ClearTheGUI = false;
                }
            }
        }
    }

    void OnDisable() {
        if(ClearTheGUI) {
            DrawManagerScr.Drawer.ClearSpecificFabM(IconDrawingHash);
            ClearTheGUI = false;
        }
    }

    /// <summary>
    /// Ignored while fading in or holding. From FadingOut, the hint fades back in from its current
    /// alpha. The saved scene name is what SceneFailsafeM compares against.
    /// </summary>
    public void ActivateM() {
        if (CurrState != Staters.FadingIn && CurrState != Staters.Holding) {
            LoadedScene = Application.loadedLevelName;

            Trackingtong.PlayOneShotOnSecondary(StartingSound);
            CurrState = Staters.FadingIn;
        }
    }

    public void DeactivateM() {
        if (CurrState != Staters.FadingOut && CurrState != Staters.Inactive) {
            CurrState = Staters.FadingOut;
        }
    }

    void UberM() {
        // Nothing updates or draws until the player movement script is found, and it is looked up
        // again each frame until then.
        if (Explorer == null) {
            Explorer = Trackingtong.ExploreFiller(Explorer);
        } else {
            switch (CurrState) {
                case Staters.FadingIn:
                    IconSwitcherM();
                    FadingInM();
                    break;

                case Staters.Holding:
                    IconSwitcherM();
                    SceneFailsafeM();
                    break;

                case Staters.FadingOut:
                    IconSwitcherM();
                    FadingOutM();
                    break;

                case Staters.Inactive:
                    break;
            }

            RafaGUI();
        }
    }

    void SceneFailsafeM() {
        if(Application.loadedLevelName != LoadedScene) {
            DeactivateM();
        }
    }

    void FadingOutM() {
        if(Colort.a > 0) {
            Colort.a -= FadeSpeed * Time.deltaTime;
        } else {
            CurrState = Staters.Inactive;
        }
    }

    /// <summary>
    /// Alpha rises by FadeSpeed per second, so FadeSpeed 2 takes about half a second. The state
    /// changes only on the frame after alpha reaches 1, so alpha can end slightly above 1.
    /// </summary>
    void FadingInM() {
        if (Colort.a < 1) {
            Colort.a += FadeSpeed * Time.deltaTime;
        } else {
            CurrState = Staters.Holding;
        }
    }

    /// <summary>
    /// CurrIcon is shared by both texture sets and wraps to 0 after the last index of the set for
    /// the current input.
    /// </summary>
    void IconSwitcherM() {
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);

        if (Time.time > MaxTimeHolder) {
            switch (Explorer.CurrentInput) {
                case Explore_Movement.InputType.MouseAndKey:
                    if(CurrIcon >= (KeyboardTextures.Length - 1)) {
                        CurrIcon = 0;
                    } else {
                        CurrIcon++;
                    }
                break;

                case Explore_Movement.InputType.PcController:
                    if (CurrIcon >= (ControllerTextures.Length - 1)) {
                        CurrIcon = 0;
                    } else {
                        CurrIcon++;
                    }
                break;
            }

            MaxTimeHolder = Time.time + PerIconTime;
        }
    }
}
