/*
 * Deactivates its object AliveTime seconds after each enable, first restarting the sprite
 * animation from frame 0 when ReplayAnim is set; every re-enable starts a fresh countdown.
 */
using UnityEngine;

public class DisablerOnEnableScr : MonoBehaviour
{
    float MaxtTime;
    public float AliveTime;
    public bool ReplayAnim;

    void OnEnable()
    {
        if (ReplayAnim && GetComponent<tk2dSpriteAnimator>())
        {
            GetComponent<tk2dSpriteAnimator>().PlayFromFrame(0);
        }
        MaxtTime = Time.time + AliveTime;
    }

    void Update()
    {
        if (Time.time > MaxtTime)
        {
            gameObject.SetActive(false);
        }
    }
}
