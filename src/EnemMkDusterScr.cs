/*
 * Spawns pooled dust effects beside an enemy while it plays two of its animations outside combat.
 * Update switches between InNonCombat and InCombat by reading EnemScr.InCombat, and only the
 * non-combat state spawns dust. Spawns go through ObjectPool using the LeftDuster and RightDuster
 * prefabs, with Offset mirrored in x for the left side.
 */
using System.Collections.Generic;
using UnityEngine;
public class EnemMkDusterScr : MonoBehaviour
{
	private void Start()
	{
		ObjectPool.CreatePool<Component>(this.LeftDuster);
		ObjectPool.CreatePool<Component>(this.RightDuster);
		this.Minator = this.EnemScr.gameObject.GetComponent<tk2dSpriteAnimator>();
		this.CurrState = EnemMkDusterScr.Staters.InNonCombat;
	}

	private void Update()
	{
		switch (this.CurrState)
		{
		case EnemMkDusterScr.Staters.InNonCombat:
			this.InNonCombatM();
			return;
		case EnemMkDusterScr.Staters.InCombat:
			this.InCombatM();
			return;
		default:
			return;
		}
	}

	private void InCombatM()
	{
		if (!this.EnemScr.InCombat)
		{
			this.CurrState = EnemMkDusterScr.Staters.InNonCombat;
		}
	}

	private void InNonCombatM()
	{
		if (this.EnemScr.InCombat)
		{
			this.CurrState = EnemMkDusterScr.Staters.InCombat;
			return;
		}
		// Anims[5] gives right dust and Anims[4] gives left dust; when both are playing, the right
		// one wins.
		if (this.Minator.IsPlaying(this.EnemScr.Anims[5].Text))
		{
			this.SpawnDustersM(Explore_Movement.Dusters.RightDust, true);
			return;
		}
		if (this.Minator.IsPlaying(this.EnemScr.Anims[4].Text))
		{
			this.SpawnDustersM(Explore_Movement.Dusters.LeftDust, true);
		}
	}

	public void SpawnDustersM(Explore_Movement.Dusters ToSpawn, bool CheckTime)
	{
		// Throttled spawns use Values[0] as the next allowed time and Values[2] as the gap, so a
		// spawn at 5.0 s with a gap of 0.3 blocks the next until 5.3 s. Calls with CheckTime false
		// spawn at once and leave the timer unchanged.
		if (CheckTime)
		{
			if (Time.time >= this.Values[0].ParamValue)
			{
				this.FinalGroundEffectM(ToSpawn, this.LeftDuster, this.RightDuster);
				this.Values[0].ParamValue = Time.time + this.Values[2].ParamValue;
				return;
			}
		}
		else
		{
			this.FinalGroundEffectM(ToSpawn, this.LeftDuster, this.RightDuster);
		}
	}

	private void FinalGroundEffectM(Explore_Movement.Dusters Spawnist, Component Lefter, Component Righter)
	{
		switch (Spawnist)
		{
		case Explore_Movement.Dusters.LeftDust:
			// Left spawns mirror Offset in x only. An Offset of (0.5, -1, 0) puts right dust at
			// +0.5 and left dust at -0.5 from the enemy, both 1 below it.
			this.SpawnCOmpAtObtPosM(Lefter, base.transform.position + new Vector3(-this.Offset.x, this.Offset.y, this.Offset.z));
			return;
		case Explore_Movement.Dusters.RightDust:
			this.SpawnCOmpAtObtPosM(Righter, base.transform.position + this.Offset);
			return;
		case Explore_Movement.Dusters.Both:
			this.SpawnCOmpAtObtPosM(Lefter, base.transform.position + new Vector3(-this.Offset.x, this.Offset.y, this.Offset.z));
			this.SpawnCOmpAtObtPosM(Righter, base.transform.position + this.Offset);
			return;
		default:
			return;
		}
	}

	private void SpawnCOmpAtObtPosM(Component ToSpawn, Vector3 Poster)
	{
		ObjectPool.Spawn<Component>(ToSpawn, Poster, base.transform.rotation);
	}

	public EnemyHealthPointsScript EnemScr;

	private tk2dSpriteAnimator Minator;

	public Component LeftDuster;

	public Component RightDuster;

	public Vector3 Offset;

	public EnemMkDusterScr.Staters CurrState;

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public enum Staters
	{
		InNonCombat,
		InCombat
	}
}
