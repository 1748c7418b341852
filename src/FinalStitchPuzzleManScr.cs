/*
 * Puzzle Man's entrance at the end of the final fight. StitchesFinalFightManager switches him on
 * beside the player; he plays Anims[0] (appearing) once and then idles angrily on Anims[1]
 * (AngryIdling), which starts his talk. MakeAttackM sends him at the player: he plays Anims[2]
 * and moves along x at Values[0] per second until he is within Values[1] of the player, where he
 * stops AtPlayer and the manager closes the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalStitchPuzzleManScr : MonoBehaviour
{
	public enum Staters
	{
		Appearing,
		AngryIdling,
		Attacking,
		AtPlayer
	}
	public Staters CurrState;

	/// <summary>
	/// Anims used: 0 appearing, 1 angry idle, 2 attacking.
	/// </summary>
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	/// <summary>
	/// Values used: 0 attack speed, 1 reach distance.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private GameObject PlayerS;
	private tk2dSpriteAnimator Minator;

	void OnEnable()
	{
		Minator = GetComponent<tk2dSpriteAnimator>();
		Trackingtong.PlayerFindingMethod2(ref PlayerS);
		CurrState = Staters.Appearing;
		Minator.Play(Anims[0].Text);
		Minator.AnimationCompleted = AppearedDelgator;
	}

	void AppearedDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		if (CurrState == Staters.Appearing)
		{
			Minator.AnimationCompleted = null;
			Minator.Play(Anims[1].Text);
			CurrState = Staters.AngryIdling;
		}
	}

	public void MakeAttackM()
	{
		Minator.Play(Anims[2].Text);
		CurrState = Staters.Attacking;
	}

	void Update()
	{
		if (CurrState == Staters.Attacking)
		{
			AttackingM();
		}
	}

	void AttackingM()
	{
		float Gap = PlayerS.transform.position.x - transform.position.x;
		if (System.Math.Abs(Gap) <= Values[1].ParamValue)
		{
			CurrState = Staters.AtPlayer;
			return;
		}
		transform.Translate(Vector3.right * (Gap >= 0f ? 1f : -1f) * Values[0].ParamValue * Time.deltaTime, Space.World);
	}
}
