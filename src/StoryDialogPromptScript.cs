/*
 * Trigger box that opens a dialog and runs follow-up actions when it closes. A Contact prompt
 * starts as soon as an exploring player touches it, optionally only when grounded. An
 * OptionalTrigger marks the player as present, shows a reminder, and waits in Update for interact
 * button 9. ActivateM saves and adjusts the camera, locks the player, enables the DialogScript and
 * writes DialogPref to 0 so Start hides the prompt on later loads. Update then watches for the
 * DialogScript to switch off again. When it does, it writes the configured prefs, toggles objects,
 * restores the camera and recycles the prompt.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

//this isn't used that much, but it sets up dialog triogger boxes for just that. With dialog prompts attached.
//Character dialog bubbles should be used for almost everything, but when you need to mantain days notifications
//on screen, use light stuff / get understandable camera movements, this script is worth the try.
public class StoryDialogPromptScript : MonoBehaviour
{
		public string DialogPref;
		/// <summary>
		/// Set once ActivateM runs; all three trigger handlers ignore the player after that.
		/// </summary>
		private bool Used;
		
		PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
		/// <summary>
		/// True while the player stands in an OptionalTrigger box; Update listens for the interact
		/// button only while it is set.
		/// </summary>
		private bool PlayerHere;

		/// <summary>
		/// Values[0] and Values[1] hold the camera's OtherDistance and HeighForOther from
		/// activation so they can be restored when the dialog closes.
		/// </summary>
		public List <FloatsBuilder> Values = new List<FloatsBuilder>();

		public bool NoCameraMoving;
		
		public PrefsBuilderScript DialogEnderPref;

		//bools for doing stuff when a dialog closes
		public bool EnablesAtStart;
		public GameObject[] EnableAtStartObjects;
		public bool Enables;
		public GameObject[] EnableObjects;
		public bool Disables;
		public GameObject[] DisableObjects;
		public bool SetsPref;
		public List <PrefTestSetterBuilder> Preffers = new List<PrefTestSetterBuilder>();

		/// <summary>
		/// Marks that the dialog has been opened; Update runs the closing actions once it sees the
		/// DialogScript disabled again while this is true.
		/// </summary>
		private bool startteddialog;

		Explore_Movement Player;
		Character_Follow CameraMan;
		
		public enum Typerst
			{
				Contact,
				OptionalTrigger
			}
	
	public enum Addits
		{
			None,
			MustBeGrounded
		}
		
		public Typerst PrompType;
		public Addits AdditReqs;

		void OnTriggerEnter (Collider Toucher)
		{
			// Player stays null until Update has found it, so contacts before then are ignored.
			if(Player != null && Toucher.gameObject.tag == "Player" && !Used)
				{
					switch (PrompType)
						{
							case Typerst.Contact:
								if(Player.Over_State == Explore_Movement.Player_States.Exploring)
									{
										switch(AdditReqs)
											{
												case Addits.None:
													ActivateM();
													break;
												case Addits.MustBeGrounded:
													if(Player.Exp_State == Explore_Movement.Exploring_States.Grounded)
														{
															ActivateM();
														}
													break;
											}

									}
								break;
							case Typerst.OptionalTrigger:
									{
									// Entry shows the reminder without the Fighting check that
									// OnTriggerStay applies.
									PlayerHere = true;
									Player.LizaRetained = true;
									Trackingtong.ActivateLizaReminder();
									}
								break;
						}
				}
		}
		
		void OnTriggerStay (Collider Toucher)
		{
			if(Player != null && Toucher.gameObject.tag == "Player" && !Used)
				{
					switch (PrompType)
						{
							case Typerst.Contact:
								if(Player.Over_State == Explore_Movement.Player_States.Exploring)
									{
										switch(AdditReqs)
											{
												case Addits.None:
													ActivateM();
													break;
												case Addits.MustBeGrounded:
													if(Player.Exp_State == Explore_Movement.Exploring_States.Grounded)
														{
															ActivateM();
														}
													break;
											}
									}
								break;
							case Typerst.OptionalTrigger:
								// Re-arms the reminder while the player stays inside, for example
								// after Update cleared PlayerHere during a fight that has since
								// ended.
								if(PlayerHere == false && Player.Over_State != Explore_Movement.Player_States.Fighting)
									{
									PlayerHere = true;
									Player.LizaRetained = true;
									Trackingtong.ActivateLizaReminder();
									}
								break;
						}
				}
		}
		
		void OnTriggerExit (Collider Toucher)
		{
			if(Player != null && Toucher.gameObject.tag == "Player" && !Used)
				{
					switch (PrompType)
						{
							case Typerst.OptionalTrigger:
								PlayerHere = false;
								Player.LizaRetained = false;
								Trackingtong.DeactivateLizaReminder();
								break;
						}
				}
		}
		
		void ActivateM ()
			{
					// Camera values are saved before being overwritten so Update can restore them
					// when the dialog ends.
					Values[0].ParamValue = CameraMan.OtherDistance;
					Values[1].ParamValue = CameraMan.HeighForOther;
					
					if(NoCameraMoving == false)
						{
							CameraMan.MakeHeighHolder2(CameraMan.Heigh_for_Explore);
							CameraMan.OtherDistance = CameraMan.Explore_Distance;
							CameraMan.OtherToFollow = Player.gameObject;
						}
					
					CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
					Player.Over_State = Explore_Movement.Player_States.Interacting;
					Player.Exp_State = Explore_Movement.Exploring_States.Grounded;
					GetComponent<DialogScript>().enabled = true;
					Used = true;
					// Writing 0 to DialogPref makes Start deactivate this prompt on later loads,
					// so each dialog plays once.
					PlayerPrefs.SetInt(DialogPref, 0);
					startteddialog = false;
					// Disabling the collider stops further trigger callbacks while the dialog
					// runs.
					GetComponent<Collider>().enabled = false;
					if(EnablesAtStart && EnableAtStartObjects.Length > 0)
					{
						for (int i = 0; i < EnableAtStartObjects.Length; i++)
							{
								EnableAtStartObjects[i].SetActive(true);
							}
					}
			}
		
		// Use this for initialization
		void Start ()
			{				
				Used = false;
				CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
				switch (PrompType)
					{
						case Typerst.Contact:
							// PlayerPrefs.GetInt returns 0 for a missing key, so a prompt whose
							// pref was never set to another value also starts inactive.
							if(PlayerPrefs.GetInt(DialogPref) == 0)
								{
									gameObject.SetActive(false);
								}
							break;
						case Typerst.OptionalTrigger:
							// An OptionalTrigger is also removed once the DialogEnderPref key
							// holds its target value.
							if(PlayerPrefs.GetInt(DialogPref) == 0 || PlayerPrefs.GetInt(DialogEnderPref.PrefName) == DialogEnderPref.PrefValue)
								{
									gameObject.SetActive(false);
								}
							break;
					}
			}
		
		// Update is called once per frame
		void Update ()
			{
			

				switch (PrompType)
						{
							case Typerst.Contact:
								// For contact prompts the flag is set here, on the first frame
								// after ActivateM has enabled the DialogScript; optional prompts
								// set it directly when the button is pressed.
								if(startteddialog == false)
									{
										if(GetComponent<DialogScript>().enabled == true)
											{
												startteddialog = true;
											}
									}
								break;
							case Typerst.OptionalTrigger:
								if(PlayerHere == true)
									{
										if(Trackingtong.CheckInteractConditions(Player) == true)
											{
												switch(Player.CurrentInput)
													{
														case Explore_Movement.InputType.MouseAndKey:
															// Both input types check the same button index, 9.
															if(NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM(9))
																{
																	if(GetComponent<DialogScript>().enabled == false)
																		{
																			ActivateM();
																			startteddialog = true;
																			Trackingtong.DeactivateLizaReminder();
																		}
																}
															break;
														case Explore_Movement.InputType.PcController:
															if(NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM(9))
																{
																	if(GetComponent<DialogScript>().enabled == false)
																		{
																			ActivateM();
																			startteddialog = true;
																			Trackingtong.DeactivateLizaReminder();
																		}
																}
															break;
													}
											}
										else
											{
												// Entering a fight while inside the box drops the
												// reminder; OnTriggerStay can bring it back
												// afterwards.
												if(Player.LizaRetained && Player.Over_State == Explore_Movement.Player_States.Fighting)
													{
														Player.LizaRetained = false;
														PlayerHere = false;
														Trackingtong.DeactivateLizaReminder();
													}
											}
									}
								break;
						}
				

				//cheks when a dialog has ended and starts performing all the stuff contained in the bools
				if(startteddialog == true)
					{
						if(GetComponent<DialogScript>().enabled == false)
							{
								if(SetsPref == true)
									{
										if(Preffers.Count > 0)
											{
												for (int i = 0; i < Preffers.Count; i++)
												{
													switch(Preffers[i].Typer)
														{
															case PrefTestSetterBuilder.Typers.Int:
																	// Each entry's Value is text parsed to the pref's
																	// type; floats use the invariant culture, so 1.5
																	// parses the same under every locale.
																	PlayerPrefs.SetInt(Preffers[i].Pref, int.Parse(Preffers[i].Value));
																break;
															case PrefTestSetterBuilder.Typers.Float:
																	PlayerPrefs.SetFloat(Preffers[i].Pref, float.Parse(Preffers[i].Value, CultureInfo.InvariantCulture));
																break;
															case PrefTestSetterBuilder.Typers.String:
																	PlayerPrefs.SetString(Preffers[i].Pref, Preffers[i].Value);
																break;
														}
												}
											}
									}
							
								if(Enables == true)
									{
										if(EnableObjects.Length > 0)
											{
												for (int i = 0; i < EnableObjects.Length; i++)
												{
													EnableObjects[i].SetActive(true);
												}
											}
									}
								if(Disables == true)
									{
										if(DisableObjects.Length > 0)
											{
												for (int a = 0; a < DisableObjects.Length; a++)
												{
													DisableObjects[a].SetActive(false);
												}
											}
									}
							if(PrompType == Typerst.OptionalTrigger)
							{
								Player.LizaRetained = false;
							}	
							// Restores the camera values saved in ActivateM and returns the camera
							// to following the player before the prompt is recycled.
							CameraMan.MakeHeighHolder2(Values[1].ParamValue);
							CameraMan.OtherDistance = Values[0].ParamValue;
							CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
							CameraMan.OtherToFollow = null;
							ObjectPool.Recycle (this);
							}
					}
				
			if(Player == null)
				{
					// The player is looked up by its object name every frame until found.
					Player = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
				}
			}
}
