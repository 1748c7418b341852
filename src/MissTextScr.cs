/*
 * A popup that, each time it is enabled, places itself beside the fighter involved and animates in
 * three timed phases. It grows from zero to MaxSizer, floats upward, then shrinks to MinSizer
 * before disabling itself or returning to the ObjectPool. Each phase length is drawn at random
 * from its min/max pair. UberM turns StartTimeHolder and MaxTimeHolder into a 0-to-1 progress,
 * Lerper, which the resize steps use.
 */
using UnityEngine;

public class MissTextScr : MonoBehaviour
{
    Transform PlayFormer;
    public Vector2 MinPosOffset;
    public Vector2 MaxPosOffset;
    public Vector3 MinSizer;
    public Vector3 MaxSizer;
    Vector3 EndSize;
    Vector3 StartSize;
    public float FloatSpeed;
    public float MinStartTime;
    public float MaxStartTime;
    public float MinFloatTime;
    public float MaxFloatTime;
    public float MinShrinkTime;
    public float MaxShrinkTime;
    float StartTimeHolder;
    float MaxTimeHolder;
    float Tir;
    float Lerper;
    public Staters CurrState;
    public enum Staters
    {
        Starting, Floating, Shrinking
    }

    public ObjtTypes TypeOfObjt;
    public enum ObjtTypes
    {
        SingleObjt, RecycleObjt
    }
    
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    GameObject PlayerS;
    Explore_Movement Explorer;
    GameObject Enemy;
    /// <summary>
    /// The player lookup runs only on the first enable. The scale is zeroed before BootingM so that
    /// the grow phase starts from zero.
    /// </summary>
    private void OnEnable()
    {
        if(Explorer == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        transform.localScale = Vector3.zero;
        BootingM();
    }
    void Update()
    {
        UberM();
    }
    void UberM()
    {
        Tir = Time.time;
        // InverseLerp clamps to 0 to 1. For example, with start 10, end 10.5 and time 10.25, the
        // progress is 0.5.
        Lerper = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);
        switch(CurrState)
        {
            case Staters.Starting:
                StartingM();
                break;
            case Staters.Floating:
                FloatingM();
                break;
            case Staters.Shrinking:
                ShrinkingM();
                break;
        }
    }

    /// <summary>
    /// Matches the popup's y rotation to the player's, looking the player's transform up on the
    /// first call.
    /// </summary>
    void RottCheckingM()
    {
        if(PlayFormer == null)
        {
            PlayFormer = Trackingtong.PlayerFindingMethod3().transform;
        }
        else if(transform.rotation.eulerAngles.y != PlayFormer.rotation.eulerAngles.y)
        {
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, PlayFormer.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
        }
    }
    /// <summary>
    /// Here StartSize holds MaxSizer and EndSize holds MinSizer, as set by FloatingM. When time
    /// runs out, a SingleObjt is disabled and a RecycleObjt goes back to the pool.
    /// </summary>
    void ShrinkingM()
    {
        ResizingM(StartSize, EndSize);
        if(Tir > MaxTimeHolder)
        {
            switch(TypeOfObjt)
            {
                case ObjtTypes.SingleObjt:
                    gameObject.SetActive(false);
                    break;
                case ObjtTypes.RecycleObjt:
                    ObjectPool.Recycle(transform);
                    break;
            }
        }
    }
    /// <summary>
    /// The size stays fixed while floating. When time runs out, the next timer window and the
    /// shrink sizes are set up.
    /// </summary>
    void FloatingM()
    {
        transform.Translate(transform.up * FloatSpeed * Time.deltaTime);
        if(Tir > MaxTimeHolder)
        {
            StartTimeHolder = Tir;
            MaxTimeHolder = StartTimeHolder + Random.Range(MinShrinkTime, MaxShrinkTime);
            StartSize = EndSize;
            EndSize = MinSizer;
            CurrState = Staters.Shrinking;
        }
    }

    void StartingM()
    {
        ResizingM(StartSize, EndSize);
        if(Tir > MaxTimeHolder)
        {
            StartTimeHolder = Tir;
            MaxTimeHolder = StartTimeHolder + Random.Range(MinFloatTime, MaxFloatTime);
            CurrState = Staters.Floating;
        }
    }

    void ResizingM(Vector3 From, Vector3 To)
    {
        Vector3 NuScale = Vector3.Lerp(From, To, Lerper);
        transform.localScale = NuScale;
    }
    /// <summary>
    /// Sets FloatingM's upward start point. For another fighter, FlipRoll is +1 when that fighter
    /// is at or right of the player and -1 otherwise. For the player itself, FlipRoll comes from
    /// EnemyLeft while Fighting, and from left otherwise.
    /// </summary>
    void PoosingM()
    {
        Vector3 NuPos = new Vector3();
        Vector3 OriginPos = Enemy.transform.position;
        Vector3 PlayerPos = PlayerS.transform.position;
        float FlipRoll = 0;
        if(PlayerS != Enemy)
        {
            if(OriginPos.x >= PlayerPos.x)
            {
                FlipRoll = 1;
            }
            else
            {
                FlipRoll = -1;
            }
        }
        else
        {
            if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                if(Explorer.EnemyLeft)
                {
                    FlipRoll = 1;
                }
                else
                {
                    FlipRoll = -1;
                }
            }
            else
            {
                if(Explorer.left)
                {
                    FlipRoll = 1;
                }
                else
                {
                    FlipRoll = -1;
                }
            }
        }
        NuPos = new Vector3(OriginPos.x + Random.Range(MinPosOffset.x, MaxPosOffset.x) * FlipRoll, OriginPos.y + Random.Range(MinPosOffset.y, MaxPosOffset.y), OriginPos.z);
        NuPos += -transform.forward * Random.Range(0.50f, 1.00f); // forefront to avoid intersections
        transform.position = NuPos;
    }

    /// <summary>
    /// Enemy is the touched enemy if there is one, otherwise the player. StartSize is the zero
    /// scale set in OnEnable.
    /// </summary>
    void BootingM()
    {
        if(Explorer.TouchedEnemy != null)
        {
            Enemy = Explorer.TouchedEnemy;
        }
        else
        {
            Enemy = Explorer.gameObject;
        }
        PoosingM();
        StartSize = transform.localScale;
        EndSize = MaxSizer;
        Tir = Time.time;
        StartTimeHolder = Tir;
        MaxTimeHolder = StartTimeHolder + Random.Range(MinStartTime, MaxStartTime);
        CurrState = Staters.Starting;
    }
}
