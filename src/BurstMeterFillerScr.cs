/*
 * Shows the player's burst energy as an Image fill, coloured plainly while charging and with a
 * drifting random colour once full.
 */
using UnityEngine;
using UnityEngine.UI;

public class BurstMeterFillerScr : MonoBehaviour
{
    [SerializeField]
    private Explore_Movement Explorer;
    private Image ImageScr;
    public Color UnfilledColor;
    public Color[] FilledColors;
    public Color ActColor;
    private int CurrColor;
    private int TargetColor;
    public float MinChangeColor;
    public float MaxChangeColor;
    private float MaxTimeHolder;
    public float LerpSpeed;
    // Start is called before the first frame update
    void Start()
    {
        ImageScr = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // InverseLerp clamps, so the fill runs from 0 to 1 across 0..MaxBurstEnergy.
        ImageScr.fillAmount = Mathf.InverseLerp(0, Explorer.MaxBurstEnergy, Explorer.CurrBurstEnergy);
        if (Explorer.CurrBurstEnergy < Explorer.MaxBurstEnergy) {
            ImageScr.color = UnfilledColor;
            // Resetting the deadline makes the first frame at full energy pick a new target
            // colour.
            MaxTimeHolder = 0;
        } else {
            if (Time.time > MaxTimeHolder) {
                TargetColor = UnityEngine.Random.Range(0, FilledColors.Length);
                MaxTimeHolder = Time.time + UnityEngine.Random.Range(MinChangeColor, MaxChangeColor);
            } else {
                // The colour is not updated on the frame a target is picked. Between picks,
                // ActColor eases toward the target by LerpSpeed.
                ActColor = UnityEngine.Color.Lerp(ActColor, FilledColors[TargetColor], LerpSpeed);
                ImageScr.color = ActColor;
            }
        }
    }
}
