/*
 * Eases a sprite's alpha toward full while CanUse is true and toward TransparentNumber otherwise,
 * playing ReadySound once each time CanUse turns true.
 */
using UnityEngine;

public class BurstInputOppacityScr : MonoBehaviour
{
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private tk2dSprite Spritter;
    public bool CanUse;
    public float TransparentNumber;
    public float LerpSpeed;
    /// <summary>
    /// Records that the ready sound has played, and clearing it when CanUse drops lets the sound
    /// play again.
    /// </summary>
    private bool Sounded;
    public AudioClip ReadySound;

    
    // Start is called before the first frame update
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
    }

    // Update is called once per frame
    void Update()
    {
        if (CanUse == true)
        {
            MakeColorM(1f);
            if(Sounded == false)
            {
                Trackingtong.PlayOneShotOnSecondary(ReadySound);
                Sounded = true;
            }
        }
        else
        {
            MakeColorM(TransparentNumber);
            if(Sounded == true)
            {
                Sounded = false;
            }
        }
    }


    private void MakeColorM(float ToMake)
    {
        Color Colloria = Spritter.color;
        Colloria.a = Mathf.Lerp(Colloria.a, ToMake, LerpSpeed);
        Spritter.color = Colloria;
    }
}
