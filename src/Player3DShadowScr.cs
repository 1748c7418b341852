using UnityEngine;

public class Player3DShadowScr : MonoBehaviour
{
    public enum ShadowOf
    { Player, Cube};
    public ShadowOf Shadow;
    public GameObject Target;
    public float MinSizer;
    public float MaxSizer;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public float LerpDistance;
    RaycastHit Hitter;
    public LayerMask Masker;
    // Use this for initialization
    void Start()
    {
        // Starts at MinSizer with zero depth; the depth becomes 1 once a hit is found.
        transform.localScale = new Vector3(MinSizer, MinSizer, 0);
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        if (Target != null)
        {
            Vector3 backPosition = (Target).transform.position;
            //checks if platform exists or is close to the character
            if (Physics.Linecast(backPosition, (backPosition + (Vector3.down * 100)), out Hitter, Masker.value))
            {
                // A hit on Target's own collider changes nothing, so the position and scale from
                // the previous frame stay.
                if (Hitter.collider.gameObject != Target)
                {
                    Vector3 ppp = Hitter.point;
                    float disser = Vector3.Distance(backPosition, ppp);
                    if (disser < LerpDistance)
                    {
                        // InverseLerp runs from LerpDistance down to 0, so a height of 0 maps to
                        // MaxSizer. Example: LerpDistance 4, height 1, MinSizer 0.5 and MaxSizer
                        // 1.5 give 0.75 and a scale of 1.25.
                        float lerper = Mathf.InverseLerp(LerpDistance, 0, disser);
                        float FinalValue = Mathf.Lerp(MinSizer, MaxSizer, lerper);
                        transform.localScale = new Vector3(FinalValue, FinalValue, 1);
                    }
                    else if (disser >= LerpDistance)
                    {
                        // Beyond the range, the shadow takes whichever of MinSizer and MaxSizer is
                        // smaller.
                        if (MaxSizer <= MinSizer)
                        {
                            transform.localScale = new Vector3(MaxSizer, MaxSizer, 1);
                        }
                        else
                        {
                            transform.localScale = new Vector3(MinSizer, MinSizer, 1);
                        }
                    }


                    // The tiny lift keeps the shadow just off the surface it lies on.
                    transform.position = new Vector3(Target.transform.position.x, ppp.y + 0.0001f, Target.transform.position.z);
                }
            }
            else
            {
                // No ground within 100 units: the scale drops to zero and the shadow parks 100
                // units below the target.
                transform.localScale = Vector3.zero;
                transform.position = new Vector3(Target.transform.position.x, Target.transform.position.y - 100, Target.transform.position.z);
            }
            // Rotating 90 degrees on x lays the shadow flat.
            transform.rotation = Quaternion.Euler(90, 0, 0);
        }
        else
        {
            if (Shadow == ShadowOf.Player)
            {

                Trackingtong.PlayerFindingMethod2(ref Target);


            }
        }
    }
}
