/*
 * Spawns pooled, short-lived visuals around game objects: digit sprites that spell out a number,
 * word labels for status events, speech balloons, splash and impact effects, pickups such as
 * coins, life drops and potions, and upgrade and trophy visuals. Awake must run before any spawn,
 * because it registers a pool for every assigned prefab, and each later spawn goes through
 * ObjectPool. Most spawns build a world position in the same way. They start from the target, add
 * a per-type offset from the enemy table, the boss table or PlayerOffset, and mirror that offset
 * on x according to which side faces which. Then they add a perspective shift and rotate the
 * result to the player's facing. CurrColor, Parenter, UpgradeTypeHolder and TrophyIdHolder are
 * public fields written just before the matching spawn, and nothing in this class reads them back.
 */
using System.Collections.Generic;
using UnityEngine;

public class NumberersSpawnerScr : MonoBehaviour
{
    /// <summary>
    /// Chooses which word label SpawnTheAdditM places next to a number. None and Gold spawn
    /// nothing, and every other value spawns its matching prefab if that prefab is assigned.
    /// </summary>
    public enum AdditActs { None, Exp, Gold, Start, Finish, Saved, Groovy, Poisoned, Burnt, BadParry, CantParry, Frightened, FullHp }

    [Header("Fabs --------------")]
    public Component WhiteFlashFab;
    public Component ExclamationFab;
    public Component InterrogationFab;
    public GameObject Parenter;
    /// <summary>
    /// Read by position. [0] is the spacing between digits, [1] and [2] are the half-ranges of the
    /// random x and y jitter, and [3] and [5] shift the Exp label. Any number or label spawn
    /// therefore needs at least three entries, and an Exp label needs six.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public Component BgFab;
    [Space(5)]
    public Component[] NumberFabs;
    public Component SavedFab;
    public Component ExpFab;
    public Component GoldFab;
    public Component StartFab;
    public Component FinishFab;
    public Component GroovyFab;
    public Component PoisonedFab;
    public Component BurntFab;
    public Component FrightenedFab;
    public Component BadParryFab;
    public Component CantParryFab;
    public Component FullHpFab;
    [Space(5)]
    public Component[] NormalLeftBallons;
    public Component[] NormalRightBallons;
    public Component[] MasochistLeftBallons;
    public Component[] MasochistRightBallons;
    public Component[] BribeLeftBallons;
    public Component[] BribeRightBallons;
    /// <summary>
    /// Used as the perspective shift when no object named LookForPerspectiveObjt exists in the
    /// scene. It moves the spawn 5 units along world negative z.
    /// </summary>
    private Vector3 NormalAdditVect = new Vector3(0, 0, -5);
    /// <summary>
    /// Only y and z are used, as distances along the target's own up and forward axes. The x
    /// component is never read.
    /// </summary>
    private Vector3 RottAdditVect = new Vector3(0, 0.2f, -0.2f);
    /// <summary>
    /// Base offset for targets that are neither enemy nor boss. Its x is negated whenever the
    /// facing rules in PlayerOffsetAdder call for a flip.
    /// </summary>
    public Vector3 PlayerOffset;
    [Header("Colors of Numberers -----")]
    public Color CurrColor;
    public Color HealColor;
    public Color DamageColor;
    public Color BeatDamageColor;
    public Color ShieldColor;
    public Color ExperienceColor;
    public Color GoldColor;
    public Color NullColor;
    public Color ScaryColor;
    /// <summary>
    /// Matched by Type against the enemy's TypeOfEnemy, and the first matching entry wins. With no
    /// match the offset stays zero, so the visual appears at the enemy's own position plus the
    /// perspective shift.
    /// </summary>
    public List<NumberersEnemyOffsetsBuilder> EnemOffsets = new List<NumberersEnemyOffsetsBuilder>();
    public List<NumberesBossesOffsetsBuilder> BossOffsets = new List<NumberesBossesOffsetsBuilder>();
    [Header("Skill VFXs")]
    public Component WaterSplasherFab;
    public Component SalsaSplasherFab;
    public Component ExplosionsDoerFab;
    public Component BigImpactVfxFab;
    /// <summary>
    /// Its x is negated when the player faces left, so thrown items appear on the side the player
    /// faces.
    /// </summary>
    public Vector3 ItemThrowOffset;
    [Header("Item Drops")]
    public Component PotionDropFab;
    public Component FreePotionDropFab;
    public Component LifeDropFab;
    public Component PuzzleLifeDropFab;
    public Component CoinDropFab;
    public List<StringsBuilder> CoinAnims = new List<StringsBuilder>();
    [Header("Upgrades")]
    public StoreBoughtUpgradeScr.TypesOfUpgrades UpgradeTypeHolder;
    public Component UpgradeVisualFab;
    [Header("Trophies Etcs")]
    public int TrophyIdHolder;
    public Component GameJoltTrophyFab;
    /// <summary>
    /// Its PlayerFindingMethod3 result is treated as the player object throughout. It supplies the
    /// spawn position for trophies and upgrades and the Explore_Movement used for facing.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Checked by name with GameObject.Find on every spawn. Whether the object is present decides
    /// between the fixed and the rotated perspective shift.
    /// </summary>
    private string LookForPerspectiveObjt = "Player Pos Handler";

