/*
 * Drives one pooled smoke cloud. On enable it randomizes flip, scale, drift speed, fade speed and
 * free opacity. Each frame it drifts sideways and eases its alpha toward a target chosen by state
 * and scene type. Once it passes MinX or MaxX, it fades out, returns itself to the pool and asks a
 * manager found by name for a replacement. SalseroDependent clouds also watch
 * SalserissimoManagerScr: they turn see-through while the boss is in certain back states and fade
 * for good when the fight reaches FinalFalling.
 */
using UnityEngine;

public class SalseroSmokeScr : MonoBehaviour {

    public tk2dSprite Spritter;
    public Vector3 BaseSizeVect;
    public float SizerOffset;

    public float MinSpeed;
    public float MaxSpeed;
    float ActSpeed;

    public float MinFadeSpeed;
    public float MaxFadeSpeed;
    float ActFadeSpeed;

    public float MinFreOppacity;
    public float MaxFreeOppacity;
    float CurrFreeOppacity;

    public float MinX;
    public float MaxX;

    public SmokeStates CurrSmokeState;
    public enum SmokeStates { Normal, SeeThrough, Fading };
    public Directions Direction;
    public enum Directions { GoingLeft, GoingRight };
    public enum ScenesTypes { SalseroDependent, FreeSmoker, SalseroDependent2 };
    SalserissimoManagerScr Manager;
    SalserissimoManagerScr.BackCombatStates PreCombatter;

    public int FinalSMokeIntLayer;
    public ScenesTypes Type;
    bool Goner;

    void OnEnable() {

        // Random.Range with ints excludes the upper bound, so comparing 0..1999 against 1000 gives
        // each flip an even chance.
        if (Random.Range(0, 2000) < 1000) { Spritter.FlipX = true; }
        else { Spritter.FlipX = false; }

        if (Random.Range(0, 2000) < 1000) { Spritter.FlipY = true; }
        else { Spritter.FlipY = false; }

        CurrSmokeState = SmokeStates.Normal;
        PreCombatter = SalserissimoManagerScr.BackCombatStates.Inactive;

        // The same random offset is added to x and y, so the cloud keeps its proportions. For
        // example, BaseSizeVect (1, 1, 1) with SizerOffset 0.2 and a roll of 0.1 gives (1.1, 1.1,
        // 1).
        float InitialSize = Random.Range(-SizerOffset, SizerOffset);

        transform.localScale = new Vector3(BaseSizeVect.x + InitialSize, BaseSizeVect.y + InitialSize, BaseSizeVect.z);

        ActSpeed = Random.Range(MinSpeed, MaxSpeed);

        ActFadeSpeed = Random.Range(MinFadeSpeed, MaxFadeSpeed);

        CurrFreeOppacity = Random.Range(MinFreOppacity, MaxFreeOppacity);
    }

    void Update () {

        UberM();
	}

    void UberM() {

        // The state is updated before the opacity step, so a change takes effect this same frame.
        StaterM();

        MoverM();

        switch (CurrSmokeState) {

            case SmokeStates.Normal:

                switch (Type) {

                    case ScenesTypes.SalseroDependent: MakeOppacityM(0.35f); break;

                    case ScenesTypes.SalseroDependent2: MakeOppacityM(0.05f); break;

                    case ScenesTypes.FreeSmoker: MakeOppacityM(CurrFreeOppacity); break;
                }

                // The edge check runs only in Normal, so a see-through cloud keeps drifting past
                // MinX or MaxX until it becomes Normal again.
                NormalM();

                break;

            case SmokeStates.SeeThrough:

                switch (Type) {

                    case ScenesTypes.SalseroDependent: MakeOppacityM(0.1f); break;

                    case ScenesTypes.SalseroDependent2: MakeOppacityM(0.02f); break;

                }

                break;

            // Fading eases alpha toward 0, and FadingM recycles the cloud once alpha reaches 0.1.
            case SmokeStates.Fading: MakeOppacityM(0.0f); FadingM(); break;

        }
    }

    void StaterM() {

        switch (Type) {

            case ScenesTypes.SalseroDependent: SalseroDependentSmokerStaterM(); break;

        }

    }

