/*
 * Runs a pooled enemy that drops straight down at a random speed, rolls and hops along the floor
 * toward the far side, then rises until a top height and returns itself to the pool. Update calls
 * UberM, which picks the movement method from CurrState and CurrMoveState; those methods rewrite
 * MoveVect, and FixedUpdate applies it to the Rigidbody. Values is read by index as bounds, speed
 * ranges, spin rates and jump timing, and some entries also hold per-run working values. While
 * Idle, touching a Player-tagged object or another larva calls ExplodeMeM, which hurts and tosses
 * a player in range. When the explosion clip completes, the object is recycled.
 */
using System.Collections.Generic;
using UnityEngine;

public class FuzzyLarvieScr : MonoBehaviour {

 #region Variables

  #region Publics 

   #region Numerics 

    /// <summary>
    /// Read only by index; the code reaches up to index 18 (the downward ray length). Entries 4, 8,
    /// 12 and 13 are overwritten at runtime with the current vertical speed, horizontal speed,
    /// normalized speed factor and next jump time.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>(); 

    public int Damage;

    public float ExplosionRadious;

    public float ExplosionForce;

    public float PreJumpTime;
    
    /// <summary>
    /// ExplodeMeM multiplies this by 100 and compares it with a roll from 0 to 10000, so 25 gives
    /// 2500 and about one explosion in four drops a life pickup.
    /// </summary>
    [Range(0,100)]
    public float LifeDropChance;

   #endregion     

   #region Referenciales

    /// <summary>
    /// Cached on the first OnEnable; every animation call in the class relies on it being set
    /// there.
    /// </summary>
    tk2dSpriteAnimator Minator;

    public AudioClip HintSound;
    
    public AudioClip ExplodingSound;

    public string IdleAnim;

    public string HintAnim;

    public string ExplodingAnim;
  
   #endregion   

  #endregion

 #region Privates

  PlayerTrackingFunctions Trackingtong= new PlayerTrackingFunctions();

  /// <summary>
  /// Landed and Jumped form JumperM's jump cycle, and DowningM resets them to Landed true and
  /// Jumped false on touchdown.
  /// </summary>
  bool Jumped= true,Landed;

  /// <summary>
  /// Written by the movement methods during Update and copied into the Rigidbody velocity during
  /// FixedUpdate.
  /// </summary>
  Vector3 MoveVect;

 #endregion

  #region States

   #region Enumerado

    public enum Staters{
     Idle,
     Exploding
    }

    public enum Directions{
     LeftToRight,
     RightToLeft
    }

    public enum MoveStates{
      Downing,
      AtGround,
      Upping
    }

   #endregion 

   #region Intrinsicos 

    public Staters CurrState;

    public Directions CurrDirection;

    public MoveStates CurrMoveState;

   #endregion 

  #endregion 

 #endregion

 #region Methods 

  /// <summary>
  /// Explodes only while Idle, so contacts after the explosion starts do not restart it; when two
  /// larvae touch, each one's own handler runs.
  /// </summary>
  void OnCollisionEnter(Collision Detektor){

   if (Detektor.gameObject.tag=="Player"){
     if (CurrState==Staters.Idle){
       ExplodeMeM();}
   }  
  else if (Detektor.gameObject.GetComponent<FuzzyLarvieScr>() ){
     if (CurrState==Staters.Idle){
       ExplodeMeM();}
   }

  }

  /// <summary>
  /// Starts the explosion clip and sound, affects at most one player in ExplosionRadious, rolls for
  /// a life drop, then switches to Exploding so FixedUpdate pins the body and UberM hooks the
  /// recycle callback.
  /// </summary>
  public void ExplodeMeM(){
   GetComponent<Rigidbody>().angularVelocity=Vector3.zero;
   Minator.Play(ExplodingAnim);
   Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, ExplodingSound);
   
   // Overlapping colliders are copied into a GameObject array so the loop below can test tags and
   // components.
   Collider[] Cols= Physics.OverlapSphere(transform.position, ExplosionRadious);
   GameObject[] CollGops= new GameObject[Cols.Length];