    /// <summary>
    /// Pools are created here so that every spawn method below can call ObjectPool.Spawn directly.
    /// Null prefab fields are skipped, so those spawn kinds simply do nothing later.
    /// </summary>
    private void Awake()
    {
        CreatePoolsFabM(ref WhiteFlashFab);
        CreatePoolsFabM(ref ExclamationFab);
        CreatePoolsFabM(ref InterrogationFab);
        CreatePoolsFabM(ref BgFab);
        CreatePoolsFabM(ref SavedFab);
        CreatePoolsFabM(ref StartFab);
        CreatePoolsFabM(ref FinishFab);
        CreatePoolsFabM(ref ExpFab);
        CreatePoolsFabM(ref GoldFab);
        CreatePoolsFabM(ref GroovyFab);
        CreatePoolsFabM(ref PoisonedFab);
        CreatePoolsFabM(ref BurntFab);
        CreatePoolsFabM(ref FrightenedFab);
        CreatePoolsFabM(ref BadParryFab);
        CreatePoolsFabM(ref CantParryFab);
        CreatePoolsFabM(ref FullHpFab);
        CreatePoolsFabM(ref NumberFabs);
        CreatePoolsFabM(ref NormalLeftBallons);
        CreatePoolsFabM(ref NormalRightBallons);
        CreatePoolsFabM(ref MasochistLeftBallons);
        CreatePoolsFabM(ref MasochistRightBallons);
        CreatePoolsFabM(ref BribeLeftBallons);
        CreatePoolsFabM(ref BribeRightBallons);
        CreatePoolsFabM(ref WaterSplasherFab);
        CreatePoolsFabM(ref SalsaSplasherFab);
        CreatePoolsFabM(ref ExplosionsDoerFab);
        CreatePoolsFabM(ref BigImpactVfxFab);
        CreatePoolsFabM(ref PotionDropFab);
        CreatePoolsFabM(ref FreePotionDropFab);
        CreatePoolsFabM(ref LifeDropFab);
        CreatePoolsFabM(ref PuzzleLifeDropFab);
        CreatePoolsFabM(ref CoinDropFab);
        CreatePoolsFabM(ref UpgradeVisualFab);
        CreatePoolsFabM(ref GameJoltTrophyFab);
    }

    /// <summary>
    /// Forwards each array slot to the single-prefab overload, which skips null slots. An empty
    /// array creates nothing.
    /// </summary>
    private void CreatePoolsFabM(ref Component[] FabberS)
    {
        if (FabberS.Length != 0)
        {
            for (int T = 0; T < FabberS.Length; T++)
            {
                CreatePoolsFabM(ref FabberS[T]);
            }
        }
    }

    private void CreatePoolsFabM(ref Component Fabber)
    {
        if (Fabber != null)
        {
            ObjectPool.CreatePool(Fabber);
        }
    }

    /// <summary>
    /// Stores the id first, so the stored value changes even when no trophy prefab is assigned. The
    /// visual spawns at the player's current position.
    /// </summary>
    public void SpawnGameJoltTrophyFabM(int TrophyId)
    {
        TrophyIdHolder = TrophyId;
        if (GameJoltTrophyFab != null)
        {
            ObjectPool.Spawn(GameJoltTrophyFab, Trackingtong.PlayerFindingMethod3().transform.position);
        }
    }

    /// <summary>
    /// Same pattern as the trophy spawn: record the upgrade type, then spawn at the player's
    /// position if a prefab exists.
    /// </summary>
    public void SpawnVisualUpgradeFabM(StoreBoughtUpgradeScr.TypesOfUpgrades TypeToHold)
    {
        UpgradeTypeHolder = TypeToHold;
        if (UpgradeVisualFab != null)
        {
            ObjectPool.Spawn(UpgradeVisualFab, Trackingtong.PlayerFindingMethod3().transform.position);
        }
    }

    /// <summary>
    /// Maps the player's four facing states to a yaw of 0, 90, 180 or 270 degrees. Digits, labels,
    /// backgrounds and balloons all spawn with this rotation. If the player object lacks
    /// Explore_Movement, or its state matches none of the four cases, the rotation is the identity.
    /// </summary>
    private Quaternion PlayerRottFinderM()
    {
        Quaternion QuaRot = Quaternion.Euler(Vector3.zero);
        Explore_Movement Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
        if (Explorer != null)
        {
            switch (Explorer.CurrRott)
            {
                case Explore_Movement.PlayerRotts.Normal0:
                    QuaRot = Quaternion.Euler(0, 0, 0);
                    break;
                case Explore_Movement.PlayerRotts.Left90:
                    QuaRot = Quaternion.Euler(0, 90, 0);
                    break;
                case Explore_Movement.PlayerRotts.Back180:
                    QuaRot = Quaternion.Euler(0, 180, 0);
                    break;
                case Explore_Movement.PlayerRotts.Right270:
                    QuaRot = Quaternion.Euler(0, 270, 0);
                    break;
            }
        }
        return QuaRot;
    }

