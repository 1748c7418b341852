/*
 * Animates the combat talk prompt from the secondary input's x axis, read each frame from the
 * shared input listener. While the axis is past 0.5 the pressed clip plays. After a press has
 * happened the talked clip plays, and before one the untalked clip plays. Re-enabling the prompt
 * resets it to untalked.
 */
using UnityEngine;

public class CombatTalkIconScr : MonoBehaviour
{
	tk2dSpriteAnimator Minator;
	public string UntalkedAnim;
	public string TalkedAnim;
	public string PressedAnim;
	public bool Pressed;
	public enum AnimStaters{PlayingNew, PlayingOld, PlayPressed}
	public AnimStaters CurrAnimState;

	void OnEnable()
	{
		if(Minator == null)
		{
			Minator = GetComponent<tk2dSpriteAnimator>();
		}

		Pressed = false;
	}

	void Update()
	{
		StatesMakerM();

		switch(CurrAnimState)
		{
		case AnimStaters.PlayingNew:
			MakeMinatorPlayM(UntalkedAnim);
			break;
		case AnimStaters.PlayingOld:
			MakeMinatorPlayM(TalkedAnim);
			break;
		case AnimStaters.PlayPressed:
			MakeMinatorPlayM(PressedAnim);
			break;
		}
	}

	void StatesMakerM()
	{
		if(NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x > 0.5f)
		{
			if(!Pressed)
			{
				Pressed = true;
			}


			CurrAnimState = AnimStaters.PlayPressed;
		}
		else
		{
			if(Pressed)
			{
				CurrAnimState = AnimStaters.PlayingOld;
			}
			else
			{
				CurrAnimState = AnimStaters.PlayingNew;
			}


		}
	}

	void MakeMinatorPlayM(string ToPlay)
	{
		// Play is only called when the clip is not already running, so calling this every frame
		// does not restart the animation.
		if(!Minator.IsPlaying(ToPlay))
		{
			Minator.Play(ToPlay);
		}
	}



}
