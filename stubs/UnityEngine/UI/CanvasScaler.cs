// Stand-in for Unity UI's CanvasScaler: holds the reference resolution; the canvas is not scaled.
namespace UnityEngine.UI
{
	public class CanvasScaler : MonoBehaviour
	{
		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
	}
}