    for (int i=0;i < Cols.Length;i++){
       CollGops[i]= Cols[i].gameObject;
    }
    
    
    if (CollGops.Length !=0){
      for (int i=0;i < CollGops.Length;i++){
         // Only the first Player-tagged object found is hurt and tossed, because the loop breaks
         // after handling it.
         if (CollGops[i].tag == "Player"){

           #region Player Injurery
            // Damage is skipped while the player is already Tossed, so a player still flying from
            // one blast is not hurt again.
            if (CollGops[i].GetComponent<Explore_Movement>()){
              if (CollGops[i].GetComponent<Explore_Movement>().Over_State!=Explore_Movement.Player_States.Tossed){
                   CollGops[i].GetComponent<PlayerHeatlhScript>().CurrentHealth-=Damage;}       
            }
            #endregion

            #region Player Tossing
             // An open conversation is shut down by disabling its icon, box and dialog components
             // before the player is thrown.
             if (CollGops[i].GetComponent<DialogScript>().enabled){
               CollGops[i].GetComponent<DialogIconScript>().enabled=false;
               CollGops[i].GetComponent<DialogBoxScript>().enabled=false;
               CollGops[i].GetComponent<DialogScript>().enabled=false;
            }
             
             CollGops[i].GetComponent<Explore_Movement>().Over_State= Explore_Movement.Player_States.Tossed;
             // Impulse mode applies the whole push at once, and the 0.1 upwards modifier lifts the
             // push point slightly so the throw gains some upward direction.
             CollGops[i].GetComponent<Rigidbody>().AddExplosionForce(ExplosionForce, transform.position, ExplosionRadious, 0.1f,ForceMode.Impulse);
          
            #endregion
            break;
         }   
       }
    }
   
   if (LifeDropChance*100>=Random.Range(0f,10000f)){
    // The pickup is only spawned when an object with that exact name exists in the scene.
    if (GameObject.Find("Moth Queen Fight Manager")){
     GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().SpawnLifeFab(transform.position);}
   }
   