    /// <summary>
    /// CashAmount is written on the prefab's own component before Spawn is called. If the prefab is
    /// missing or has no CoinMoneyYieldScript, nothing spawns and no value is written.
    /// </summary>
    public void SpawnCoinDropM(Vector3 Pooser, int CoinValue)
    {
        if (CoinDropFab != null && CoinDropFab.GetComponent<CoinMoneyYieldScript>())
        {
            CoinDropFab.GetComponent<CoinMoneyYieldScript>().CashAmount = CoinValue;
            ObjectPool.Spawn(CoinDropFab, Pooser);
        }
    }

    /// <summary>
    /// Same scheme as the coin drop, but RestoreAmount is written on the puzzle life-drop prefab's
    /// LifeDropScr before spawning.
    /// </summary>
    public void SpawnPuzzleLifeDropFabM(Vector3 Pooser, int RestoreValue)
    {
        if (PuzzleLifeDropFab != null && PuzzleLifeDropFab.GetComponent<LifeDropScr>())
        {
            PuzzleLifeDropFab.GetComponent<LifeDropScr>().RestoreAmount = RestoreValue;
            ObjectPool.Spawn(PuzzleLifeDropFab, Pooser);
        }
    }

    /// <summary>
    /// Same as the puzzle variant, applied to the regular life-drop prefab.
    /// </summary>
    public void SpawnLifeDropFabM(Vector3 Pooser, int RestoreValue)
    {
        if (LifeDropFab != null && LifeDropFab.GetComponent<LifeDropScr>())
        {
            LifeDropFab.GetComponent<LifeDropScr>().RestoreAmount = RestoreValue;
            ObjectPool.Spawn(LifeDropFab, Pooser);
        }
    }

    /// <summary>
    /// Counts the scene objects whose name equals the potion prefab's name plus "(Clone)", which is
    /// the name Unity gives instantiated copies. For example, a prefab named "Potion" matches only
    /// "Potion(Clone)", so renamed copies are not counted. FindObjectsOfType returns only active
    /// objects, so inactive objects are left out as well. PotionDropFab must be assigned, because
    /// its name is read on every match test.
    /// </summary>
    public int CheckHowManyPotionsInSceneM()
    {
        int PotionCount = 0;
        List<GameObject> AllObjystOfTheStage = new List<GameObject>();
        AddObjtsToListM(ref AllObjystOfTheStage, FindObjectsOfType(typeof(GameObject)) as GameObject[]);
        if (AllObjystOfTheStage.Count > 0)
        {
            for (int T = 0; T < AllObjystOfTheStage.Count; T++)
            {
                if (AllObjystOfTheStage[T].transform.name == PotionDropFab.name + "(Clone)")
                {
                    PotionCount += 1;
                }
            }
        }
        return PotionCount;
    }

    /// <summary>
    /// Appends every element of the array to the list in order. An empty array leaves the list
    /// unchanged.
    /// </summary>
    private void AddObjtsToListM(ref List<GameObject> Objts, GameObject[] Arrs)
    {
        if (Arrs.Length > 0)
        {
            for (int T = 0; T < Arrs.Length; T++)
            {
                Objts.Add(Arrs[T]);
            }
        }
    }

    public void SpawnPotionM(Vector3 Pooser)
    {
        if (PotionDropFab != null)
        {
            ObjectPool.Spawn(PotionDropFab, Pooser); ; ;
        }
    }

    public void SpawnFreePotionM(Vector3 Pooser)
    {
        if (FreePotionDropFab != null)
        {
            ObjectPool.Spawn(FreePotionDropFab, Pooser); ; ;
        }
    }

    public void SpawnBigImpactVfxM(Vector3 AtPos)
    {
        if (BigImpactVfxFab != null)
        {
            ObjectPool.Spawn(BigImpactVfxFab, AtPos); ; ;
        }
    }

    /// <summary>
    /// Spawns at the object's current position only. The spawned effect is not attached to it.
    /// </summary>
    public void SpawnBigImpactVfxM(GameObject Parenter)
    {
        if (BigImpactVfxFab != null)
        {
            ObjectPool.Spawn(BigImpactVfxFab, Parenter.transform.position); ; ;
        }
    }
    /// <summary>
    /// With Parents set, the object to reparent is looked up by its clone name through
    /// GameObject.Find, rather than taken from Spawn's return value as in SpawnExplosionsDoerM.
    /// </summary>
    public void SpawnBigImpactVfxM(GameObject Parenter, bool Parents)
    {
        if (BigImpactVfxFab != null)
        {
            ObjectPool.Spawn(BigImpactVfxFab, Parenter.transform.position); ; ;
            if (Parents)
            {
                GameObject.Find(BigImpactVfxFab.name + "(Clone)").transform.parent = Parenter.transform;
            }
        }
    }

    public void SpawnExplosionsDoerM(GameObject Parenter)
    {
        if (ExplosionsDoerFab != null)
        {
            Component Spawned = ObjectPool.Spawn(ExplosionsDoerFab, Parenter.transform.position);
            // The object is reparented to Parenter after spawning so it follows that object. The
            // object is the instance returned by ObjectPool.Spawn.
            Spawned.transform.parent = Parenter.transform;
        }
    }

