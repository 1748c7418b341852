/*
 * Drives layered music from one component: a main track on this object's own AudioSource, plus
 * battle, beat and two optional dual-track AudioSources that are started together and set to loop.
 * Each frame Update runs OverM. Once a player object is found, OverM follows the player, starts
 * playback once, mutes or unmutes the beat layer, maps the player's state to Exploring, Fighting
 * or Fading, and eases each layer's volume and the shared pitch toward targets chosen by SceneType
 * and that state. Most changes are eased by MakeVolVal and MakeVolVal2, which close a PitchLerper
 * fraction of the gap per call. Scenes with a character spawner begin in the Starting type, raise
 * MuscVol with the spawner's fade, and then switch to the type held in TargetType.
 */
using UnityEngine;

public class MusicBoxScript : MonoBehaviour {

	/// <summary>
	/// Coarse mode that StatesSettingM derives each frame from the player's state;
	/// StatesVolControlM and StartingVolMakerM pick each layer's target volume from it.
	/// </summary>
	public enum BoxesState
	{
		Exploring,
		Fighting,
		Fading
	}

	/// <summary>
	/// Chooses which player coordinate, x or y, the DualTrack mixes measure against MinX..MaxX; the
	/// fields are called X either way.
	/// </summary>
	public enum DualityModes
	{
		NormalUseX,
		VariantUseY
	}

	/// <summary>
	/// Selects the pitch target in PitchShifterM: 1 for Normal, 0 for Zero, TargetPitch for
	/// Specific.
	/// </summary>
	public enum PitchModes
	{
		Normal,
		Zero,
		Specific
	}

	/// <summary>
	/// States for PauseDetectingM: StandingBy until SceneType leaves Starting, then Playing or
	/// Paused. Muted scenes go to Deprecated, which no branch leaves.
	/// </summary>
	public enum MusicPauseModes
	{
		StandingBy,
		Stopped,
		Paused,
		Playing,
		Deprecated
	}

	/// <summary>
	/// Picks the volume table in StatesVolControlM and the start routine in MusicSettingM. Starting
	/// is a transient fade-in type, and while it is active the real type waits in TargetType.
	/// </summary>
	public enum SceneTypes
	{
		Normal,
		Action,
		Muted,
		IceLevels,
		SoloFight,
		DualTrack,
		Starting,
		LowerNormal
	}

	/// <summary>
	/// How the main and DualSoul tracks are weighted against the player's position in DualTrack
	/// scenes; the DualityMode switch in StatesVolControlM gives the exact curve for each value.
	/// </summary>
	public enum DualStates
	{
		Full,
		FadePrimaryAtRight,
		FadeSecondaryAtRight,
		FadePrimaryAtLeft,
		FadeSecondaryAtLeft,
		BothFadeAtCenter,
		BothFadeAtBorders,
		CrossFade
	}

	/// <summary>
	/// Static handle to the newest instance, assigned in Awake.
	/// </summary>
	public static MusicBoxScript Boxxis;

	private float IncrVoler = 0.005f;
	/// <summary>
	/// Percentage of the main track kept while fighting. Every use multiplies it by 0.01, so 70
	/// becomes a factor of 0.7.
	/// </summary>
	private float MainVolOnFight = 70.0f;

	private GameObject PlayerS;

	/// <summary>
	/// Movement component cached from PlayerS. Its Over_State and CurrBattleState drive every state
	/// and volume decision.
	/// </summary>
	private Explore_Movement Explorer;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	/// <summary>
	/// False until MusicSettingM has run a start routine. The boot methods and
	/// PlayClipAtSameTimeSalsa clear it, so a start routine runs again on the next update.
	/// </summary>
	private bool Setted;
	private bool SettedVol;
	/// <summary>
	/// Current overall music level, 0.1 times the MusicVolume preference, so a stored 7 gives 0.7.
	/// During Starting it is recomputed from the spawner fade every frame.
	/// </summary>
	public float MuscVol;

	/// <summary>
	/// Level MuscVol should reach. The Starting fade hands over to TargetType once MuscVol is
	/// within 0.005 of it.
	/// </summary>
	public float TargetVolum;
	public float TargetPitch;
	/// <summary>
	/// Fraction of the remaining gap closed per call in MakeVolVal and MakeVolVal2, which means per
	/// frame for both volume and pitch. At 0, values move only when already within 0.025 of the
	/// target; at 1 they jump straight to it.
	/// </summary>
	public float PitchLerper;
	/// <summary>
	/// Seconds by which the start routines offset the beat layer from the main and battle tracks.
	/// </summary>
	private float BeatDealy = 0.1f;

	public bool BeatExcept;
	/// <summary>
	/// Handed to SpectrumDetektor.BeatDuration on the beat layer at boot.
	/// </summary>
	private float BeatInputTimeWindow = 0.2f;

	/// <summary>
	/// Beat layer level while it sounds, as a factor of the music level.
	/// </summary>
	private float SoundingBeatMult = 1.0f;
	/// <summary>
	/// Factor applied to the main and battle layers while the beat layer sounds. With MuscVol 0.7
	/// the battle layer settles at 0.315.
	/// </summary>
	private float SoundingBeatDive = 0.45f;
	/// <summary>
	/// Extra factor for LowerNormal scenes that halves every non-zero target.
	/// </summary>
	float LowerNormalVol = 0.5f;
	/// <summary>
	/// Factor on exploring-state levels while VictoryReduxed is set. With MuscVol 0.7 the Normal
	/// main track settles at 0.21.
	/// </summary>
	float VictoryRedux = 0.3f;

	/// <summary>
	/// Battle layer, played at the main track's sample position. The main track is the AudioSource
	/// on this same object.
	/// </summary>
	public AudioSource BattleSoul;
	/// <summary>
	/// Beat layer. It carries a SpectrumDetektor configured at boot and is muted unless the player
	/// is fighting in Bursting or ManualControl.
	/// </summary>
	public AudioSource BeatSoul;
	/// <summary>
	/// Second main-style track for DualTrack scenes. StatesSettingM keeps it within 5 samples of
	/// the main track.
	/// </summary>
	public AudioSource DualSoul;
	/// <summary>
	/// Battle layer for the dual track; every access below checks it for null first.
	/// </summary>
	public AudioSource DualBattleSoul;

	public BoxesState CurrState;

	public SceneTypes SceneType;
	/// <summary>
	/// Scene type to switch to when the Starting fade completes. Outside Starting,
	/// StartingVolMakerM and MusicSettingM still read it only in that case.
	/// </summary>
	public SceneTypes TargetType;

	/// <summary>
	/// Multiplied by the music level when a DualTrack scene boots; 0.5 with a level of 0.7 becomes
	/// 0.35.
	/// </summary>
	public float MaxVolFract;

	/// <summary>
	/// Ends of the player coordinate range over which DualTrack volumes fade. Positions past either
	/// end clamp, because Mathf.InverseLerp limits its result to 0..1.
	/// </summary>
	public float MinX;
    public float MaxX;
    /// <summary>
    /// Midpoint of MinX and MaxX. It is set at boot only for DualTrack, and the half-range fades
    /// use it.
    /// </summary>
    private float MiddleX;

	public DualStates DualityMode;
	public DualityModes DualityCheckMode;

	public PitchModes PitchMode;

	public MusicPauseModes MusicState;

	/// <summary>
	/// Exploring-level factor chosen each frame: VictoryRedux while VictoryReduxed is set, else 1.
	/// </summary>
	private float ReduxHolder;
	public bool VictoryReduxed;

	private int frac;

	/// <summary>
	/// Runs before Start. The newest instance destroys the previous instance's whole game object
	/// and becomes Boxxis, so only the latest music box keeps playing.
	/// </summary>
	void Awake () 
	{
		MusicState = MusicPauseModes.StandingBy;
		if (Boxxis != null) 
		{
			Destroy(Boxxis.gameObject);
		}
		Boxxis = this;

	}

	/// <summary>
	/// Chooses between the fade-in boot and the immediate boot, depending on whether a spawner
	/// object exists in the scene.
	/// </summary>
	void Start () 
	{
		// With a spawner the music starts silent in Starting and rises with the spawn fade.
		// TargetType must be saved before SceneType is overwritten, or the real type would be
		// lost.
		if (GameObject.Find("Character Spawner") != null) 
		{
			GetComponent<AudioSource> ().volume = 0.0f;
			BattleSoul.volume = 0.0f;
			TargetType = SceneType;
			SceneType = SceneTypes.Starting;
			NewBootMeM ();
		} 
		else 
		{
			BootMeM ();
		}
	}

