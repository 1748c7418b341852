/*
 * Shifts this object away from the player on each axis, based on how far the player is from the
 * object's start position. Each axis maps that distance into -1..1 over DetectionVal units,
 * clamped beyond, and moves the object by up to ParallaxingOffset the other way. With DetectionVal
 * 10 and ParallaxingOffset 2, a player 5 units right of the start gives xE 0.5, so the object sits
 * 1 unit left of its start.
 */
using UnityEngine;

public class LocalParallaxerScr : MonoBehaviour
{
    private Vector3 IniPos;
    public float DetectionVal;
    public float ParallaxingOffset;

    GameObject PlayerS;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void Start()
    {
        IniPos = transform.position;
    }

    private void Update()
    {
        ParallaxerM();
    }
    private void ParallaxerM()
    {
        if (PlayerS == null)
        {
            // Only the search runs this frame; the object does not move until the player exists.
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            return;
        }
        float xE = 0;
        float yE = 0;
        if(PlayerS.transform.position.x >= IniPos.x)
        {
            // InverseLerp clamps, so at DetectionVal units or more the value stays at 1.
            xE = Mathf.InverseLerp(IniPos.x, IniPos.x + DetectionVal, PlayerS.transform.position.x);
        }
        else
        {
            xE = -Mathf.InverseLerp(IniPos.x, IniPos.x - DetectionVal, PlayerS.transform.position.x);
        }
        if (PlayerS.transform.position.y >= IniPos.y)
        {
            yE = Mathf.InverseLerp(IniPos.y, IniPos.y + DetectionVal, PlayerS.transform.position.y);
        }
        else
        {
            yE = -Mathf.InverseLerp(IniPos.y, IniPos.y - DetectionVal, PlayerS.transform.position.y);
        }
        // X and Y are always rebuilt from the start position, so nothing builds up over frames; z
        // keeps its current value.
        Vector3 TargetPos = new Vector3(IniPos.x + (ParallaxingOffset * -xE), IniPos.y + (ParallaxingOffset * -yE), transform.position.z);
        transform.position = TargetPos;
    }
}