    public void SpawnSalsaSplashM(Vector3 Pooser)
    {
        if (SalsaSplasherFab != null)
        {
            ObjectPool.Spawn(SalsaSplasherFab, Pooser);
        }
    }

    public void SpawnWaterSplashM(Vector3 Pooser)
    {
        if (WaterSplasherFab != null)
        {
            ObjectPool.Spawn(WaterSplasherFab, Pooser);
        }
    }

    /// <summary>
    /// The player object must carry Explore_Movement, because it is dereferenced without a check.
    /// For example, ItemThrowOffset (1, 0.5, 0) with the player facing left spawns at the player's
    /// position plus (-1, 0.5, 0).
    /// </summary>
    public void SpawnThrowItem(Component ItemFab)
    {
        Explore_Movement Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
        ObjectPool.Spawn(ItemFab, Explorer.gameObject.transform.position + new Vector3(ItemThrowOffset.x * (Explorer.left ? -1 : 1), ItemThrowOffset.y, ItemThrowOffset.z));
    }

    /// <summary>
    /// Offset is applied along the base object's own right, up and forward axes, so it turns with
    /// the object. For example, Offset (0, 2, 0) on an upright object places the mark 2 units above
    /// it. The base object is also stored in the public Parenter field.
    /// </summary>
    public void SpawnInterrogation(GameObject BaseObjt, Vector3 Offset)
    {
        if (InterrogationFab != null)
        {
            Parenter = BaseObjt;
            ObjectPool.Spawn(InterrogationFab, BaseObjt.transform.position + (BaseObjt.transform.right * Offset.x) +
                (BaseObjt.transform.up * Offset.y) + (BaseObjt.transform.forward * Offset.z));
        }
    }

    /// <summary>
    /// Same placement rule as SpawnInterrogation, applied to the exclamation prefab, and it also
    /// stores the base object in Parenter.
    /// </summary>
    public void SpawnExclamation(GameObject BaseObjt, Vector3 Offset)
    {
        if (ExclamationFab != null)
        {
            Parenter = BaseObjt;
            ObjectPool.Spawn(ExclamationFab, BaseObjt.transform.position + (BaseObjt.transform.right * Offset.x) +
                (BaseObjt.transform.up * Offset.y) + (BaseObjt.transform.forward * Offset.z));
        }
    }

    /// <summary>
    /// Spawns with no position argument, so the placement is whatever ObjectPool.Spawn uses by
    /// default.
    /// </summary>
    public void SpawnWhiteFlashM()
    {
        if (WhiteFlashFab != null)
        {
            ObjectPool.Spawn(WhiteFlashFab);
        }
    }

    /// <summary>
    /// Enemies use their balloon offset and report their side through Righter. The player reports
    /// its facing the same way. Any other object gets the plain PlayerOffset with a random x flip,
    /// but Righter stays false for it. The masochist flag is computed here but not used for the
    /// choice.
    /// </summary>
    public void SpawnBribeBallonsM(GameObject BaseObjt)
    {
        CurrColor = NullColor;
        bool Righter = false;
        bool LikesIt = false;
        Vector3 TargetPos = BaseObjt.transform.position;
        if (BaseObjt.GetComponent<EnemyHealthPointsScript>())
        {
            Vector3 Additer = EnemOffsetAdderM(BaseObjt, ref Righter, ref LikesIt);
            TargetPos += Additer;
        }
        else if (BaseObjt.GetComponent<Explore_Movement>())
        {
            Vector3 Additer = PlayerOffsetAdder(BaseObjt, ref Righter);
            TargetPos += Additer;
        }
        else
        {
            Vector3 Additer = PlayerOffsetAdder(BaseObjt);
            TargetPos += Additer;
        }
        Vector3 TixAdd = AdditVectTurnerM(BaseObjt);
        TargetPos += TixAdd;
        SpawnTheBribeBallonM(TargetPos, Righter);
    }
    /// <summary>
    /// Returns NormalAdditVect when no perspective object exists. Otherwise it returns 0.2 units
    /// along the base's up axis and 0.2 units back along its forward axis. For example, with
    /// forward (0, 0, 1) and up (0, 1, 0), the result is (0, 0.2, -0.2) instead of (0, 0, -5).
    /// </summary>
    private Vector3 AdditVectTurnerM(GameObject BaseObjt)
    {
        Vector3 Retur = NormalAdditVect;
        if (GameObject.Find(LookForPerspectiveObjt))
        {
            Retur = BaseObjt.transform.forward * RottAdditVect.z +
                BaseObjt.transform.up * RottAdditVect.y;
        }
        return Retur;
    }
    /// <summary>
    /// A false Righter selects the Right balloon array and a true Righter selects the Left array.
    /// </summary>
    private void SpawnTheBribeBallonM(Vector3 TargetPos, bool IsRight)
    {
        if (!IsRight)
        {
            BalloonerM(TargetPos, BribeRightBallons);
        }
        else
        {
            BalloonerM(TargetPos, BribeLeftBallons);
        }
    }
    /// <summary>
    /// Unlike the bribe variant, an object with neither EnemyHealthPointsScript nor
    /// Explore_Movement gets no base offset at all, only the perspective shift.
    /// </summary>
    public void SpawnBallonsM(GameObject BaseObjt)
    {
        CurrColor = NullColor;
        bool Righter = false;
        bool LikesIt = false;
        Vector3 TargetPos = BaseObjt.transform.position;
        if (BaseObjt.GetComponent<EnemyHealthPointsScript>())
        {
            Vector3 Additer = EnemOffsetAdderM(BaseObjt, ref Righter, ref LikesIt);
            TargetPos += Additer;
        }
        else if (BaseObjt.GetComponent<Explore_Movement>())
        {
            Vector3 Additer = PlayerOffsetAdder(BaseObjt, ref Righter);
            TargetPos += Additer;
        }
        Vector3 TixAdd = AdditVectTurnerM(BaseObjt);
        TargetPos += TixAdd;
        SpawnTheBallonM(TargetPos, Righter, LikesIt);
    }
    /// <summary>
    /// The masochist flag first chooses between the Normal and Masochist sets. Side then chooses
    /// within the set, with the same inverted mapping as the bribe balloons: not right uses the
    /// Right array.
    /// </summary>
    private void SpawnTheBallonM(Vector3 TargetPos, bool IsRight, bool LikesIt)
    {
        if (!LikesIt)
        {
            if (!IsRight)
            {
                BalloonerM(TargetPos, NormalRightBallons);
            }
            else
            {
                BalloonerM(TargetPos, NormalLeftBallons);
            }
        }
        else
        {
            if (!IsRight)
            {
                BalloonerM(TargetPos, MasochistRightBallons);
            }
            else
            {
                BalloonerM(TargetPos, MasochistLeftBallons);
            }
        }
    }
    /// <summary>
    /// The integer Random.Range excludes its maximum, so the index falls in 0 to Length - 1. A null
    /// slot at the chosen index skips the spawn rather than retrying.
    /// </summary>
    private void BalloonerM(Vector3 Pooser, Component[] BallsArr)
    {
        int RandInt = Random.Range(0, BallsArr.Length);
        if (BallsArr[RandInt] != null)
        {
            ObjectPool.Spawn(BallsArr[RandInt], Pooser, PlayerRottFinderM());
        }
    }

