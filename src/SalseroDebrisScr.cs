/*
 * Launches a debris piece upward at a random slant, waits a random time, then moves it above the
 * player at a random horizontal offset and sends it straight back down. When it touches the player
 * it damages them and tosses them away from the debris. When it lands on ground it spawns dust
 * and, once per launch, may drop a life pickup. A lava pitfall, whether met by trigger or found by
 * a short downward linecast, makes it splash and destroy itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SalseroDebrisScr : MonoBehaviour {

	public enum DebrisStates {Idle, Rising, Falling};
	[SerializeField]
	private GameObject[] Dusters;
    public int Damage;
    public DebrisStates CurrState = DebrisStates.Idle;
	private Vector3 VelVect;

    /// <summary>
    /// Values is read by fixed index: 0 and 1 are the wait range, 2 is the speed, 3 is the
    /// horizontal spread around the player, 4 is the horizontal slant factor, 5 is the value passed
    /// with the toss, 6 is the linecast length, and 7 is the life-drop chance in percent. The list
    /// must therefore hold at least eight entries.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	private bool Lifert;
    private RaycastHit Hitts;
    public LayerMask LineDetekMask;

 private void OnTriggerEnter(Collider Detektor) {
	if(Detektor.gameObject.tag == "Player"){
	 SalserissimoManagerScr ManagerScr = GameObject.Find("Salserissimo Manager").GetComponent<SalserissimoManagerScr>();
     Explore_Movement ExSrc = Detektor.GetComponent<Explore_Movement>();
     // A climbing player is first made to jump through GroundJumpingPressMethod3, and only then is
     // the damage and toss applied.
     if (ExSrc.Over_State == Explore_Movement.Player_States.Climbing) {
     ExSrc.GroundJumpingPressMethod3();
     }
	 // The toss points away from the debris: a player level with it or to its right is sent toward
	 // +x.
	 if(Detektor.gameObject.transform.position.x >= transform.position.x){
	 ManagerScr.PlayerDamageAndToss(Damage, new Vector3(1,0.2f,0), Values[5].ParamValue);
	 }else{
	 ManagerScr.PlayerDamageAndToss(Damage, new Vector3(-1,0.2f,0), Values[5].ParamValue);
	 }
	 ManagerScr.SpawnDebrisParticlesM(transform.position);
	 }else if(Detektor.GetComponent<Collider>().tag == "Floor" || Detektor.GetComponent<Collider>().tag == "Platform" || Detektor.GetComponent<Collider>().tag == "BackPlane" || Detektor.GetComponent<Collider>().tag == "BackPlatform")
			{
                DropSwitchScr SwapTap = Detektor.GetComponent<DropSwitchScr>();
                // Ground that carries a DropSwitchScr gets neither dust nor a life-drop roll.
                if (!SwapTap) {
                SalserissimoManagerScr ManagerScr = GameObject.Find("Salserissimo Manager").GetComponent<SalserissimoManagerScr>();
                ManagerScr.SpawnDebrisParticlesM(transform.position);
                    if(Lifert == false){
                    // The roll falls between 0 and 10000 and is compared with Values[7] times 100,
                    // so Values[7] works as a percentage: 2.5 gives a threshold of 250, which is a
                    // 2.5% chance.
                    float RandomNummer = Random.Range(0f, 10000f);
                        if(RandomNummer < (Values[7].ParamValue * 100)){
                        ManagerScr.SpawnLifeDrop(transform.position);
                        }
                      // Lifert is set even when no pickup spawns, so each launch rolls only once;
                      // OnEnable clears it for the next launch.
                      Lifert = true;
                    }
                }
            } else if (Detektor.gameObject.GetComponent<LavaboardingPitfallScr>()) {
                    // The splash is placed at the debris x, at the lowest y of the pitfall's
                    // collider, and offset 0.01 along z from the pitfall.
                    Detektor.gameObject.GetComponent<LavaboardingPitfallScr>().SpawnSplashPartsM(new Vector3(transform.position.x, Detektor.gameObject.GetComponent<Collider>().bounds.min.y, Detektor.gameObject.transform.position.z + 0.01f));
                    Destroy(gameObject);
                }
 }
 
 void OnEnable () {
 Lifert = false;
 foreach (GameObject Dosta in Dusters) {
        // Unparenting leaves the dust objects where the launch happened instead of carrying them
        // along with the debris.
        Dosta.transform.parent = null;
        Dosta.GetComponent<tk2dSpriteAnimator>().Play();
        }
 transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
 // Rising velocity: y is Values[2], and x is a random factor within ±Values[4] times that speed,
 // so a speed of 10 with a slant of 0.3 gives x between -3 and 3 and y of 10.
 VelVect = new Vector3(Random.Range(-Values[4].ParamValue, Values[4].ParamValue)*Values[2].ParamValue, Values[2].ParamValue, 0);
 CurrState = DebrisStates.Rising;
 StartCoroutine(RiserWaiterR(Random.Range(Values[0].ParamValue, Values[1].ParamValue)));
 }

 void FixedUpdate() {
     // The velocity is overwritten every physics step, so gravity and collisions never bend the
     // path; only VelVect does.
     GetComponent<Rigidbody>().velocity = VelVect;
 }

 void Update() {
     // Only a falling piece is destroyed below y 0; a rising piece may pass below that height.
     if (transform.position.y < 0 && CurrState == DebrisStates.Falling) {
         Destroy(gameObject);
         return;
     }
     // The linecast starts at the bottom centre of the collider and reaches Values[6] units down,
     // so lava is detected just before the piece touches it.
     Vector3 corner = new Vector3(GetComponent<Collider>().bounds.center.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.center.z);
     if (Physics.Linecast(corner, corner + (Vector3.down * Values[6].ParamValue), out Hitts, LineDetekMask.value)) {
         if (Hitts.collider.gameObject.GetComponent<LavaboardingPitfallScr>()) {
             Hitts.collider.gameObject.GetComponent<LavaboardingPitfallScr>().SpawnSplashPartsM(Hitts.point);
             Destroy(gameObject);
         }
     }
 }
 
 void UberM() {
     switch (CurrState) {
         case DebrisStates.Idle :
         
         break;
         case DebrisStates.Rising :
         
         break;
         case DebrisStates.Falling :
         
         break;
     }
 }
 IEnumerator RiserWaiterR(float Waiter) {
 yield return new WaitForSeconds(Waiter);
 GameObject PlayerS = GameObject.FindGameObjectWithTag("Player");
 // y is kept and z is fixed at -0.092, so the piece reappears at its risen height directly over a
 // point near the player.
 transform.position = new Vector3(PlayerS.transform.position.x + Random.Range(-Values[3].ParamValue, Values[3].ParamValue), transform.position.y, -0.092f);
 // Enabling the collider here is what lets the falling piece register hits.
 GetComponent<Collider>().enabled = true;
 VelVect = new Vector3(Random.Range(-Values[4].ParamValue, Values[4].ParamValue) * Values[2].ParamValue, -Values[2].ParamValue, 0);
 CurrState = DebrisStates.Falling;
 }
}