    void SalseroDependentSmokerStaterM() {

        // The lookup by name runs on the first frame only, so the state checks start on the next
        // one.
        if (Manager == null) { Manager = GameObject.Find("Salserissimo Manager").GetComponent<SalserissimoManagerScr>(); }
        else {

            if(Manager.OverCombatState == SalserissimoManagerScr.OverCombatStates.FinalFalling) {

                // Goner marks the fade as final, so FadingM won't request a replacement and the
                // layer empties out.
                if (!Goner) {

                    Goner = true;

                    CurrSmokeState = SmokeStates.Fading;
                }

            }

            else if(Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Dancing || Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Eating ||
                    Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Enterable || Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Falling ||
                    Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Hurting) {

                // PreCombatter works as a two-value latch (Dancing or Inactive), so the state is
                // written only when the boss moves between the two groups of back states. Without
                // the latch, the state would be overwritten every frame, replacing Fading, and a
                // cloud at the edge would never recycle.
                if (PreCombatter != SalserissimoManagerScr.BackCombatStates.Dancing) {

                    CurrSmokeState = SmokeStates.SeeThrough;
                    PreCombatter = SalserissimoManagerScr.BackCombatStates.Dancing;
                }

            }

            else {

                if (PreCombatter != SalserissimoManagerScr.BackCombatStates.Inactive) {

                    CurrSmokeState = SmokeStates.Normal;
                    PreCombatter = SalserissimoManagerScr.BackCombatStates.Inactive;
                }
            }

        }


    }

    void MoverM() {

        switch (Direction) {

            case Directions.GoingLeft: transform.Translate(Vector3.left * ActSpeed * Time.deltaTime); break;

            case Directions.GoingRight: transform.Translate(Vector3.right * ActSpeed * Time.deltaTime); break;
        }
    }

    void MakeOppacityM(float TargetOpp) {

        // Alpha moves ActFadeSpeed of the remaining gap each frame. For example, alpha 1 with
        // target 0.35 and speed 0.1 gives 0.935.
        float NewAlpha = Mathf.Lerp(Spritter.color.a, TargetOpp, ActFadeSpeed);

        Spritter.color = new Color(Spritter.color.r, Spritter.color.g, Spritter.color.b, NewAlpha);
    }

    void FadingM() {

        if (Spritter.color.a <= 0.1f) {

            if (!Goner) {

                switch (Type) {

                    case (ScenesTypes.SalseroDependent):

                        if (GameObject.Find("Back Smoke Manager")) {

                            GameObject.Find("Back Smoke Manager").GetComponent<SalseroSmokeManagerScr>().SpawnSmokeOnDispM();
                        }
                        break;

                    case (ScenesTypes.SalseroDependent2):

                        if (GameObject.Find("Front Smoke Manager")) {

                            GameObject.Find("Front Smoke Manager").GetComponent<SalseroSmokeManagerScr>().SpawnSmokeOnDispM();
                        }
                        break;

                    case (ScenesTypes.FreeSmoker):

                        // For FreeSmoker, a non-zero FinalSMokeIntLayer picks a numbered manager
                        // such as "Pseudo Clouds Manager 2", and zero uses the unnumbered one.
                        if (FinalSMokeIntLayer != 0) {

                            GameObject.Find("Pseudo Clouds Manager " + FinalSMokeIntLayer).GetComponent<SalseroSmokeManagerScr>().SpawnSmokeOnDispM();
                        }

                        else {

                            GameObject.Find("Pseudo Clouds Manager").GetComponent<SalseroSmokeManagerScr>().SpawnSmokeOnDispM();
                        }

                        break;
                }
            }

            // Recycling happens whether or not a replacement was requested.
            ObjectPool.Recycle<Transform>(transform);
        }
    }

    void NormalM() {

        switch (Direction) {

            case Directions.GoingLeft: if (transform.position.x <= MinX) { CurrSmokeState = SmokeStates.Fading; } break;

            case Directions.GoingRight: if (transform.position.x >= MaxX) { CurrSmokeState = SmokeStates.Fading; } break;
        }
    }

}
