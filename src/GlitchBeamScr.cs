/*
 * Runs a damaging beam that appears at a sphere, sweeps to one side and fades, then deactivates
 * itself. Each activation goes through three timed phases, Starting, Sweeping and Receding. Each
 * phase maps the current time between StartTimeHolder and MaxTimeHolder to a 0 to 1 progress value
 * that drives scale, rotation and position. The sweep direction comes from the sphere handler's
 * hand position, and the turn follows the player's current rotation. Touching the beam damages and
 * pushes the player only once per activation. At the end the sphere handler is set to Shrinking.
 */
using UnityEngine;

public class GlitchBeamScr : MonoBehaviour
{
    /// <summary>
    /// The beam starts at this transform and keeps its position relative to it; the transform's
    /// BeamSpherePosHandler is read for the hand position and told when the beam is done.
    /// </summary>
    public Transform SphererTrans;

    private BeamSpherePosHandler SphereScr;
    private Vector3 StartPos;
    public int Damage;
    public float PushForce;
     private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    /// <summary>
    /// Start and end times of the current phase; the InverseLerp between them gives the phase
    /// progress.
    /// </summary>
    private float MaxTimeHolder;
    private float StartTimeHolder;
    public float StartingTime;
    public float Deepth;
    public float MinWidth;
    public float MaxWidth;
    /// <summary>
    /// Width picked at random between MinWidth and MaxWidth on each activation and kept for every
    /// phase.
    /// </summary>
    private float WidthHolder;
    public float StartingHeigh;
    public float StartingDist;
    public float EndHeigh;
    public float EndDist;
    public float MinSweepTime;
    public float MaxSweepTime;
    /// <summary>
    /// SideHelp and HeighHelp set how large the sideways and downward offsets in the middle of the
    /// sweep become.
    /// </summary>
    public float SideHelp;
    public float HeighHelp;
    public AudioClip StartingSound;
    public AudioClip IdleSound;
    public Staters CurrState;
    public enum Staters
    {
        Starting,
        Sweeping,
        Receding
    }
    /// <summary>
    /// Cleared in OnEnable and set by the first hit, so each activation damages the player at most
    /// once.
    /// </summary>
    private bool Damaged;
    private void OnTriggerEnter(Collider Detektor)
    {
       if(Detektor.gameObject.tag == "Player")
       {
           DamagePlayerM(Detektor.gameObject, Damage, PushForce);
       }
    }

