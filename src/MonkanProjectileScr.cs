/*
 * A pooled projectile that, when enabled, aims its Rigidbody velocity at the player's position at
 * that moment and records which side it came from. When it hits the player, a Banana damages the
 * shield or health. A Shit dirties the player unless they are ducking or bursting, in which case
 * it adds stamina instead. Any collision then spawns the explode effect and recycles the
 * projectile. CollKillerM adds stamina and switches off the collider once a side-launched
 * projectile passes the player's collider edge.
 */
using UnityEngine;

public class MonkanProjectileScr : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    GameObject PlayerS;
    Explore_Movement Explorer;
    public int Damage;
    public float Speed;
    public Component ExplodeFab;
    public Component ShitAuxFab;
    public float CenterDetectOffset;
    public float StaminaRegenAmount;
    public AudioClip SpawnSound;
    public AudioClip ImpactSound;
    public LaunchSide Sider;
    public enum LaunchSide
    {
        FromCenter, FromLeft, FromRight
    }
    public Staters CurrState;
    public enum Staters
    {
        Launched, Impacted
    }
    /// <summary>
    /// Any collision ends the projectile; only a hit on the player applies an effect.
    /// </summary>
    private void OnCollisionEnter(Collision Detektor)
    {
        if(Detektor.gameObject == PlayerS)
        {
            Trackingtong.PlayOneShotOnSecondary(ImpactSound);
            Trackingtong.CheckIfWasTryingToParryUnParryableM(Explorer);
            switch(ProjectileType)
            {
                case Typers.Banana:
                    BananaImpactM();
                    break;
                case Typers.Shit:
                    if(Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Ducking && Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting)
                    {
                        ObjectPool.Spawn(ShitAuxFab, PlayerS.transform.position);
                        Explorer.MakeShitCoveredM();
                    }
                    else
                    {
                        PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRegenAmount);
                    }
                    break;
            }
        }
        ObjectPool.Spawn(ExplodeFab, transform.position);
        ObjectPool.Recycle(transform);

    }

    /// <summary>
    /// When countering or defending, the shield loses Damage and a sound plays. Otherwise health
    /// loss and a fall happen only when the player is not already Damaged, Bursting or in
    /// OtherFigthing.
    /// </summary>
    void BananaImpactM()
    {
        if(Explorer.Countering)
        {
            Explorer.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability -= Damage;
            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[8].Clip);
        }
        else if(!Explorer.Defending)
        {
            if(Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged && Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting && Explorer.Fight_States != Explore_Movement.Fighting_States.OtherFigthing)
            {
                PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
                Explorer.MakeCombatFallM();
            }
        }
        else
        {
            Explorer.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability -= Damage;
            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[8].Clip);
        }
    }
    /// <summary>
    /// The pools and the player lookup are set up only on the first enable. The aim uses positions
    /// at the moment of enabling and is not steered afterwards.
    /// </summary>
    private void OnEnable()
    {
        if(Explorer == null)
        {
            ObjectPool.CreatePool(ExplodeFab);
            if(ShitAuxFab != null)
            {
                ObjectPool.CreatePool(ShitAuxFab);
            }
            PlayerS = GameObject.FindGameObjectWithTag("Player");
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        SideSettingM();
        GetComponent<Rigidbody>().velocity = (PlayerS.transform.position - transform.position).normalized * Speed;
        Trackingtong.PlayOneShotOnSecondary(SpawnSound);
        CurrState = Staters.Launched;
    }

    /// <summary>
    /// The center band is ±CenterDetectOffset around the player's x. For example, with an offset of
    /// 0.5 and the player at x 3: x 3.4 is center, 2 is left and 4 is right. The collider is turned
    /// back on because CollKillerM may have switched it off on an earlier use.
    /// </summary>
    void SideSettingM()
    {
        Vector3 ParentPos = PlayerS.transform.position;
        Vector3 PosHolder = transform.position;
        if(PosHolder.x >= (ParentPos.x - CenterDetectOffset) && PosHolder.x <= (ParentPos.x + CenterDetectOffset))
        {
            Sider = LaunchSide.FromCenter;
        }
        else if(PosHolder.x < (ParentPos.x - CenterDetectOffset))
        {
            Sider = LaunchSide.FromLeft;
        }
        else if(PosHolder.x > (ParentPos.x + CenterDetectOffset))
        {
            Sider = LaunchSide.FromRight;
        }
        GetComponent<Collider>().enabled = true;
    }
    void Update()
    {
        CollKillerM();
    }
    /// <summary>
    /// From the left, it crosses once its min x passes the player's min x; from the right, once its
    /// max x drops below the player's max x. From the center it never crosses. Switching off the
    /// collider limits the stamina gain to once per launch.
    /// </summary>
    void CollKillerM()
    {
        if(GetComponent<Collider>().enabled)
        {
            bool CrossesLine = false;

            switch(Sider)
            {
                case LaunchSide.FromLeft:
                    if(GetComponent<Collider>().bounds.min.x > PlayerS.GetComponent<Collider>().bounds.min.x)
                    {
                        CrossesLine = true;
                    }
                    break;
                case LaunchSide.FromRight:
                    if(GetComponent<Collider>().bounds.max.x < PlayerS.GetComponent<Collider>().bounds.max.x)
                    {
                        CrossesLine = true;
                    }
                    break;
            }

            if(CrossesLine)
            {
                PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRegenAmount);
                GetComponent<Collider>().enabled = false;
            }
        }
    }
    public Typers ProjectileType;
    public enum Typers { Banana, Shit } 
}
