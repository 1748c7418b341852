/*
 * Drives a filled UI Image as the shield gauge. Its fill and colour follow PlayerShieldScr
 * durability as a fraction of the maximum, and its alpha eases toward opaque while Explorer allows
 * shield use and toward transparent otherwise.
 */
#region Namespace Directives

using UnityEngine;
using UnityEngine.UI;

#endregion






public class ShieldHeathGaugeScr : MonoBehaviour
{

    public Explore_Movement Explorer;

    [SerializeField] private PlayerShieldScr ShieldScr;

    private Image ImageScr;

    public Color UnfilledColor;

    public Color FilledColor;

    public Color ActColor;

    private Color RiffColor;

    private int CurrColor;

    private int TargetColor;

    private float MinChangeColor;

    private float MaxTimeHolder;

    public float LerpSpeed;

    private float Lerper;




    private void Start ()
    {
        MinChangeColor = 0f;

        ImageScr = GetComponent<Image> ();
    }



    private void Update ()
    {


        // At zero durability the gauge empties at once and shows UnfilledColor with that colour's
        // own alpha, not the eased one.
        if (ShieldScr.ShieldDuability <= 0)
        {
            Lerper = 0f;
            ImageScr.color = UnfilledColor;
        }
        else
        {
            // InverseLerp clamps to 0..1; for example, durability 30 of max 120 gives 0.25, a
            // quarter fill and a colour a quarter of the way to FilledColor.
            Lerper = Mathf.InverseLerp (0, ShieldScr.ShieldMaxDura, ShieldScr.ShieldDuability);

            ActColor = Color.Lerp (UnfilledColor, FilledColor, Lerper);

            if (Explorer.CanShieldUse)
            {
                // MinChangeColor is the SmoothDamp velocity and must persist between frames.
                RiffColor.a = Mathf.SmoothDamp (RiffColor.a, 1f, ref MinChangeColor, LerpSpeed);
            }
            else
            {
                RiffColor.a = Mathf.SmoothDamp (RiffColor.a, 0f, ref MinChangeColor, LerpSpeed);
            }

            RiffColor = new Color (ActColor.r, ActColor.g, ActColor.b, RiffColor.a);
            ImageScr.color = RiffColor;
        }


        ImageScr.fillAmount = Lerper;
    }




}
