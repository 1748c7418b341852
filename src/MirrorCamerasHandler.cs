/*
 * Each frame, enables one of two mirror cameras depending on which side of this object's x the
 * player is on. At or right of it, the right camera gets HiValue depth; left of it, the left
 * camera does. The other camera gets LowValue and is disabled.
 */
using UnityEngine;

public class MirrorCamerasHandler : MonoBehaviour
{
	public int LowValue;
	public int HiValue;
	public Camera RightCamera;
	public Camera LeftCamera;
	private GameObject PlayerS;

	private PlayerTrackingFunctions Trackingtong= new PlayerTrackingFunctions();

	//Update is called once per frame
	private void Update()
	{
		this.CamerasCullerControl();
	}

	private void CamerasCullerControl()
	{
		if (this.PlayerS == null)
		{
			this.PlayerS = this.Trackingtong.PlayerFindingMethod(this.PlayerS);
		}
		else
		{
			if (this.PlayerS.transform.position.x >= transform.position.x)
			{
				// The depth check makes the swap run once per side change rather than every frame.
				if (this.RightCamera.depth != this.HiValue)
				{
					this.LeftCamera.depth = this.LowValue;
					this.LeftCamera.enabled = false;
					this.RightCamera.depth = this.HiValue;
					this.RightCamera.enabled = true;
				}
			}
			else
			{
				if (this.RightCamera.depth != this.LowValue)
				{
					this.LeftCamera.depth = this.HiValue;
					this.LeftCamera.enabled = true;
					this.RightCamera.depth = this.LowValue;
					this.RightCamera.enabled = false;
				}
			}
		}
	}
}