	/// <summary>
	/// Boot for scenes without a spawner: full level from the preference at once, then bypasses and
	/// priorities on each source. In Unity a lower priority number is kept over a higher one when
	/// voices run out. The main track (10) therefore outranks the dual tracks (12), the battle
	/// layer (15) and the beat layer (20).
	/// </summary>
	void BootMeM ()
	{
		Setted = false;
        SettedVol = false;
		// The preference is scaled by 0.1, so a stored 10 becomes volume 1.0 and a stored 5
		// becomes 0.5.
		MuscVol = 0.1f * PlayerPrefs.GetFloat("MusicVolume");
		TargetVolum = MuscVol;
		if (SceneType == SceneTypes.DualTrack) 
		{
            // The DualTrack set-up needs the level already computed above, since MaxVolFract is
            // scaled by it.
            MaxVolFract =  MuscVol * MaxVolFract;
            MiddleX = Mathf.Lerp(MinX, MaxX, 0.5f);
		}

		if (BeatSoul != null) 
		{
			// Configures the beat layer's spectrum analysis with 32 bands and the 0.2 s window
			// from BeatInputTimeWindow.
			BeatSoul.gameObject.GetComponent<SpectrumDetektor> ().NumberOfBands = 32;
			BeatSoul.gameObject.GetComponent<SpectrumDetektor> ().BeatDuration = BeatInputTimeWindow;
		}

		// Every layer skips effects, reverb zones and listener effects; the same block appears in
		// each boot path.
		GetComponent<AudioSource> ().bypassEffects = true;
		GetComponent<AudioSource> ().bypassReverbZones = true;
		GetComponent<AudioSource> ().bypassListenerEffects = true;

		BattleSoul.bypassEffects = true;
		BattleSoul.bypassReverbZones = true;
		BattleSoul.bypassListenerEffects = true;

		BeatSoul.bypassEffects = true;
		BeatSoul.bypassReverbZones = true;
		BeatSoul.bypassListenerEffects = true;

		GetComponent<AudioSource> ().priority = 10;
		BattleSoul.priority = 15;
		BeatSoul.priority = 20;
		if (DualSoul != null) 
		{
			DualSoul.bypassEffects = true;
			DualSoul.bypassReverbZones = true;
			DualSoul.bypassListenerEffects = true;
			DualSoul.priority = 12;
		}

		if (DualBattleSoul != null) 
		{
			DualBattleSoul.bypassEffects = true;
			DualBattleSoul.bypassReverbZones = true;
			DualBattleSoul.bypassListenerEffects = true;
			DualBattleSoul.priority = 12;
		}
	}

	/// <summary>
	/// Spawner version of the boot. The main track and MuscVol start at 0 and only TargetVolum
	/// takes the preference level, leaving StartingVolMakerM to raise MuscVol.
	/// </summary>
	void NewBootMeM ()
	{
		Setted = false;
		SettedVol = false;
		GetComponent<AudioSource> ().volume = 0.0f;
		MuscVol = 0.0f;
		TargetVolum = 0.1f * PlayerPrefs.GetFloat("MusicVolume");
		// SceneType is already Starting when this runs, so the DualTrack set-up also checks
		// TargetType.
		if (SceneType == SceneTypes.DualTrack || TargetType == SceneTypes.DualTrack) 
		{
			// Scaled by the target level rather than MuscVol, which is still 0 at this point.
			MaxVolFract =  TargetVolum * MaxVolFract;
			MiddleX = Mathf.Lerp(MinX, MaxX, 0.5f);
		}
		
		if (BeatSoul != null) 
		{
			BeatSoul.gameObject.GetComponent<SpectrumDetektor> ().NumberOfBands = 32;
			BeatSoul.gameObject.GetComponent<SpectrumDetektor> ().BeatDuration = BeatInputTimeWindow;
		}
		
		GetComponent<AudioSource> ().bypassEffects = true;
		GetComponent<AudioSource> ().bypassReverbZones = true;
		GetComponent<AudioSource> ().bypassListenerEffects = true;
		
		BattleSoul.bypassEffects = true;
		BattleSoul.bypassReverbZones = true;
		BattleSoul.bypassListenerEffects = true;
		
		BeatSoul.bypassEffects = true;
		BeatSoul.bypassReverbZones = true;
		BeatSoul.bypassListenerEffects = true;
		
		GetComponent<AudioSource> ().priority = 10;
		BattleSoul.priority = 15;
		BeatSoul.priority = 20;
		if (DualSoul != null) 
		{
			DualSoul.bypassEffects = true;
			DualSoul.bypassReverbZones = true;
			DualSoul.bypassListenerEffects = true;
			DualSoul.priority = 12;
		}
		
		if (DualBattleSoul != null) 
		{
			DualBattleSoul.bypassEffects = true;
			DualBattleSoul.bypassReverbZones = true;
			DualBattleSoul.bypassListenerEffects = true;
			DualBattleSoul.priority = 12;
		}
	}

	// Update is called once per frame
	void Update () {
        // All per-frame work happens in OverM.
        OverM();
	}

	/// <summary>
	/// Swaps the battle clip for Clipper without moving playback. Positions are read first, the
	/// sources are stopped, the clip is changed, and the positions are restored before playing
	/// again. It also reruns the boot set-up and resets MuscVol from the preference. Both scene
	/// types are locked to SoloFight, so a later start routine uses NormalPlayM.
	/// </summary>
	public void PlayClipAtSameTimeSalsa(AudioClip Clipper)
	{
		Setted = false;
        SettedVol = false;

		MuscVol = 0.1f * PlayerPrefs.GetFloat("MusicVolume");

		if (BeatSoul != null) 
		{
			BeatSoul.gameObject.GetComponent<SpectrumDetektor> ().NumberOfBands = 32;
			BeatSoul.gameObject.GetComponent<SpectrumDetektor> ().BeatDuration = BeatInputTimeWindow;
		}
		
		GetComponent<AudioSource> ().bypassEffects = true;
		GetComponent<AudioSource> ().bypassReverbZones = true;
		GetComponent<AudioSource> ().bypassListenerEffects = true;
		
		BattleSoul.bypassEffects = true;
		BattleSoul.bypassReverbZones = true;
		BattleSoul.bypassListenerEffects = true;
		
		BeatSoul.bypassEffects = true;
		BeatSoul.bypassReverbZones = true;
		BeatSoul.bypassListenerEffects = true;

		GetComponent<AudioSource> ().priority = 10;
		BattleSoul.priority = 15;
		BeatSoul.priority = 20;

		// Each layer's position is read before Stop, because the restore below needs it.
		// BattleSoul's old position carries over onto the new clip.
		int MusicSample = GetComponent<AudioSource>().timeSamples;
		int BattleSample = BattleSoul.timeSamples;
		int BeatSample = BeatSoul.timeSamples;
		
		GetComponent<AudioSource>().Stop();
		BattleSoul.Stop();
		BeatSoul.Stop();
		
		BattleSoul.clip = Clipper;
		
		GetComponent<AudioSource>().timeSamples = MusicSample;
		BattleSoul.timeSamples = BattleSample;
		BeatSoul.timeSamples = BeatSample;
		
		GetComponent<AudioSource>().Play();
		BattleSoul.Play();
		BeatSoul.Play();

		// Setting TargetType as well means a Starting handover cannot move the scene away from
		// SoloFight.
		SceneType = SceneTypes.SoloFight;
		TargetType = SceneTypes.SoloFight;
	}

	/// <summary>
	/// Restarts all three layers from sample 0 with the main and battle tracks silent, then
	/// switches to SoloFight. The per-frame mix raises the volumes afterwards.
	/// </summary>
	public void StartAtZeroM(float NormalVol)
	{
		GetComponent<AudioSource> ().Stop ();
		BattleSoul.Stop ();
		BeatSoul.Stop ();
		
		int PlayPos = 0;
		
		GetComponent<AudioSource> ().volume = 0.0f;
		BattleSoul.volume = 0.0f;
		GetComponent<AudioSource> ().Play ();
		GetComponent<AudioSource> ().timeSamples = PlayPos;
		BeatSoul.Play ();
		BeatSoul.timeSamples = PlayPos;
		// Keeps the beat layer 0.1 s behind the others. At position 0 the difference is never
		// above zero, so the layer is stopped and restarted after BeatDealy. From a later position
		// it would be rewound by BeatDealy instead.
		if ((BeatSoul.time - BeatDealy) <= 0.0f) 
		{
			BeatSoul.Stop();
			BeatSoul.PlayDelayed(BeatDealy);
		} 
		else 
		{
			BeatSoul.time -= BeatDealy;
		}
		BattleSoul.Play ();
		BattleSoul.timeSamples = PlayPos;
		GetComponent<AudioSource> ().loop = true;
		BeatSoul.loop = true;
		BattleSoul.loop = true;
		GetComponent<AudioSource> ().bypassReverbZones = true;
		BeatSoul.bypassReverbZones = true;
		BattleSoul.bypassReverbZones = true;
		SceneType = SceneTypes.SoloFight;
	}

