/*
 * Each frame, while this enemy's animator plays LeftIdle or LeftRun, calls Play with "Door Dust L"
 * on RightSmoke's animator. While it plays RightRun or RightIdle, it calls Play with "Door Dust R"
 * on LeftSmoke's animator, repeating the call on every such frame.
 */
using UnityEngine;
public class EnemyBackSmoke : MonoBehaviour
{
	private void Start()
	{
		this.Anim = base.GetComponent<tk2dSpriteAnimator>();
	}

	private void Update()
	{
		if (this.Anim.IsPlaying(this.LeftIdle) || this.Anim.IsPlaying(this.LeftRun))
		{
			this.RightSmoke.GetComponent<tk2dSpriteAnimator>().Play("Door Dust L");
		}
		if (this.Anim.IsPlaying(this.RightRun) || this.Anim.IsPlaying(this.RightIdle))
		{
			this.LeftSmoke.GetComponent<tk2dSpriteAnimator>().Play("Door Dust R");
		}
	}

	public GameObject RightSmoke;

	public GameObject LeftSmoke;

	public string LeftIdle;

	public string LeftRun;

	public string RightIdle;

	public string RightRun;

	private tk2dSpriteAnimator Anim;
}
