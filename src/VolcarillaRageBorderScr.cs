/*
 * Plays the rage border's animation for whatever state another script writes into CurrState,
 * re-requesting the Off, On or Filled clip every frame through the shared helper. The animator is
 * fetched in Start.
 */
using UnityEngine;

public class VolcarillaRageBorderScr : MonoBehaviour
{
    public enum Staters
    {
        Off,
        On,
        Filled
    }
    public Staters CurrState;

    public string OffAnim;
    public string OnAnim;
    public string FilledAnim;

    private tk2dSpriteAnimator Minator;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void Start()
    {
        Minator = GetComponent<tk2dSpriteAnimator>();
    }

    // Update is called once per frame
    void Update()
    {
        switch (CurrState)
        {
            case Staters.Off:
                Trackingtong.MakeAnimPlay(Minator, OffAnim);
                break;
            case Staters.On:
                Trackingtong.MakeAnimPlay(Minator, OnAnim);
                break;
            case Staters.Filled:
                Trackingtong.MakeAnimPlay(Minator, FilledAnim);
                break;
        }
    }
}