	/// <summary>
	/// Same restart as StartAtZeroM, but from StartPoint, which is a sample count rounded to the
	/// nearest whole sample.
	/// </summary>
	public void StartAtPointM(float NormalVol, float StartPoint)
	{
		GetComponent<AudioSource> ().Stop ();
		BattleSoul.Stop ();
		BeatSoul.Stop ();
		
		int PlayPos = Mathf.RoundToInt (StartPoint);
		
		GetComponent<AudioSource> ().volume = 0.0f;
		BattleSoul.volume = 0.0f;
		GetComponent<AudioSource> ().Play ();
		GetComponent<AudioSource> ().timeSamples = PlayPos;
		BeatSoul.Play ();
		BeatSoul.timeSamples = PlayPos;
		// With StartPoint 44100 on a 44.1 kHz clip, BeatSoul.time is 1.0, so the else branch
		// rewinds it to 0.9 s. At 4410 samples or fewer the delayed-start branch is taken.
		if ((BeatSoul.time - BeatDealy) <= 0.0f) 
		{
			BeatSoul.Stop ();
			BeatSoul.PlayDelayed (BeatDealy);
		} 
		else 
		{
			BeatSoul.time -= BeatDealy;
		}
		BattleSoul.Play ();
		BattleSoul.timeSamples = PlayPos;
		GetComponent<AudioSource> ().loop = true;
		BeatSoul.loop = true;
		BattleSoul.loop = true;
		GetComponent<AudioSource> ().bypassReverbZones = true;
		BeatSoul.bypassReverbZones = true;
		BattleSoul.bypassReverbZones = true;
		SceneType = SceneTypes.SoloFight;
	}

	/// <summary>
	/// Restart from 0 in which the battle layer receives Clipper first and the main track starts at
	/// MuscVol rather than silent.
	/// </summary>
	public void StartAtZeroM(AudioClip Clipper)
	{
		GetComponent<AudioSource> ().Stop ();
		BattleSoul.Stop ();
		BeatSoul.Stop ();
		BattleSoul.clip = Clipper;
		int PlayPos = 0;
		
		GetComponent<AudioSource> ().volume = MuscVol;
		BattleSoul.volume = 0.0f;
		GetComponent<AudioSource> ().Play ();
		GetComponent<AudioSource> ().timeSamples = PlayPos;
		BeatSoul.Play ();
		BeatSoul.timeSamples = PlayPos;
		if ((BeatSoul.time - BeatDealy) <= 0.0f) 
		{
			BeatSoul.Stop ();
			BeatSoul.PlayDelayed (BeatDealy);
		} 
		else 
		{
			BeatSoul.time -= BeatDealy;
		}
		BattleSoul.Play ();
		BattleSoul.timeSamples = PlayPos;
		GetComponent<AudioSource> ().loop = true;
		BeatSoul.loop = true;
		BattleSoul.loop = true;
		GetComponent<AudioSource> ().bypassReverbZones = true;
		BeatSoul.bypassReverbZones = true;
		BattleSoul.bypassReverbZones = true;
		SceneType = SceneTypes.SoloFight;
	}

	/// <summary>
	/// Parameterless restart from 0 with the main track at MuscVol and the battle layer silent; the
	/// beat layer gets the same 0.1 s offset as in the other restarts.
	/// </summary>
	public void StartAtZeroM()
	{
		GetComponent<AudioSource> ().Stop ();
		BattleSoul.Stop ();
		BeatSoul.Stop ();
		
		int PlayPos = 0;
		
		GetComponent<AudioSource> ().volume = MuscVol;
		BattleSoul.volume = 0.0f;
		GetComponent<AudioSource> ().Play ();
		GetComponent<AudioSource> ().timeSamples = PlayPos;
		BeatSoul.Play ();
		BeatSoul.timeSamples = PlayPos;
		if ((BeatSoul.time - BeatDealy) <= 0.0f) 
		{
			BeatSoul.Stop();
			BeatSoul.PlayDelayed(BeatDealy);
		} 
		else 
		{
			BeatSoul.time -= BeatDealy;
		}
		BattleSoul.Play ();
		BattleSoul.timeSamples = PlayPos;
		GetComponent<AudioSource> ().loop = true;
		BeatSoul.loop = true;
		BattleSoul.loop = true;
		GetComponent<AudioSource> ().bypassReverbZones = true;
		BeatSoul.bypassReverbZones = true;
		BattleSoul.bypassReverbZones = true;
		SceneType = SceneTypes.SoloFight;
	}

