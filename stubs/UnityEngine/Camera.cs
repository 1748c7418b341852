// Stand-in for Unity's Camera: holds its projection settings and converts between world and screen
// points with plain orthographic or perspective math over the whole screen; nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public sealed class Camera : Behaviour
	{
		float aspectValue;
		bool aspectSet;

		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float depth;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderTexture targetTexture;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled)
					{
						return camera;
					}
				}
				return null;
			}
		}

		// The enabled cameras on active objects.
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> found = new List<Camera>();
				foreach (Camera camera in (Camera[])FindObjectsOfType(typeof(Camera)))
				{
					if (camera.enabled)
					{
						found.Add(camera);
					}
				}
				return found.ToArray();
			}
		}

		// Width over height: the target's (texture or screen) unless set.
		public float aspect
		{
			get
			{
				if (aspectSet)
				{
					return aspectValue;
				}
				return (float)PixelWidth() / PixelHeight();
			}
			set
			{
				aspectValue = value;
				aspectSet = true;
			}
		}

		public void ResetAspect()
		{
			aspectSet = false;
		}

		// Draws the view into the target: nothing is drawn.
		public void Render()
		{
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = HalfHeightAt(local.z);
			float halfWidth = halfHeight * aspect;
			float x = (local.x / halfWidth + 1f) * 0.5f * PixelWidth();
			float y = (local.y / halfHeight + 1f) * 0.5f * PixelHeight();
			return new Vector3(x, y, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = HalfHeightAt(position.z);
			float halfWidth = halfHeight * aspect;
			float x = (position.x / PixelWidth() * 2f - 1f) * halfWidth;
			float y = (position.y / PixelHeight() * 2f - 1f) * halfHeight;
			return transform.position + transform.rotation * new Vector3(x, y, position.z);
		}

		// Half the view's height at that distance in front of the camera.
		float HalfHeightAt(float distance)
		{
			if (orthographic)
			{
				return orthographicSize;
			}
			return distance * (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
		}

		int PixelWidth()
		{
			return targetTexture != null ? targetTexture.width : Screen.width;
		}

		int PixelHeight()
		{
			return Math.Max(1, targetTexture != null ? targetTexture.height : Screen.height);
		}
	}
}
