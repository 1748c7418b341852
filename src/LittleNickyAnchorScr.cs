/*
 * Runs one burst of a rotating group of electricity rays in a boss fight. On enable it loops
 * ElectricitySound, picks a random spin direction and speed, and allows mid-burst direction
 * changes only outside the manager's two first-phase damage levels. Starting waits until every ray
 * reports Maxed, then draws a burst length and a number of turns. Active tells every ray to shrink
 * once time runs out. Ending waits until every ray is Disabled, then stops the sound and
 * deactivates the object. RottingM rotates every frame, whatever the state.
 */
using UnityEngine;

public class LittleNickyAnchorScr : MonoBehaviour
{
	public TBurFightManager Manager;
	public TBurElectricityScr[] ElecRays;
	public float MinActiveTime;
	public float MaxActiveTime;
	float ActTime;
	float StartTime;
	float MaxTime;
	public float MinRotatingSpeed;
	public float MaxRotatingSpeed;
	float ActRotatingSpeed;
	public bool Turns;
	public int MinTurners;
	public int MaxTurners;
	int Turner;
	public bool[] Turnips;
	public AudioClip ElectricitySound;
	public enum Staters
	{
		Starting,
		Active,
		Ending,
	}
	public Staters CurrState;
	public enum RottStaters
	{
		Cockwise,
		Static,
		AntiCockwise,
	}
	public RottStaters CurrRotter;
	RottStaters PreRotter;

	void OnEnable ()
	{
		PlayerTrackingFunctions PlayFunc = new PlayerTrackingFunctions();
		PlayFunc.PlayLoopedOnSpecific(GetComponent<AudioSource>(),ElectricitySound);

		// Values 0–99 out of 0–199 pick clockwise, giving an even split.
		if(Random.Range(0, 200) < 100)
		{
			CurrRotter = RottStaters.Cockwise;
		}

		else
		{
			CurrRotter = RottStaters.AntiCockwise;
		}

		if(Manager.CurrDamageLevel != TBurFightManager.DamageLevels.FirstPhase1 && Manager.CurrDamageLevel != TBurFightManager.DamageLevels.FirstPhase2)
		{
			Turns = true;
		}

		else
		{
			Turns = false;
		}

		ActRotatingSpeed = Random.Range(MinRotatingSpeed , MaxRotatingSpeed);
		// Rays are collected from the children only when none are assigned.
		if(ElecRays.Length == 0)
			ElecRays = GetComponentsInChildren<TBurElectricityScr>();

		CurrState = Staters.Starting;
	}

	void Update ()
	{
		UberM();
	}

	void UberM ()
	{
		RottingM();
		switch(CurrState)
		{
			case Staters.Starting:
				StartingM();
			break;

			case Staters.Active:
				ActiveM();
			break;

			case Staters.Ending:
				EndingM();
			break;

			default:
			break;
		}
	}

	void RottingM()
	{
		switch(CurrRotter)
		{
			case RottStaters.Cockwise:
				// Clockwise spins negatively about z at ActRotatingSpeed degrees per second.
				transform.Rotate(Vector3.forward * -ActRotatingSpeed * Time.deltaTime);
			break;

			case RottStaters.AntiCockwise:
				transform.Rotate(Vector3.forward * ActRotatingSpeed * Time.deltaTime);
			break;

			default:
			break;
		}

		if(Turns)
		{
			for(int i = 0; i < Turnips.Length; i++)
			{
				// Each slice i runs from StartTime + ActTime·i to StartTime + ActTime·(i+1), and
				// its flag makes it fire once. A moving state stops and remembers its direction; a
				// stopped state resumes the opposite way. Example: a 6 s burst in 3 slices halts
				// at once, reverses after 2 s and halts again after 4 s. The break allows one
				// change per frame.
				if(Time.time > StartTime + ActTime * i && Time.time < StartTime + (ActTime * (i+1)) && !Turnips[i])
				{
					switch(CurrRotter)
					{
						case RottStaters.Cockwise:
							PreRotter = CurrRotter;
							CurrRotter = RottStaters.Static;
						break;

						case RottStaters.Static:
							switch(PreRotter)
							{
								case RottStaters.Cockwise:
									CurrRotter = RottStaters.AntiCockwise;
								break;

								case RottStaters.AntiCockwise:
									CurrRotter = RottStaters.Cockwise;
								break;

								default:
								break;
							}
						break;

						case RottStaters.AntiCockwise:
							PreRotter = CurrRotter;
							CurrRotter = RottStaters.Static;
						break;

						default:
						break;
					}
					Turnips[i] = true;
					break;
				}
			}
		}
	}

	void EndingM()
	{
		bool Ended = false;
		for(int i = 0; i < ElecRays.Length; i++)
		{
			if(ElecRays[i].CurrState != TBurElectricityScr.Staters.Disabled)
			{
				break;
			}

			// Ended becomes true only when the loop reaches the last ray without breaking, so with
			// no rays it stays false.
			if(i == ElecRays.Length - 1)
			{
				Ended = true;
			}
		}

		if(Ended)
		{
			PlayerTrackingFunctions PlayFunc = new PlayerTrackingFunctions();
			PlayFunc.AuSourceStopper(GetComponent<AudioSource>());
			this.gameObject.SetActive(false);
		}
	}

	void ActiveM()
	{
		if(Time.time > MaxTime)
		{
			for(int i = 0; i < ElecRays.Length; i++)
			{
				ElecRays[i].MakeShrinkM();
			}

			CurrState = Staters.Ending;
		}
	}

	void StartingM()
	{
		bool Ended = false;
		for(int i = 0; i < ElecRays.Length; i++)
		{
			if(ElecRays[i].CurrState != TBurElectricityScr.Staters.Maxed)
			{
				break;
			}

			if(i == ElecRays.Length - 1)
			{
				Ended = true;
			}
		}

		if(Ended)
		{
			// Random.Range with int bounds excludes the maximum, so MinTurners 2 and MaxTurners 4
			// give 2 or 3 turns. ActTime becomes the length of one slice, while MaxTime keeps the
			// full burst length.
			ActTime = Random.Range(MinActiveTime, MaxActiveTime);
			StartTime = Time.time;
			MaxTime = StartTime + ActTime;
			Turner = Random.Range(MinTurners, MaxTurners);
			ActTime = ActTime / Turner;

			// Each slice gets a fresh flag, and all start unset so every slice can fire once.
			Turnips = new bool[Turner];
			for(int i = 0; i < Turnips.Length; i++)
			{
				Turnips[i] = false;
			}

			CurrState = Staters.Active;
		}
	}
}
