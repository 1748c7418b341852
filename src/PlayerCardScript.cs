/*
 * Shows a player card while CanDrawCard is set. Each frame it copies power, level and experience
 * still needed from sibling components. It then draws a full-screen filter, a card texture and
 * text labels through DrawManagerScr.Drawer, each under its own hash key so the elements can be
 * cleared one by one. When CanDrawCard drops, the Shown flag makes those keyed elements be cleared
 * once rather than every frame. Closing needs a press of certain pad buttons or Escape, but while
 * LimitesButt is set those buttons must first be released, which clears it, before a press can
 * close the card.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;


#pragma warning disable IDE0007

public class PlayerCardScript : MonoBehaviour {
	public string TestString;
	public bool CanDrawCard;
	public bool LimitesButt;
	
	/// <summary>
	/// Moves the name label left by this amount for each character after the first. For example, an
	/// offset of 5 and a 4-letter name move it 5 × 3 = 15 units left.
	/// </summary>
	public float NameLettersOffset;
	
	/// <summary>
	/// Depth passed with every draw call, so all card elements share one layer.
	/// </summary>
	public int GuiDepther;
	
	public Texture2D Filter;
	
	/// <summary>
	/// Pairs a saved scene identifier (Title) with the text shown as the save place; see
	/// SaveLocaterM.
	/// </summary>
	public List<StringsBuilder> ScenePossibilities = new List<StringsBuilder>();
	/// <summary>
	/// Indices 0 to 5 are read: card texture, name, level, power, experience still needed and save
	/// place, so the list needs at least six entries.
	/// </summary>
	public List<IconAndRectBuild> Texters = new List<IconAndRectBuild>();
	
	private Explore_Movement Explorer;
	private int PowarEeeeh;
	
	private PlayerExperienceTracker Exper;
	private int ExperEeeeh;
	private int LevelEeeeh;
	
	private PlayerPurseScript ManPurse;
	private int MoneyEeeeh;
	
	private PlayerInventory Inventorier;
	
	private MenuBlackScreenScript Screener;
	
	private PlayerTrackingFunctions Trackingtong = new();
	
	/// <summary>
	/// Keys under which each element is registered with the draw manager, so ClearTheseSpecificsM
	/// removes exactly these. Anything else drawn with the same strings gets the same keys.
	/// </summary>
	private int TestStringHash = Animator.StringToHash("PlayerCardScriptTestStringHash");
	private int LevelEeeehHash = Animator.StringToHash("PlayerCardScriptLevelEeeehHash");
	private int PowarEeeehHash = Animator.StringToHash("PlayerCardScriptPowarEeeehHash");
	private int ExperEeeehHash = Animator.StringToHash("PlayerCardScriptExperEeeehHash");
	private int SaveLocationHash = Animator.StringToHash("PlayerCardScriptSaveLocationHash");
	
	private int TexturerHash = Animator.StringToHash("GuiCharacterElements2TexturerHash");
	private int FilterHash = Animator.StringToHash("GuiCharacterElements2FilterHash");
	
	public GUIStyle Style1, Style2;
	
	private Matrix4x4 Matrixt;
	
	/// <summary>
	/// True once the card has been drawn, so the clear in TaltezoGUI runs only on the first frame
	/// after CanDrawCard turns false.
	/// </summary>
	private bool Shown = false;
	
	private string SaveLocation;

	private void Start() {
		Explorer = GetComponent<Explore_Movement>();
		Exper = GetComponent<PlayerExperienceTracker>();
		ManPurse = GetComponent<PlayerPurseScript>();
		Screener = GetComponent<MenuBlackScreenScript>();
		Inventorier = GetComponent<PlayerInventory>();
	}

	/// <summary>
	/// Input and values are handled before drawing. A close in QuitterM clears CanDrawCard, and
	/// TaltezoGUI then removes the card in the same frame.
	/// </summary>
	private void Update() {
		if (CanDrawCard) {
			QuitterM();
			
			UpdateValsM();
		}
		TaltezoGUI();
	}

	private void TaltezoGUI() {
		// With no draw manager nothing is drawn or cleared, and Shown keeps its value, so a
		// pending clear waits until one exists.
		if (DrawManagerScr.Drawer != null) {
			if (CanDrawCard) {
				TaltezoCardDrawingM();
				Shown = true;
			} else if (Shown) {
				ClearTheseSpecificsM();
				Shown = false;
			}
		}
	}
	
	private void TaltezoCardDrawingM() {
		// The filter starts at the origin and spans four times the screen size, so it covers at
		// least the whole screen.
		DrawManagerScr.Drawer.DrawTextureM(FilterHash, GuiDepther, Color.white, 
			new Rect(0.0f, 0.0f, Screen.width * 4.0f, Screen.height * 4.0f), Filter);
		
		DrawManagerScr.Drawer.DrawTextureM(TexturerHash, GuiDepther, Color.white, 
			Texters[0].Recter, Texters[0].Texturer);
		
		Color ColorStore = Color.black;
		
		// The name is the first entry of the running strings list and is read again on every draw.
		TestString = GamePlayerPrefList.Database.RunningLists.StringsList[0].Text;
		DrawManagerScr.Drawer.DrawTextM(TestStringHash, GuiDepther, ColorStore, 
			new Rect(Texters[1].Recter.x - (NameLettersOffset * (TestString.Length - 1)), 
				Texters[1].Recter.y, Texters[1].Recter.width, Texters[1].Recter.height), TestString, Style1);
		
		DrawManagerScr.Drawer.DrawTextM(LevelEeeehHash, GuiDepther, ColorStore, Texters[2].Recter, 
			LevelEeeeh.ToString(), Style1);
		DrawManagerScr.Drawer.DrawTextM(PowarEeeehHash, GuiDepther, ColorStore, Texters[3].Recter, 
			PowarEeeeh.ToString(), Style1);
		DrawManagerScr.Drawer.DrawTextM(ExperEeeehHash, GuiDepther, ColorStore, Texters[4].Recter, 
			ExperEeeeh.ToString(), Style1);
		
		SaveLocaterM();
		DrawManagerScr.Drawer.DrawTextM(SaveLocationHash, GuiDepther, ColorStore, Texters[5].Recter, 
			SaveLocation, Style2);
	}
	
	private void ClearTheseSpecificsM() {
		DrawManagerScr.Drawer.ClearSpecificFabM(TestStringHash);
		DrawManagerScr.Drawer.ClearSpecificFabM(LevelEeeehHash);
		DrawManagerScr.Drawer.ClearSpecificFabM(PowarEeeehHash);
		DrawManagerScr.Drawer.ClearSpecificFabM(ExperEeeehHash);
		DrawManagerScr.Drawer.ClearSpecificFabM(SaveLocationHash);
		
		DrawManagerScr.Drawer.ClearSpecificFabM(TexturerHash);
		DrawManagerScr.Drawer.ClearSpecificFabM(FilterHash);
	}

	/// <summary>
	/// Experience shown is what is still needed, RequiredEXP minus LevelEXP. For example, 100 and
	/// 70 give 30.
	/// </summary>
	private void UpdateValsM() {
		PowarEeeeh = Explorer.PlayerPower;
		ExperEeeeh = Exper.RequiredEXP - Exper.LevelEXP;
		LevelEeeeh = Exper.PlayerLevel;
	}
	
	private void CardDrawingM() {
		GUI.matrix = Matrix4x4.identity;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
		
		GUI.matrix = Matrixt;
		
		GUI.DrawTexture(Texters[0].Recter, Texters[0].Texturer);
		
		TestString = GamePlayerPrefList.Database.RunningLists.StringsList[0].Text;
		GUI.Label(new Rect(Texters[1].Recter.x - (NameLettersOffset * (TestString.Length - 1)), 
			Texters[1].Recter.y, Texters[1].Recter.width, Texters[1].Recter.height), TestString, Style1);
		
		GUI.Label(Texters[2].Recter, LevelEeeeh.ToString(), Style1);
		GUI.Label(Texters[3].Recter, PowarEeeeh.ToString(), Style1);
		GUI.Label(Texters[4].Recter, ExperEeeeh.ToString(), Style1);
		
		SaveLocaterM();
		GUI.Label(Texters[5].Recter, SaveLocation, Style2);
	}

	/// <summary>
	/// Compares the second running string with every Title. The loop does not stop at a match, so
	/// with duplicate Titles the last one wins. With no match, or an empty list, the fixed fallback
	/// text is used.
	/// </summary>
	private void SaveLocaterM() {
		var LastScene = GamePlayerPrefList.Database.RunningLists.StringsList[1].Text;
		var Found = false;
		for (var a = 0; a < ScenePossibilities.Count; a++) {
			if (LastScene == ScenePossibilities[a].Title) {
				SaveLocation = ScenePossibilities[a].Text;
				Found = true;
			}
		}
		if (!Found) {
			SaveLocation = "Haven't Saved";
		}
	}
	
	private void CheckMenuBoxM() {
		var EnablePerf = true;
		var PreperfS = CanDrawCard;
		if (PreperfS) {
			if (PreperfS == EnablePerf && !Screener.enabled) {
				Screener.enabled = true;
			}
		} else if (!Inventorier.CanDrawInv && Screener.enabled) {
			Screener.enabled = false;
		}
	}

	/// <summary>
	/// With LimitesButt false, a press of pad button 0, 1 or 2 or Escape closes the card under
	/// either input type. With it true, only a release clears it: buttons 0 or 1, plus 2 for mouse
	/// and keyboard. A later press is then needed to close. Other input types do neither.
	/// </summary>
	private void QuitterM() {
		if (!LimitesButt) {
			switch (Explorer.CurrentInput) {
				case Explore_Movement.InputType.MouseAndKey when 
				NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
				NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4) ||
				NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1") ||
				NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || 
				Keyboard.current.escapeKey.wasPressedThisFrame:
					QuitM();
					break;
				case Explore_Movement.InputType.PcController when 
				NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
				NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4) ||
				NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1") || 
				Keyboard.current.escapeKey.wasPressedThisFrame ||
				NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"):
					QuitM();
					break;
			}
		} else {
			switch (Explorer.CurrentInput) {
				case Explore_Movement.InputType.MouseAndKey when 
				NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0") ||
				NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 4) ||
				NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 1") ||
				NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2"):
					LimitesButt = false;
					break;
				case Explore_Movement.InputType.PcController when 
				NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0") ||
				NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 4) ||
				NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 1"):
					LimitesButt = false;
					break;
			}
		}
	}

	/// <summary>
	/// Returns the player to exploring and hides the black screen. The card graphics are cleared by
	/// TaltezoGUI once it sees CanDrawCard false.
	/// </summary>
	private void QuitM() {
		Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		
		CanDrawCard = false;
		Screener.enabled = false;
	}
}
