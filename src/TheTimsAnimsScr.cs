/*
 * Animates a character between two personalities and slides it sideways, depending on dialog
 * state. Each Update first switches between talking and idle from the two DialogScript references.
 * It then picks animation index 0 or 1, from TakingOver when idle or from the current dialog
 * entry's name when talking, and plays Anims[index], with " X" appended when Crowned. Next it
 * slides the object toward the right or left point by the index's parity and records which
 * personality's clip is playing. LeftPos and RightPos are placed around the position at enable
 * time or at ResetPooosersM, and Values needs at least seven entries because indices 3 to 6 are
 * read.
 */
using System.Collections.Generic;

using UnityEngine;

public class TheTimsAnimsScr : MonoBehaviour
{
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    /// <summary>
    /// Cleared when talking starts and set once the current dialog entry matches either name list.
    /// </summary>
    public bool TalkedOnce;
    public bool Crowned;

    tk2dSprite Spritter;
    public tk2dSpriteAnimator Minator;
    public DialogScript Dialogger;
    public DialogScript Dialogger2;
    public string[] TimNames;
    public string[] TimboldtNames;
    int CurrAnim;

    public enum MoverModes { NormalMoving, NullMoving }
    public enum OverStaters { NonTalkingIdle = 0, TalkingIdle = 2 }
    public enum Personalities { TimOver, TimboldtOver, TimothyOver, Switching, ConstantSwitching }

    Vector3 LeftPos;
    Vector3 RightPos;

    public TimsMusicMakingFabScr MusicScr;
    public OverStaters CurrOverState;
    public Personalities TakingOver;
    bool TheTimTookOver;
    public MoverModes CurrMovingMode;
    public Personalities AtCurrOver;
    float TargetPooser;
    float Pooser;

private void OnEnable() {

        TheTimTookOver = false;

        // A DialogScript on the same object replaces whatever was assigned to Dialogger; otherwise
        // the assigned one is kept.
        if(GetComponent<DialogScript>()) {

            Dialogger = GetComponent<DialogScript>();

          

        }

        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();

        Vector3 TheCurrentPos = transform.position;

        // Values[3] is the half-width along transform.right; for example, at x 0 facing world
        // right with Values[3] 2, LeftPos.x is −2 and RightPos.x is 2.
        LeftPos = TheCurrentPos + (-transform.right * Values[3].ParamValue);
        RightPos = TheCurrentPos + (transform.right * Values[3].ParamValue);

    }

void Update() {

        UberM();

    }

    void UberM() {

        OverStatersSetterM();

        switch (CurrOverState) {

            case OverStaters.NonTalkingIdle:

                NonTalkingAnimsM();

                break;

            case OverStaters.TalkingIdle:

                TalkingAnimsM();

                break;

        }

        if (!Crowned) {

            MakePlayM(Anims[CurrAnim].Text);

        } else {

            MakePlayM(Anims[CurrAnim].Text + " X");

        }

        PoosingM();

        CurrOverM();
    }

    /// <summary>
    /// Only the plain names of Anims 0 and 1 are checked; if neither is playing, AtCurrOver keeps
    /// its previous value.
    /// </summary>
    void CurrOverM() {

        if(Minator.IsPlaying(Anims[0].Text)) {

            AtCurrOver = Personalities.TimOver;

        } else if (Minator.IsPlaying(Anims[1].Text)) {

            AtCurrOver = Personalities.TimboldtOver;

        }

    }

    /// <summary>
    /// Re-centers the two patrol points on the current position, the same way OnEnable does.
    /// </summary>
    public void ResetPooosersM() {

        Vector3 TheCurrentPos = transform.position;

        LeftPos = TheCurrentPos + (-transform.right * Values[3].ParamValue);
        RightPos = TheCurrentPos + (transform.right * Values[3].ParamValue);

    }

    void NonTalkingAnimsM() {

        // Other personalities leave CurrAnim unchanged.
        switch (TakingOver) {

            case Personalities.TimOver:

                CurrAnim = 0;

                break;


            case Personalities.TimboldtOver:

                CurrAnim = 1;

                break;

        }

    }


