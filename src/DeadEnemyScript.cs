/*
 * Runs the death sequence of an enemy. Start shuts down the enemy's live behaviour, finds the main
 * character, grants experience when Defeated is set and starts the Destroyer coroutine. Update
 * plays the death animation once and lands falling Party objects. After one second Destroyer rolls
 * the drops and shows the experience number, and after another second it returns the object to the
 * pool unless Remains is set. Every beside-the-enemy drop position comes from SpawnTurnerX, whose
 * claimed slots spread items sideways.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeadEnemyScript : MonoBehaviour
{
    public PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Horizontal gap between neighbouring drops; SpawnTurnerX places items at multiples of it,
    /// alternating right and left.
    /// </summary>
    private float PerItemOffsetX = 0.1f;

    public bool SpecialAnim;
    public string AnimName;
    public bool Remains, UnderWaterEnemy;

    public int CapForXP, GivenEXP;
    public int GivenMaxCash;

    public Explore_Movement BattleEnder;

    public PlayerExperienceTracker EXPRecipient;

    public int PrimaryDropChance;
    public Component PrimaryDrop;
    public int SecondaryDropChance;
    public Component SecondaryDrop;

    [Range(0, 100)]
    public float PotionChance;

    public int LifeDropAmount;
    [Range(0, 100)]
    public float LifeDropChance;

    public int CoinMoneyYield;
    [Range(0, 100)]
    public float MoneyChance;

    public int PotionDropChance;

    /// <summary>
    /// When set, item drops spawn on the main character's position instead of beside the enemy; the
    /// potion, life and coin checks ignore it.
    /// </summary>
    public bool InstaYield;

    tk2dSpriteAnimator Animatoria;

    BonusValues Bonuser;


    /// <summary>
    /// Special Value Generator, creates values for X for when two items are yielded
    /// Used if and only if there are multiple drops yielded
    /// </summary>
    /// <returns></returns>
    private float SpawnTurnerX()
    {
        float NewPosX = 0f;

        //Used to track if an item has spawned in this position already
        if (SpawnBools == null)
        {
            SpawnBools = new bool[5];
        }

        if (SpawnBools.Length == 0)
        {
            SpawnBools = new bool[5];
        }

        // Counts the claimed slots up to the first free one and claims it, so each call returns
        // the next position in the order base, +offset, -offset, +2 offset, -2 offset. With
        // PerItemOffsetX 0.1 and the enemy at x = 3, five calls give 3, 3.1, 2.9, 3.2, 2.8.
        int UseableIt = 0;

        for (int i = 0; i < SpawnBools.Length; i++)
        {
            if (SpawnBools[i] == true)
            {
                UseableIt += 1;
            }
            else
            {
                SpawnBools[i] = true;
                break;
            }
        }

        // Once all five slots are claimed the loop never breaks, so the count stays 5 and every
        // further call returns the +3 offset position.
        switch (UseableIt)
        {
            // No item, use base posX
            case 0:
                NewPosX = transform.position.x;
                break;

            // Item 1, use PerItem * 1
            case 1:
                NewPosX = transform.position.x + PerItemOffsetX;
                break;

            // Item 2, use PerItem * -1
            case 2:
                NewPosX = transform.position.x - PerItemOffsetX;
                break;

            case 3:
                NewPosX = transform.position.x + (PerItemOffsetX * 2);
                break;

            case 4:
                NewPosX = transform.position.x - ( PerItemOffsetX * 2);
                break;

            case 5:
                NewPosX = transform.position.x + (PerItemOffsetX * 3);
                break;
        }

        return NewPosX;
    }


    public AudioClip DeadSound;
    public AudioClip SpecialSound;
    bool SpawnedPotion;

    public bool Defeated;

    public GameObject ExpDisp;


    bool Exploded;


    IEnumerator Destroyer(int Potioner)
    {
        // The first wait lets the death animation play before the drops and the experience number
        // appear.
        yield return new WaitForSeconds(1f);

        DoTheDropsM();

        if (ExpDisp != null)
        {
            // Places the experience display half a unit lower in z than the enemy, sets its
            // DispDisper to 1 and tints it cyan.
            ExpDisp.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.5f);
            ExpDisp.GetComponent<HpNumberFloatScript>().DispDisper = 1f;
            ExpDisp.GetComponent<TextMesh>().color = Color.cyan;
        }

        if (GivenEXP > 0)
        {
            Trackingtong.MakeExpNumbers(Trackingtong.PlayerFindingMethod3(), GivenEXP.ToString());
        }

        yield return new WaitForSeconds(1f);

        // With Remains set the corpse stays in the scene; otherwise it goes back to ObjectPool one
        // second after the drops.
        if (!Remains)
        {
            ObjectPool.Recycle(this);
        }
    }

    /// <summary>
    /// Rolls each item drop, then always runs the potion, life and coin checks. An item only claims
    /// a SpawnTurnerX slot when its roll succeeds, but the potion, life and coin checks each claim
    /// one whether or not they spawn. With both items dropping, the primary lands at the enemy's x,
    /// the secondary at +0.1, and the potion, life and coin checks get -0.1, +0.2 and -0.2.
    /// </summary>
    public void DoTheDropsM()
    {
        // Finds the player by its spawned clone name. Drops take the player's z, and InstaYield
        // drops spawn right on the player.
        Vector3 PlayerPosReference = GameObject.Find("Main Character(Clone)").transform.position;

        if (PrimaryDrop != null)
        {
            if (Trackingtong.CheckIfPercentTrueM(PrimaryDropChance))
            {
                if (InstaYield)
                {
                    ObjectPool.Spawn(PrimaryDrop, PlayerPosReference);
                }
                else
                {
                    // Zompos and PartyGhost drops are raised 0.35 above the enemy's y.
                    if (GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos || GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost)
                    {
                        ObjectPool.Spawn(PrimaryDrop, new Vector3(SpawnTurnerX(), transform.position.y + 0.35f, PlayerPosReference.z));
                    }
                    else
                    {
                        ObjectPool.Spawn(PrimaryDrop, new Vector3(SpawnTurnerX(), transform.position.y, PlayerPosReference.z));
                    }
                }
            }
        }

        if (SecondaryDrop != null)
        {
            if (Trackingtong.CheckIfPercentTrueM(SecondaryDropChance))
            {
                if (InstaYield)
                {
                    ObjectPool.Spawn(SecondaryDrop, PlayerPosReference);
                }
                else
                {
                    if (GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos || GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost)
                    {
                        ObjectPool.Spawn(SecondaryDrop, new Vector3(SpawnTurnerX(), transform.position.y + 0.35f, PlayerPosReference.z));
                    }
                    else
                    {
                        ObjectPool.Spawn(SecondaryDrop, new Vector3(SpawnTurnerX(), transform.position.y, PlayerPosReference.z));
                    }
                }
            }
        }


        // For a Monkan, the two helpers add 101 to the coin chance when its Values[17] entry is
        // positive, and add that entry, rounded, to the coin yield. For example, MoneyChance 20,
        // CoinMoneyYield 5 and an entry of 7.6 give a chance of 121 and a yield of 13.
        if (GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos || GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost)
        {
            Trackingtong.PotionSpawnCheckM(new Vector3(SpawnTurnerX(), transform.position.y + 0.35f, PlayerPosReference.z), Mathf.RoundToInt(PotionChance));
            Trackingtong.LifeDropSpawnCheckM(new Vector3(SpawnTurnerX(), transform.position.y + 0.35f, PlayerPosReference.z), Mathf.RoundToInt(LifeDropChance), LifeDropAmount);
            Trackingtong.CoinDropSpawnCheckM(new Vector3(SpawnTurnerX(), transform.position.y + 0.35f, PlayerPosReference.z), Mathf.RoundToInt(MoneyChance + MonkanStealTurnerChanceM()), (int)CoinMoneyYield + MonkanStealTurnerM());
        }
        else
        {
            Trackingtong.PotionSpawnCheckM(new Vector3(SpawnTurnerX(), transform.position.y, PlayerPosReference.z), Mathf.RoundToInt(PotionChance));
            Trackingtong.LifeDropSpawnCheckM(new Vector3(SpawnTurnerX(), transform.position.y, PlayerPosReference.z), Mathf.RoundToInt(LifeDropChance), LifeDropAmount);
            Trackingtong.CoinDropSpawnCheckM(new Vector3(SpawnTurnerX(), transform.position.y, PlayerPosReference.z), Mathf.RoundToInt(MoneyChance + MonkanStealTurnerChanceM()), (int)CoinMoneyYield + MonkanStealTurnerM());
        }
    }

    /// <summary>
    /// Returns 101 only for a Monkan whose Values[17] entry is above zero, pushing the summed coin
    /// chance above 100; any other enemy adds nothing.
    /// </summary>
    private int MonkanStealTurnerChanceM()
    {
        int FinalReturn = 0;

        if (GetComponent<EnemyHealthPointsScript>() &&
            GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Monkan &&
            GetComponent<EnemyHealthPointsScript>().Values[17].ParamValue > 0)
        {
            FinalReturn = 101;
        }

        return FinalReturn;
    }

    /// <summary>
    /// Returns the Monkan's Values[17] entry rounded to an integer; it is zero for other enemies or
    /// when the health component is missing.
    /// </summary>
    private int MonkanStealTurnerM()
    {
        int FinalReturn = 0;

        if (GetComponent<EnemyHealthPointsScript>() &&
            GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Monkan)
        {
            FinalReturn = Mathf.RoundToInt(GetComponent<EnemyHealthPointsScript>().Values[17].ParamValue);
        }

        return FinalReturn;
    }

    /// <summary>
    /// Same item rolls and placement as the first half of DoTheDropsM, without the potion, life and
    /// coin checks.
    /// </summary>
    public void DoTheSolidDropsM()
    {
        Vector3 PlayerPosReference = GameObject.Find("Main Character(Clone)").transform.position;

        if (PrimaryDrop != null)
        {
            if (Trackingtong.CheckIfPercentTrueM(PrimaryDropChance))
            {
                if (InstaYield)
                {
                    ObjectPool.Spawn(PrimaryDrop, PlayerPosReference);
                }
                else
                {
                    if (GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos || GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost)
                    {
                        ObjectPool.Spawn(PrimaryDrop, new Vector3(SpawnTurnerX(), transform.position.y + 0.35f, PlayerPosReference.z));
                    }
                    else
                    {
                        ObjectPool.Spawn(PrimaryDrop, new Vector3(SpawnTurnerX(), transform.position.y, PlayerPosReference.z));
                    }
                }
            }
        }

        if (SecondaryDrop != null)
        {
            if (Trackingtong.CheckIfPercentTrueM(SecondaryDropChance))
            {
                if (InstaYield)
                {
                    ObjectPool.Spawn(SecondaryDrop, PlayerPosReference);
                }
                else
                {
                    if (GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos || GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost)
                    {
                        ObjectPool.Spawn(SecondaryDrop, new Vector3(SpawnTurnerX(), transform.position.y + 0.35f, PlayerPosReference.z));
                    }
                    else
                    {
                        ObjectPool.Spawn(SecondaryDrop, new Vector3(SpawnTurnerX(), transform.position.y, PlayerPosReference.z));
                    }
                }
            }
        }
    }


    /// <summary>
    /// One flag per drop slot used by SpawnTurnerX; it is created there on first use, not here.
    /// </summary>
    private bool[] SpawnBools;


    /// <summary>
    /// Pools are created for both item prefabs before any drop can be spawned from them;
    /// CreateFabPoolM skips unassigned drops.
    /// </summary>
    private void Awake()
    {
        CreateFabPoolM(ref PrimaryDrop);
        CreateFabPoolM(ref SecondaryDrop);
    }

    private void Start()
    {
        EnemyHealthPointsScript HPScript = GetComponent<EnemyHealthPointsScript>();

        // Stops per-type leftovers before the death plays: all coroutines on the health script for
        // Aminowanas, and the rage helper and its bar for Volcarilla.
        switch (HPScript.TypeOfEnemy)
        {
            case EnemyHealthPointsScript.TypesOfEnemies.Aminowanas:
                HPScript.StopAllCoroutines();
                break;

            case EnemyHealthPointsScript.TypesOfEnemies.Volcarilla:
                GetComponent<VolcarillaRageHelperScr>().enabled = false;
                GetComponent<VolcarillaRageHelperScr>().AnchorBar.SetActive(false);
                break;
        }

        // Cleared so that Update starts the death animation and sound exactly once.
        Exploded = false;

        Bonuser = GetComponent<BonusValues>();

        GetComponent<EnemyHealthPointsScript>().enabled = false;
        Animatoria = GetComponent<tk2dSpriteAnimator>();

        // Always replaces any clip set in the Inspector with the loaded death sound.
        DeadSound = (AudioClip)Resources.Load("Sounds/Enemy Sounds/Otros/BOOM Dead");

        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - DeadOffset);
        BattleEnder = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();

        // Puts the player into the water-bottom state, clearing descend and ascend.
        if (UnderWaterEnemy)
        {
            GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().WaterDescend = false;
            GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().WaterAscend = false;
            GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().WaterBottom = true;
        }

        EXPRecipient = GameObject.Find("Main Character(Clone)").GetComponent<PlayerExperienceTracker>();

        // Only a Defeated enemy closes any open dialog, resets dialog progress to normal presses
        // and adds GivenEXP to both the level and the total experience.
        if (Defeated)
        {
            //end the dialog if there is some
            DialogScript dialList = EXPRecipient.gameObject.GetComponent<DialogScript>();
            EXPRecipient.gameObject.GetComponent<PlayerDialogHolder>().Progesser = DialogScript.DialogProgressTypes.NormalPress;
            if (dialList.enabled == true)
            {
                dialList.EndItM();
            }

            EXPRecipient.LevelEXP += GivenEXP;
            EXPRecipient.TotalEXP += GivenEXP;

            SpawnedPotion = false;
        }

        // The drop and recycle sequence starts whether or not Defeated is set.
        StartCoroutine(Destroyer(UnityEngine.Random.Range(1, 100)));
    }


    private void CreateFabPoolM(ref Component Fabber)
    {
        if (Fabber != null)
        {
            ObjectPool.CreatePool(Fabber);
        }
    }


    /// <summary>
    /// Distance subtracted from the z position in Start; Layers are what the Party object's
    /// downward linecast treats as ground.
    /// </summary>
    public float DeadOffset;
    public LayerMask Layers;

    private void Update()
    {
        SpecialMethodByName();

        if (!SpecialAnim)
        {
            // The Exploded flag makes this fire once. The sound plays at a fixed z with the
            // AudioSource's volume, then the source is stopped, unlooped and emptied so the
            // enemy's own sound ends.
            if (!Animatoria.IsPlaying("Death Boom") && Exploded == false)
            {
                Animatoria.Play("Death Boom");

                Exploded = true;
                AudioSource.PlayClipAtPoint(DeadSound, new Vector3(transform.position.x, transform.position.y, -0.09283f), GetComponent<AudioSource>().volume);

                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().loop = false;
                GetComponent<AudioSource>().clip = null;
            }
        }
        else
        {
            if (SpecialAnim)
            {
                // Special deaths play AnimName instead and, after clearing the source, play
                // SpecialSound through it when one is set.
                if (!Animatoria.IsPlaying(AnimName) && Exploded == false)
                {
                    Animatoria.Play(AnimName);

                    Exploded = true;


                    GetComponent<AudioSource>().Stop();
                    GetComponent<AudioSource>().loop = false;
                    GetComponent<AudioSource>().clip = null;

                    if (SpecialSound != null)
                    {
                        GetComponent<AudioSource>().PlayOneShot(SpecialSound);
                    }
                }
            }
        }

        // The lookups repeat each frame while either player reference is null.
        if (BattleEnder == null)
        {
            BattleEnder = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
        }

        if (EXPRecipient == null)
        {
            EXPRecipient = GameObject.Find("Main Character(Clone)").GetComponent<PlayerExperienceTracker>();
        }

        // Assignment replaces rather than adds, so setting it every frame leaves exactly one
        // completion handler.
        Animatoria.AnimationCompleted = AnimCompleteDelegate;
    }


    private void AnimCompleteDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // Only an object named exactly Party Ghost is frozen when any animation finishes: animator
        // off, gravity off, collider off and velocity zeroed.
        if (gameObject.name == "Party Ghost")
        {
            GetComponent<tk2dSpriteAnimator>().enabled = false;
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Collider>().enabled = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

    }


    /// <summary>
    /// Lands a falling Party object. While its gravity is on, a 0.12-unit linecast straight down
    /// from its pivot against Layers looks for ground; a hit stops gravity, collision and motion,
    /// which also ends these checks.
    /// </summary>
    private void SpecialMethodByName()
    {
        // Run any special methods here (e.g., when the Party Ghost spawns)
        if (gameObject.name.Contains("Party") &&
            GetComponent<Rigidbody>().useGravity == true)
        {
            float CustomLength = 0.12f;

            // This has to be set by object's zero-point!!!
            if (Physics.Linecast(transform.position, transform.position + (Vector3.down * CustomLength), Layers.value))
            {
                // Reset the special gravity effect if needed
                GetComponent<Rigidbody>().useGravity = false;
                GetComponent<Collider>().enabled = false;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
        }
    }
}
