/*
 * Plays Sounder through PlayerTrackingFunctions whenever the object is enabled. FormOfPlay chooses
 * between a one-shot call and a looped call. Type chooses the target: this object's AudioSource,
 * the secondary source, or TrySinglePlayOnObjtOrSecond on this object.
 */
using UnityEngine;

public class PlaySoundOnEnableScr : MonoBehaviour {
    public AudioClip Sounder;
    /// <summary>
    /// Typers is also used by PlaySoundOnSpriteScr to route its sounds.
    /// </summary>
    public enum Typers
    {PlayOnThis, PlayOnSecondary, TryOnThis};
    public Typers Type;
    public enum PlayForms
    { SinglePlay, LoopedPlay};
    public PlayForms FormOfPlay;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private void OnEnable()
    {
        switch (FormOfPlay)
        {
            case PlayForms.SinglePlay:
                switch (Type)
                {
                    case Typers.PlayOnThis:
                        // A one-shot on this object passes its own AudioSource, so one must be
                        // attached.
                        Trackingtong.Testtem(GetComponent<AudioSource>(), Sounder);
                        break;
                    case Typers.PlayOnSecondary:
                        Trackingtong.PlayOneShotOnSecondary(Sounder);
                        break;
                    case Typers.TryOnThis:
                        Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounder);
                        break;
                }

                break;
                // In looped mode, TryOnThis makes the same secondary call as PlayOnSecondary.
                case PlayForms.LoopedPlay:
                  switch(Type)
                  {
                    case Typers.PlayOnThis:
                        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounder);
                        break;
                        case Typers.PlayOnSecondary:
                        Trackingtong.PlayLoopedInSecondary(Sounder);
                        break;
                        case Typers.TryOnThis:
                        Trackingtong.PlayLoopedInSecondary(Sounder);
                        break;
                  }
                break;
        }
    }
}
