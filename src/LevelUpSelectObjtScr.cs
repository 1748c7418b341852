/*
 * Moves a level-up choice sprite along a fixed slot relative to the Player-tagged object. It also
 * plays one of three animations, picked by its sprite state. On enable it appears OffscreenOffset
 * above its idle slot and eases down into it. Update recomputes the target from the player's
 * current position every frame, so the sprite trails a moving player. Other scripts drive it by
 * setting CurrPosState and CurrSpriteState. The leaving states end in Quitted, which deactivates
 * the object on the following frame.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class LevelUpSelectObjtScr : MonoBehaviour
{
	GameObject PlayerS;
	public Vector3 IdlePos;
	public Vector3 ChosenPos;
	Vector3 PlayerPos;
	public float MoveSpeed;
	public float OffscreenOffset;

	tk2dSpriteAnimator Minator;
	public string IdleAnim;
	public string SelectedAnim;
	public string ChosenAnim;

	public SpriteStaters CurrSpriteState;
	public PosStaters CurrPosState;

	void OnEnable ()
	{
		// PlayerS doubles as a first-enable marker, so the animator and player lookups run once
		// even though OnEnable runs on every reactivation.
		if(PlayerS == null)
		{
			Minator = GetComponent<tk2dSpriteAnimator>();
			PlayerS = GameObject.FindWithTag("Player");
		}

		PlayerPos = PlayerS.transform.position;
		transform.position = PlayerPos + IdlePos + (Vector3.up * OffscreenOffset);

		CurrSpriteState = SpriteStaters.Unselected;
		CurrPosState = PosStaters.GoingToStart;
	}

	void Update ()
	{
		PlayerPos = PlayerS.transform.position;
		AnimsOnStateMakerM();
		switch(CurrPosState)
		{
			case PosStaters.GoingToStart:
				MoveToPosM(PlayerPos + IdlePos,PosStaters.AtStart);
			break;

			// Settled states keep targeting their own slot, so the sprite stays attached to the
			// player instead of stopping.
			case PosStaters.AtStart:
				MoveToPosM(PlayerPos + IdlePos,PosStaters.AtStart);
			break;

			case PosStaters.ToChosen:
				MoveToPosM(PlayerPos + ChosenPos,PosStaters.AtChosen);
			break;

			case PosStaters.AtChosen:
				MoveToPosM(PlayerPos + ChosenPos,PosStaters.AtChosen);
			break;

			case PosStaters.LeavingFromStart:
				MoveToPosM(PlayerPos + IdlePos + (Vector3.up * OffscreenOffset),PosStaters.Quitted);
			break;

			case PosStaters.LeavingFromChosen:
				MoveToPosM(PlayerPos + ChosenPos + (Vector3.up * OffscreenOffset),PosStaters.Quitted);
			break;

			case PosStaters.Quitted:
				gameObject.SetActive(false);
			break;
		}
	}

	void AnimsOnStateMakerM()
	{
		switch(CurrSpriteState)
		{
			case SpriteStaters.Unselected:
				MakeMinatorPlay(IdleAnim);
			break;

			case SpriteStaters.Selected:
				MakeMinatorPlay(SelectedAnim);
			break;

			case SpriteStaters.Chosen:
				MakeMinatorPlay(ChosenAnim);
			break;
		}
	}

	void MakeMinatorPlay(string ToPlay)
	{
		// Checking IsPlaying keeps the per-frame call from restarting the clip on every frame.
		if(!Minator.IsPlaying(ToPlay))
		{
			Minator.Play(ToPlay);
		}
	}

	void MoveToPosM(Vector3 TargetPos, PosStaters StateToMake)
	{
		Vector3 Posit = transform.position;
		// Only x and y are tested, against a 0.005 band, and z is ignored. Lerp with MoveSpeed as
		// a per-frame fraction gives an eased approach: with MoveSpeed 0.1 and a 1 unit gap, the
		// gap is 0.9 after one frame and 0.81 after two, so arrival time depends on frame rate.
		if(Posit.x >= TargetPos.x - 0.005f && Posit.x <= TargetPos.x + 0.005f && Posit.y >= TargetPos.y - 0.005f && Posit.y <= TargetPos.y + 0.005f)
		{
			CurrPosState = StateToMake;
		}

		else
		{
			transform.position = Vector3.Lerp(Posit, TargetPos, MoveSpeed);
		}
	}

	public enum PosStaters
	{
		GoingToStart,
		AtStart,
		ToChosen,
		AtChosen,
		LeavingFromStart,
		LeavingFromChosen,
		Quitted,
	}

	public enum SpriteStaters
	{
		Unselected,
		Selected,
		Chosen,
	}
}
