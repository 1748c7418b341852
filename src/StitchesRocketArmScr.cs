/*
 * Drives a stretching arm built from a tiled sprite. Each frame its local x moves out by an
 * accumulated offset, its width grows to match, and the fist is pinned to the leading edge of its
 * collider. Growing runs at NormalGrowSpeed until the fist passes the player or touches the floor.
 * AfterGrow eases toward AfterGrowSpeed for AfterTime seconds, and Receding pulls back at twice
 * the normal speed. Done holds the minimum width at the start position. The anchor and the fist
 * read and write CurrState directly.
 */
using UnityEngine;

public class StitchesRocketArmScr : MonoBehaviour
{
    public GameObject Fist;

    public float PunchOffsetX;
    public float PunchOffsetY;

    /// <summary>
    /// Width the tiled sprite is reset to on enable and every frame while Done.
    /// </summary>
    public float MinScaleX;
    public float StartingOffsetX;
    public float NormalGrowSpeed;
    public float AfterGrowSpeed;
    /// <summary>
    /// Working speed for AfterGrow; reset to NormalGrowSpeed on every enable so each shot eases
    /// from the same value.
    /// </summary>
    private float ActSpeed;
    /// <summary>
    /// Scales the position growth into tiled-sprite width units.
    /// </summary>
    public float SpriteCompensator;
    /// <summary>
    /// Distance travelled beyond StartingOffsetX, accumulated through Growing, AfterGrow and
    /// Receding; zeroed only in OnEnable.
    /// </summary>
    private float OffsetHolder;
    public float AfterTime;
    /// <summary>
    /// Time.time after which AfterGrow ends; set by MakeAfterGrowM.
    /// </summary>
    private float MaxTimeHolder;
    private tk2dTiledSprite TiledSpritter;

    public enum Staters
    {
        Growing,
        AfterGrow,
        Receding,
        Done
    }
    public Staters CurrState;
    public StitchesRocketAnchorScr.Directions Direction;

    void OnEnable()
    {
        // Resets the offset so a re-fired arm starts from the start offset and not from where the
        // last shot ended.
        OffsetHolder = 0;
        ActSpeed = NormalGrowSpeed;
        if (TiledSpritter==null)
        {
            TiledSpritter = GetComponent<tk2dTiledSprite>();
        }

        switch (Direction)
        {
            case StitchesRocketAnchorScr.Directions.ToRight:
                transform.localPosition = new Vector3(StartingOffsetX, 0, 0);
                break;
            case StitchesRocketAnchorScr.Directions.ToLeft:
                transform.localPosition = new Vector3(-StartingOffsetX, 0, 0);
                break;
        }

        var Textscale = TiledSpritter.dimensions;
        TiledSpritter.dimensions = new Vector2(MinScaleX, Textscale.y);
    }

    // Update is called once per frame
    void Update ()
    {
        UberM();
	}

    void UberM()
    {
        // The fist is repositioned every frame in every state, including Done.
        PunchPlacingM();
        switch (CurrState)
        {
            case Staters.Growing:
                GrowingM();
                break;
            case Staters.AfterGrow:
                AfterGrowingM();
                break;
            case Staters.Receding:
                ShrinkingM();
                break;
            case Staters.Done:
                DoneM();
                break;
        }
    }

    void PunchPlacingM()
    {
        // Collider bounds are in world space, so the fist goes PunchOffsetX beyond the outer edge:
        // max.x when going right, min.x when going left.
        Bounds MeshBounds = TiledSpritter.GetComponent<Collider>().bounds;
        Vector3 CurrPos = Fist.transform.position;

        switch (Direction)
        {
            case StitchesRocketAnchorScr.Directions.ToRight:
                Fist.transform.position = new Vector3(MeshBounds.max.x + PunchOffsetX, CurrPos.y, CurrPos.z);
                break;
            case StitchesRocketAnchorScr.Directions.ToLeft:
                Fist.transform.position = new Vector3(MeshBounds.min.x - PunchOffsetX, CurrPos.y, CurrPos.z);
                break;
        }
        CurrPos = Fist.transform.position;
        // If the arm is below its parent anchor, the fist aligns PunchOffsetY above the bottom
        // edge; otherwise it aligns PunchOffsetY below the top edge.
        if (transform.position.y < transform.parent.transform.position.y)
        {
            Fist.transform.position = new Vector3(CurrPos.x, MeshBounds.min.y + PunchOffsetY, CurrPos.z);
        }
        else
        {
            Fist.transform.position = new Vector3(CurrPos.x, MeshBounds.max.y - PunchOffsetY, CurrPos.z);
        }
    }

