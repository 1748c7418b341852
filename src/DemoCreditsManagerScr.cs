/*
 * Fades a tk2d continue prompt in while the credits manager waits and some credits objects are
 * still unfinished. It fades the prompt out once all of them report Done.
 */
using UnityEngine;

public class DemoCreditsManagerScr : MonoBehaviour
{
    public enum Staters
    {
        Active,
        Inactive,
    }

    public EndDemoScr ManagerScr;
    public CreditsSceneScr ManagertScr;
    public tk2dSprite Continue;

    public float LerpSpeed;

    public CreditsObjtsManagerScr[] ObjtsScr;

    public Staters CurrState;

    void Start()
    {
        CurrState = Staters.Active;
    }

    void Update()
    {
        // Switches to Inactive once every credits object is Done. Nothing here sets Active again,
        // and an empty list keeps the state Active.
        if (CurrState == Staters.Active &&
            ObjtsScr.Length != 0)
        {
            bool CatchAlarmed = true;

            for (int i = 0; i < ObjtsScr.Length; i++)
            {
                if (ObjtsScr[i].CurrState != CreditsObjtsManagerScr.Staters.Done)
                {
                    CatchAlarmed = false;
                    break;
                }
            }

            if (CatchAlarmed)
            {
                CurrState = Staters.Inactive;
            }
        }

        // Exactly one of the two managers must be assigned; with both or neither set, the prompt
        // alpha is left unchanged.
        if (ManagerScr != null &&
            ManagertScr == null)
        {
            if (ManagerScr.CurrState == EndDemoScr.States.WaitingCredits)
            {
                if (CurrState == Staters.Active)
                {
                    LerpContinueAlphaTo(1f);
                }
                else
                {
                    LerpContinueAlphaTo(0f);
                }
            }
            else
            {
                LerpContinueAlphaTo(0f);
            }

            return;
        }

        if (ManagerScr == null &&
            ManagertScr != null)
        {
            if (ManagertScr.CurrState == CreditsSceneScr.States.WaitingCredits)
            {
                if (CurrState == Staters.Active)
                {
                    LerpContinueAlphaTo(1f);
                }
                else
                {
                    LerpContinueAlphaTo(0f);
                }
            }
            else
            {
                LerpContinueAlphaTo(0f);
            }

            return;
        }
    }

    private void LerpContinueAlphaTo(float ToMake)
    {
        Color NewAlpha = Continue.color;
        // Moves a LerpSpeed fraction of the remaining gap each frame, so the fade is gradual and
        // depends on frame rate. With LerpSpeed 0.1, going from 0 toward 1, the alpha runs 0.1,
        // 0.19, 0.271.
        NewAlpha.a = Mathf.Lerp(NewAlpha.a, ToMake, LerpSpeed);

        Continue.color = NewAlpha;
    }

    /// <summary>
    /// Starts fading every credits object that is neither Done nor already Fading.
    /// </summary>
    public void KillThemM()
    {
        if (ObjtsScr.Length != 0)
        {
            for (int i = 0; i < ObjtsScr.Length; i++)
            {
                if (ObjtsScr[i].CurrState != CreditsObjtsManagerScr.Staters.Done &&
                    ObjtsScr[i].CurrState != CreditsObjtsManagerScr.Staters.Fading)
                {
                    ObjtsScr[i].CurrState = CreditsObjtsManagerScr.Staters.Fading;
                }
            }
        }
    }
}
