/*
 * Flashes a critical-health overlay and plays a warning sound on a repeating beat while enabled. A
 * coroutine toggles Shower on a timer, and Update draws or clears the mask to match. Setting
 * Stopping ends the loop and disables the component.
 */
using System.Collections;
using UnityEngine;

public class LowHealthScript : MonoBehaviour
{
	public bool Stopping;

	public int BeatsPerSound;

	private int CurrBeats;

	private int BeatSoundHolder;

	public float TilingTime;

	public float TilingOnTime;

	public Texture2D Mask;

	public Rect MaskRect;

	public Color OverColor;

	public AudioClip DangerSound;

	public AudioSource Source;

	private bool Shower;

	private bool Shown;

	private int CriticalHealthMaskBackHash = Animator.StringToHash("GuiCharacterElementsCriticalHealthMaskBackHash");

	private IEnumerator TilingTimer()
	{
		yield return new WaitForSeconds(TilingTime);
		// BeatSoundHolder starts at 0, so the first beat sounds; after that every BeatsPerSound+1
		// beats do, e.g. with 2 on beats 1, 4 and 7.
		if (CurrBeats >= BeatSoundHolder)
		{
			BeatSoundHolder = BeatsPerSound;
			CurrBeats = 0;
			Source.PlayOneShot(DangerSound);
		}
		else
		{
			CurrBeats++;
		}
		Shower = true;
		yield return new WaitForSeconds(TilingOnTime);
		Shower = false;
		StartCoroutine(TilingTimer());
	}

	private void OnEnable()
	{
		BeatSoundHolder = 0;
		CurrBeats = 0;
		StartCoroutine(TilingTimer());
		Stopping = false;
	}

	private void Update()
	{
		TaltezoGUI();
		if (Stopping)
		{
			StopAllCoroutines();
			Shower = false;
			if (DrawManagerScr.Drawer)
			{
				DrawManagerScr.Drawer.ClearSpecificFabM(CriticalHealthMaskBackHash);
			}
			base.enabled = false;
		}
	}

	private void TaltezoGUI()
	{
		if (DrawManagerScr.Drawer)
		{
			if (Shower)
			{
				DrawManagerScr.Drawer.DrawTextureM(CriticalHealthMaskBackHash, 18, OverColor, MaskRect, Mask);
				Shown = true;
			}
			else if (Shown)
			{
				// Shown makes the clear happen once, when a flash ends, rather than every frame.
				DrawManagerScr.Drawer.ClearSpecificFabM(CriticalHealthMaskBackHash);
				Shown = false;
			}
		}
	}
}
