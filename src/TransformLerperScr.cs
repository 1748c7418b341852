/*
 * Each frame moves this object a fixed fraction of the way toward Target. In PlayerTarget mode it
 * first looks up the Player-tagged object. In OtherTarget mode it stays still while Target is
 * null.
 */
using UnityEngine;

public class TransformLerperScr : MonoBehaviour
{
    public GameObject Target;
    public float Speed;

    public enum Targets { PlayerTarget, OtherTarget }
    public Targets ToTarget;

    #region UNITY METHODELIIS
    void Start()
    {
        
    }


    void Update()
    {
        switch (ToTarget)
        {
            case Targets.PlayerTarget:
                if (Target == null)
                {
                    // The lookup frame moves nothing; movement begins on the next frame once a
                    // player is found.
                    Target = GameObject.FindWithTag("Player");
                }
                else
                {
                    LerpToM();
                }
                break;
            case Targets.OtherTarget:
                if (Target != null)
                {
                    LerpToM(); 
                }
                break;
            default:
                break;
        }
    }
    #endregion UNITY METHODELIIS


    void LerpToM()
    {
        // Speed is a fraction per frame, clamped to 0–1: 0.1 closes 10% of the remaining gap each
        // frame, so the object slows as it nears and runs faster at higher frame rates.
        transform.position = Vector3.Lerp(transform.position, Target.transform.position, Speed);
    }
}
