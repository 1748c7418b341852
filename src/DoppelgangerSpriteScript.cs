/*
 * Makes this sprite copy a target found by name. Each frame it takes the target's rotation, adds
 * size offsets to its scale, shows the same sprite frame tinted DoppelColor and moves toward an
 * offset position. With FromCenter off the offset is fixed. With FromCenter on, the X offset is
 * scaled by how close the target is to the midpoint of MinX..MaxX: pushed left of it leftward and
 * right of it rightward, and dropped within 0.01 of it. In the Starting state it snaps into place
 * once and switches to Normal, after which it eases toward the target.
 */
using UnityEngine;

public class DoppelgangerSpriteScript : MonoBehaviour
{
    public string TargetName;
    GameObject TargetObject;
    tk2dSprite Spritter;
    tk2dSpriteAnimator SpritterMator;
    public float OffsetX;
    public float OffsetY;
    public float OffsetZ;
    public float SizeOffsetX;
    public float SizeOffsetY;
    public float SizeOffsetZ;
    public float MinX;
    public float MaxX;
    public float Halfway;
    Vector3 TargetPos;
    [Range(0f, 1f)]
    public float LerpSpeed;
    public Color DoppelColor;
    public bool FromCenter;

    public enum Staters { Starting, Normal }
    public Staters CurrState;

	// Use this for initialization
	void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        SpritterMator = GetComponent<tk2dSpriteAnimator>();
        // Halfway is public, but it is recomputed here as the midpoint, so MinX 0 and MaxX 10 give
        // 5 whatever the inspector held.
        Halfway = Mathf.Lerp(MinX, MaxX, 0.5f);
	}
	
	// Update is called once per frame
	void Update()
    {
        if (TargetObject == null)
        {
            // The search repeats each frame until it finds something, so a target that appears
            // later is still picked up; GameObject.Find only returns active objects.
            TargetObject = GameObject.Find(TargetName);
        }

        if (TargetObject != null)
        {
            transform.rotation = TargetObject.transform.rotation;
            DoppelScalerM(TargetObject);
            DoppelgangerSpriteMethod(TargetObject);

            if (FromCenter)
            {
                TargetPos = DoppelPosittioningMethod(TargetObject);
            }

            else
            {
                TargetPos = DoppelgangerTransformMethod(TargetObject);
            }


            switch(CurrState)
            {
                case Staters.Starting:
                    // The first position is taken directly, so the sprite does not slide in from
                    // wherever it was placed.
                    transform.position = TargetPos;
                    CurrState = Staters.Normal;
                    break;
                case Staters.Normal:
                    // Each frame covers a LerpSpeed fraction of the remaining gap, so 1 snaps and
                    // 0 never moves, and the easing speed depends on frame rate.
                    transform.position = Vector3.Lerp(transform.position, TargetPos, LerpSpeed);
                    break;
            }
        }		
	}

    void DoppelScalerM(GameObject Feeder)
    {
        transform.localScale = new Vector3(Feeder.transform.localScale.x + SizeOffsetX, Feeder.transform.localScale.y + SizeOffsetY, Feeder.transform.localScale.z + SizeOffsetZ);
    }

    Vector3 DoppelPosittioningMethod(GameObject Feeder)
    {
        Vector3 Targeter = new Vector3();
        // Inside the band of 0.01 either side of Halfway only the Y and Z offsets apply.
        if (Feeder.transform.position.x <= Halfway + 0.01f && Feeder.transform.position.x >= Halfway - 0.01f)
        {
            Targeter = new Vector3(Feeder.transform.position.x,
            Feeder.transform.position.y + OffsetY,
            Feeder.transform.position.z + OffsetZ);
        }

        else if (Feeder.transform.position.x < Halfway - 0.01f)
        {
            // Left of centre, InverseLerp(MinX, Halfway, x) is 0 at MinX and 1 at Halfway,
            // clamped; with MinX 0, Halfway 5 and x 1 it gives 0.2, so the shift is 0.2 times
            // OffsetX to the left.
            Targeter = new Vector3(Feeder.transform.position.x - OffsetX * Mathf.InverseLerp(MinX, Halfway, Feeder.transform.position.x),
            Feeder.transform.position.y + OffsetY,
            Feeder.transform.position.z + OffsetZ);
        }

        else if (Feeder.transform.position.x > Halfway + 0.01f)
        {
            // Mirror of the left case: InverseLerp(MaxX, Halfway, x) is 0 at MaxX and 1 at
            // Halfway, and the scaled offset is added.
            Targeter = new Vector3(Feeder.transform.position.x + OffsetX * Mathf.InverseLerp(MaxX, Halfway, Feeder.transform.position.x),
            Feeder.transform.position.y + OffsetY,
            Feeder.transform.position.z + OffsetZ);
        }

        return Targeter;
    }

    /// <summary>
    /// Fixed offset on all three axes, used when FromCenter is off.
    /// </summary>
    Vector3 DoppelgangerTransformMethod(GameObject Feeder)
    {
        return new Vector3(Feeder.transform.position.x + OffsetX, Feeder.transform.position.y + OffsetY, Feeder.transform.position.z + OffsetZ);
    }

    void DoppelgangerSpriteMethod(GameObject Feeder)
    {
        tk2dSprite BrackTracker = Feeder.GetComponent<tk2dSprite>();
        tk2dSpriteAnimator BrackMator = Feeder.GetComponent<tk2dSpriteAnimator>();
        Spritter.scale = BrackTracker.scale;
        Spritter.color = DoppelColor;
        // Frames are copied by sprite name rather than played by this object's own animator, so
        // every name the target shows must exist in this sprite's collection.
        Spritter.SetSprite(BrackTracker.CurrentSprite.name);
    }
}
