/*
 * Title card of a boss or a scene, drawn with IMGUI while the component is enabled. Each enable
 * plays the card once: it fades in over FadeTime, holds for HoldTime and fades out over FadeTime,
 * drawing TitleTexture in DrawRect under the screen matrix. When the fade-out ends the component
 * disables itself, which is what SceneTitleManagerScr waits for before the title can show again.
 */
using UnityEngine;

public class GeneralBossTitleGuiScr : MonoBehaviour
{
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public Texture2D TitleTexture;
	public Rect DrawRect;
	public int GuiLayer;
	public float FadeTime;
	public float HoldTime;
	private Matrix4x4 Matrixt;
	private enum Staters
	{
		FadingIn, Holding, FadingOut
	}
	private Staters CurrState;
	private float StartTimeHolder;
	private Color GuiColor = Color.white;

	void OnEnable()
	{
		StartTimeHolder = Time.time;
		GuiColor.a = 0f;
		CurrState = Staters.FadingIn;
	}

	void Update()
	{
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		float Passed = Time.time - StartTimeHolder;
		switch (CurrState)
		{
			case Staters.FadingIn:
				// A zero FadeTime shows the card at full alpha at once.
				GuiColor.a = FadeTime > 0f ? Mathf.Clamp01(Passed / FadeTime) : 1f;
				if (Passed >= FadeTime)
				{
					GuiColor.a = 1f;
					StartTimeHolder = Time.time;
					CurrState = Staters.Holding;
				}
				break;
			case Staters.Holding:
				if (Passed >= HoldTime)
				{
					StartTimeHolder = Time.time;
					CurrState = Staters.FadingOut;
				}
				break;
			case Staters.FadingOut:
				GuiColor.a = FadeTime > 0f ? 1f - Mathf.Clamp01(Passed / FadeTime) : 0f;
				if (Passed >= FadeTime)
				{
					GuiColor.a = 0f;
					enabled = false;
				}
				break;
		}
	}

	void OnGUI()
	{
		if (TitleTexture == null)
		{
			return;
		}
		GUI.depth = GuiLayer;
		GUI.matrix = Matrixt;
		GUI.color = GuiColor;
		GUI.DrawTexture(DrawRect, TitleTexture);
	}
}