    void DoneM()
    {
        var Textscale = TiledSpritter.dimensions;
        TiledSpritter.dimensions = new Vector2(MinScaleX, Textscale.y);

        switch (Direction)
        {
            case StitchesRocketAnchorScr.Directions.ToRight:
                transform.localPosition = new Vector3(StartingOffsetX, 0, 0);
                break;
            case StitchesRocketAnchorScr.Directions.ToLeft:
                transform.localPosition = new Vector3(-StartingOffsetX, 0, 0);
                break;
        }
    }

    void ShrinkingM()
    {
        // The doubled, negated speed makes OffsetHolder fall; with NormalGrowSpeed 4, the arm
        // retracts 4·2 = 8 units per second, and its width shrinks by 8·SpriteCompensator per
        // second.
        GrowPosHandlerM(-NormalGrowSpeed * 2);
        SpriteSizeHandler(-NormalGrowSpeed * 2);

        switch (Direction)
        {
            case StitchesRocketAnchorScr.Directions.ToRight:
                // Done once local x is back at or past the start offset; the ToLeft test is
                // mirrored because its positions are negative.
                if (transform.localPosition.x <= StartingOffsetX)
                {
                    CurrState = Staters.Done;
                }
                break;
            case StitchesRocketAnchorScr.Directions.ToLeft:
                if (transform.localPosition.x >= -StartingOffsetX)
                {
                    CurrState = Staters.Done;
                }
                break;
        }
    }

    void AfterGrowingM()
    {
        // The fixed factor 0.1 is not scaled by deltaTime, so each frame covers 10% of the gap;
        // from 10 toward 2 the speed goes 9.2, then 8.48, and so on.
        ActSpeed = Mathf.Lerp(ActSpeed, AfterGrowSpeed, 0.1f);
        GrowPosHandlerM(ActSpeed);
        SpriteSizeHandler(ActSpeed);

        // Receding then starts from whatever OffsetHolder reached during AfterGrow.
        if (Time.time> MaxTimeHolder)
        {
            CurrState = Staters.Receding;
        }
    }

    /// <summary>
    /// Each call restarts the AfterTime countdown from now.
    /// </summary>
    public void MakeAfterGrowM()
    {
        MaxTimeHolder = Time.time + AfterTime;
        CurrState = Staters.AfterGrow;
    }

    void GrowingM()
    {
        GrowPosHandlerM(NormalGrowSpeed);
        SpriteSizeHandler(NormalGrowSpeed);
    }

    /// <summary>
    /// Width changes by SizerSpeed × SpriteCompensator × deltaTime while the height is kept.
    /// </summary>
    void SpriteSizeHandler(float SizerSpeed)
    {
        var Textscale =TiledSpritter.dimensions;
        TiledSpritter.dimensions = new Vector2(Textscale.x + SizerSpeed * SpriteCompensator * Time.deltaTime, Textscale.y);
    }

    void GrowPosHandlerM(float GrowSpeed)
    {
        // Local x becomes StartingOffsetX + OffsetHolder, negated for ToLeft, and local y and z
        // are zeroed.
        OffsetHolder += GrowSpeed * Time.deltaTime;
        switch (Direction)
        {
            case StitchesRocketAnchorScr.Directions.ToRight:
                transform.localPosition = new Vector3(StartingOffsetX + OffsetHolder, 0, 0);
                break;
            case StitchesRocketAnchorScr.Directions.ToLeft:
                transform.localPosition = new Vector3(-StartingOffsetX - OffsetHolder, 0, 0);
                break;
        }
    }
}
