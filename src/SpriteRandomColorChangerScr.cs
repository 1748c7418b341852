/*
 * Keeps a sprite drifting between random colors from TargetColors. OnEnable gives the sprite a
 * random starting color. Each frame, ColorSetterM picks a new color and a blend window of random
 * length once the current window has passed. ColorChangerM then blends from the start to the end
 * color by how far the current time lies in that window.
 */
using UnityEngine;

public class SpriteRandomColorChangerScr : MonoBehaviour
{
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    tk2dSprite Spritter;
    public float MinChangeTime, MaxChangeTime;
    float StartTimeHolder, MaxTimeHolder;
    float Tir;
    public Color[] TargetColors;
    Color StartColor, EndColor;
    // Use this for initialization
    void OnEnable ()
    {
        if (Spritter == null)
        {
            Spritter = GetComponent<tk2dSprite>();
        }
        int idx = Trackingtong.RandomizerMethod(TargetColors.Length, 0, TargetColors.Length * 1000, 0);
        Spritter.color = TargetColors[idx];
    }
    private void Update()
    {
        Tir = Time.time;
        ColorSetterM();
        ColorChangerM();
    }
    void ColorChangerM()
    {
        // InverseLerp clamps to 0..1, so once the window ends the sprite holds EndColor until a
        // new pick is made.
        float t = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);
        Spritter.color = Color.Lerp(StartColor, EndColor, t);
    }
    void ColorSetterM()
    {
        if(Tir > MaxTimeHolder)
        {
            int idx = Trackingtong.RandomizerMethod(TargetColors.Length, 0, TargetColors.Length * 1000, 0);
            // When the pick equals the current color, no new window is set and the pick is retried
            // on the next frame.
            if (TargetColors[idx] != Spritter.color)
            {
                StartColor = Spritter.color;
                EndColor = TargetColors[idx];
                StartTimeHolder = Tir;
                // The window lasts a random time between MinChangeTime and MaxChangeTime seconds.
                MaxTimeHolder = StartTimeHolder + Random.Range(MinChangeTime, MaxChangeTime);
            }
        }
    }
}