    CurrState= Staters.Exploding;
  }

  #region On Enable

   /// <summary>
   /// Runs on every spawn from the pool and resets physics, animation, direction and descent speed.
   /// </summary>
   void OnEnable(){
    if (Minator==null){
       Minator=GetComponent<tk2dSpriteAnimator>();}

    GetComponent<Rigidbody>().useGravity=false;
    GetComponent<Rigidbody>().velocity=Vector3.zero;
    Minator.Play(IdleAnim);

    // A spawn within 0.5 of the left bound moves right, and one within 0.5 of the right bound
    // moves left. Between them, CurrDirection keeps whatever value it already had.
    if (transform.position.x <= Values[0].ParamValue + 0.5f){
     CurrDirection= Directions.LeftToRight;
    }
   else if (transform.position.x >= Values[1].ParamValue - 0.5f){
      CurrDirection= Directions.RightToLeft;
     }

     CurrMoveState= MoveStates.Downing;
    
    #region Move Setting  

      Values[4].ParamValue= Random.Range(Values[6].ParamValue, Values[7].ParamValue);
  
      // Maps the chosen speed to 0..1 inside its range, for example range 2..6 and speed 5 giving
      // 0.75, so faster larvae spin proportionally faster.
      Values[12].ParamValue= Mathf.InverseLerp(Values[6].ParamValue, Values[7].ParamValue, Values[4].ParamValue);

      MoveVect = new Vector3(0, -Values[4].ParamValue, 0);

      switch (CurrDirection){

        case Directions.LeftToRight:{
         GetComponent<Rigidbody>().angularVelocity= new Vector3(0,0,Values[5].ParamValue*Values[12].ParamValue);
        }
        break;

        case Directions.RightToLeft:{
         GetComponent<Rigidbody>().angularVelocity= new Vector3(0,0,-Values[5].ParamValue*Values[12].ParamValue);
        }
        break;
      }
     // Freezing X position keeps the descent perfectly vertical, and only rotation about Z stays
     // free.
     GetComponent<Rigidbody>().constraints= RigidbodyConstraints.FreezePositionX| RigidbodyConstraints.FreezeRotationX| RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationY;
     #endregion  
     CurrState=Staters.Idle;
    }

  #endregion

  #region Every Frame Update

   void Update(){
       UberM();
   }

   /// <summary>
   /// Downing and Upping set the whole velocity, but AtGround replaces only x so gravity and jump
   /// impulses keep control of the vertical motion.
   /// </summary>
   void FixedUpdate(){
    switch (CurrState){
     case Staters.Idle:{
      switch (CurrMoveState){

       case MoveStates.Downing:{
        GetComponent<Rigidbody>().velocity=MoveVect;
       }
       break;

       case MoveStates.AtGround:{      
        if (GetComponent<Rigidbody>().velocity.x!=MoveVect.x){
              GetComponent<Rigidbody>().velocity= new Vector3(MoveVect.x, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
         }        
       }
       break;

       case MoveStates.Upping:{
       GetComponent<Rigidbody>().velocity=MoveVect;
       }
       break;
      } 
     }
     break;

     // Zeroing velocity every physics step holds the larva in place while the explosion clip
     // plays.
     case Staters.Exploding:{
      GetComponent<Rigidbody>().velocity=Vector3.zero;
     }
     break;
    }
  }

   #region Uber Methods

    void UberM(){
     switch (CurrState){
     
     #region Idle Section
      case Staters.Idle:{
        IdleAnimsM();
        switch (CurrMoveState){

          #region Downing
            case MoveStates.Downing:{
             DowningM();
            }
            break;
          #endregion

          #region At Ground   
           case MoveStates.AtGround:{
            AtGroundM();
           }
           break;
          #endregion
          
          #region Upping   
            case MoveStates.Upping:{
            UppingM();
           }
           break;
          #endregion

        }
      }
      break;
     #endregion

     #region Exploding Section         
      case Staters.Exploding:{
       ExplodingM();
      }
      break;
     #endregion
     }
    }

    #region Animations

     /// <summary>
     /// Assigned with = rather than +=, so each frame replaces the completion handler instead of
     /// stacking copies.
     /// </summary>
     void IdleAnimsM(){
      Minator.AnimationCompleted= IdleDelgator;
     }

     /// <summary>
     /// Any finished clip, including the hint, falls back to the idle loop while the larva is Idle.
     /// </summary>
     void IdleDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper){
      
      if (CurrState==Staters.Idle){
        Minator.Play(IdleAnim);}
     }

     void ExplodingM(){
      Minator.AnimationCompleted= ExplosionDelgator;
     }

     /// <summary>
     /// Recycling waits for the explosion clip to finish, so the full animation is shown first.
     /// </summary>
     void ExplosionDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper){
      if (CurrState==Staters.Exploding){
        ObjectPool.Recycle<Transform>(transform);}
     }

    #endregion

    #region Moving 

      /// <summary>
      /// Rising reuses the speed and spin factor chosen in MakeRiseM, and the object is pooled once
      /// y reaches the top height in Values[3].
      /// </summary>
      void UppingM(){
       MoveVect = new Vector3(0, Values[4].ParamValue, 0);

      switch (CurrDirection){

        case Directions.LeftToRight:{

         GetComponent<Rigidbody>().angularVelocity= new Vector3(0,0,Values[5].ParamValue*Values[12].ParamValue);
        }
        break;

        case Directions.RightToLeft:{
         GetComponent<Rigidbody>().angularVelocity= new Vector3(0,0,-Values[5].ParamValue*Values[12].ParamValue);
        }
        break;
      }

       if (transform.position.y >= Values[3].ParamValue){
        ObjectPool.Recycle<Transform>(transform);
       }

      }

      /// <summary>
      /// Reaching or passing the far bound for the current direction starts the rise; otherwise the
      /// larva keeps rolling and hopping.
      /// </summary>
      void AtGroundM(){

        switch (CurrDirection){
        
          case Directions.LeftToRight:{
           MoveVect= new Vector3(Values[8].ParamValue, 0 , 0);
           GetComponent<Rigidbody>().angularVelocity= new Vector3(0,0,Values[9].ParamValue*Values[12].ParamValue);
             
            if (transform.position.x >= Values[1].ParamValue){
             MakeRiseM();}  
            else {
            JumperM();}

          } 
          break;

          case Directions.RightToLeft:{
           MoveVect= new Vector3(-Values[8].ParamValue, 0 , 0);
           GetComponent<Rigidbody>().angularVelocity= new Vector3(0,0,-Values[9].ParamValue*Values[12].ParamValue);
            if (transform.position.x <= Values[0].ParamValue){
             MakeRiseM();}
             else {
             JumperM();} 
          }
          break;
        }
      }

      /// <summary>
      /// While Landed, it waits for Values[13]; in the last PreJumpTime before that it plays the
      /// hint, then jumps if the downward ray hits something. While airborne, a ray miss marks
      /// Jumped and the next hit marks Landed and schedules another jump. For example, at time 10
      /// with a delay range of 1..3, the next jump comes between 11 and 13.
      /// </summary>
      void JumperM(){

       if (Landed){     
        if (Time.time >Values[13].ParamValue){     
         if(Physics.Linecast(transform.position, transform.position + (Vector3.down*Values[18].ParamValue))){
           GetComponent<Rigidbody>().AddForce(Vector3.up*Random.Range(Values[16].ParamValue, Values[17].ParamValue), ForceMode.Impulse);
            Jumped=false;
            Landed=false;
         }
        }
       else if (Time.time > Values[13].ParamValue -PreJumpTime){
         // The IsPlaying check keeps the hint sound from restarting every frame during the
         // pre-jump window.
         if (!Minator.IsPlaying(HintAnim)){
          Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, HintSound);
            Minator.Play(HintAnim);} 
         }}

       else if (!Landed){
          if (!Physics.Linecast(transform.position, transform.position + (Vector3.down*Values[18].ParamValue))){
            Jumped=true;
          }

          if ((Jumped)&&(Physics.Linecast(transform.position, transform.position + (Vector3.down*Values[18].ParamValue)))){
            Landed=true;
            Jumped=false;
            Values[13].ParamValue= Time.time + Random.Range(Values[14].ParamValue, Values[15].ParamValue);
          }
       }
      }

      #region Transition Between Moves 

       /// <summary>
       /// Disables gravity, snaps x to the bound so the climb starts exactly at the edge, picks a
       /// new vertical speed and freezes X again before switching to Upping.
       /// </summary>
       void MakeRiseM(){
        GetComponent<Rigidbody>().useGravity=false;
        GetComponent<Rigidbody>().velocity=Vector3.zero;
        Values[4].ParamValue= Random.Range(Values[6].ParamValue, Values[7].ParamValue);
        Values[12].ParamValue= Mathf.InverseLerp(Values[6].ParamValue, Values[7].ParamValue, Values[4].ParamValue);
        MoveVect = new Vector3(0,Values[4].ParamValue,0);  

        switch (CurrDirection){

          case Directions.LeftToRight:{   
           transform.position = new Vector3(Values[1].ParamValue, transform.position.y, transform.position.z);
           GetComponent<Rigidbody>().angularVelocity= new Vector3(0,0,Values[5].ParamValue*Values[12].ParamValue);
          } 
          break;
    
          case Directions.RightToLeft:{
           transform.position =new Vector3 (Values[0].ParamValue, transform.position.y, transform.position.z);
           GetComponent<Rigidbody>().angularVelocity= new Vector3(0,0,-Values[5].ParamValue*Values[12].ParamValue);
          }
          break;
        }
        GetComponent<Rigidbody>().constraints= RigidbodyConstraints.FreezePositionX| RigidbodyConstraints.FreezeRotationX| RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationY;
        CurrMoveState= MoveStates.Upping;
       }

      #endregion      

      /// <summary>
      /// Keeps descending until y drops to the floor height in Values[2]. It then snaps to that
      /// height, picks a horizontal speed from Values[10..11] and recomputes the spin factor for
      /// that range. Finally it turns gravity on, frees X and schedules the first jump.
      /// </summary>
      void DowningM(){
       MoveVect = new Vector3(0, -Values[4].ParamValue, 0);

      switch (CurrDirection){

        case Directions.LeftToRight:{

         GetComponent<Rigidbody>().angularVelocity= new Vector3(0,0,Values[5].ParamValue*Values[12].ParamValue);
        }
        break;

        case Directions.RightToLeft:{
         GetComponent<Rigidbody>().angularVelocity= new Vector3(0,0,-Values[5].ParamValue*Values[12].ParamValue);
        }
        break;
      }

      if (transform.position.y <= Values[2].ParamValue){
        
      transform.position =new Vector3 (transform.position.x, Values[2].ParamValue, transform.position.z);

      Values[8].ParamValue=Random.Range(Values[10].ParamValue, Values[11].ParamValue);
      Values[12].ParamValue= Mathf.InverseLerp(Values[10].ParamValue, Values[11].ParamValue, Values[8].ParamValue);
    
    switch (CurrDirection){
        
   case Directions.LeftToRight:{
      MoveVect= new Vector3(Values[8].ParamValue, 0 , 0);
      GetComponent<Rigidbody>().angularVelocity= new Vector3(0,0,Values[9].ParamValue*Values[12].ParamValue);
   }
   break;

   case Directions.RightToLeft:{
      MoveVect= new Vector3(-Values[8].ParamValue, 0 , 0);
      GetComponent<Rigidbody>().angularVelocity= new Vector3(0,0,-Values[9].ParamValue*Values[12].ParamValue);
   }
   break;
    }  
      Landed=true;
      Jumped=false;
      Values[13].ParamValue= Time.time + Random.Range(Values[14].ParamValue, Values[15].ParamValue);
      GetComponent<Rigidbody>().useGravity=true;
      // FreezePositionX is left out here so the horizontal velocity set in FixedUpdate can move
      // the body.
      GetComponent<Rigidbody>().constraints= RigidbodyConstraints.FreezeRotationX| RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationY;
      CurrMoveState= MoveStates.AtGround;
      }    
     }

    #endregion

   #endregion

  #endregion

 #endregion

}