	/// <summary>
	/// Per-frame driver. It waits for a player, then runs the music steps in a fixed order.
	/// </summary>
	void OverM()
	{
		// Nothing else runs until a player object is found, so no music starts before then. The
		// search repeats every frame while PlayerS is null.
		if (PlayerS == null) 
		{
			PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);
		} 
		else 
		{
			if (Explorer == null) 
			{
				// The movement component is fetched once and reused. The steps below read it
				// without a null check.
				Explorer = PlayerS.GetComponent<Explore_Movement> ();
			}
				
			// Snaps this object to the player's x and y while keeping its own z.
			InstaPlayerTrackingM (new Vector3 (PlayerS.transform.position.x, PlayerS.transform.position.y, transform.position.z));

			// The start routine runs before any easing, and StatesSettingM updates CurrState
			// before StatesVolControlM reads it. Volumes are therefore always computed from this
			// frame's state.
			MusicSettingM ();
			BeatBoxMuterM ();
			StatesSettingM ();
			StatesVolControlM ();
			PitchShifterM ();
		}
	}

	/// <summary>
	/// Tracks the pause menu and pauses or resumes every source to match. Each source is paused
	/// with Pause and resumed with Play, so playback continues from where it stopped.
	/// </summary>
	void PauseDetectingM()
	{
		switch (MusicState) 
		{
		case MusicPauseModes.StandingBy:
		{
				MusicDetectStandByM();
			}
			break;
		case MusicPauseModes.Playing:
			{
				// Switches to Paused only on the frame the pause check first turns true. Later
				// frames then fall through to the Paused case.
				if (MusicCheckPlayPauseM ()) 
				{
					GetComponent<AudioSource> ().Pause ();
					BeatSoul.Pause ();
					BattleSoul.Pause ();
					if (DualSoul != null) 
					{
						DualSoul.Pause ();
					}
					if (DualBattleSoul != null) 
					{
						DualBattleSoul.Pause ();
					}
					MusicState = MusicPauseModes.Paused;
				}
			}
			break;
		case MusicPauseModes.Paused:
			{
				// Resumes once the pause check turns false. The optional dual sources are included
				// only when assigned.
				if (!MusicCheckPlayPauseM ()) 
				{
					GetComponent<AudioSource> ().Play ();
					BeatSoul.Play ();
					BattleSoul.Play ();
					if (DualSoul != null) 
					{
						DualSoul.Play ();
					}
					if (DualBattleSoul != null) 
					{
						DualBattleSoul.Play ();
					}
					MusicState = MusicPauseModes.Playing;
				}
			}
			break;
		
		}
	}

	/// <summary>
	/// True only when the movement component exists, the player is in the Paused state, and the
	/// player's PauseMenuScript is enabled. Any one of these alone is not enough.
	/// </summary>
	bool MusicCheckPlayPauseM()
	{
		bool Answer = false;
		if (Explorer != null && Explorer.Over_State == Explore_Movement.Player_States.Paused && Explorer.GetComponent<PauseMenuScript>().enabled)
		{
			Answer = true;
		}
		return Answer;
	}

	/// <summary>
	/// Leaves StandingBy only once SceneType is past Starting, so the Starting fade is never
	/// tracked as Playing. Muted scenes go to Deprecated, and PauseDetectingM has no case for that
	/// state.
	/// </summary>
	void MusicDetectStandByM()
	{
		if (SceneType != SceneTypes.Starting) 
		{
			if (SceneType == SceneTypes.Muted) 
			{
				MusicState = MusicPauseModes.Deprecated;
			}			
			else 
			{
				MusicState = MusicPauseModes.Playing;
			}
		}
	}

	/// <summary>
	/// Runs every frame, so a PitchMode change takes effect gradually through MakeBoxesPitchM.
	/// </summary>
	void PitchShifterM()
	{
		switch (PitchMode) 
		{
		case PitchModes.Normal:
			{
				MakeBoxesPitchM(1.0f);
			}
			break;
		case PitchModes.Zero:
			{
				MakeBoxesPitchM(0.0f);
			}
			break;
		case PitchModes.Specific:
			{
				MakeBoxesPitchM(TargetPitch);
			}
			break;
		}
	}

	/// <summary>
	/// Eases only the main track's pitch, then copies the result to the battle and beat layers so
	/// the three share one pitch. With PitchLerper 0.1 going from 1.0 toward 0, the pitch goes 0.9,
	/// 0.81, and so on, and snaps to 0 once it is within 0.025.
	/// </summary>
	void MakeBoxesPitchM(float TargetPitcher)
	{
		float Reset = MakeVolVal2(GetComponent<AudioSource>().pitch, TargetPitcher);
		GetComponent<AudioSource>().pitch = Reset;
		BattleSoul.pitch = Reset;
		BeatSoul.pitch = Reset;
	}

	/// <summary>
	/// Maps the player's Over_State onto CurrState and keeps the dual track aligned with the main
	/// track. Player states not listed leave CurrState as it was.
	/// </summary>
	void StatesSettingM()
	{
		if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) 
		{
			CurrState = BoxesState.Fighting;
		} 
		else if (Explorer.Over_State == Explore_Movement.Player_States.Climbing || Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Over_State == Explore_Movement.Player_States.FacePlanting || Explorer.Over_State == Explore_Movement.Player_States.Spawning || Explorer.Over_State == Explore_Movement.Player_States.LooseLess || Explorer.Over_State == Explore_Movement.Player_States.Tossed) 
		{
			CurrState = BoxesState.Exploring;
		} 
		else if (Explorer.Over_State == Explore_Movement.Player_States.Dead || Explorer.Over_State == Explore_Movement.Player_States.Teleporting) 
		{
			CurrState = BoxesState.Fading;
		} 
		else if (Explorer.Over_State == Explore_Movement.Player_States.Interacting) 
		{
			// Interacting ends a fight without starting one: Fighting drops to Exploring, while
			// Exploring or Fading is kept.
			if (CurrState == BoxesState.Fighting) 
			{
				CurrState = BoxesState.Exploring;
			}
		}

		// Resyncs the dual tracks against the main track every frame in DualTrack scenes.
		if (SceneType == SceneTypes.DualTrack) 
		{
			if (DualSoul != null)
			{
				// The tolerance is 5 samples either way. With the main track at 10000, the dual
				// track is left at 10005 but snapped back from 10006.
				if (DualSoul.timeSamples > GetComponent<AudioSource>().timeSamples + 5 || DualSoul.timeSamples < GetComponent<AudioSource>().timeSamples - 5) 
				{
					DualSoul.timeSamples = GetComponent<AudioSource>().timeSamples;
				}
			}

			if (DualBattleSoul != null)
			{
				if (DualBattleSoul.timeSamples > GetComponent<AudioSource>().timeSamples + 5 || DualBattleSoul.timeSamples < GetComponent<AudioSource>().timeSamples - 5) 
				{
					DualBattleSoul.timeSamples = GetComponent<AudioSource>().timeSamples;
				}
			}
		}
	}

	/// <summary>
	/// Sets every layer's target volume from SceneType, CurrState and the battle state, then eases
	/// each layer toward it through MakeVolVal. Most targets are MuscVol times fixed factors:
	/// MainVolOnFight for the main track while fighting, SoundingBeatDive while the beat sounds,
	/// and LowerNormalVol or VictoryRedux where they apply.
	/// </summary>
	void StatesVolControlM()
	{
		// The beat layer is cut to 0 immediately, not eased, whenever it should not sound. The
		// cases below only ever raise it by easing.
		if (Explorer.Over_State != Explore_Movement.Player_States.Fighting) 
		{
			BeatSoul.volume = 0.0f;
		} 
		else 
		{
			if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting && Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.ManualControl) 
			{
				BeatSoul.volume = 0.0f;
			} 
		}

		// ReduxHolder is only applied to the exploring targets, apart from the Normal burst mix.
		if (VictoryReduxed) 
		{
			ReduxHolder = VictoryRedux;
		} 
		else 
		{
			ReduxHolder = 1.0f;
		}

		float Voler = 0.0f;

		// A zero level outside Muted is treated as unset and replaced by TargetVolum, which covers
		// MuscVol left at 0 by NewBootMeM. In Starting, StartingVolMakerM overwrites it again
		// within the same call.
		if (SceneType != SceneTypes.Muted && MuscVol == 0.0f)
		{
			MuscVol = TargetVolum;
		} 

		switch(SceneType)
		{
		case SceneTypes.Normal:
			{
				// Voler equals MuscVol. The 1.0 factor leaves it unchanged.
				Voler = 1.0f * MuscVol;

				switch(CurrState)
				{
				case BoxesState.Exploring:
					{
						// With MuscVol 0.7 and no victory reduction, the main track settles at 0.7
						// and the battle layer at 0.
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, Voler * ReduxHolder);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
					}
					break;
				case BoxesState.Fighting:
					{
						if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting) 
						{
							// Burst mix: with MuscVol 0.7, the main track goes to 0.7 × 0.7 × 0.45
							// = 0.2205, the battle layer to 0.315 and the beat layer to 0.7.
							GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, Voler * (MainVolOnFight * 0.01f) * SoundingBeatDive * ReduxHolder);
							BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler * SoundingBeatDive);
							BeatSoul.volume = MakeVolVal (BeatSoul.volume, Voler * SoundingBeatMult);
						} 
						else if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.ManualControl)
						{
							// In ManualControl the mix depends on which player animation is
							// playing, read from the player's sprite animator.
							tk2dSpriteAnimator ThisCharC = Explorer.gameObject.GetComponent<tk2dSpriteAnimator> ();
							
							// When none of the listed Anims entries is playing, the burst mix is
							// used and the beat layer sounds. While any of them plays, the plain
							// fight mix is used and the beat layer eases to 0. The fixed indices
							// depend on the order of Explorer.Anims.
							if (!(ThisCharC.IsPlaying(Explorer.Anims[0].Text) || 
							    ThisCharC.IsPlaying(Explorer.Anims[1].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[36].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[37].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[38].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[39].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[44].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[45].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[46].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[47].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[48].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[49].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[50].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[51].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[52].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[53].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[54].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[55].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[56].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[57].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[58].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[59].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[60].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[61].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[20].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[21].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[22].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[23].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[24].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[25].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[26].Text) ||
							    ThisCharC.IsPlaying(Explorer.Anims[27].Text))) 
							{
								GetComponent<AudioSource> ().volume = MakeVolVal (GetComponent<AudioSource> ().volume, Voler * (MainVolOnFight * 0.01f) * SoundingBeatDive);
								BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler * SoundingBeatDive);
								BeatSoul.volume = MakeVolVal (BeatSoul.volume, Voler * SoundingBeatMult);
							} 
							else 
							{
								GetComponent<AudioSource> ().volume = MakeVolVal (GetComponent<AudioSource> ().volume, Voler * (MainVolOnFight * 0.01f));
								BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler);
								BeatSoul.volume = MakeVolVal (BeatSoul.volume, 0.0f);
							}
						}
						else 
						{
							// Plain fight mix: with MuscVol 0.7, the main track drops to 0.49, the
							// battle layer rises to 0.7 and the beat layer eases to 0.
							GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, Voler * (MainVolOnFight * 0.01f));
							BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler);
							BeatSoul.volume = MakeVolVal (BeatSoul.volume, 0.0f);
						}
					}
					break;
				case BoxesState.Fading:
					{
						// Fading eases the main and battle layers to 0. The beat layer was already
						// zeroed above, since Fading is never a fighting state.
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
					}
					break;
				}
			}
			break;
		// Same shape as Normal without the ManualControl branch, with every target halved by
		// LowerNormalVol.
		case SceneTypes.LowerNormal:
		{
			Voler = 1.0f * MuscVol;
			
			switch(CurrState)
			{
			case BoxesState.Exploring:
				{
					// With MuscVol 0.7 the main track settles at 0.35 while exploring.
					GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, Voler * LowerNormalVol * ReduxHolder);
					BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
				}
				break;
			case BoxesState.Fighting:
				{
					if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting) 
					{
						// Burst targets at MuscVol 0.7: main track 0.11025, battle layer 0.1575,
						// beat layer 0.35.
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, Voler * (MainVolOnFight * 0.01f) * LowerNormalVol * SoundingBeatDive);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler * LowerNormalVol * SoundingBeatDive);
						BeatSoul.volume = MakeVolVal (BeatSoul.volume, Voler * LowerNormalVol * SoundingBeatMult);
					} 
					else 
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, Voler * (MainVolOnFight * 0.01f) * LowerNormalVol);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler * LowerNormalVol);
						BeatSoul.volume = MakeVolVal (BeatSoul.volume, 0.0f);
					}
				}
				break;
			case BoxesState.Fading:
				{
					GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
					BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
				}
				break;
			}
		}
			break;
		// Same targets as Normal, but ManualControl uses the plain fight mix instead of checking
		// animations.
		case SceneTypes.IceLevels:
		{
			Voler = 1.0f * MuscVol;
			
			switch(CurrState)
			{
			case BoxesState.Exploring:
				{
					GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, Voler * ReduxHolder);
					BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
				}
				break;
			case BoxesState.Fighting:
				{
					if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting) 
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, Voler * (MainVolOnFight * 0.01f) * SoundingBeatDive);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler * SoundingBeatDive);
						BeatSoul.volume = MakeVolVal (BeatSoul.volume, Voler * SoundingBeatMult);
					} 
					else 
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, Voler * (MainVolOnFight * 0.01f));
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler);
						BeatSoul.volume = MakeVolVal (BeatSoul.volume, 0.0f);
					}
				}
				break;
			case BoxesState.Fading:
				{
					GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
					BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
				}
				break;
			}
		}
			break;
		// SoloFight keeps the main track silent in every state, and the battle layer carries the
		// music even while exploring.
		case SceneTypes.SoloFight:
			{
				Voler = 1.0f * MuscVol;

				switch(CurrState)
				{
				case BoxesState.Exploring:
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler * ReduxHolder);
					}
					break;
				case BoxesState.Fighting:
					{
						if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting) 
						{
							GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
							BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler * SoundingBeatDive);
							BeatSoul.volume = MakeVolVal (BeatSoul.volume, Voler * SoundingBeatMult);
						} 
						else 
						{
							GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
							BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler);
							BeatSoul.volume = MakeVolVal (BeatSoul.volume, 0.0f);
						}
					}
					break;
				case BoxesState.Fading:
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
					}
					break;
				}
			}
			break;
		// Action plays both layers while exploring: with MuscVol 0.7, the main track goes to 0.49
		// and the battle layer to 0.7, each times ReduxHolder.
		case SceneTypes.Action:
			{
				Voler = 1.0f * MuscVol;

				switch(CurrState)
				{
				case BoxesState.Exploring:
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, Voler * (MainVolOnFight * 0.01f) * ReduxHolder);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler * ReduxHolder);
					}
					break;
				case BoxesState.Fighting:
					{
						if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting) 
						{
							GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, Voler * (MainVolOnFight * 0.01f) * SoundingBeatDive);
							BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler * SoundingBeatDive);
							BeatSoul.volume = MakeVolVal (BeatSoul.volume, Voler * SoundingBeatMult);
						} 
						else 
						{
							GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, Voler * (MainVolOnFight * 0.01f));
							BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler);
							BeatSoul.volume = MakeVolVal (BeatSoul.volume, 0.0f);
						}
					}
					break;
				case BoxesState.Fading:
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
					}
					break;
				}
			}
			break;
		// Muted eases both layers to 0 whatever the state.
		case SceneTypes.Muted:
		{
			switch(CurrState)
			{
			case BoxesState.Exploring:
			{
				GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
				BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
			}
			break;
			case BoxesState.Fighting:
			{
				GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
				BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
			}
			break;
			case BoxesState.Fading:
			{
				GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
				BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
			}
			break;
			}

			// In the named level, once the object from PlayerFindingMethod3 reports Dead, both
			// layers are cut to 0 at once instead of waiting for the ease. This check runs only
			// while the main track is still audible.
			if (GetComponent<AudioSource>().volume != 0.0f && Application.loadedLevelName == "The Ends Hallway") 
			{
				GameObject Energer = Trackingtong.PlayerFindingMethod3 ();
                if (Energer != null)
                {
                    if (Energer.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Dead)
                    {
                        GetComponent<AudioSource>().volume = 0.0f;
                        BattleSoul.volume = 0.0f;
                    }
                }
			}
		}
		break;
		// DualTrack weights the main track (primary) and DualSoul (secondary) by the player's
		// position. The battle layers follow the usual fight rules.
		case SceneTypes.DualTrack:
			{
				Voler = 1.0f * MuscVol;
                float VolerPri = 0.0f;
                float VolerSec = 0.0f;

                float TargetX = 0.0f;
                float InRight = 0.0f;
                float InRightInvert = 0.0f;
                float InMidRight = 0.0f;
                float InMidRightInvert = 0.0f;

                // With MinX 0, MaxX 10 and the player at 7.5, InRight is 0.75 and InRightInvert is
                // 0.25. InMidRightInvert is 0, clamped because 7.5 lies past the midpoint 5; at
                // 2.5 it would be 0.5.
                switch(DualityCheckMode)
                {
                case DualityModes.NormalUseX:
                {
                        TargetX = PlayerS.transform.position.x;
                        InRight = Mathf.InverseLerp(MinX, MaxX, TargetX);
                        InRightInvert = Mathf.InverseLerp(MaxX, MinX, TargetX);
                        InMidRight = Mathf.InverseLerp(MiddleX, MaxX, TargetX);
                        InMidRightInvert = Mathf.InverseLerp(MiddleX, MinX, TargetX);
                }
                break;
                case DualityModes.VariantUseY:
                    {
                        TargetX = PlayerS.transform.position.y;
                        InRight = Mathf.InverseLerp(MinX, MaxX, TargetX);
                        InRightInvert = Mathf.InverseLerp(MaxX, MinX, TargetX);
                        InMidRight = Mathf.InverseLerp(MiddleX, MaxX, TargetX);
                        InMidRightInvert = Mathf.InverseLerp(MiddleX, MinX, TargetX);
                    }
                    break;
                }

                // FadePrimaryAtRight scales the primary by InRight, from 0 at MinX to full at
                // MaxX. FadePrimaryAtLeft scales it by InMidRightInvert, full at MinX and 0 from
                // the midpoint on. The Secondary modes do the same to DualSoul.
                switch (DualityMode)
                {
                case DualStates.Full:
                    {
                        VolerPri = Voler;
                        VolerSec = Voler;
                    }
                        break;
                case DualStates.FadePrimaryAtLeft:
                    {
                            VolerPri = Mathf.Lerp(0.0f, Voler, InMidRightInvert);
                            VolerSec = Voler;
                    }
                    break;
                case DualStates.FadePrimaryAtRight:
                    {
                            VolerPri = Mathf.Lerp(0.0f, Voler, InRight);
                            VolerSec = Voler;
                    }
                    break;
                case DualStates.FadeSecondaryAtLeft:
                    {
                            VolerPri = Voler;
                            VolerSec = Mathf.Lerp(0.0f, Voler, InMidRightInvert);
                    }
                    break;
                case DualStates.FadeSecondaryAtRight:
                    {
                            VolerPri = Voler;
                            VolerSec = Mathf.Lerp(0.0f, Voler, InRight);
                    }
                    break;
                case DualStates.CrossFade:
                    {
                            // Crossfade: at 7.5 in the example above with MuscVol 0.7, the primary
                            // gets 0.175 and the secondary 0.525. The two always sum to MuscVol.
                            VolerPri = Mathf.Lerp(0.0f, MuscVol, InRightInvert);
                            VolerSec = Mathf.Lerp(0.0f, MuscVol, InRight);                 
                    }
                    break;

                }
				
				switch(CurrState)
				{
				case BoxesState.Exploring:
					{
						// DualSoul is written without a null check in every branch of this switch,
						// so DualTrack scenes need it assigned.
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, VolerPri * ReduxHolder);
						DualSoul.volume = MakeVolVal (DualSoul.volume, VolerSec * ReduxHolder);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
						if (DualBattleSoul != null)
						{
							DualBattleSoul.volume = MakeVolVal(DualBattleSoul.volume, 0.0f);
						}
					}
					break;
				case BoxesState.Fighting:
					{
						if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting) 
						{
							// While bursting, both position-weighted tracks take the fight and
							// dive factors. Both battle layers ignore position and use the full
							// level.
							GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, VolerPri * (MainVolOnFight * 0.01f) * SoundingBeatDive);
							DualSoul.volume = MakeVolVal (DualSoul.volume, VolerSec * (MainVolOnFight * 0.01f) * SoundingBeatDive);
							BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler * SoundingBeatDive);
							if (DualBattleSoul != null)
							{
								DualBattleSoul.volume = MakeVolVal (DualBattleSoul.volume, Voler * SoundingBeatDive);
							}
							BeatSoul.volume = MakeVolVal (BeatSoul.volume, Voler * SoundingBeatMult);
						} 
						else 
						{
							GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, VolerPri * (MainVolOnFight * 0.01f));
							DualSoul.volume = MakeVolVal (DualSoul.volume, VolerSec * (MainVolOnFight * 0.01f));
							BattleSoul.volume = MakeVolVal (BattleSoul.volume, Voler);
							if (DualBattleSoul != null)
							{
								DualBattleSoul.volume = MakeVolVal (DualBattleSoul.volume, Voler);
							}
							BeatSoul.volume = MakeVolVal (BeatSoul.volume, 0.0f);
						}
					}
					break;
				case BoxesState.Fading:
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
						DualSoul.volume = MakeVolVal (DualSoul.volume, 0.0f);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
						if (DualBattleSoul != null)
						{
							DualBattleSoul.volume = MakeVolVal(DualBattleSoul.volume, 0.0f);
						}
					}
					break;
				}
			}
			break;
		case SceneTypes.Starting:
			{
				// MuscVol is recomputed from the spawner fade first, so the handover test below
				// sees this frame's level.
				StartingVolMakerM();

				// The handover threshold is the same for LowerNormal; its halving is applied to the
				// levels, not to MuscVol. With TargetVolum 0.7 it switches at MuscVol 0.695 or above.
				if (TargetType == SceneTypes.LowerNormal) 
				{
					// Switching SceneType ends the fade. From the next frame StatesVolControlM
					// applies the real type's table, and MusicDetectStandByM can leave StandingBy.
					if (MuscVol >= TargetVolum - 0.005f) 
					{
						SceneType = TargetType;
					}
				}
				else if (MuscVol >= TargetVolum - 0.005f)
				{
					SceneType = TargetType;
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Fade-in mix used while SceneType is Starting. MuscVol follows the spawner's fade, and the
	/// layers are eased toward TargetType's plain levels with no beat layer and no victory
	/// reduction.
	/// </summary>
	void StartingVolMakerM()
	{
		// Requires an object tagged Player Spawner that has a ScenePlayerSpawner. The lookup is
		// repeated every frame of the fade.
		ScenePlayerSpawner SpawnerTime = GameObject.FindWithTag ("Player Spawner").GetComponent<ScenePlayerSpawner> ();
		
		// Mathf.Lerp clamps its factor, so MuscVol stays between 0 and TargetVolum. FadeVal 0.25
		// with TargetVolum 0.7 gives 0.525, and FadeVal 0 gives the full 0.7.
		MuscVol = Mathf.Lerp (0.0f, TargetVolum, 1.0f - SpawnerTime.FadeVal);
		
		switch(TargetType)
		{
		case SceneTypes.Normal:
			{				
				switch(CurrState)
				{
				default:
					{

					}
					break;
				case BoxesState.Exploring:
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, MuscVol);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
					}
					break;
				case BoxesState.Fighting:
					{
						// Fight ratios match the regular tables: the main track at 70 percent and
						// the battle layer at the full faded level.
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, MuscVol * (MainVolOnFight * 0.01f));
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, MuscVol);
					}
					break;
				case BoxesState.Fading:
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
					}
					break;
				}
			}
			break;
		case SceneTypes.LowerNormal:
		{
			switch(CurrState)
			{
			default:
			{
				
			}
			break;
			case BoxesState.Exploring:
			{
				// Halved as in the regular LowerNormal table. The handover still compares the
				// unhalved MuscVol with TargetVolum.
				GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, MuscVol * LowerNormalVol);
				BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
			}
			break;
			case BoxesState.Fighting:
			{
				GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, MuscVol * (MainVolOnFight * 0.01f) * LowerNormalVol);
				BattleSoul.volume = MakeVolVal (BattleSoul.volume, MuscVol * LowerNormalVol);
			}
			break;
			case BoxesState.Fading:
			{
				GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
				BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
			}
			break;
			}
		}
			break;
		case SceneTypes.IceLevels:
		{
			switch(CurrState)
			{
			default:
			{
				
			}
			break;
			case BoxesState.Exploring:
			{
				GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, MuscVol);
				BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
			}
			break;
			case BoxesState.Fighting:
			{
				GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, MuscVol * (MainVolOnFight * 0.01f));
				BattleSoul.volume = MakeVolVal (BattleSoul.volume, MuscVol);
			}
			break;
			case BoxesState.Fading:
			{
				GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
				BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
			}
			break;
			}
		}
			break;
		case SceneTypes.SoloFight:
			{
				switch(CurrState)
				{
				default:
					{
						
					}
					break;
				case BoxesState.Exploring:
					{
						// As in the regular SoloFight table, the main track stays silent and the
						// battle layer carries the level.
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, MuscVol);
					}
					break;
				case BoxesState.Fighting:
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, MuscVol);
					}
					break;
				case BoxesState.Fading:
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
					}
					break;
				}
			}
			break;
		case SceneTypes.Action:
			{
				switch(CurrState)
				{
				default:
					{

					}
					break;
				case BoxesState.Exploring:
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, MuscVol * (MainVolOnFight * 0.01f));
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, MuscVol);
					}
					break;
				case BoxesState.Fighting:
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, MuscVol * (MainVolOnFight * 0.01f));
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, MuscVol);
					}
					break;
				case BoxesState.Fading:
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
					}
					break;
				}
			}
			break;
		// Muted sets both layers to 0 directly instead of easing them.
		case SceneTypes.Muted:
			{
				switch(CurrState)
				{
				case BoxesState.Exploring:
					{
						GetComponent<AudioSource>().volume = 0.0f;
						BattleSoul.volume = 0.0f;
					}
					break;
				case BoxesState.Fighting:
					{
						GetComponent<AudioSource>().volume = 0.0f;
						BattleSoul.volume = 0.0f;
					}
					break;
				case BoxesState.Fading:
					{
						GetComponent<AudioSource>().volume = 0.0f;
						BattleSoul.volume = 0.0f;
					}
					break;
				}
			}
			break;
		// Same position weighting as the regular DualTrack case, with MuscVol in place of Voler.
		case SceneTypes.DualTrack:
			{
                float VolerPri = 0.0f;
                float VolerSec = 0.0f;

                float TargetX = 0.0f;
                float InRight = 0.0f;
                float InRightInvert = 0.0f;
                float InMidRight = 0.0f;
                float InMidRightInvert = 0.0f;

                switch (DualityCheckMode)
                {
                case DualityModes.NormalUseX:
                    {
                        TargetX = PlayerS.transform.position.x;
                        InRight = Mathf.InverseLerp(MinX, MaxX, TargetX);
                        InRightInvert = Mathf.InverseLerp(MaxX, MinX, TargetX);
                        InMidRight = Mathf.InverseLerp(MiddleX, MaxX, TargetX);
                        InMidRightInvert = Mathf.InverseLerp(MiddleX, MinX, TargetX);
                    }
                    break;
                case DualityModes.VariantUseY:
                    {
                        TargetX = PlayerS.transform.position.y;
                        InRight = Mathf.InverseLerp(MinX, MaxX, TargetX);
                        InRightInvert = Mathf.InverseLerp(MaxX, MinX, TargetX);
                        InMidRight = Mathf.InverseLerp(MiddleX, MaxX, TargetX);
                        InMidRightInvert = Mathf.InverseLerp(MiddleX, MinX, TargetX);
                    }
                    break;
                }

                switch (DualityMode)
                {
                case DualStates.Full:
                    {
                        VolerPri = MuscVol;
                        VolerSec = MuscVol;
                    }
                    break;
                case DualStates.FadePrimaryAtLeft:
                    {
                            VolerPri = Mathf.Lerp(0.0f, MuscVol, InMidRightInvert);
                            VolerSec = MuscVol;
                    }
                    break;
                case DualStates.FadePrimaryAtRight:
                    {
                            VolerPri = Mathf.Lerp(0.0f, MuscVol, InRight);
                            VolerSec = MuscVol;
                    }
                    break;
                case DualStates.FadeSecondaryAtLeft:
                    {
                        VolerPri = MuscVol;
                        VolerSec = Mathf.Lerp(0.0f, MuscVol, InMidRightInvert);
                    }
                    break;
                case DualStates.FadeSecondaryAtRight:
                    {
                        VolerPri = MuscVol;
                        VolerSec = Mathf.Lerp(0.0f, MuscVol, InRight);
                    }
                    break;
                case DualStates.CrossFade:
                    {
                            VolerPri = Mathf.Lerp(0.0f, MuscVol, InRightInvert);
                            VolerSec = Mathf.Lerp(0.0f, MuscVol, InRight);                 
                    }
                    break;
                }

				switch(CurrState)
				{
				default:
				{
					
				}
				break;
				case BoxesState.Exploring:
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, VolerPri);
						DualSoul.volume = MakeVolVal (DualSoul.volume, VolerSec);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
						if (DualBattleSoul != null)
						{
							DualBattleSoul.volume = MakeVolVal(DualBattleSoul.volume, 0.0f);
						}
					}
					break;
				case BoxesState.Fighting:
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, VolerPri * (MainVolOnFight * 0.01f));
						DualSoul.volume = MakeVolVal (DualSoul.volume, VolerSec * (MainVolOnFight * 0.01f));
						// While fighting, both battle layers take the full faded level regardless
						// of position.
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, MuscVol);
						if (DualBattleSoul != null)
						{
							DualBattleSoul.volume = MakeVolVal (DualBattleSoul.volume, MuscVol);
						}
					}
					break;
				case BoxesState.Fading:
					{
						GetComponent<AudioSource>().volume = MakeVolVal (GetComponent<AudioSource>().volume, 0.0f);
						DualSoul.volume = MakeVolVal (DualSoul.volume, 0.0f);
						BattleSoul.volume = MakeVolVal (BattleSoul.volume, 0.0f);
						if (DualBattleSoul != null)
						{
							DualBattleSoul.volume = MakeVolVal(DualBattleSoul.volume, 0.0f);
						}
					}
					break;
				}
			}
			break;
		// A Starting target has no mix, so the layers keep their current volumes.
		case SceneTypes.Starting:
		{

		}
		break;
		}
	}

	/// <summary>
	/// Mutes the beat layer unless the player is fighting in Bursting or ManualControl. The flag is
	/// written only when it changes.
	/// </summary>
	void BeatBoxMuterM()
	{
		if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) 
		{
			if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.ManualControl) 
			{
				if (BeatSoul.mute) 
				{
					BeatSoul.mute = false;
				}
			} 
			else 
			{
				if (!BeatSoul.mute) 
				{
					BeatSoul.mute = true;
				}
			}
		} 
		else 
		{
			if (!BeatSoul.mute) 
			{
				BeatSoul.mute = true;
			}
		}
	}

	/// <summary>
	/// Moves this object straight to TargetPos with no smoothing.
	/// </summary>
	void InstaPlayerTrackingM(Vector3 TargetPos)
	{
		transform.position = TargetPos;
	}

	/// <summary>
	/// Runs the start routine for the scene type once, then sets Setted so it does not repeat.
	/// Action, Normal, SoloFight and LowerNormal all share NormalPlayM.
	/// </summary>
	void MusicSettingM()
	{
		if (!Setted) 
		{
			switch(SceneType)
			{
			case SceneTypes.Action:
				{
					NormalPlayM();
				}
				break;
			case SceneTypes.IceLevels:
				{
					IceScenePlayM();
				}
				break;
			case SceneTypes.Muted:
				{
					MutedScenePlayM();
				}
				break;
			
			case SceneTypes.Normal:
				{
					NormalPlayM();
				}
				break;
			case SceneTypes.SoloFight:
				{
					NormalPlayM();
				}
				break;
			case SceneTypes.DualTrack:
				{
					DualPlayM();
				}
				break;
			case SceneTypes.LowerNormal:
			{
				NormalPlayM();
			}
			break;
			// During the fade the start routine is chosen by TargetType, so playback begins the
			// way the final scene type expects.
			case SceneTypes.Starting:
				{
					switch(TargetType)
					{
					case SceneTypes.Action:
						{
							NormalPlayM();
						}
						break;
					case SceneTypes.IceLevels:
						{
							IceScenePlayM();
						}
						break;
					case SceneTypes.Muted:
						{
							MutedScenePlayM();
						}
						break;
					
					case SceneTypes.Normal:
						{
							NormalPlayM();
						}
						break;
					case SceneTypes.SoloFight:
						{
							NormalPlayM();
						}
						break;
					case SceneTypes.DualTrack:
						{
							DualPlayM();
						}
						break;
					case SceneTypes.LowerNormal:
					{
						NormalPlayM();
					}
					break;
					}
				}
				break;
			}

			// Set even if the chosen routine played nothing, for example when the main clip is
			// null.
			Setted = true;
		}
	}

	/// <summary>
	/// Starts playback for Muted scenes. If the stored PastSong name matches the main clip, all
	/// layers restart from sample 0, with the main track at MuscVol and the beat layer 0.1 s
	/// behind.
	/// </summary>
	void MutedScenePlayM ()
	{
		if (GetComponent<AudioSource> () != null && GetComponent<AudioSource> ().clip != null) 
		{
			// Nothing starts when the source or its clip is missing.
			if (GetComponent<AudioSource> ().clip.name == PlayerPrefs.GetString ("PastSong")) 
			{
				int PlayPos = 0;
				GetComponent<AudioSource> ().volume = MuscVol;
				BattleSoul.volume = 0.0f;
				GetComponent<AudioSource> ().Play ();
				GetComponent<AudioSource> ().timeSamples = PlayPos;
				BeatSoul.Play ();
				BeatSoul.timeSamples = PlayPos;
				if ((BeatSoul.time - BeatDealy) <= 0.0f) 
				{
					BeatSoul.Stop ();
					BeatSoul.PlayDelayed (BeatDealy);
				} 
				else 
				{
					BeatSoul.time -= BeatDealy;
				}
				BattleSoul.Play ();
				BattleSoul.timeSamples = PlayPos;
				GetComponent<AudioSource> ().loop = true;
				BeatSoul.loop = true;
				BattleSoul.loop = true;
				GetComponent<AudioSource> ().bypassReverbZones = true;
				BeatSoul.bypassReverbZones = true;
				BattleSoul.bypassReverbZones = true;
			} 
			else 
			{
                // Fresh start: the main and battle tracks start silent and 0.1 s late while the
                // beat layer starts at once. Here reverb zones are left enabled on all three
                // layers.
                GetComponent<AudioSource>().volume = 0.0f;
                BattleSoul.volume = 0.0f;
                GetComponent<AudioSource>().PlayDelayed (BeatDealy);
                BeatSoul.Play ();
                BattleSoul.PlayDelayed (BeatDealy);
                GetComponent<AudioSource>().loop = true;
                BeatSoul.loop = true;
                BattleSoul.loop = true;
                GetComponent<AudioSource>().bypassReverbZones = false;
                BeatSoul.bypassReverbZones = false;
                BattleSoul.bypassReverbZones = false;
			}
		}
	}

	/// <summary>
	/// Starts playback for IceLevels scenes. When the stored song is one of the two names listed,
	/// all layers resume from the stored PastSongTime.
	/// </summary>
	void IceScenePlayM()
	{
		string ClipNamareesh = PlayerPrefs.GetString("PastSong");

		// Only the stored name is compared here; the current clip's name is not checked, unlike
		// the other routines.
		if (ClipNamareesh == "11- A Twinkle in the Cold - main" || ClipNamareesh == "13- A Twinkle in the Fire - main") 
		{
			// The stored time is a sample position, so it is written to timeSamples on each layer.
			int PlayPos = PlayerPrefs.GetInt ("PastSongTime");
			GetComponent<AudioSource> ().volume = MuscVol;
			BattleSoul.volume = 0.0f;
			GetComponent<AudioSource> ().Play ();
			GetComponent<AudioSource> ().timeSamples = PlayPos;
			BattleSoul.Play ();
			BattleSoul.timeSamples = PlayPos;
			BeatSoul.Play ();
			BeatSoul.timeSamples = PlayPos;
			if ((BeatSoul.time - BeatDealy) <= 0.0f) 
			{
				BeatSoul.Stop ();
				BeatSoul.PlayDelayed (BeatDealy);
			} 
			else 
			{
				BeatSoul.time -= BeatDealy;
			}
			GetComponent<AudioSource> ().loop = true;
			BeatSoul.loop = true;
			BattleSoul.loop = true;
			GetComponent<AudioSource> ().bypassReverbZones = true;
			BeatSoul.bypassReverbZones = true;
			BattleSoul.bypassReverbZones = true;
		} 
		else 
		{
			// Fresh start: silent main and battle tracks delayed by BeatDealy, with the beat layer
			// starting at once.
			GetComponent<AudioSource> ().volume = 0.0f;
			BattleSoul.volume = 0.0f;
			GetComponent<AudioSource> ().PlayDelayed (BeatDealy);
			BeatSoul.Play ();
			BattleSoul.PlayDelayed (BeatDealy);
			GetComponent<AudioSource> ().loop = true;
			BeatSoul.loop = true;
			BattleSoul.loop = true;
			GetComponent<AudioSource> ().bypassReverbZones = false;
			BeatSoul.bypassReverbZones = false;
			BattleSoul.bypassReverbZones = false;

		}
	}

	/// <summary>
	/// Start routine for most scene types. It resumes at the stored PastSongTime when the main
	/// clip's name matches PastSong, and otherwise starts fresh and silent. Nothing plays when the
	/// main clip is null.
	/// </summary>
	void NormalPlayM ()
	{
		if (GetComponent<AudioSource> ().clip != null) 
		{
			if (GetComponent<AudioSource> ().clip.name == PlayerPrefs.GetString ("PastSong")) 
			{
				// Resuming at the stored sample keeps music continuous when the same song carries
				// from one scene into the next; the beat layer then gets the usual 0.1 s offset.
				int PlayPos = PlayerPrefs.GetInt ("PastSongTime");
				GetComponent<AudioSource> ().volume = MuscVol;
				BattleSoul.volume = 0.0f;
				GetComponent<AudioSource> ().Play ();
				GetComponent<AudioSource> ().timeSamples = PlayPos;
				BeatSoul.Play ();
				BeatSoul.timeSamples = PlayPos;
				if ((BeatSoul.time - BeatDealy) <= 0.0f) 
				{
					BeatSoul.Stop ();
					BeatSoul.PlayDelayed (BeatDealy);
				} 
				else 
				{
					BeatSoul.time -= BeatDealy;
				}
				BattleSoul.Play ();
				BattleSoul.timeSamples = PlayPos;
				GetComponent<AudioSource> ().loop = true;
				BeatSoul.loop = true;
				BattleSoul.loop = true;
				GetComponent<AudioSource> ().bypassReverbZones = true;
				BeatSoul.bypassReverbZones = true;
				BattleSoul.bypassReverbZones = true;
			} 
			else 
			{
				// Volumes start at 0 and are raised later by the per-frame mix, through
				// MakeVolVal's easing.
				GetComponent<AudioSource> ().volume = 0.0f;
				BattleSoul.volume = 0.0f;
				GetComponent<AudioSource> ().PlayDelayed (BeatDealy);
				BeatSoul.Play ();
				BattleSoul.PlayDelayed (BeatDealy);
				GetComponent<AudioSource> ().loop = true;
				BeatSoul.loop = true;
				BattleSoul.loop = true;
				GetComponent<AudioSource> ().bypassReverbZones = false;
				BeatSoul.bypassReverbZones = false;
				BattleSoul.bypassReverbZones = false;
			}
		}
	}

	/// <summary>
	/// Start routine for DualTrack. A match on either the main clip or DualSoul's clip resumes
	/// every layer, including the optional DualBattleSoul, at PastSongTime. Otherwise all layers
	/// start fresh and silent. Both clips must be present, since their names are read unchecked.
	/// </summary>
	void DualPlayM ()
	{
		if (GetComponent<AudioSource> ().clip.name == PlayerPrefs.GetString ("PastSong") || DualSoul.clip.name == PlayerPrefs.GetString ("PastSong")) 
		{
			int PlayPos = PlayerPrefs.GetInt ("PastSongTime");
			GetComponent<AudioSource> ().volume = MuscVol;
			// On resume both position-weighted tracks start at MuscVol. The per-frame DualTrack
			// mix then eases them to their position weights.
			DualSoul.volume = MuscVol;
			BattleSoul.volume = 0.0f;
			GetComponent<AudioSource> ().Play ();
			DualSoul.Play ();
			GetComponent<AudioSource> ().timeSamples = PlayPos;
			DualSoul.timeSamples = PlayPos;
			BeatSoul.Play ();
			BeatSoul.timeSamples = PlayPos;
			if ((BeatSoul.time - BeatDealy) <= 0.0f) 
			{
				BeatSoul.Stop ();
				BeatSoul.PlayDelayed (BeatDealy);
			} 
			else 
			{
				BeatSoul.time -= BeatDealy;
			}
			BattleSoul.Play ();
			BattleSoul.timeSamples = PlayPos;
			GetComponent<AudioSource> ().loop = true;
			BeatSoul.loop = true;
			BattleSoul.loop = true;
			DualSoul.loop = true;
			GetComponent<AudioSource> ().bypassReverbZones = true;
			BeatSoul.bypassReverbZones = true;
			BattleSoul.bypassReverbZones = true;
			DualSoul.bypassReverbZones = true;
			if (DualBattleSoul != null)
			{
				DualBattleSoul.volume = 0.0f;
				DualBattleSoul.Play();
				DualBattleSoul.timeSamples = PlayPos;
				DualBattleSoul.loop = true;
				DualBattleSoul.bypassReverbZones = true;
			}
		} 
		else 
		{
			// Fresh start: every track except the beat layer is delayed by BeatDealy.
			GetComponent<AudioSource> ().volume = 0.0f;
			DualSoul.volume = 0.0f;
			BattleSoul.volume = 0.0f;
			GetComponent<AudioSource> ().PlayDelayed (BeatDealy);
			DualSoul.PlayDelayed (BeatDealy);
			BeatSoul.Play ();
			BattleSoul.PlayDelayed (BeatDealy);
			GetComponent<AudioSource> ().loop = true;
			BeatSoul.loop = true;
			BattleSoul.loop = true;
			DualSoul.loop = true;
			GetComponent<AudioSource> ().bypassReverbZones = false;
			BeatSoul.bypassReverbZones = false;
			BattleSoul.bypassReverbZones = false;
			DualSoul.bypassReverbZones = false;
			if (DualBattleSoul != null)
			{
				DualBattleSoul.volume = 0.0f;
				DualBattleSoul.PlayDelayed(BeatDealy);
				DualBattleSoul.loop = true;
				DualBattleSoul.bypassReverbZones = true;
			}
		}
	}

	/// <summary>
	/// Eases ToMod toward TargetVal. Within 0.025 it snaps to the target; otherwise it moves a
	/// PitchLerper fraction of the gap. With PitchLerper 0.1 from 0.2 toward 0.7, it gives 0.25,
	/// then 0.295, and so on, until it is within 0.025 and snaps to 0.7.
	/// </summary>
	float MakeVolVal(float ToMod, float TargetVal)
	{
		if (ToMod >= TargetVal - 0.025f && ToMod <= TargetVal + 0.025f) 
		{
			ToMod = TargetVal;
		} 
		else 
		{
			ToMod = Mathf.Lerp(ToMod, TargetVal, PitchLerper);
		}
		return ToMod;
	}

	/// <summary>
	/// Same easing as MakeVolVal, with the same 0.025 snap band and rate, used for pitch by
	/// MakeBoxesPitchM.
	/// </summary>
	float MakeVolVal2(float ToMod, float TargetVal)
	{
		if (ToMod >= TargetVal - 0.025f && ToMod <= TargetVal + 0.025f) 
		{
			ToMod = TargetVal;
		} 
		else 
		{
			ToMod = Mathf.Lerp(ToMod, TargetVal, PitchLerper);
		}
		return ToMod;
	}
}
