/*
 * A floor switch that spawns a key when the player steps on it with the right saved progress. A
 * press counts only from above, only while the switch shows its usable sprite, and only when the
 * player is grounded or falling and not overridden. It then checks a PlayerPrefs value and either
 * spawns through the spawner or plays a failure sound, and it sets Used either way. Used stays set
 * until the player leaves. Each frame DetectionM turns Used into the pressed or ready state, which
 * ActiveM and InactiveM show by swapping sprites and colliders.
 */
using UnityEngine;

public class LavaKeySpawnerSwitch : MonoBehaviour
{
	private void OnCollisionEnter(Collision Detektor)
	{
		// Only a switch showing the usable sprite reacts, which ties presses to the ready state
		// drawn by ActiveM.
		if (Detektor.gameObject.tag == "Player" && this.Spritter.CurrentSprite.name == this.UseableSprite)
		{
			Explore_Movement Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
			// The player's position must be above the top of the collider and the first contact
			// point at or above it, so touching the side or the underside does nothing.
			if (Detektor.gameObject.transform.position.y > base.GetComponent<Collider>().bounds.max.y && Detektor.contacts[0].point.y >= base.GetComponent<Collider>().bounds.max.y)
			{
				if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
				{
					if ((Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling) || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
					{
						if (!this.Used)
						{
							// The press unlocks only if the stored int under KeyPref's name equals
							// its value; a missing entry reads as 0. CheckSpawnClearingM runs
							// before SpawnM.
							if (PlayerPrefs.GetInt(this.KeyPref.PrefName) == this.KeyPref.PrefValue)
							{
								this.Spawner.CheckSpawnClearingM();
								this.Spawner.SpawnM();
								this.Trackingtong.PlayOneShotOnSecondary(this.SpawnPressSound);
							}
							else
							{
								this.Trackingtong.PlayOneShotOnSecondary(this.BadPressSound);
							}
							// Used is set for both outcomes, so after a rejected press the player
							// must also step off before trying again.
							this.Used = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Repeats the press test on every contact frame, so a player already touching the switch is
	/// accepted as soon as the sprite, state or falling checks start passing.
	/// </summary>
	private void OnCollisionStay(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Player" && this.Spritter.CurrentSprite.name == this.UseableSprite)
		{
			Explore_Movement Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
			if (Detektor.gameObject.transform.position.y > base.GetComponent<Collider>().bounds.max.y && Detektor.contacts[0].point.y >= base.GetComponent<Collider>().bounds.max.y)
			{
				if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
				{
					if ((Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling) || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
					{
						if (!this.Used)
						{
							if (PlayerPrefs.GetInt(this.KeyPref.PrefName) == this.KeyPref.PrefValue)
							{
								this.Spawner.CheckSpawnClearingM();
								this.Spawner.SpawnM();
								this.Trackingtong.PlayOneShotOnSecondary(this.SpawnPressSound);
							}
							else
							{
								this.Trackingtong.PlayOneShotOnSecondary(this.BadPressSound);
							}
							this.Used = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Leaving the switch re-arms it; DetectionM then returns it to the ready state.
	/// </summary>
	private void OnCollisionExit(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			this.Used = false;
		}
	}

	/// <summary>
	/// Expects two BoxColliders on the object: the first is used while ready, the second while
	/// pressed.
	/// </summary>
	private void Start()
	{
		this.Used = false;
		this.CurrState = LavaKeySpawnerSwitch.Staters.Inactive;
		this.Spritter = base.GetComponent<tk2dSprite>();
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, -0.091f);
		BoxCollider[] Colls = base.GetComponents<BoxCollider>();
		this.BigColl = Colls[0];
		this.SmallColl = Colls[1];
	}

	private void Update()
	{
		this.UberM();
	}

	private void UberM()
	{
		this.DetectionM();
		LavaKeySpawnerSwitch.Staters StateNow = this.CurrState;
		if (StateNow != LavaKeySpawnerSwitch.Staters.Inactive)
		{
			if (StateNow != LavaKeySpawnerSwitch.Staters.Active)
			{
				return;
			}
			this.ActiveM();
			return;
		}
		else
		{
			this.InactiveM();
			return;
		}
	}

	/// <summary>
	/// Sounds play only when the state actually changes, not every frame. Used set gives Inactive
	/// with the pressing sound; Used clear gives Active with the unpressing sound.
	/// </summary>
	private void DetectionM()
	{
		if (GameObject.FindGameObjectsWithTag("Counting 1").Length == 0 && !this.Used)
		{
			if (this.CurrState != LavaKeySpawnerSwitch.Staters.Active)
			{
				this.Trackingtong.TrySinglePlayOnObjtOrSecond(base.gameObject, this.UnpressingSound);
				this.CurrState = LavaKeySpawnerSwitch.Staters.Active;
			}
		}
		else if (this.Used)
		{
			if (this.CurrState != LavaKeySpawnerSwitch.Staters.Inactive)
			{
				this.Trackingtong.TrySinglePlayOnObjtOrSecond(base.gameObject, this.PressingSound);
				this.CurrState = LavaKeySpawnerSwitch.Staters.Inactive;
			}
		}
		else if (this.CurrState != LavaKeySpawnerSwitch.Staters.Active)
		{
			this.Trackingtong.TrySinglePlayOnObjtOrSecond(base.gameObject, this.UnpressingSound);
			this.CurrState = LavaKeySpawnerSwitch.Staters.Active;
		}
	}

	/// <summary>
	/// SetSprite is called only when the shown sprite differs, here and in InactiveM.
	/// </summary>
	private void ActiveM()
	{
		this.BigColl.enabled = true;
		this.SmallColl.enabled = false;
		if (this.Spritter.CurrentSprite.name != this.UseableSprite)
		{
			this.Spritter.SetSprite(this.UseableSprite);
		}
	}

	private void InactiveM()
	{
		this.BigColl.enabled = false;
		this.SmallColl.enabled = true;
		if (this.Spritter.CurrentSprite.name != this.PressedSprite)
		{
			this.Spritter.SetSprite(this.PressedSprite);
		}
	}

	[SerializeField]
	private ObjectSpawnerOnCmdScr Spawner;

	public PrefsBuilderScript KeyPref;

	public bool Used;

	private tk2dSprite Spritter;

	private BoxCollider SmallColl;

	private BoxCollider BigColl;

	public string UseableSprite;

	public string PressedSprite;

	public AudioClip PressingSound;

	public AudioClip UnpressingSound;

	public AudioClip SpawnPressSound;

	public AudioClip BadPressSound;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public LavaKeySpawnerSwitch.Staters CurrState;

	public enum Staters
	{
		Inactive,
		Active
	}
}
