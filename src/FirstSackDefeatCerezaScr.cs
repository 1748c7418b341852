/*
 * Walks this sprite left at MoveSpeed units per second, playing MovingAnim, until its x is at or
 * below MinX. It then plays IdleAnim and stays in Arrived, where Update does nothing more.
 */
using UnityEngine;
using tk2dRuntime.TileMap;
using UnityEngine.UI;

public class FirstSackDefeatCerezaScr : MonoBehaviour
{
    public float MinX;
    public float MoveSpeed;
    tk2dSpriteAnimator Minator;
    public string MovingAnim, IdleAnim;
    public enum Staters
    {
        Moving,
        Arrived
    };

    public Staters CurrState;

    // Start is called before the first frame update
    void Start()
    {
        CurrState = Staters.Moving;
        Minator = GetComponent<tk2dSpriteAnimator>();
        Minator.Play(MovingAnim);
    }

    // Update is called once per frame
    void Update()
    {
        switch(CurrState)
        {
            case Staters.Moving:
            {
                MovingM();
                break;
            }
        }
    }

    void MovingM()
    {
        // If the sprite starts at or left of MinX, it switches to idle on the first frame without
        // moving.
        if(transform.position.x<=MinX)
        {
            Minator.Play(IdleAnim);
            CurrState = Staters.Arrived;
        }
        else
        {
            transform.Translate(Vector3.left*MoveSpeed*Time.deltaTime);
        }
    }
}
