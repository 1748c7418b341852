/*
 * Leaves a trail of afterimages behind a target sprite. Awake records the target's scales, tells
 * the afterimage prefab which manager to copy from and creates an object pool for it. Every
 * TimePerTrailer seconds an afterimage is spawned at the target's position, pushed along its
 * forward axis by an offset. That offset steps up to MaxOffsetZ and back down, so successive
 * copies spread out and then draw back in.
 */
using UnityEngine;

public class SpritesTrailRenderScr : MonoBehaviour
{
    public GameObject TargetObjt;
    public tk2dSprite TargetSpritter;
    public Color[] TrailColors;

    /// <summary>
    /// Object and sprite scales recorded once in Awake; each afterimage copies them on enable.
    /// </summary>
    public Vector3 TargetObjtSizer, TargetSprtSizer;

    public Component SpriteTrailerFab;
    public float TimePerTrailer;
    private float MaxTimeHolder;
    public float PerTrailerOffsetAdder;
    float OffsetHolder;
    public float MaxOffsetZ;

    public enum OffsetModes
    {
        GoingBack,
        GoingFront
    };
    public OffsetModes GoingTo;
    private void Awake()
    {
        TargetSpritter = TargetObjt.GetComponent<tk2dSprite>();
        TargetObjtSizer = TargetSpritter.gameObject.transform.localScale;
        TargetSprtSizer = TargetSpritter.scale;
        // This is set on the prefab before the pool is made, so pooled copies made from it carry
        // the reference their OnEnable reads.
        SpriteTrailerFab.GetComponent<SpritesTrailerFabScr>().TrailerManager = this;
        ObjectPool.CreatePool<Component>(SpriteTrailerFab);
    }
    private void OnEnable()
    {
        // Each enable restarts the offset cycle at one step, moving backward.
        OffsetHolder = PerTrailerOffsetAdder;
        GoingTo = OffsetModes.GoingBack;
    }

    // Update is called once per frame
    void Update ()
    {
        FabsSpawnerM();
	}
    void FabsSpawnerM()
    {
        // MaxTimeHolder starts at 0, so the first afterimage spawns on the first frame.
        if (Time.time >= MaxTimeHolder)
        {
            SpawnThemM();
            MaxTimeHolder = Time.time + TimePerTrailer;
        }
    }
    void SpawnThemM()
    {
        Transform ObTransholder = TargetObjt.transform;
        ObjectPool.Spawn(SpriteTrailerFab, ObTransholder.position + ObTransholder.forward * OffsetHolder, ObTransholder.rotation);
        switch (GoingTo)
        {
            case OffsetModes.GoingBack:
                {
                    // With an adder of 0.1 and MaxOffsetZ of 0.3, the spawn offsets run 0.1, 0.2,
                    // 0.3, 0.3, 0.2, 0.1, 0.1, 0.2 and onward: each end is used twice, because the
                    // turn-around step leaves the offset unchanged.
                    if(OffsetHolder >= MaxOffsetZ)
                    {
                        GoingTo = OffsetModes.GoingFront;
                    }
                    else
                    {
                        OffsetHolder += PerTrailerOffsetAdder;
                    }
                    break;
                }
            case OffsetModes.GoingFront:
                {
                    if(OffsetHolder <= PerTrailerOffsetAdder)
                    {
                        GoingTo = OffsetModes.GoingBack;
                    }
                    else
                    {
                        OffsetHolder -= PerTrailerOffsetAdder;
                    }
                    break;
                }
        }
    }
}