    /// <summary>
    /// Spawns only a word label, with no background and no digits, but with the same offset,
    /// perspective shift and jitter as a number. An enemy is matched first, then a boss. Any other
    /// object falls back to PlayerOffsetAdder.
    /// </summary>
    public void SpawnOtherLettersM(GameObject BaseObjt, AdditActs Additter)
    {
        CurrColor = NullColor;
        Vector3 TargetPos = BaseObjt.transform.position;
        if (BaseObjt.GetComponent<EnemyHealthPointsScript>())
        {
            Vector3 Additer = EnemOffsetAdderM(BaseObjt);
            TargetPos += Additer;
        }
        else if (BaseObjt.GetComponent<BossHealthPointsScript>())
        {
            Vector3 Additer = BossOffsetAdderM(BaseObjt);
            TargetPos += Additer;
        }
        else
        {
            Vector3 Additer = PlayerOffsetAdder(BaseObjt);
            TargetPos += Additer;
        }
        Vector3 TixAdd = AdditVectTurnerM(BaseObjt);
        TargetPos += TixAdd;
        TargetPos += (Vector3.right * Random.Range(-Values[1].ParamValue, Values[1].ParamValue));
        TargetPos += (Vector3.up * Random.Range(-Values[2].ParamValue, Values[2].ParamValue));
        SpawnTheAdditM(TargetPos, Additter);
    }