    private void OnTriggerStay(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            DamagePlayerM(Detektor.gameObject, Damage, PushForce);
        }
    }
     private void DamagePlayerM(GameObject Objt, int Damage, float Force)
    {
       if(!Damaged)
       {
           // Pushes the player away from the beam's centre along the normalized line between them.
           Trackingtong.PlayerDamageAndToss(Objt, Mathf.RoundToInt(Damage), (Objt.transform.position - transform.position).normalized, Force);
           Damaged = true;
       }
    }
    /// <summary>
    /// Resets the beam each time it is activated: zero scale, placed at the sphere with no
    /// rotation, a new random width and a Starting phase that lasts StartingTime seconds.
    /// </summary>
    private void OnEnable()
    {
        Damaged = false;
        if(SphereScr == null)
        {
            SphereScr = SphererTrans.GetComponent<BeamSpherePosHandler>();
        }
        transform.localScale = Vector3.zero;
        transform.position = SphererTrans.position;
        transform.rotation = Quaternion.Euler(Vector3.zero);
        StartPos = transform.position;
        WidthHolder = Random.Range(MinWidth, MaxWidth);
         StartTimeHolder = Time.time;;
        MaxTimeHolder = StartTimeHolder + (StartingTime);
        Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), StartingSound);
        CurrState = Staters.Starting;



    }
    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    private void UberM()
    {
        if(PlayerS == null)
        {
            // Until the player is found, no phase runs and the beam stays at zero scale, because
            // the phases read the player's rotation.
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            return;
        }
        if(Explorer == null)
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        switch(CurrState)
        {
            case Staters.Starting:
            StartingM();
            break;
            case Staters.Sweeping:
            SwepingM();
            break;
            case Staters.Receding:
            RecedingM();
            break;
        }
    }
    /// <summary>
    /// Lasts one second, as set in SwepingM: the width shrinks from WidthHolder to 0, while the
    /// height stays at EndHeigh and the position does not change.
    /// </summary>
    private void RecedingM()
    {
        float Time_H = Time.time;
        if(Time_H > MaxTimeHolder)
        {
           //Returns
            SphereScr.CurrState = BeamSpherePosHandler.Staters.Shrinking;
            // Deactivating ends Update calls, and the next activation starts again through
            // OnEnable.
            gameObject.SetActive(false);
        }
        else
        {
         float LerAmt = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Time_H);
         Vector3 MyEurlers2 = transform.localRotation.eulerAngles;
         Vector3 RelEuler = new Vector3();
         // This table must match the end pose in SwepingM, or the beam would snap to another tilt
         // as the recede begins. If the hand position is neither Back0 nor Back180, RelEuler stays
         // at zero.
         switch(SphereScr.HandScr.PooserState)
         {
             case PuzzleFightManagerScr.PuzzlePositions.Back0:
             //We do what we did before
             switch(Explorer.CurrRott)
             {
                 case Explore_Movement.PlayerRotts.Normal0:
                 MyEurlers2 = new Vector3(MyEurlers2.x, 0, MyEurlers2.z);
                 RelEuler = new Vector3(90, 0, MyEurlers2.z);
                 break;
                 case Explore_Movement.PlayerRotts.Left90:
                 MyEurlers2 = new Vector3(MyEurlers2.x, 90, MyEurlers2.z);
                  RelEuler = new Vector3(MyEurlers2.x, 0, 90);
                  break;
                  case Explore_Movement.PlayerRotts.Back180:
                  MyEurlers2 = new Vector3(MyEurlers2.x, 180, MyEurlers2.z);
                  RelEuler = new Vector3(90, 0, MyEurlers2.z);
                  break;
                  case Explore_Movement.PlayerRotts.Right270:
                  MyEurlers2 = new Vector3(MyEurlers2.x, 270, MyEurlers2.z);
                   RelEuler = new Vector3(MyEurlers2.x, 0, -90);
                  break;
             }
             break;
             case PuzzleFightManagerScr.PuzzlePositions.Back180:
             switch(Explorer.CurrRott)
             {
                 case Explore_Movement.PlayerRotts.Normal0:
                 MyEurlers2 = new Vector3(MyEurlers2.x, 0, MyEurlers2.z);
                 RelEuler = new Vector3(90, 0, MyEurlers2.z);
                 break;
                 case Explore_Movement.PlayerRotts.Left90:
                 MyEurlers2 = new Vector3(MyEurlers2.x, 90, MyEurlers2.z);
                  RelEuler = new Vector3(MyEurlers2.x, 0, -90);
                  break;
                  case Explore_Movement.PlayerRotts.Back180:
                  MyEurlers2 = new Vector3(MyEurlers2.x, 180, MyEurlers2.z);
                  RelEuler = new Vector3(90, 0, MyEurlers2.z);
                  break;
                  case Explore_Movement.PlayerRotts.Right270:
                  MyEurlers2 = new Vector3(MyEurlers2.x, 270, MyEurlers2.z);
                   RelEuler = new Vector3(MyEurlers2.x, 0, 90);
                  break;
             }
             break;
         }
         transform.localRotation = Quaternion.Euler(new Vector3(RelEuler.x, MyEurlers2.y, RelEuler.z));
         transform.localScale = new Vector3(Mathf.Lerp(WidthHolder, 0,  LerAmt), EndHeigh, Deepth);
        }
    }

    /// <summary>
    /// Tilts the beam from upright to its end pose and moves it along the sweep direction over a
    /// random time from MinSweepTime to MaxSweepTime. It then hands over to Receding for a fixed
    /// one second.
    /// </summary>
    private void SwepingM()
    {
        float Time_H = Time.time;
        if(Time_H > MaxTimeHolder)
        {
            //Change Phase
            StartTimeHolder = Time_H;
           MaxTimeHolder = StartTimeHolder + 1;
           CurrState = Staters.Receding;
        }
        else
        {
         float LerAmt = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Time_H);
         Vector3 MyEurlers2 = transform.localRotation.eulerAngles;
         Vector3 Forward_S = new Vector3();
         Vector3 RelEuler = new Vector3();
         // Back0 sweeps toward -z and Back180 toward +z. For Left90 and Right270, the sign of the
         // z tilt is also swapped between the two positions.
         switch(SphereScr.HandScr.PooserState)
         {
             case PuzzleFightManagerScr.PuzzlePositions.Back0:
             //We do what we did before
             Forward_S = Vector3.back;
             switch(Explorer.CurrRott)
             {
                 case Explore_Movement.PlayerRotts.Normal0:
                 MyEurlers2 = new Vector3(MyEurlers2.x, 0, MyEurlers2.z);
                 RelEuler = new Vector3(90, 0, MyEurlers2.z);
                 break;
                 case Explore_Movement.PlayerRotts.Left90:
                 MyEurlers2 = new Vector3(MyEurlers2.x, 90, MyEurlers2.z);
                  RelEuler = new Vector3(MyEurlers2.x, 0, 90);
                  break;
                  case Explore_Movement.PlayerRotts.Back180:
                  MyEurlers2 = new Vector3(MyEurlers2.x, 180, MyEurlers2.z);
                  RelEuler = new Vector3(90, 0, MyEurlers2.z);
                  break;
                  case Explore_Movement.PlayerRotts.Right270:
                  MyEurlers2 = new Vector3(MyEurlers2.x, 270, MyEurlers2.z);
                   RelEuler = new Vector3(MyEurlers2.x, 0, -90);
                  break;
             }
             break;
             case PuzzleFightManagerScr.PuzzlePositions.Back180:
             Forward_S = Vector3.forward;
             switch(Explorer.CurrRott)
             {
                 case Explore_Movement.PlayerRotts.Normal0:
                 MyEurlers2 = new Vector3(MyEurlers2.x, 0, MyEurlers2.z);
                 RelEuler = new Vector3(90, 0, MyEurlers2.z);
                 break;
                 case Explore_Movement.PlayerRotts.Left90:
                 MyEurlers2 = new Vector3(MyEurlers2.x, 90, MyEurlers2.z);
                  RelEuler = new Vector3(MyEurlers2.x, 0, -90);
                  break;
                  case Explore_Movement.PlayerRotts.Back180:
                  MyEurlers2 = new Vector3(MyEurlers2.x, 180, MyEurlers2.z);
                  RelEuler = new Vector3(90, 0, MyEurlers2.z);
                  break;
                  case Explore_Movement.PlayerRotts.Right270:
                  MyEurlers2 = new Vector3(MyEurlers2.x, 270, MyEurlers2.z);
                   RelEuler = new Vector3(MyEurlers2.x, 0, 90);
                  break;
             }
             break;
         }
     Vector3 Vertial = new Vector3(0, MyEurlers2.y, 0);
     // Each frame, the rotation is blended from upright, keeping only the yaw, to the end tilt, so
     // at progress 0.5 the beam is tilted halfway.
     transform.localRotation = Quaternion.Euler(Vector3.Lerp(Vertial, new Vector3(RelEuler.x, MyEurlers2.y, RelEuler.z), LerAmt));
     //We scle
     transform.localScale = new Vector3(WidthHolder, Mathf.Lerp(StartingHeigh, EndHeigh, LerAmt), Deepth);


     //We change Pos

     Vector3 PosIg = new Vector3();
     Vector3 Ugh = new Vector3();
     Vector3 ForwardVect = Forward_S * Mathf.Lerp(0, EndDist, LerAmt);
     // The two halves form a bump that starts at 0, peaks at half the helper value and returns to
     // 0. For example, with HeighHelp 1 the down offset is 0.25 at t=0.25, 0.5 at t=0.5 and 0.25
     // at t=0.75.
     if(LerAmt <= 0.5f)
     {
        PosIg = Vector3.down * Mathf.Lerp(0, HeighHelp, LerAmt);
        Ugh = -Forward_S * Mathf.Lerp(0, SideHelp, LerAmt);
     }
     else
     {
         PosIg = Vector3.down * Mathf.Lerp(HeighHelp, 0, LerAmt);
        Ugh = -Forward_S * Mathf.Lerp(SideHelp, 0, LerAmt);
     }
     // Starts StartingDist below the sphere, where Starting left the beam, and rises to the
     // sphere's height by the end of the sweep.
     Vector3 PosHelp = Vector3.down * Mathf.Lerp(StartingDist, 0, LerAmt);
     transform.position = SphererTrans.position + PosHelp + ForwardVect + Ugh + PosIg;
        }

        // After the one-shot start sound ends, the idle clip loops whenever the source is silent.
        if(!GetComponent<AudioSource>().isPlaying)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), IdleSound);
        }
    }

    /// <summary>
    /// Grows the beam from zero to its full width, StartingHeigh and Deepth, and lowers it
    /// StartingDist below the sphere. With StartingDist 2 at progress 0.5, it sits 1 unit down.
    /// </summary>
    private void StartingM()
    {
      float Time_H = Time.time;
      if(Time_H > MaxTimeHolder)
      {
          //This takes you to the sweeping phase
          StartPos = transform.position;
          StartTimeHolder = Time_H;
          // The sweep length is random on each activation and lies between MinSweepTime and
          // MaxSweepTime.
          MaxTimeHolder = StartTimeHolder + Random.Range(MinSweepTime, MaxSweepTime);
          CurrState = Staters.Sweeping;

      }
      else
      {
          float LerAmt = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Time_H);
          transform.localScale = new Vector3(Mathf.Lerp(0, WidthHolder, LerAmt),
          Mathf.Lerp(0, StartingHeigh, LerAmt),
          Mathf.Lerp(0, Deepth, LerAmt));
          Vector3 RelPos = SphererTrans.position + (Vector3.down *(StartingDist * LerAmt));
          //We make this thing's eulers follow the player's rotation
          Vector3 MyEurlers = transform.localRotation.eulerAngles;
          // Only the yaw follows the player's rotation; the x and z angles are kept as they are,
          // and OnEnable sets them to zero.
          switch(Explorer.CurrRott)
          {
              case Explore_Movement.PlayerRotts.Normal0:
              transform.localRotation = Quaternion.Euler(MyEurlers.x, 0, MyEurlers.z);
              break;
              case Explore_Movement.PlayerRotts.Left90:
              transform.localRotation = Quaternion.Euler(MyEurlers.x, 90, MyEurlers.z);
              break;
              case Explore_Movement.PlayerRotts.Back180:
              transform.localRotation = Quaternion.Euler(MyEurlers.x, 180, MyEurlers.z);
              break;
              case Explore_Movement.PlayerRotts.Right270:
              transform.localRotation = Quaternion.Euler(MyEurlers.x, 270, MyEurlers.z);
              break;
          }
          // Shifts the beam 0.05 along the sphere's forward axis during Starting only; the sweep
          // places it from the sphere's position without this offset.
          RelPos += (SphererTrans.forward * 0.05f);


          transform.position = RelPos;

      }
      if(!GetComponent<AudioSource>().isPlaying)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), IdleSound);
        }
    }
}
