/*
 * While Moving, walks the kid left at a slightly randomized speed, looping a sound and a walk
 * animation. Once its x drops below TargetX, it stops the sound, plays the idle clip and switches
 * to Idle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinalKidsMoverScr : MonoBehaviour
{
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	tk2dSpriteAnimator Minator;
	public string MovingAnim;
	public string IdleAnim;
	public float TargetX;
	public float MoveSpeed;
	public enum Staters
	{
		Moving,Idle
	}
	public Staters CurrState;
	public AudioClip MovingSound;    

	void Start()
	{
		// A speed varied by up to 5 percent lets kids started together spread apart.
		MoveSpeed*=Random.Range(0.95f,1.05f);
		Minator=GetComponent<tk2dSpriteAnimator>();
		Minator.Play(IdleAnim);
	}

	void Update()
	{
		switch (CurrState)
		{
			case Staters.Moving:
				// Movement is toward negative x, so a TargetX to the right of the start stops the
				// kid on its first Moving frame.
				if (transform.position.x<TargetX)
				{
					Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
					Minator.Play(IdleAnim);
					CurrState=Staters.Idle;
				}
				else
				{
					// The loop starts only when the source is silent, so it is not restarted every
					// frame.
					if (!GetComponent<AudioSource>().isPlaying) Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), MovingSound);
					Trackingtong.MakeAnimPlay(Minator,MovingAnim);
					transform.Translate(Vector3.left*Time.deltaTime*MoveSpeed);
				}
				break;
		}
	}
}
