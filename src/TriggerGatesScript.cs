/*
 * Moves the gate vertically at MovementSpeed units per second while another component holds Rising
 * or Falling. It plays its AudioSource while the height differs from PrePos. Start records the
 * height and creates pools for the two dust prefabs that DustItM spawns.
 */
using UnityEngine;

public class TriggerGatesScript : MonoBehaviour
{
    public float MovementSpeed;
    public float CurPos, PrePos;
    public bool Rising, Falling;
    public AudioSource AuPlayer;
    public float DustOffsetX;
    public Component LeftDust, RightDust;

    // Start is called before the first frame update
    void Start()
    {
        CurPos = transform.position.y;
        PrePos = CurPos;
        AuPlayer = GetComponent<AudioSource>();
        ObjectPool.CreatePool(LeftDust);
        ObjectPool.CreatePool(RightDust);
    }

    // Update is called once per frame
    void Update()
    {
        if (Rising)
        {
            transform.Translate(Vector3.up * MovementSpeed * Time.deltaTime, Space.World);
        }
        if (Falling)
        {
            transform.Translate(Vector3.down * MovementSpeed * Time.deltaTime, Space.World);
        }
        CurPos = transform.position.y;
        // PrePos is reset only by the shutter coroutines, so audio keeps playing after movement
        // until one of them resets it.
        if (PrePos != CurPos && !AuPlayer.isPlaying)
        {
            AuPlayer.Play();
        }
        if (PrePos == CurPos)
        {
            AuPlayer.Stop();
        }
    }

    public void DustItM()
    {
        // Dust appears 0.05 above the bottom of the collider bounds, DustOffsetX to each side, and
        // 0.001 toward -z.
        ObjectPool.Spawn(LeftDust, new Vector3 (-DustOffsetX + transform.position.x, GetComponent<Collider>().bounds.min.y + .05f, transform.position.z - .001f));
        ObjectPool.Spawn(RightDust, new Vector3(DustOffsetX + transform.position.x, GetComponent<Collider>().bounds.min.y + .05f, transform.position.z - .001f));
    }
}
