/*
 * Follows the player horizontally within clamp limits. When the player enters its trigger, it
 * plays a splash animation and sound and spawns a splash effect at the collider's bottom edge.
 * Standard splashers react only while the player is moving, whereas Always splashers react to
 * every entry.
 */
using UnityEngine;
public class WaterSplashScript : MonoBehaviour {
	public enum SplasherTypes{Standard,Always};

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public float MinHorizontalClamp,MaxHorizontalClamp;

	public GameObject Playerote;

	public AudioClip SplashSound;

	tk2dSpriteAnimator Animatoria;

	public SplasherTypes SplashType;
	void OnTriggerEnter(Collider Torigger){
		if(Torigger.gameObject.tag=="Player"){
			if(Torigger.gameObject.GetComponent<Explore_Movement>()){
				switch(SplashType){
				case SplasherTypes.Standard:
					if(Torigger.gameObject.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Exploring){
						SplashM();
					}
				break;
				case SplasherTypes.Always:
					SplashM();
				break;
				}
			}
			
		}
	}
	void SplashM(){
		Animatoria.Play("Water Splash Enter");
		GetComponent<AudioSource>().PlayOneShot(SplashSound);
		// The splash prefab spawned depends on the loaded scene's name.
		if(Application.loadedLevelName=="Island Salserisimo Scene"){
			Trackingtong.SpawnSalsaSplashFab(new Vector3(transform.position.x,GetComponent<Collider>().bounds.min.y,transform.position.z));
		}else{
			Trackingtong.SpawnWaterSplashFab(new Vector3(transform.position.x,GetComponent<Collider>().bounds.min.y,transform.position.z));
		}
	}
	void Start(){
		Playerote=GameObject.Find("Main Character(Clone)");
		Animatoria=GetComponent<tk2dSpriteAnimator>();
	}

	void Update(){
		// The player is searched for by name on every frame that the reference is missing.
		if(Playerote==null){
			Playerote=GameObject.Find("Main Character(Clone)");
			if(Playerote==null){
				return;
			}
		}
		// Only x changes, clamped between MinHorizontalClamp and MaxHorizontalClamp.
		transform.position=new Vector3(Mathf.Clamp(Playerote.transform.position.x,MinHorizontalClamp,MaxHorizontalClamp),transform.position.y,transform.position.z);
	}

}
