/*
 * Moves a pooled decorative cube through three timed phases. First it grows from nothing while
 * sliding a random distance along one axis. Then it bobs on FloatCurve. Finally it slides along
 * another random axis while shrinking to nothing, and is handed to ObjectPool.Recycle. OnEnable
 * resets every value, so each reuse gets new directions, size, spin and timings. StartTime and
 * MaxTime bound the current phase, and each handler sets them for the next phase before switching
 * state.
 */
using UnityEngine;

public class RandomitCubeScr : MonoBehaviour{
    public enum Staters{Appearing, Floating, Disappearing}

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private Vector3 SpawnDir;
    private Vector3 FadeDir;
    private Vector3 PosHolder;
    

    public float MinTransTime;
    public float MaxTransTime;

    public float MinFloatTime;
    public float MaxFloatTime;

    public float MinTransDist;
    public float MaxTransDist;
    private float DistHolder;


    public float MinTransSize;
    public float MaxTransSize;
    private Vector3 SizeHolder;

    public bool Rotts;
    public float RottSpeed;
    private Vector3 RottVect;

    public float FloatOffset;
    public AnimationCurve FloatCurve;



    private float StartTime;
    private float MaxTime;


    public Staters CurrState;

    void OnEnable(){

        transform.rotation = Quaternion.Euler(Vector3.zero);

        // Values 0 to 999 with <= 400 pass 401 of 1000, about a 40% chance of spin when Rotts is
        // set. The spin is RottSpeed degrees per second about RottVect.
        if(Random.Range(0,1000) <= 400){
            if(Rotts){
                RottVect = new Vector3(Random.Range(-1f, 1f),Random.Range(-1f, 1f),Random.Range(-1f, 1f) );
            }else{
                RottVect = Vector3.zero;
            }
        }else{
            RottVect = Vector3.zero;
        }


        transform.localScale = Vector3.zero;
        PosHolder = transform.position;

        VectorTurner(ref SpawnDir);
        VectorTurner(ref FadeDir);

        DistHolder = Random.Range(MinTransDist, MaxTransDist);
        // SpawnDir turns from a unit axis into an absolute point: spawned at (2,0,0) with up and
        // distance 1.5, the target is (2,1.5,0).
        SpawnDir = (SpawnDir * DistHolder) + PosHolder;

        float SizeFloat = Random.Range(MinTransSize, MaxTransSize);
        SizeHolder = new Vector3(SizeFloat, SizeFloat, SizeFloat);

        StartTime = Time.time;
        MaxTime = StartTime + Random.Range(MinTransTime, MaxTransTime);

        CurrState = Staters.Appearing;
    }



    void Update(){
        UberM();
    }

    void UberM(){
        transform.Rotate(RottVect, RottSpeed*Time.deltaTime);

        switch(CurrState){ default: return;
            case(Staters.Appearing): AppearingM(); return;
            case(Staters.Floating): FloattingM(); return;
            case(Staters.Disappearing): DisappearingM(); return;
        }
    }

    void DisappearingM(){
        float CurrTime = Time.time;
        if(CurrTime > MaxTime){
            ObjectPool.Recycle(transform);
        }else{
            float Progress = Mathf.InverseLerp(StartTime, MaxTime, CurrTime);

            transform.position = Vector3.Lerp(PosHolder, FadeDir, Progress);
            transform.localScale = Vector3.Lerp(SizeHolder, Vector3.zero, Progress);
        }
    }

    void FloattingM(){
        float CurrTime = Time.time;
        if(CurrTime > MaxTime){
            PosHolder = transform.position;

            DistHolder = Random.Range(MinTransDist, MaxTransDist);
            // Until this line FadeDir is still the unit axis chosen in OnEnable. It must become a
            // point here, before Disappearing lerps toward it.
            FadeDir = (FadeDir * DistHolder) + PosHolder;

            StartTime = Time.time;
            MaxTime = StartTime + Random.Range(MinTransTime, MaxTransTime);
            
            CurrState = Staters.Disappearing;
        }else{
            float Progress = Mathf.InverseLerp(StartTime, MaxTime, CurrTime);

            // Only y moves: FloatOffset 0.5 and a curve value of 1 lift the cube 0.5 above
            // PosHolder.
            transform.position = new Vector3(PosHolder.x, PosHolder.y + (FloatOffset*FloatCurve.Evaluate(Progress)), PosHolder.z);
        }
    }

    void AppearingM(){
        float CurrTime = Time.time;
        if(CurrTime > MaxTime){
            // The last Appearing frame may stop short of SpawnDir, so floating centres on the
            // cube's actual position to avoid a jump.
            PosHolder = transform.position;

            StartTime = CurrTime;
            MaxTime = StartTime + Random.Range(MinFloatTime, MaxFloatTime);
            
            CurrState = Staters.Floating;
        }else{
            float Progress = Mathf.InverseLerp(StartTime, MaxTime, CurrTime);

            transform.position = Vector3.Lerp(PosHolder, SpawnDir, Progress);
            transform.localScale = Vector3.Lerp(Vector3.zero, SizeHolder, Progress);
        }
    }

    void VectorTurner(ref Vector3 ToMod){
        // The result picks one of six axis directions. Any other value leaves ToMod unchanged.
        switch(Trackingtong.RandomizerMethod(6, 0, 3000, 0)){ default: return;
            case(0):
                ToMod = Vector3.left;
                return;
            case(1):
                ToMod = Vector3.right;
                return;
            case(2):
                ToMod = Vector3.up;
                return;                
            case(3):
                ToMod = Vector3.down;
                return;
            case(4):
                ToMod = Vector3.forward;
                return;
            case(5):
                ToMod = Vector3.back;
                return;
        }
    }
}
