/*
 * Lets the player's candle companion, Mr Handy, light, refill from and be refilled by a wall lamp,
 * saves whether the lamp is lit, and weakens certain enemies inside its glow. The trigger
 * callbacks decide what should happen and set one of three flags: Litting, Charging or Feeding.
 * Update then runs the matching job each frame until Mr Handy reaches the lamp or the player
 * leaves. While the lamp is off, only a box collider is active; once it is on, only a sphere
 * collider is active, and that sphere is the glow that affects ghosts and the knight boss.
 * Lighting the last of the ten lower-floor lamps plays a sound and passes this lamp's dialogs to
 * the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class GhostLampScript : MonoBehaviour
{
    /// <summary>
    /// Used here to find Mr Handy through its manager and to play the lighting and final sounds.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// PlayerPrefs key for this lamp: Start reads it (1 means lit, 0 means unlit) and
    /// BeingLitMethod writes 1 to it.
    /// </summary>
    public string LampPref;
    public GameObject LampFire;
    /// <summary>
    /// Point Mr Handy must fly to; Start sets it from the fire's position.
    /// </summary>
    private Vector3 LittingVector;
    /// <summary>
    /// Litting, Charging and Feeding each mark a pending job for Update, which checks them in that
    /// order, so at most one job runs per frame.
    /// </summary>
    private bool Litting;
    private bool Charging;
    private bool Feeding;
    /// <summary>
    /// Found by name in the trigger callbacks and cached, so it can still hold a value after the
    /// player has left.
    /// </summary>
    private GameObject MrHandyMan;
    /// <summary>
    /// Mr Handy must get at least this close to LittingVector for lighting or refilling to finish.
    /// </summary>
    public float DiffForLit;
    /// <summary>
    /// When set, Start clears this lamp's saved state on every run, so the lamp always begins
    /// unlit.
    /// </summary>
    public bool Testing;
    public AudioClip LittingSound;
    public AudioClip FinalLitSound;


    /// <summary>
    /// Decides which collider CollsManagingMethod enables and which branch each trigger callback
    /// takes.
    /// </summary>
    public LampStates CurrLampState;
    /// <summary>
    /// Only LowerFloorLamps has a final-lamp check; HeroesRoadLamps does nothing extra.
    /// </summary>
    public LampGroups LampGroup;
    public enum LampGroups
    {
        LowerFloorLamps,
        HeroesRoadLamps

    }
    public enum LampStates
    {
        On,
        Off
    }

    /// <summary>
    /// Starts the job that fits the lamp's state and the candle's remaining life, and applies the
    /// glow's effect to enemies that enter it.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            MrHandyMan = GameObject.Find("Mr Handy");
            switch(CurrLampState)
            {
                case LampStates.On:
                    //Doesnt litten
                    if(MrHandyMan != null)
                    {
                        // The candle is out, so Mr Handy is sent to the lamp to relight it;
                        // LittingCandleMethod finishes the job when he arrives.
                        if(MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime <= 0)
                        {
                            MrHandyMan.GetComponent<MrHandyCharacterScript>().LittinVector = LittingVector;
                            MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.LittingCandles;
                            Charging = true;
                        }
                        else if(MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime > 0)
                        {
                            // The candle still burns, so it is topped up in place by
                            // CandleFeedingMethod with no trip to the lamp.
                            MrHandyMan.GetComponent<MrHandyCharacterScript>().Charging = true;
                            Feeding = true;

                        }
                    }
                    break;
                case LampStates.Off:
                    // An unlit lamp can only be lit by a burning candle whose primary light is
                    // active in the hierarchy.
                    if(MrHandyMan != null && MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime > 0 && MrHandyMan.GetComponent<MrHandyCharacterScript>().PrimaryLightObject.activeInHierarchy)
                    {
                        MrHandyMan.GetComponent<MrHandyCharacterScript>().LittinVector = LittingVector;
                        MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.LittingCandles;
                        Litting = true;
                    }
                    break;
            }
        }
        // Enemies are only affected while the lamp is on, which is also the only time the sphere
        // glow collider is enabled.
        if(Detektor.gameObject.tag == "Enemy")
        {
            if(CurrLampState == LampStates.On)
            {
                GameObject Enem = Detektor.gameObject;
                //We check to see if its a ghost
                if(Enem.GetComponent<EnemyHealthPointsScript>())
                {
                    if(Enem.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost
                    || Enem.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
                    {
                      // Marks the ghost as inside a lamp's glow; OnTriggerExit clears the mark.
                      Enem.GetComponent<EnemyHealthPointsScript>().LampBounds = true;
                    }
                }
                //else we check its the knight boss
                else if(Enem.GetComponent<BossHealthPointsScript>())
                {
                 BossHealthPointsScript Boss_Script =   Enem.GetComponent<BossHealthPointsScript>();
                 if(Boss_Script.Boss == BossHealthPointsScript.TypesOfBosses.GhostKnight
                 || Boss_Script.Boss == BossHealthPointsScript.TypesOfBosses.KnightPiece)
                 {
                     // The knight loses its defence while inside the glow; OnTriggerExit restores
                     // it.
                     if(Boss_Script.Defending)
                     {
                         Boss_Script.Defending = false;
                     }
                 }

                }

            }
        }
    }
    /// <summary>
    /// Runs the same checks on every physics step, so a player who is already standing in the
    /// trigger is still served if the candle runs out or gets relit.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
         if(Detektor.gameObject.tag == "Player")
        {
            switch(CurrLampState)
            {
                case LampStates.On:
                    // Skipped while Feeding, so the Find and setup do not repeat every step during
                    // a refill.
                    if(!Feeding)
                    {
                        MrHandyMan = GameObject.Find("Mr Handy");
                        if(MrHandyMan != null)
                        {
                            //Doesnt litten
                            if(MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime <= 0)
                            {
                                // Mr Handy is already flying to a lamp, so his target and state
                                // are left as they are.
                                if(MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState == MrHandyCharacterScript.MrHandyStates.LittingCandles)
                                {

                                }
                                else
                                {
                                    MrHandyMan.GetComponent<MrHandyCharacterScript>().LittinVector = LittingVector;
                                    MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.LittingCandles;
                                    Charging = true;
                                }
                            }
                            else if(MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime > 0)
                            {
                                MrHandyMan.GetComponent<MrHandyCharacterScript>().Charging = true;
                                Feeding = true;

                            }
                        }
                    }
                    break;
                case LampStates.Off:
                    // While the lamp stays off, Mr Handy is sent back toward it on every step for
                    // as long as the conditions hold.
                    MrHandyMan = GameObject.Find("Mr Handy");
                    if(MrHandyMan != null && MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime > 0 && MrHandyMan.GetComponent<MrHandyCharacterScript>().PrimaryLightObject.activeInHierarchy)
                    {
                        MrHandyMan.GetComponent<MrHandyCharacterScript>().LittinVector = LittingVector;
                        MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.LittingCandles;
                        Litting = true;
                    }
                    break;
            }
        }
        if(Detektor.gameObject.tag == "Enemy")
        {
            if(CurrLampState == LampStates.On)
            {
                GameObject Enem = Detektor.gameObject;
                //We check to see if its a ghost
                if(Enem.GetComponent<EnemyHealthPointsScript>())
                {
                    if(Enem.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost
                    || Enem.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
                    {
                        // Unlike the enter path, ghosts with BeatableGhost set are not marked
                        // here.
                        if(!Enem.GetComponent<EnemyHealthPointsScript>().BeatableGhost)
                      {
                      Enem.GetComponent<EnemyHealthPointsScript>().LampBounds = true;
                      }
                    }
                }
                //else we check its the knight boss
                else if(Enem.GetComponent<BossHealthPointsScript>())
                {
                 BossHealthPointsScript Boss_Script =   Enem.GetComponent<BossHealthPointsScript>();
                 if(Boss_Script.Boss == BossHealthPointsScript.TypesOfBosses.GhostKnight
                 || Boss_Script.Boss == BossHealthPointsScript.TypesOfBosses.KnightPiece)
                 {
                     if(Boss_Script.Defending)
                     {
                         Boss_Script.Defending = false;
                     }
                 }

                }

            }
        }

    }
    /// <summary>
    /// Stops the refill and clears Mr Handy's Charging flag using the cached reference.
    /// </summary>
    private void OnTriggerExit(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            //We stop feeding
            if(Feeding)
            {
                Feeding = false;
            }
            if(MrHandyMan != null)
            {
                MrHandyMan.GetComponent<MrHandyCharacterScript>().Charging = false;
            }
        }
        if(Detektor.gameObject.tag == "Enemy")
        {
            // Enemy exits are handled only while the lamp is on, so an enemy's mark is never
            // undone from an unlit lamp.
            if(CurrLampState == LampStates.On)
            {
                GameObject Enem = Detektor.gameObject;
                //We check to see if its a ghost
                if(Enem.GetComponent<EnemyHealthPointsScript>())
                {
                    if(Enem.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost
                    || Enem.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
                    {
                      Enem.GetComponent<EnemyHealthPointsScript>().LampBounds = false;
                    }
                }
                //else we check its the knight boss
                else if(Enem.GetComponent<BossHealthPointsScript>())
                {
                 BossHealthPointsScript Boss_Script =   Enem.GetComponent<BossHealthPointsScript>();
                 if(Boss_Script.Boss == BossHealthPointsScript.TypesOfBosses.GhostKnight
                 || Boss_Script.Boss == BossHealthPointsScript.TypesOfBosses.KnightPiece)
                 {
                     if(!Boss_Script.Defending)
                     {
                         Boss_Script.Defending = true;
                     }
                 }

                }

            }
        }
    }
    /// <summary>
    /// Restores the saved lit state and computes the flight target before the first Update runs.
    /// </summary>
    private void Start()
    {
        if(Testing)
        {PlayerPrefs.SetInt(LampPref, 0);}
        // The fire's x is kept, y is lowered by 0.1 and z is fixed; for example, a fire at (4, 2,
        // 0.5) gives (4, 1.9, 0.092).
        LittingVector = new Vector3(LampFire.transform.position.x, LampFire.transform.position.y - 0.1f, 0.092f);
        // PlayerPrefs returns 0 for a missing key, so a lamp that was never saved starts unlit;
        // any other stored value leaves the Inspector state and the fire untouched.
        if(PlayerPrefs.GetInt(LampPref) == 1)
        {CurrLampState = LampStates.On;
            LampFire.SetActive(true);
        }
        else if(PlayerPrefs.GetInt(LampPref) == 0)
        {
            CurrLampState = LampStates.Off;
            LampFire.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs before the jobs, so a lamp lit this frame swaps its collider on the next frame.
        CollsManagingMethod();
        if(Litting)
        {
            BeingLitMethod();
        }
        else if(Charging)
        {
            LittingCandleMethod();
        }
        else if(Feeding)
        {
            CandleFeedingMethod();
        }
    }
    /// <summary>
    /// Keeps exactly one trigger shape active for each state: the box while off and the sphere glow
    /// while on.
    /// </summary>
    private void CollsManagingMethod()
    {
        //The idea is that were going to manage what the colliders are gonna do, because while its on your biubble and when its on your ram,
        // different things are going to happen
        switch(CurrLampState)
        {
            case LampStates.On:
         if(GetComponent<BoxCollider>().enabled)
         {
             GetComponent<BoxCollider>().enabled = false;
         }
         if(!GetComponent<SphereCollider>().enabled)
         {
             GetComponent<SphereCollider>().enabled = true;
         }
         break;
         case LampStates.Off:
         if(!GetComponent<BoxCollider>().enabled)
         {
             GetComponent<BoxCollider>().enabled = true;
         }
         if(GetComponent<SphereCollider>().enabled)
         {
             GetComponent<SphereCollider>().enabled = false;
         }
         break;
        }
    }
    /// <summary>
    /// Adds 3 to the candle's life on each frame it is below MaxCandleLife; at 60 frames per second
    /// that is 180 per second. It also checks the glow sphere for the player.
    /// </summary>
    private void CandleFeedingMethod()
    {
         if(MrHandyMan != null)
         {
             MrHandyCharacterScript MrH = MrHandyMan.GetComponent<MrHandyCharacterScript>();
             if(MrH.CandleLifeTime < MrH.MaxCandleLife)
             {
                 MrH.CandleLifeTime += 3;
             }
             if(Feeding)
             {
              // Uses the sphere collider's own radius, so feeding ends once no Player-tagged
              // collider overlaps the glow, even if no exit event arrives.
              Collider[] Necktie = Physics.OverlapSphere(transform.position, GetComponent<SphereCollider>().radius);

              bool NoPlayer = true;

              for(int i = 0; i < Necktie.Length; i++)
              {
                  if(Necktie[i].tag == "Player")
                  {
                      NoPlayer = false;
                      break;
                  }
              }
              if(NoPlayer)
              {
                  Feeding = false;
              }}
         }
    }
    /// <summary>
    /// Relights an empty candle: once Mr Handy is within DiffForLit, he is refilled to his maximum,
    /// his target is cleared and he goes back to following the player. The lamp's own state does
    /// not change.
    /// </summary>
    private void LittingCandleMethod()
    {
        float Stanger = Vector3.Magnitude(MrHandyMan.transform.position - LittingVector);
        if(Stanger <= DiffForLit)
        {
            MrHandyMan.GetComponent<MrHandyCharacterScript>().LittinVector = Vector3.zero;
            MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime = MrHandyMan.GetComponent<MrHandyCharacterScript>().MaxCandleLife;
            MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
            Charging = false;
        }
    }
    /// <summary>
    /// Lights this lamp once Mr Handy arrives: it refills him, saves the lit state, shows the fire
    /// and plays the sound. If no reference is cached, the first call only fetches him from the
    /// manager, and the distance check starts on the next frame.
    /// </summary>
    private void BeingLitMethod()
    {
        if(MrHandyMan == null)
        {
  MrHandyMan = Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy;
        }
        else
        {
            float Stanger = Vector3.Magnitude(MrHandyMan.transform.position - LittingVector);
        if(Stanger <= DiffForLit)
        {
            MrHandyMan.GetComponent<MrHandyCharacterScript>().LittinVector = Vector3.zero;
            MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime = MrHandyMan.GetComponent<MrHandyCharacterScript>().MaxCandleLife;
            MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
            // Saved before CheckIfFinalGroupLampM runs, so this lamp's own key already reads 1
            // during that check.
            PlayerPrefs.SetInt(LampPref, 1);
            CurrLampState = LampStates.On;
            LampFire.SetActive(true);
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, LittingSound);
            CheckIfFinalGroupLampM();
            Litting = false;
        }
        }
    }

    /// <summary>
    /// Runs once, right after this lamp is lit.
    /// </summary>
    private void CheckIfFinalGroupLampM()
    {
       switch(LampGroup)
       {
           case LampGroups.LowerFloorLamps:
           bool IsLast = true;
           // Requires each of the keys GhostLamp1 through GhostLamp10 to equal 1; one unlit key
           // stops the sound and the dialog.
           for(int i = 1; i <= 10; i++)
           {
               if(PlayerPrefs.GetInt("GhostLamp" + (i)) != 1)
               {IsLast = false;}
           }
           if(IsLast)
           {
               // Only a lamp that carries a DialogScript starts the final dialog, so the last lamp
               // to be lit has no effect unless it has one.
               if(GetComponent<DialogScript>())
               {
                   Trackingtong.PlayOneShotOnSecondary(FinalLitSound);
                        //We hand the lamp's dialogs over to the player
                        GameObject player = GameObject.FindGameObjectWithTag("Player");
                        // Puts the player into Interacting, copies this lamp's dialogs to the
                        // player's DialogScript and enables that script to start them.
                        player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
                        player.GetComponent<DialogScript>().Dialogs = GetComponent<DialogScript>().Dialogs;
                        player.GetComponent<DialogScript>().ProgressType = DialogScript.DialogProgressTypes.NormalPress;
                        player.GetComponent<DialogScript>().enabled = true;
                        player.GetComponent<DialogScript>().ProgressType = DialogScript.DialogProgressTypes.NormalPress;

               }
           }
           break;
           case LampGroups.HeroesRoadLamps:
           break;
       }
    }
}
