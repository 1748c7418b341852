/*
 * Fades an audio source in while the player stands inside this object's collider bounds and fades
 * it out when they leave, moving the source to the player's position while active. Every
 * LateUpdate it sets the state from a bounds test, picks TargetVol from the state and type, and
 * then eases the volume toward that target. The loudest level is 0.1 times the saved SFX volume
 * preference, optionally scaled by Multer. The music types tie the target to the music box's
 * current volume: MusicMaker rises as the music rises, and MusicInverser falls as the music rises.
 */
using UnityEngine;

public class AreaRelativeSfxVolScr : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    Transform PlayerS;
    public GameObject SourceObjt;
    private AudioSource Audiert;
    MusicBoxScript MuscBoxer;

    private float MaxMuscVol;
    private float MaxSfxVol;

    public float TargetVol;
    public float LerpSpeed;

    public bool UsesMult;

    [Range (0,1)]
    public float Multer;

    public Staters CurrState;
    public enum Staters 
    {
        Inactive,
        Active
    }

    public Typers TyperOf;
    public enum Typers
    {
        MusicMaker,
        NormalMaker,
        MusicInverser
    }

    void Start()
    {
        Audiert = SourceObjt.GetComponent<AudioSource>();
        Audiert.volume = 0f;
        MuscBoxer = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

        // Uses the same 0.1 scale on the music preference and treats the result as the music box's
        // full volume when mapping it to a target.
        MaxMuscVol = 0.1f * PlayerPrefs.GetFloat("MusicVolume");
        // Example: SFXVolume 8 with UsesMult set and Multer 0.5 gives 0.1 × 8 × 0.5 = 0.4.
        MaxSfxVol = 0.1f * PlayerPrefs.GetFloat("SFXVolume") * (UsesMult ? Multer : 1);

        CurrState = Staters.Inactive;
}
    
    void LateUpdate()
    {
        UberM();
    }

    void UberM()
    {
        StateSetterM();

        switch (CurrState)
        {
            case Staters.Inactive:
                {
                    InactiveM();
                    break;
                }

            case Staters.Active:
                {
                    ActiveM();
                    break;
                }
        }

        VolSetterM();
    }

    void VolSetterM()
    {
        // This is an exponential ease: with LerpSpeed 2 at 60 fps each frame closes about 3.3% of
        // the remaining gap, and Lerp clamps the factor at 1, so very large speeds snap straight
        // to the target.
        Audiert.volume = Mathf.Lerp(Audiert.volume, TargetVol, LerpSpeed * Time.deltaTime);
    }

    void StateSetterM()
    {
        // On the frame the player is first found, the state is left unchanged, so it stays
        // Inactive from Start.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3().transform;
        }

        else if (Trackingtong.IfObjectInBounds(false, PlayerS, 
            GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, 
            GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y) )
        {
            CurrState = Staters.Active;
        }
        else
        {
            CurrState = Staters.Inactive;
        }
    }

    void InactiveM()
    {
        TargetVol = 0;
    }

    void ActiveM()
    {
        SourceObjt.transform.position = PlayerS.position;

        switch (TyperOf)
        {
            case Typers.MusicMaker:
                {
                    // While the scene type is Starting, TargetVol keeps whatever value it last
                    // had.
                    if (MuscBoxer.SceneType != MusicBoxScript.SceneTypes.Starting)
                    {
                        // Example: MaxMuscVol 0.1 and music at 0.05 give InverseLerp 0.5, so the
                        // target is half of MaxSfxVol; music louder than MaxMuscVol clamps to the
                        // full MaxSfxVol.
                        TargetVol = Mathf.Lerp(0, MaxSfxVol, Mathf.InverseLerp(0, MaxMuscVol, MuscBoxer.GetComponent<AudioSource>().volume));
                    }

                    break;
                }

            case Typers.NormalMaker:
                {
                    TargetVol = MaxSfxVol;
                    break;
                }

            case Typers.MusicInverser:
                {
                    if (MuscBoxer.SceneType != MusicBoxScript.SceneTypes.Starting)
                    {
                        // The InverseLerp bounds are swapped here, so silent music gives the full
                        // MaxSfxVol and music at MaxMuscVol gives zero.
                        TargetVol = Mathf.Lerp(0, MaxSfxVol, Mathf.InverseLerp(MaxMuscVol, 0, MuscBoxer.GetComponent<AudioSource>().volume));

                    }

                    break;
                }
        }
    }
}
