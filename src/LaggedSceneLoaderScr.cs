/*
 * A loading screen that fades a centred animated icon and label in over a full-screen filter. It
 * then holds, polling the "CanLoadScenes" preference every CheckEveryFrames frames, and once that
 * preference is 1 it fades out and loads the scene named in "LaggedToLoadScene". Icon frames cycle
 * every PerFrameTime seconds, whatever the fade state. Start picks black or white mode and calls
 * the accelerate helpers; Holding calls the matching decelerate helpers before fading out. In
 * white mode, four shifted black copies are drawn under the icon and label as an outline.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaggedSceneLoaderScr : MonoBehaviour
{

	public List<IconAndRectBuild> Textures = new List<IconAndRectBuild>();

	private Explore_Movement Explorer;

	public int CheckEveryFrames;
	private int FramesHolder;

	public float PerFrameTime;
	private float FrameTimeHolder;

	public Color Colort;

	public float FadeSpeed;
	public float BorderOffset;
	public int GuiDepther;
	private Matrix4x4 Matrixt;
	private int CurrText;
	public Texture2D Filter;
	[Range(0, 1)] public float OppacityFrac;
	public string LoadingText;
	public Rect TextRect;
	public GUIStyle LettersFormat;

	public enum FiltertModes{Black, White};
	public FiltertModes FiltertMode;

	public enum Staters{FadingIn, Holding, FadingOut, Faded};
	public Staters CurrState;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();



	void Start () 
	{
		// The mode returned by the helper overrides the value set in the Inspector.
		FiltertMode = Trackingtong.FilterModeGetterM();

		CurrText = 0;
		Trackingtong.ScreenMatrixAdjuster (ref Matrixt);

		// The first poll of CanLoadScenes comes CheckEveryFrames frames after Start.
		FramesHolder = Time.frameCount + CheckEveryFrames;
		FrameTimeHolder = Time.time + PerFrameTime;
		Colort.a = 0;
		if(Trackingtong.PlayerFindingMethod3() != null)
		{
			Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
		}
		Trackingtong.AccelerateCommittingM();
		Trackingtong.AccelerateSavingM();
		CurrState = Staters.FadingIn;
	}
	

	void Update () 
	{
		FadeManagingM();
		TextureManagingM();
	}

	void OnGUI ()
	{
		GUI.depth = GuiDepther;
		// The backdrop is drawn with the identity matrix so it covers the whole screen; Matrixt is
		// applied afterwards for the icon and text.
		GUI.matrix = Matrix4x4.identity;
		switch(FiltertMode)
		{
		case FiltertModes.Black:
			GUI.color = Color.black;
			break;
		case FiltertModes.White:
			GUI.color = Color.white;
			break;
		}
		// The filter is drawn fully opaque; only the icon and label fade with Colort.
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Filter);
		GUI.matrix = Matrixt;
		
		if(FiltertMode == FiltertModes.White)
		{
			Color Black = Color.black;

			Black.a = Colort.a;
			GUI.color = Black;
			// Four copies are shifted right, left, down and up by BorderOffset. Every frame uses
			// Textures[0]'s rectangle, so all icon frames share one size and position.
			GUI.DrawTexture (Trackingtong.RectOffsetsAdderM(Trackingtong.CenteredRectTurnerM(Textures [0].Recter), BorderOffset, 0), Textures [CurrText].Texturer);
			GUI.DrawTexture (Trackingtong.RectOffsetsAdderM(Trackingtong.CenteredRectTurnerM(Textures [0].Recter),-BorderOffset, 0), Textures [CurrText].Texturer);
			GUI.DrawTexture (Trackingtong.RectOffsetsAdderM(Trackingtong.CenteredRectTurnerM(Textures [0].Recter), 0, BorderOffset), Textures [CurrText].Texturer);
			GUI.DrawTexture (Trackingtong.RectOffsetsAdderM(Trackingtong.CenteredRectTurnerM(Textures [0].Recter), 0,-BorderOffset), Textures [CurrText].Texturer);
			Black.a *= OppacityFrac;
			GUI.color = Black;
			GUI.Label(Trackingtong.RectOffsetsAdderM(Trackingtong.CenteredRectTurnerM(TextRect), BorderOffset, 0), LoadingText, LettersFormat);
			GUI.Label(Trackingtong.RectOffsetsAdderM(Trackingtong.CenteredRectTurnerM(TextRect), -BorderOffset, 0), LoadingText, LettersFormat);
			GUI.Label(Trackingtong.RectOffsetsAdderM(Trackingtong.CenteredRectTurnerM(TextRect), 0, BorderOffset), LoadingText, LettersFormat);
			GUI.Label(Trackingtong.RectOffsetsAdderM(Trackingtong.CenteredRectTurnerM(TextRect), 0, -BorderOffset), LoadingText, LettersFormat);
		
		}

		GUI.color = Colort;


		GUI.DrawTexture (Trackingtong.CenteredRectTurnerM(Textures[0].Recter), Textures[CurrText].Texturer);
		// Text alpha is scaled by OppacityFrac; for example, Colort.a 0.8 with OppacityFrac 0.5
		// gives 0.4.
		GUI.color = new Color (Colort.r, Colort.g, Colort.b, (Colort.a * OppacityFrac));
		GUI.Label (Trackingtong.CenteredRectTurnerM(TextRect), LoadingText, LettersFormat);
	}

	void TextureManagingM()
	{
		// Matrixt is refreshed every frame before OnGUI uses it.
		Trackingtong.ScreenMatrixAdjuster (ref Matrixt);
		if(Time.time > FrameTimeHolder)
		{
			// The index wraps, so with four textures CurrText runs 0 to 3 and back to 0.
			if(CurrText >= Textures.Count -1)
			{
				CurrText = 0;
			}else
			{
				CurrText ++;
			}
			FrameTimeHolder = Time.time + PerFrameTime;
		}
	}

	void FadeManagingM()
	{
		switch (CurrState)
		{
		case Staters.FadingIn:
			FadingInM();
			break;
		case Staters.Holding:
			HoldingM();
			break;
		case Staters.FadingOut:
			FadingOutM();
			break;
		}
	}

	void FadingOutM()
	{

		if(Colort.a > 0)
		{
			// Alpha falls by FadeSpeed per second; with FadeSpeed 2 the fade-out takes about half
			// a second.
			Colort.a -= FadeSpeed * Time.deltaTime;
		}else
		{
			// The time scale is restored to 1 before the next scene loads.
			Time.timeScale = 1;
			Application.LoadLevel(PlayerPrefs.GetString("LaggedToLoadScene"));
			// Faded has no handler in FadeManagingM, so nothing runs after the load request.
			CurrState = Staters.Faded;
		}
	}

	void HoldingM()
	{
		if(Time.frameCount > FramesHolder)
		{
			// Another script must set CanLoadScenes to 1; until then the next check is
			// rescheduled.
			if(PlayerPrefs.GetInt("CanLoadScenes") == 1)
			{
				Trackingtong.DecelerateComittingM();
				Trackingtong.DecelerateSavingM();
				CurrState = Staters.FadingOut;
			}else
			{
				FramesHolder = Time.frameCount + CheckEveryFrames;
			}
		}
		
	}

	void FadingInM()
	{
		// The helper gets the current fade alpha every frame while fading in.
		Trackingtong.FinalLerpVolToZeroMuteM(Colort.a);
		if(Colort.a < 1)
		{
			// Starting from 0, FadeSpeed 1 reaches full alpha, and so Holding, in about one
			// second.
			Colort.a += FadeSpeed * Time.deltaTime;
		}else
		{
			CurrState = Staters.Holding;
		}
	}

	void CheckForEndM()
	{
		if(Time.frameCount > FramesHolder)
		{
			if(PlayerPrefs.GetInt("CanLoadScenes") == 1)
			{
				Application.LoadLevel(PlayerPrefs.GetString("LaggedToLoadScene"));
			}else
			{
				FramesHolder = Time.frameCount + CheckEveryFrames;
			}
		}
	}
}