    void TalkingAnimsM() {

        bool TalkyTim = false;

        // Tim's names are checked first, so Tim wins when both lists match; if neither matches,
        // CurrAnim keeps its value.
        if (CheckDialoggerNamesM(Dialogger, TimNames) 
            || CheckDialoggerNamesM(Dialogger2, TimNames)) {

            TalkedOnce = true;

            TalkyTim = true;

        }

        if (TalkyTim == true) {

            CurrAnim = 0;

        }
        else {

            bool TalkyTimboldt = false;

            if (CheckDialoggerNamesM(Dialogger, TimboldtNames) 
                || CheckDialoggerNamesM(Dialogger2, TimboldtNames)) {

                TalkedOnce = true;

                TalkyTimboldt = true;

            }

            if (TalkyTimboldt == true) {

                CurrAnim = 1;

            }
        }


        // The state returns to idle only once every present dialog is disabled.
        bool NonTalkTim = true;

        if (Dialogger != null && Dialogger.enabled) {

            NonTalkTim = false;

        }

        if (Dialogger2 != null && Dialogger2.enabled) {

            NonTalkTim = false;

        }


        

        if (NonTalkTim == true) {

            CurrOverState = OverStaters.NonTalkingIdle;

        }
    }

    bool CheckDialoggerNamesM(DialogScript Diagger, string[] Names) {

        bool Checkito = false;

        if (Diagger != null && Diagger.enabled) {

            for (int i = 0; i < Names.Length; i++) {

                // The bounds check keeps a CurrentDialog past the end of Dialogs from being
                // indexed.
                if (Diagger.CurrentDialog < Diagger.Dialogs.Count
                    && Diagger.Dialogs[Diagger.CurrentDialog].Name == Names[i]) {

                    Checkito = true;

                    break;
                }

            }

        }

return Checkito;
       }

        void PoosingM() {

        Pooser = transform.position.x;

        // Even indices walk toward RightPos and odd ones toward LeftPos.
        if (CurrAnim % 2 == 0) {

            TargetPooser = RightPos.x;

        } else {

            TargetPooser = LeftPos.x;

        }

        // Values[5] is a dead zone around the target. Values[4] is the fraction of the gap closed
        // per frame, so 0.1 moves 10% each frame. The collider center shifts by (midpoint − old
        // x)·Values[6]·0.5.
        if (!(Pooser >= TargetPooser - Values[5].ParamValue && Pooser <= TargetPooser + Values[5].ParamValue)) {

            switch (CurrMovingMode) {

                case MoverModes.NormalMoving:

                    transform.position = Vector3.Lerp(new Vector3(Pooser, transform.position.y, transform.position.z), new Vector3(TargetPooser, transform.position.y, transform.position.z), Values[4].ParamValue);

                    float Centrum = Mathf.Lerp(LeftPos.x, RightPos.x, 0.5f);

                    if (gameObject.GetComponent<BoxCollider>()) {

                        gameObject.GetComponent<BoxCollider>().center = new Vector3((Centrum - Pooser) * Values[6].ParamValue * 0.5f, 0f, 0f);

                    }

                    break;

            }

        }

    }

    void MakePlayM(string MakePlay) {

        // The play call is skipped when the clip is already playing, so it is not restarted every
        // frame.
        if (!Minator.IsPlaying(MakePlay)) {

            Minator.Play(MakePlay);

        }

    }

    void OverStatersSetterM() {

        // Enabling either dialog switches to talking once and enables the music script. When both
        // references are null, the state is forced to idle, and Range(0, 20000) ≤ 10000 sets the
        // flag on 10001 of 20000 values.
        if (Dialogger != null|| Dialogger2 != null) {

            if (Dialogger != null && Dialogger.enabled == true && (CurrOverState != OverStaters.TalkingIdle)) {

                if (MusicScr != null) {

                    MusicScr.enabled = true;

                }

                    TalkedOnce = false;

                CurrOverState = OverStaters.TalkingIdle;
            }

            if (Dialogger2 != null && Dialogger2.enabled == true && (CurrOverState != OverStaters.TalkingIdle)) {

                if (MusicScr != null) {

                    MusicScr.enabled = true;

                }

                TalkedOnce = false;


                CurrOverState = OverStaters.TalkingIdle;

            }

        } else if (CurrOverState != OverStaters.NonTalkingIdle) {

            if (UnityEngine.Random.Range(0, 20000) <= 10000) {

                TheTimTookOver = true;

            }

            CurrOverState = OverStaters.NonTalkingIdle;

        }

    }

}
