/*
 * Each frame, places the left and right mirrors on a pair of neighbouring points from one of two
 * lists, picked by whether the player is above this object. The pair is the one whose x range
 * holds the player, or the first or last pair when the player is beyond either end. Each mirror
 * keeps its own z.
 */
using UnityEngine;

public class MirrorsPosManagerScr : MonoBehaviour
{
	//added to the the mirror room's sides
	//alters mirrors positions based on first entered door position
	//so mirrors will be positioned accordingly
	//rest of the objects will implement through checker and adapt themselves for Mirrors position 
	public GameObject LeftMirror;
	public GameObject RightMirror;
	public Vector2[] UpHallwayPos;
	public Vector2[] DownHallwayPos;
	private GameObject PlayerS;

	private PlayerTrackingFunctions Trackingtong= new PlayerTrackingFunctions();

	//Start is called before the first frame update
	private void Start()
	{}

	//Update is called once per frame
	private void Update()
	{
		this.MirrorPosSelectingM();
	}

	private void MirrorPosSelectingM()
	{
		if (this.PlayerS == null)
		{
			this.Trackingtong.PlayerFindingMethod2(ref PlayerS);
		}
		else
		{
			if (this.PlayerS.transform.position.y > this.transform.position.y)
			{
				this.MirrorsPositioningM(this.UpHallwayPos);
			}
			else
			{
				this.MirrorsPositioningM(this.DownHallwayPos);
			}
		}
	}

	/// <summary>
	/// Points must be in ascending x for the ranges to work. Example with x values 0, 10, 20: a
	/// player at 15 matches pair 1, putting the mirrors on points 1 and 2; at -3 the first pair is
	/// used, and at 25 the last.
	/// </summary>
	private void MirrorsPositioningM(Vector2[] Poosers)
	{
		// With fewer than two points the loop never runs and the mirrors stay put.
		for (int i = 0; i < Poosers.Length - 1; i++)
		{
			float MidderPos = Mathf.Lerp(Poosers[i].x, Poosers[i + 1].x, 0.5f);
			if (i == 0 && this.PlayerS.transform.position.x < Poosers[i].x)
			{
				Vector3 A = new Vector3(Poosers[i].x, Poosers[i].y, LeftMirror.transform.position.z);
				Vector3 B = new Vector3(Poosers[i + 1].x, Poosers[i + 1].y, RightMirror.transform.position.z);
				// Positions are written only when they differ, so a still player causes no
				// transform changes.
				if (LeftMirror.transform.position != A)
				{
					LeftMirror.transform.position = A;
				}
				if (RightMirror.transform.position != B)
				{
					RightMirror.transform.position = B;
					// Both return and break end the method here, since nothing follows the loop.
					return;
				}
				else
				{
					break;
				}
			}
			else
			{
				if (i == Poosers.Length - 2 && this.PlayerS.transform.position.x > Poosers[i + 1].x)
				{
					Vector3 A = new Vector3(Poosers[i].x, Poosers[i].y, LeftMirror.transform.position.z);
					Vector3 B = new Vector3(Poosers[i + 1].x, Poosers[i + 1].y, RightMirror.transform.position.z);
					if (LeftMirror.transform.position != A)
					{
						LeftMirror.transform.position = A;
					}
					if (RightMirror.transform.position != B)
					{
						RightMirror.transform.position = B;
						return;
					}
					else
					{
						break;
					}
				}
				else
				{
					// A player exactly on an inner point's x matches no range, so the mirrors keep
					// their last placement.
					if (this.PlayerS.transform.position.x > Poosers[i].x && this.PlayerS.transform.position.x < Poosers[i + 1].x)
					{
						if (this.PlayerS.transform.position.x >= MidderPos)
						{
							Vector3 A = new Vector3(Poosers[i].x, Poosers[i].y, LeftMirror.transform.position.z);
							Vector3 B = new Vector3(Poosers[i + 1].x, Poosers[i + 1].y, RightMirror.transform.position.z);
							if (LeftMirror.transform.position != A)
							{
								LeftMirror.transform.position = A;
							}
							if (RightMirror.transform.position != B)
							{
								RightMirror.transform.position = B;
								return;
							}
							else
							{
								break;
							}
						}
						else
						{
							Vector3 A = new Vector3(Poosers[i].x, Poosers[i].y, LeftMirror.transform.position.z);
							Vector3 B = new Vector3(Poosers[i + 1].x, Poosers[i + 1].y, RightMirror.transform.position.z);
							if (LeftMirror.transform.position != A)
							{
								LeftMirror.transform.position = A;
							}
							if (RightMirror.transform.position != B)
							{
								RightMirror.transform.position = B;
								return;
							}
							else
							{
								break;
							}
						}
					}
				}
			}
		}
	}
}
