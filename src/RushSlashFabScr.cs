/*
 * Places a slash sprite of random size and orientation on the enemy that Explorer last touched,
 * plays its clip and drives a front light from the animation frame. Meanwhile OnGUI covers the
 * screen with the Filter texture for FlashTime seconds. When the clip completes, the object
 * returns itself to the pool, and OnEnable re-rolls everything for the next use.
 */
using UnityEngine;

public class RushSlashFabScr : MonoBehaviour{

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	Explore_Movement Explorer;

	tk2dSprite Spritter; 
	tk2dSpriteAnimator Minator;

	public string[] Anims;

	public Vector3 MinSizer;
	public Vector3 MaxSizer;

	public Vector3 BaseSlash_A_Pos;
	public Vector3 BaseSlash_A_Offset;
	public Vector3 BaseSlash_B_Pos;
	public Vector3 BaseSlash_B_Offset;
	public float MinSlash_C_Rot;
	public float MaxSlash_C_Rot;

	public enum SlashTypes{

		TypeA,
		TypeB,
		TypeC

	}

	public SlashTypes CurrSlash;

	public GameObject FrontLightObjt;
	public float FrontLightIntent;

	public float FlashTime;

	float TimeHolder;

	public enum Staters{

		Slashing,
		AfterSlashing,
		PreSlashing

	}

	public Staters CurrState;

	float Tir;

	public Texture2D Filter;

	public int GuiDepther;

	void OnEnable(){

		// Components are looked up only on the first enable; later enables from the pool reuse
		// them.
		if(Minator == null){

			Explorer = Trackingtong.ExploreFiller(Explorer);

			Spritter = GetComponent<tk2dSprite>();
			Minator = GetComponent<tk2dSpriteAnimator>();

		}

		Tir = Time.time;

		TimeHolder = Tir + FlashTime;

		CurrState = Staters.Slashing;

		// One random value sets both the size between MinSizer and MaxSizer and how far the A or B
		// offset is scaled, so larger slashes sit further out.
		float SlashScale = Random.Range(0f,1f);

		transform.localScale = Vector3.Lerp(MinSizer,MaxSizer,SlashScale);

		Vector3 UsePos = Explorer.TouchedEnemy.transform.position;

		Vector3 PasserYeah;

		UsePos -= Explorer.TouchedEnemy.transform.forward * 0.01f;

		// Cases 0 and 1 give type A, and cases 2 and 3 give type B; the odd case of each pair is
		// mirrored in x by flipping the sprite and negating the x of both offsets. Cases 4 and 5
		// give type C, which stays at the enemy position and gets a random z rotation.
		switch(Trackingtong.RandomizerMethod(6,0,12000)){

		case 0:

			Spritter.FlipX = false;
			Spritter.FlipY = false;

			UsePos += BaseSlash_A_Pos;

			UsePos += BaseSlash_A_Offset * SlashScale;

			transform.rotation = Quaternion.Euler(Vector3.zero);

			CurrSlash = SlashTypes.TypeA;

			break;

		case 1:

			Spritter.FlipX = true;
			Spritter.FlipY = false;

			UsePos += new Vector3(-BaseSlash_A_Pos.x,BaseSlash_A_Pos.y,BaseSlash_A_Pos.z);

			PasserYeah = BaseSlash_A_Offset * SlashScale;

			UsePos += new Vector3(-PasserYeah.x,PasserYeah.y,PasserYeah.z);

			transform.rotation = Quaternion.Euler(Vector3.zero);

			CurrSlash = SlashTypes.TypeA;

			break;

		case 2:

			Spritter.FlipX = false;
			Spritter.FlipY = false;

			UsePos += BaseSlash_B_Pos;

			UsePos += BaseSlash_B_Offset * SlashScale;

			transform.rotation = Quaternion.Euler(Vector3.zero);

			CurrSlash = SlashTypes.TypeB;

			break;

		case 3:

			Spritter.FlipX = true;
			Spritter.FlipY = false;

			UsePos += new Vector3(-BaseSlash_B_Pos.x,BaseSlash_B_Pos.y,BaseSlash_B_Pos.z);

			PasserYeah = BaseSlash_B_Offset * SlashScale;

			UsePos += new Vector3(-PasserYeah.x,PasserYeah.y,PasserYeah.z);

			transform.rotation = Quaternion.Euler(Vector3.zero);

			CurrSlash = SlashTypes.TypeB;

			break;

		case 4:

			Spritter.FlipX = false;
			Spritter.FlipY = false;

			Minator.Play(Anims[2]);

			transform.rotation = Quaternion.Euler(new Vector3(0,0,Random.Range(MinSlash_C_Rot,MaxSlash_C_Rot)));

			CurrSlash = SlashTypes.TypeC;

			break;

		case 5:

			Spritter.FlipX = false;
			Spritter.FlipY = true;

			Minator.Play(Anims[2]);

			transform.rotation = Quaternion.Euler(new Vector3(0,0,Random.Range(MinSlash_C_Rot,MaxSlash_C_Rot)));

			CurrSlash = SlashTypes.TypeC;

			break;

		}

		transform.position = UsePos;

		switch(CurrSlash){

		case SlashTypes.TypeA:

			Minator.Play(Anims[0]);

			break;

		case SlashTypes.TypeB:

			Minator.Play(Anims[1]);

			break;

		case SlashTypes.TypeC:

			Minator.Play(Anims[2]);

			break;

		}

		// The light starts at full intensity; Update then sets it from the current frame.
		FrontLightObjt.GetComponent<Light>().intensity = FrontLightIntent;

		FrontLightObjt.SetActive(true);

	}

	void Update(){

		Tir = Time.time;

		switch(CurrState){

		case Staters.Slashing:

			LightLerpingM(FrontLightObjt.GetComponent<Light>(),FrontLightIntent);

			SlashingM();

			break;

		}

	}

	void OnGUI(){

		// Tir is refreshed in Update, so the flash lasts until the first frame where Time.time
		// reaches TimeHolder.
		if(Tir < TimeHolder){

			GUI.depth = GuiDepther;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Filter);

		}

	}

	void SlashingM(){

		// The handler is assigned with = every frame, replacing any other handler, so completion
		// of the playing clip always recycles this object.
		Minator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(SlashingDelgator);

	}

	void SlashingDelgator(tk2dSpriteAnimator Minatoria,tk2dSpriteAnimationClip Clipper){

		ObjectPool.Recycle<Transform>(transform);

	}

	void LightLerpingM(Light ToMod,float Intent){

		// Frames 0 to 7 ramp the light from 0 up to Intent, and later frames ramp it back down to
		// 0 by the clip's frame count. For example, frame 3 gives 3/7 of Intent, and frame 12 of a
		// 16-frame clip gives half.
		if(Minator.CurrentFrame <= 7){

			ToMod.intensity = Mathf.Lerp(0,Intent,Mathf.InverseLerp(0,7,Minator.CurrentFrame));

		}else{

			ToMod.intensity = Mathf.Lerp(Intent,0,Mathf.InverseLerp(8,Minator.CurrentClip.frames.Length,Minator.CurrentFrame));

		}

	}

}
