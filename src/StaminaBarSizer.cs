/*
 * Sizes, positions and tints a bar sprite from a current value out of a maximum. The value comes
 * either from the player's stamina or from two indexed entries of an enemy health script. Every
 * output goes through LerpingM, which maps the current value's share of the maximum onto a target
 * range.
 */
using UnityEngine;

public class StaminaBarSizer : MonoBehaviour
{
    public Explore_Movement Explorer;
    public EnemyHealthPointsScript EnemScr;
    private tk2dSprite Spritter;
    public float MinPos;
    public Color MaxColor;
    public Color MinColor;
    public enum Users { PlayerUser, EnemyUser}
    public Users CurrUser;

    public int EnemValsMaxIndexer;
    public int EnemValsCurrIndexer;
    // Start is called before the first frame update
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
    }

    // Update is called once per frame
    void Update()
    {
        float LerpValue = 0;
            
        switch (CurrUser)
        {
            case Users.PlayerUser:
                // Full stamina puts the bar at y=0 and empty at MinPos: max 100, current 25 and
                // MinPos -2 give InverseLerp 0.25 and y -1.5. The player case also forces local x
                // to 0, while the enemy case keeps its own x.
                LerpValue = LerpingM(0, Explorer.MaxStamina, MinPos, 0, Explorer.CurrStamina);

            transform.localPosition = new Vector3(0, LerpValue, transform.localPosition.z);

            // An empty bar keeps a Y scale of 0.001, not 0; 25 of 100 gives 0.001 + 0.999 × 0.25 =
            // 0.25075.
            LerpValue = LerpingM(0, Explorer.MaxStamina, 0.001f, 1, Explorer.CurrStamina);

            transform.localScale = new Vector3(1, LerpValue, 1);

            // Each channel is blended separately, from MinColor at empty to MaxColor at full;
            // alpha is always 1.
            Spritter.color = new Color(LerpingM(0, Explorer.MaxStamina, MinColor.r, MaxColor.r, Explorer.CurrStamina),
                    LerpingM(0, Explorer.MaxStamina, MinColor.g, MaxColor.g, Explorer.CurrStamina),
                    LerpingM(0, Explorer.MaxStamina, MinColor.b, MaxColor.b, Explorer.CurrStamina), 1);
            break;
            case Users.EnemyUser:
                LerpValue = LerpingM(0, EnemScr.Values[EnemValsMaxIndexer].ParamValue, MinPos, 0, EnemScr.Values[EnemValsCurrIndexer].ParamValue);

            transform.localPosition = new Vector3(transform.localPosition.x, LerpValue, transform.localPosition.z);

            LerpValue = LerpingM(0, EnemScr.Values[EnemValsMaxIndexer].ParamValue, 0.001f, 1, EnemScr.Values[EnemValsCurrIndexer].ParamValue);

            transform.localScale = new Vector3(1, LerpValue, 1);

            Spritter.color = new Color(LerpingM(0, EnemScr.Values[EnemValsMaxIndexer].ParamValue, MinColor.r, MaxColor.r, EnemScr.Values[EnemValsCurrIndexer].ParamValue),
                    LerpingM(0, EnemScr.Values[EnemValsMaxIndexer].ParamValue, MinColor.g, MaxColor.g, EnemScr.Values[EnemValsCurrIndexer].ParamValue),
                    LerpingM(0, EnemScr.Values[EnemValsMaxIndexer].ParamValue, MinColor.b, MaxColor.b, EnemScr.Values[EnemValsCurrIndexer].ParamValue), 1);

            break;
        }
    }

    private float LerpingM(float LerpMin, float LerpMax, float MinValue, float MaxValue, float CurrValue)
    {
        // InverseLerp clamps to 0..1, so values below 0 or above the max pin to the range ends,
        // and a max equal to the min yields 0, the empty end.
        return Mathf.Lerp(MinValue, MaxValue, Mathf.InverseLerp(LerpMin, LerpMax, CurrValue));
    }
}