    /// <summary>
    /// Each character of Stringer goes through int.Parse, so the string must hold only digits. A
    /// sign, a decimal point or a space throws FormatException after the background has already
    /// spawned. A string that is empty or longer than four characters spawns the background but no
    /// digits and no label.
    /// </summary>
    public void SpawnNumberersM(GameObject BaseObjt, string Stringer, Color ToColor, AdditActs Additter)
    {
        CurrColor = ToColor;
        Vector3 TargetPos = BaseObjt.transform.position;
        if (BaseObjt.GetComponent<EnemyHealthPointsScript>())
        {
            Vector3 Additer = EnemOffsetAdderM(BaseObjt);
            TargetPos += Additer;
        }
        else if (BaseObjt.GetComponent<BossHealthPointsScript>())
        {
            Vector3 Additer = BossOffsetAdderM(BaseObjt);
            TargetPos += Additer;
        }
        else
        {
            Vector3 Additer = PlayerOffsetAdder(BaseObjt);
            TargetPos += Additer;
        }
        Vector3 TixAdd = AdditVectTurnerM(BaseObjt);
        TargetPos += TixAdd;
        // The background spawns before the jitter is added, so it stays at the unjittered position
        // while the digits move by up to Values[1] on x and Values[2] on y.
        if (BgFab != null)
        {
            ObjectPool.Spawn(BgFab, TargetPos, PlayerRottFinderM());
        }
        char[] Charerst = Stringer.ToCharArray();
        int[] Valst = new int[Charerst.Length];
        for (int T = 0; T < Charerst.Length; T++)
        {
            Valst[T] = int.Parse(Charerst[T].ToString());
        }
        TargetPos += (Vector3.right * Random.Range(-Values[1].ParamValue, Values[1].ParamValue));
        TargetPos += (Vector3.up * Random.Range(-Values[2].ParamValue, Values[2].ParamValue));

        // Digits are spaced by s = Values[0]. One digit sits at the centre, two at ±s/2, three at
        // -s, 0 and +s. Four sit at -2s, -s, 0 and +s, so a four-digit number is centred half a
        // step left of TargetPos. For example, "25" with s = 0.4 puts the 2 at x - 0.2 and the 5
        // at x + 0.2.
        switch (Charerst.Length)
        {
            case 1:
                SpawnNumberAtM(Valst[0], TargetPos);
                SpawnTheAdditM(TargetPos, Additter);
                break;
            case 2:
                SpawnNumberAtM(Valst[0], new Vector3(TargetPos.x - Values[0].ParamValue / 2,
                    TargetPos.y, TargetPos.z));
                SpawnNumberAtM(Valst[1], new Vector3(TargetPos.x + Values[0].ParamValue / 2,
                    TargetPos.y, TargetPos.z));
                // The label is given the position of the rightmost digit, here x + s/2, and
                // SpawnTheAdditM may shift it further.
                SpawnTheAdditM(new Vector3(TargetPos.x + Values[0].ParamValue / 2,
                    TargetPos.y, TargetPos.z), Additter);
                break;
            case 3:
                SpawnNumberAtM(Valst[0], new Vector3(TargetPos.x - Values[0].ParamValue,
                    TargetPos.y, TargetPos.z));
                SpawnNumberAtM(Valst[1], new Vector3(TargetPos.x,
                    TargetPos.y, TargetPos.z));
                SpawnNumberAtM(Valst[2], new Vector3(TargetPos.x + Values[0].ParamValue,
                    TargetPos.y, TargetPos.z));
                SpawnTheAdditM(new Vector3(TargetPos.x + Values[0].ParamValue,
                    TargetPos.y, TargetPos.z), Additter);
                break;
            case 4:
                SpawnNumberAtM(Valst[0], new Vector3(TargetPos.x - Values[0].ParamValue * 2,
                    TargetPos.y, TargetPos.z));
                SpawnNumberAtM(Valst[1], new Vector3(TargetPos.x - Values[0].ParamValue,
                    TargetPos.y, TargetPos.z));
                SpawnNumberAtM(Valst[2], new Vector3(TargetPos.x,
                    TargetPos.y, TargetPos.z));
                SpawnNumberAtM(Valst[3], new Vector3(TargetPos.x + Values[0].ParamValue,
                    TargetPos.y, TargetPos.z));
                SpawnTheAdditM(new Vector3(TargetPos.x + Values[0].ParamValue,
                    TargetPos.y, TargetPos.z), Additter);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Every label except Exp spawns exactly at the position it receives. Exp is moved Values[3] to
    /// the right and Values[5] up first, for example by (0.5, 0.3) when those entries are 0.5 and
    /// 0.3. An unassigned prefab spawns nothing.
    /// </summary>
    private void SpawnTheAdditM(Vector3 MostLeftPos, AdditActs Additter)
    {
        switch (Additter)
        {
            case AdditActs.None:
                break;
            case AdditActs.Saved:
                if (SavedFab != null)
                {
                    ObjectPool.Spawn(SavedFab, MostLeftPos, PlayerRottFinderM());
                };
                break;
            case AdditActs.Exp:
                if (ExpFab != null)
                {
                    ObjectPool.Spawn(ExpFab, MostLeftPos + Vector3.right * Values[3].ParamValue + Vector3.up * Values[5].ParamValue, PlayerRottFinderM());
                };
                break;
            case AdditActs.Gold:
                break;
            case AdditActs.Start:
                if (StartFab != null)
                {
                    ObjectPool.Spawn(StartFab, MostLeftPos, PlayerRottFinderM());
                };
                break;
            case AdditActs.Finish:
                if (FinishFab != null)
                {
                    ObjectPool.Spawn(FinishFab, MostLeftPos, PlayerRottFinderM());
                };
                break;
            case AdditActs.Groovy:
                if (GroovyFab != null)
                {
                    ObjectPool.Spawn(GroovyFab, MostLeftPos, PlayerRottFinderM());
                };
                break;
            case AdditActs.Poisoned:
                if (PoisonedFab != null)
                {
                    ObjectPool.Spawn(PoisonedFab, MostLeftPos, PlayerRottFinderM());
                };
                break;
            case AdditActs.Burnt:
                if (BurntFab != null)
                {
                    ObjectPool.Spawn(BurntFab, MostLeftPos, PlayerRottFinderM());
                };
                break;
            case AdditActs.Frightened:
                if (FrightenedFab != null)
                {
                    ObjectPool.Spawn(FrightenedFab, MostLeftPos, PlayerRottFinderM());
                };
                break;
            case AdditActs.BadParry:
                if (BadParryFab != null)
                {
                    ObjectPool.Spawn(BadParryFab, MostLeftPos, PlayerRottFinderM());
                };
                break;
            case AdditActs.CantParry:
                if (CantParryFab != null)
                {
                    ObjectPool.Spawn(CantParryFab, MostLeftPos, PlayerRottFinderM());
                };
                break;
            case AdditActs.FullHp:
                if (FullHpFab != null)
                {
                    ObjectPool.Spawn(FullHpFab, MostLeftPos, PlayerRottFinderM());
                };
                break;
        }
    }
    /// <summary>
    /// Same placement, background and digit layout as the overload that takes a label, but no word
    /// label is spawned afterwards.
    /// </summary>
    public void SpawnNumberersM(GameObject BaseObjt, string Stringer, Color ToColor)
    {
        CurrColor = ToColor;
        Vector3 TargetPos = BaseObjt.transform.position;
        if (BaseObjt.GetComponent<EnemyHealthPointsScript>())
        {
            Vector3 Additer = EnemOffsetAdderM(BaseObjt);
            TargetPos += Additer;
        }
        else if (BaseObjt.GetComponent<BossHealthPointsScript>())
        {
            Vector3 Additer = BossOffsetAdderM(BaseObjt);
            TargetPos += Additer;
        }
        else
        {
            Vector3 Additer = PlayerOffsetAdder(BaseObjt);
            TargetPos += Additer;
        }
        Vector3 TixAdd = AdditVectTurnerM(BaseObjt);
        TargetPos += TixAdd;
        if (BgFab != null)
        {
            ObjectPool.Spawn(BgFab, TargetPos, PlayerRottFinderM());
        }
        char[] Charerst = Stringer.ToCharArray();
        int[] Valst = new int[Charerst.Length];
        for (int T = 0; T < Charerst.Length; T++)
        {
            Valst[T] = int.Parse(Charerst[T].ToString());
        }
        TargetPos += (Vector3.right * Random.Range(-Values[1].ParamValue, Values[1].ParamValue));
        TargetPos += (Vector3.up * Random.Range(-Values[2].ParamValue, Values[2].ParamValue));

        switch (Charerst.Length)
        {
            case 1:
                SpawnNumberAtM(Valst[0], TargetPos);
                break;
            case 2:
                SpawnNumberAtM(Valst[0], new Vector3(TargetPos.x - Values[0].ParamValue / 2,
                    TargetPos.y, TargetPos.z));
                SpawnNumberAtM(Valst[1], new Vector3(TargetPos.x + Values[0].ParamValue / 2,
                    TargetPos.y, TargetPos.z));
                break;
            case 3:
                SpawnNumberAtM(Valst[0], new Vector3(TargetPos.x - Values[0].ParamValue,
                    TargetPos.y, TargetPos.z));
                SpawnNumberAtM(Valst[1], new Vector3(TargetPos.x,
                    TargetPos.y, TargetPos.z));
                SpawnNumberAtM(Valst[2], new Vector3(TargetPos.x + Values[0].ParamValue,
                    TargetPos.y, TargetPos.z));
                break;
            case 4:
                SpawnNumberAtM(Valst[0], new Vector3(TargetPos.x - Values[0].ParamValue * 2,
                    TargetPos.y, TargetPos.z));
                SpawnNumberAtM(Valst[1], new Vector3(TargetPos.x - Values[0].ParamValue,
                    TargetPos.y, TargetPos.z));
                SpawnNumberAtM(Valst[2], new Vector3(TargetPos.x,
                    TargetPos.y, TargetPos.z));
                SpawnNumberAtM(Valst[3], new Vector3(TargetPos.x + Values[0].ParamValue,
                    TargetPos.y, TargetPos.z));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Lays out the digits with the same spacing rules as SpawnNumberersM. It works from a position
    /// the caller has already computed, and adds no offset, jitter or background.
    /// </summary>
    private void NumberersOverSpawnerM(GameObject BaseObjt, Vector3 BasePoosert, char[] Charerst, int[] Valst)
    {
        switch (Charerst.Length)
        {
            case 1:
                SpawnNumberAtM(Valst[0], BasePoosert);
                break;
            case 2:
                SpawnNumberAtM(Valst[0], new Vector3(BasePoosert.x - Values[0].ParamValue / 2,
                    BasePoosert.y, BasePoosert.z));
                SpawnNumberAtM(Valst[1], new Vector3(BasePoosert.x + Values[0].ParamValue / 2,
                    BasePoosert.y, BasePoosert.z));
                break;
            case 3:
                SpawnNumberAtM(Valst[0], new Vector3(BasePoosert.x - Values[0].ParamValue,
                    BasePoosert.y, BasePoosert.z));
                SpawnNumberAtM(Valst[1], new Vector3(BasePoosert.x,
                    BasePoosert.y, BasePoosert.z));
                SpawnNumberAtM(Valst[2], new Vector3(BasePoosert.x + Values[0].ParamValue,
                    BasePoosert.y, BasePoosert.z));
                break;
            case 4:
                SpawnNumberAtM(Valst[0], new Vector3(BasePoosert.x - Values[0].ParamValue * 2,
                    BasePoosert.y, BasePoosert.z));
                SpawnNumberAtM(Valst[1], new Vector3(BasePoosert.x - Values[0].ParamValue,
                    BasePoosert.y, BasePoosert.z));
                SpawnNumberAtM(Valst[2], new Vector3(BasePoosert.x,
                    BasePoosert.y, BasePoosert.z));
                SpawnNumberAtM(Valst[3], new Vector3(BasePoosert.x + Values[0].ParamValue,
                    BasePoosert.y, BasePoosert.z));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The digit value itself is the index into NumberFabs, with no null check, so each digit that
    /// can appear needs an assigned prefab in its slot. The digit is rotated to the player's yaw.
    /// </summary>
    private void SpawnNumberAtM(int Numberer, Vector3 Pooser)
    {
        ObjectPool.Spawn(NumberFabs[Numberer], Pooser, PlayerRottFinderM());
    }


    /// <summary>
    /// For the player, the x offset is negated when it faces right outside a fight, or when the
    /// enemy is on its right during Fighting. For any other object, the x offset is negated at
    /// random. Range(0, 10000) &gt; 5000 holds for 5001 to 9999, which is 4999 of 10000 draws, so
    /// the flip comes up slightly under half the time.
    /// </summary>
    private Vector3 PlayerOffsetAdder(GameObject BaseObjt)
    {
        Vector3 Retur = PlayerOffset;
        if (BaseObjt.GetComponent<Explore_Movement>())
        {
            Explore_Movement Explorer = BaseObjt.GetComponent<Explore_Movement>();
            if (Explorer.right && Explorer.Over_State != Explore_Movement.Player_States.Fighting ||
                Explorer.EnemyRight && Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                Retur = new Vector3(-Retur.x, Retur.y, Retur.z);
            }
        }
        else if (Random.Range(0, 10000) > 5000)
        {
            Retur = new Vector3(-Retur.x, Retur.y, Retur.z);
        }
        return Retur;
    }
    /// <summary>
    /// Same rules as the overload above, but Righter becomes true only in the player branch. A
    /// random flip for other objects moves the offset without setting Righter.
    /// </summary>
    private Vector3 PlayerOffsetAdder(GameObject BaseObjt, ref bool Righter)
    {
        Vector3 Retur = PlayerOffset;
        if (BaseObjt.GetComponent<Explore_Movement>())
        {
            Explore_Movement Explorer = BaseObjt.GetComponent<Explore_Movement>();
            if (Explorer.right && Explorer.Over_State != Explore_Movement.Player_States.Fighting ||
                Explorer.EnemyRight && Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                Retur = new Vector3(-Retur.x, Retur.y, Retur.z);
                Righter = true;
            }
        }
        else if (Random.Range(0, 10000) > 5000)
        {
            Retur = new Vector3(-Retur.x, Retur.y, Retur.z);
        }
        return Retur;
    }

    /// <summary>
    /// Takes the first boss entry whose Type matches, and the offset stays zero if none does. The x
    /// offset is negated when the player stands to the boss's right in world x. PlayerS must be
    /// set, since its transform is read without a check.
    /// </summary>
    private Vector3 BossOffsetAdderM(GameObject Enem)
    {
        Vector3 Retur = new Vector3();
        BossHealthPointsScript BossScript = Enem.GetComponent<BossHealthPointsScript>();
        for (int T = 0; T < BossOffsets.Count; T++)
        {
            if (BossScript.Boss == BossOffsets[T].Type)
            {
                Retur = BossOffsets[T].Offset;
                break;
            }
        }
        if (BossScript.PlayerS.transform.position.x > Enem.transform.position.x)
        {
            Retur = new Vector3(-Retur.x, Retur.y, Retur.z);
        }
        return Retur;
    }

    /// <summary>
    /// Uses the enemy entry's Offset, which number spawns use. The x offset is negated when the
    /// enemy reports PlayerRight.
    /// </summary>
    private Vector3 EnemOffsetAdderM(GameObject Enem)
    {
        Vector3 Retur = new Vector3();
        EnemyHealthPointsScript EnemScr = Enem.GetComponent<EnemyHealthPointsScript>();
        for (int T = 0; T < EnemOffsets.Count; T++)
        {
            if (EnemScr.TypeOfEnemy == EnemOffsets[T].Type)
            {
                Retur = EnemOffsets[T].Offset;
                break;
            }
        }
        if (EnemScr.PlayerRight)
        {
            Retur = new Vector3(-Retur.x, Retur.y, Retur.z);
        }
        return Retur;
    }
    /// <summary>
    /// Uses BallonOffset instead of Offset and reports the PlayerRight mirror through Righter.
    /// LikesIt is always overwritten with the enemy's Masochist flag, whatever the caller passed
    /// in.
    /// </summary>
    private Vector3 EnemOffsetAdderM(GameObject Enem, ref bool Righter, ref bool LikesIt)
    {
        Vector3 Retur = new Vector3();
        EnemyHealthPointsScript EnemScr = Enem.GetComponent<EnemyHealthPointsScript>();
        for (int T = 0; T < EnemOffsets.Count; T++)
        {
            if (EnemScr.TypeOfEnemy == EnemOffsets[T].Type)
            {
                Retur = EnemOffsets[T].BallonOffset;
                break;
            }
        }
        if (EnemScr.PlayerRight)
        {
            Retur = new Vector3(-Retur.x, Retur.y, Retur.z);
            Righter = true;
        }
        LikesIt = EnemScr.Masochist;
        return Retur;
    }
}
