/*
 * Places a spark animation beside a shield and plays it while the player swings a sword or hammer.
 * Start records once which side of this object the player stands on. Update then re-reads the
 * shield position each frame, offsets the sparks toward that side and plays the matching left or
 * right animation.
 */
using UnityEngine;

public class SparksScript : MonoBehaviour
{
	private Vector3 ShieldPos;
	private Explore_Movement TriggerTot1;
	private tk2dSpriteAnimator TriggerTot2;
	public bool PlayerLeft;
	public bool PlayerRight;
	private tk2dSpriteAnimator Sparkly;

	// Use this for initialization
	private void Start () 
	{
		// The side is fixed at start. If both x positions are equal, neither flag is set, so the
		// sparks never move or play.
		if(GameObject.Find("Main Character(Clone)").transform.position.x < transform.position.x)
		{
			PlayerLeft = true;
		}
		if(GameObject.Find("Main Character(Clone)").transform.position.x > transform.position.x)
		{
			PlayerRight = true;
		}
	}

	// Update is called once per frame
	private void Update () 
	{
		if (Sparkly == null)
		{
			Sparkly = GetComponent<tk2dSpriteAnimator>();
		}

		if (TriggerTot1 == null)
		{
			TriggerTot1 = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
		}
		if (TriggerTot2 == null)
		{
			TriggerTot2 = GameObject.Find("Main Character(Clone)").GetComponent<tk2dSpriteAnimator>();
		}
		ShieldPos = transform.parent.position;
		if (ShieldPos == Vector3.zero)
		{
			ShieldPos = transform.parent.position;
		}
		if (PlayerLeft)
		{
			transform.position = new Vector3(ShieldPos.x - 0.04170084f, ShieldPos.y - 0.02175701f ,-0.30F);
		}
		if (PlayerRight)
		{
			transform.position = new Vector3(ShieldPos.x + 0.04170084f, ShieldPos.y - 0.02175701f ,-0.30F);
		}

		if (TriggerTot1.IsAttacking)
		{
			// The attack flag and one of the four weapon clips must both hold, and Play is called
			// on every such frame.
			if (TriggerTot2.IsPlaying("L Sword") || TriggerTot2.IsPlaying("R Sword") || TriggerTot2.IsPlaying("L Hammer") || TriggerTot2.IsPlaying("R Hammer"))
			{
				if(PlayerLeft)
				{
					Sparkly.Play("Sparks L");
				}
				if(PlayerRight)
				{
					Sparkly.Play("Sparks R");
				}
			}
		}
	}
}
