/*
 * Controls a PolaDroid's charge-and-fire cycle from a fire point that follows the sprite's facing.
 * StartItM plays the charge particles. Once they finish, the laser prefab is spawned from the pool
 * at this point and the enemy switches to Attacking. When the shot is recycled it calls EndItM,
 * which re-arms the enemy. Being stunned while charging cancels the cycle through StopItM.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoladroidLaserPointScr : MonoBehaviour
{
    [SerializeField]
    private EnemyHealthPointsScript EnemScr;
    [SerializeField]
    private tk2dSprite EnemSpritter;
    public Vector3 OffsetFromZero;
    public ParticleSystem Particler;
    public Component LaserFab;
    public enum Staters
    {
        SuckingIn,
        Shooting,
        AwaitingImpact,
        Done
    }
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public Staters CurrState;
    void Start()
    {
        // The laser pool must exist before SuckingItM spawns from it.
        ObjectPool.CreatePool(LaserFab);
        CurrState = Staters.Done;
    }
    void Update()
    {
        // Runs in every state, so the fire point stays on the facing side even between shots.
        MoverM();
        switch (CurrState)
        {
            case Staters.SuckingIn:
                SuckingItM();
                ShutdownDetectM();
                break;
            case Staters.Shooting:
                
                break;
            case Staters.AwaitingImpact:

                break;
            case Staters.Done:
                
                break;
            default:
                break;
        }
    }
    void ShutdownDetectM()
    {
        if(EnemScr != null)
        {
            if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned)
            {
                StopItM();
            }
        }
    }
    public void EndItM()
    {
        // Called from the laser's Faded state when the shot is recycled; it hands the enemy back
        // to its prep step and returns this point to idle.
        EnemScr.MakeCombatPoladroidPrepM(true);
        CurrState = Staters.Done;
    }
    void MoverM()
    {
        // The point moves only when it is on the wrong side: a flipped sprite gets the x-mirrored
        // offset, an unflipped one the offset as given.
        if (EnemSpritter.FlipX)
        {
            if (transform.localPosition.x >= 0)
            {
                transform.localPosition = new Vector3(-OffsetFromZero.x, OffsetFromZero.y, OffsetFromZero.z);
            }
        }
        else
        {
            if (transform.localPosition.x < 0)
            {
                transform.localPosition = OffsetFromZero;
            }
        }
    }
    void SuckingItM()
    {
        // Fires on the first frame the charge particles have finished; leaving SuckingIn keeps it
        // to one shot per StartItM.
        if (!Particler.IsAlive())
        {
            EnemScr.PlayPoladroidShootingLaserSound();
            ObjectPool.Spawn(LaserFab, transform.position);
            EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Attacking;
            CurrState = Staters.AwaitingImpact;
        }
    }
    public void StopItM()
    {
        Particler.Stop();
        CurrState = Staters.Done;
    }
    public void StartItM()
    {        
        Particler.Play();
        CurrState = Staters.SuckingIn;
    }
}
