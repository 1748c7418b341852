/*
 * Forces the player into state Other whenever the given dialog component is enabled, and can play
 * a facing-based pose. It first finds the player over the first frames, then caches its
 * components.
 */
using UnityEngine;

public class ChangeInterToOther : MonoBehaviour 
{
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private tk2dSpriteAnimator Amminator;
	public string[] SpecialAnim;
	public DialogScript Dialogger;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();

	private void Update()
	{
		if (PlayerS == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}
		else
		{
			if (Explorer == null)
			{
				Amminator = PlayerS.GetComponent <tk2dSpriteAnimator> ();
				Explorer = PlayerS.GetComponent <Explore_Movement> ();
			}
			else
			{
				// The check against Other makes this run once per change; SpecialAnim[0] is played
				// when facing left and [1] otherwise, so a non-empty array needs two entries.
				if (Dialogger.enabled && Explorer.Over_State != Explore_Movement.Player_States.Other)
				{
					Explorer.Over_State = Explore_Movement.Player_States.Other;
					if (SpecialAnim.Length != 0)
					{
						if (Explorer.left)
							Amminator.Play (SpecialAnim[0]);
						else
							Amminator.Play (SpecialAnim[1]);
					}
				}
			}
		}
	}
}
