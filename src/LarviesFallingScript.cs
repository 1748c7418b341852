/*
 * A falling larva enemy. While airborne, it plays a falling clip that faces the player by x and
 * shifts sideways away from a player within CorrectingOffset. Touching a floor-like surface plays
 * the landing clip and sound and sets TouchDown. When that clip completes, the larva is tagged
 * "Enemy", switches to an idle clip, enables EnemyHealthPointsScript and disables itself.
 * FixedUpdate zeroes the velocity axes chosen by NegateX and NegateY.
 */
using UnityEngine;
using System.Collections;

public class LarviesFallingScript : MonoBehaviour
{
	public string FallingLeft;
	public string FallingRight;
	public string LandingLeft;
	public string LandingRight;

	public AudioClip LandingSound;

	public bool TouchDown;


	private GameObject Player;
	private tk2dSpriteAnimator Animals;

	public bool NegateX;
	private float Exer;
	public bool NegateY;
	private float Eyer;

	public float Waiter;

	public float CorrectingSpeed;
	public float CorrectingOffset;

	void OnCollisionEnter(Collision Dector)
	{
		// Only these four surface tags count as ground; other collisions are ignored.
		if(!enabled)
		{
			return;
		}
		if(Dector.gameObject.tag == "Floor" || Dector.gameObject.tag == "Platform" || Dector.gameObject.tag == "BackPlane" || Dector.gameObject.tag == "BackPlatform")
		{

			// When the x values are equal, the second test picks the left clip.
			if(Player.transform.position.x > transform.position.x)
			{
				Animals.Play(LandingRight);
			}
			if(Player.transform.position.x <= transform.position.x)
			{
				Animals.Play(LandingLeft);
			}
			TouchDown = true;
			GetComponent<AudioSource>().PlayOneShot(LandingSound);
		}
	}

	// Use this for initialization
	void Start () 
	{
		Animals = GetComponent<tk2dSpriteAnimator>();
		// Player is looked up by object name once; Update reads its position every frame, so it
		// must exist by then.
		Player = GameObject.Find("Main Character(Clone)");
		TouchDown = false;
	}

	void FallingDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		if(TouchDown)
		{
			gameObject.tag = "Enemy";
			if(GameObject.FindGameObjectWithTag("Player").transform.position.x > transform.position.x)
			{
				Animals.Play("Larvie R Idle");
			}else
			{
				Animals.Play("Larvie L Idle");
			}

			// Control passes to the health script, and disabling this component stops its Update
			// and FixedUpdate.
			GetComponent<EnemyHealthPointsScript>().enabled = true;
			enabled = false;
		}

	}
	
	void FixedUpdate()
	{
		// Each branch also zeroes z velocity; with both flags false, velocity is not touched.
		if(NegateX == true && NegateY == false)
		{
			GetComponent<Rigidbody>().velocity = new Vector3(0,GetComponent<Rigidbody>().velocity.y,0);
		}
		if(NegateX == false && NegateY == true)
		{
			GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x,0,0);
		}
		if(NegateX == true && NegateY == true)
		{
			GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
		}
	}

	IEnumerator FinishClipper(float Timertor)
	{
		yield return new WaitForSeconds(Timertor);
		gameObject.tag = "Enemy";
		GetComponent<EnemyHealthPointsScript>().enabled = true;
		StopAllCoroutines();
		this.enabled = false;
	}
	

	// Update is called once per frame
	void Update () 
	{
		if(TouchDown == false)
		{
			if(Player.transform.position.x > transform.position.x)
			{
				Animals.Play(FallingRight);
			}
			if(Player.transform.position.x <= transform.position.x)
			{
				Animals.Play(FallingLeft);
			}
		}

		// Both branches install the same handler, so it is set on every frame after touchdown.
		if(TouchDown == true)
		{
			if(Player.transform.position.x > transform.position.x)
			{
				Animals.AnimationCompleted =  FallingDelegate;
			}
			if(Player.transform.position.x <= transform.position.x)
			{
				Animals.AnimationCompleted =  FallingDelegate;
			}
		}

		if(TouchDown == false)
		{
			// Example: with offset 2, larva x 0 and player x 1.5, the larva moves left at
			// CorrectingSpeed units per second until the gap passes 2.
			if(Player.transform.position.x > transform.position.x && Player.transform.position.x <= transform.position.x + CorrectingOffset)
			{
				transform.Translate(Vector3.left * CorrectingSpeed* Time.deltaTime);

			}

			if(Player.transform.position.x <= transform.position.x && Player.transform.position.x >= transform.position.x - CorrectingOffset)
			{
				transform.Translate(Vector3.right * CorrectingSpeed* Time.deltaTime);

			}
		}
	}
}
