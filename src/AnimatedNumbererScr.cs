/*
 * Floating number sprite that, on enable, takes its colour, grows from zero to MaxSizer, drifts
 * upward, then shrinks to MinSizer. At the end it either deactivates or returns itself to the
 * object pool. Each phase lasts a random time between its Min and Max fields. UberM turns the
 * elapsed fraction of the current window into a 0..1 value that drives the size interpolation, and
 * each phase method sets the next window when its own expires. The sprite also keeps its yaw
 * matched to the player's.
 */
using UnityEngine;

public class AnimatedNumbererScr : MonoBehaviour {
	public enum Staters{Starting,Floating,Shrinking};
	public Staters CurrState;
	public enum ObjtTypes{SingleObjt,RecycleObjt}
	public ObjtTypes TypeOfObjt;
	private Transform PlayFormer;
	public Vector3 MinSizer;
	public Vector3 MaxSizer;
	private Vector3 EndSize;
	private Vector3 StartSize;
	public float FloatSpeed;
	public float MinStartTime;
	public float MaxStartTime;
	public float MinFloatTime;
	public float MaxFloatTime;
	public float MinShrinkTime;
	public float MaxShrinkTime;
	private float StartTimeHolder;
	private float MaxTimeHolder;
	private float Tir;
	private float Lerper;
	public bool SpecialColor;
	public Color Colorer;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnEnable(){
		if (SpecialColor) {
			// This local copies the Colorer field, so the special case is the chosen colour, made opaque.
			Color Colorer = this.Colorer;
			Colorer.a = 1f;
			GetComponent<tk2dSprite> ().color = Colorer;
		} else {
			GetComponent<tk2dSprite> ().color = GameObject.FindWithTag ("Item Database").GetComponent<NumberersSpawnerScr> ().CurrColor;		
		}
		// BootingM reads this zero scale as the starting size of the grow phase.
		transform.localScale = Vector3.zero;

		BootingM ();
	}

	void Update () {
		UberM ();
	}

	private void UberM(){
		RottCheckingM ();
		Tir = Time.time;
		// InverseLerp clamps to 0..1: with a window from 10 to 10.5 s, at 10.25 s this is 0.5 and
		// the scale sits halfway between StartSize and EndSize.
		Lerper = Mathf.InverseLerp (StartTimeHolder, MaxTimeHolder, Tir);
		switch (CurrState) {
		case Staters.Starting:
			StartingM ();
			break;
		case Staters.Floating:
			FloatingM ();
			break;
		case Staters.Shrinking:
			ShrinkingM ();
			break;
		}
	}
	private void RottCheckingM(){
		if (PlayFormer == null ) {
			PlayFormer = Trackingtong.PlayerFindingMethod3 ().transform;
		} else {
			// Only the player's Y rotation is copied; this object keeps its own X and Z.
			if (transform.rotation.eulerAngles.y != PlayFormer.rotation.eulerAngles.y) {
				transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x , PlayFormer.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
			}
		}
	}
	private void ShrinkingM(){
		ResizingM (StartSize, EndSize);

		if (Tir > MaxTimeHolder) { 
			switch (TypeOfObjt) {
			case ObjtTypes.SingleObjt:
				gameObject.SetActive (false);
				break;
			case ObjtTypes.RecycleObjt:
				ObjectPool.Recycle<Transform> (transform);
				break;
			}
		}
	}
	private void FloatingM(){
		transform.Translate(transform.up * FloatSpeed * Time.deltaTime);

		if (Tir > MaxTimeHolder) {
			StartTimeHolder = Tir;
			MaxTimeHolder = StartTimeHolder + Random.Range (MinShrinkTime, MaxShrinkTime);
			// EndSize still holds MaxSizer here, so shrinking starts from full size.
			StartSize = EndSize;
			EndSize = MinSizer;
			CurrState = Staters.Shrinking;
		}
	}
	private void StartingM(){
		ResizingM (StartSize, EndSize);

		if (Tir > MaxTimeHolder) {
			StartTimeHolder = Tir;
			MaxTimeHolder = StartTimeHolder + Random.Range (MinFloatTime, MaxFloatTime);
			CurrState = Staters.Floating;
		}
	}
	private void ResizingM(Vector3 From, Vector3 To){
		Vector3 FuckedSize = Vector3.Lerp (From, To, Lerper); 
		transform.localScale = FuckedSize;
	}
	private void BootingM(){
		StartSize = transform.localScale;
		EndSize = MaxSizer;
		Tir = Time.time;
		StartTimeHolder = Tir;
		MaxTimeHolder = StartTimeHolder + Random.Range (MinStartTime, MaxStartTime);
		CurrState = Staters.Starting;
	}
}
