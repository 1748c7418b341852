/*
 * Resolves one player melee strike against an enemy and decides whether it lands, how much health
 * it removes and which feedback plays. The selected weapon, Sword or Hammer, picks one of two
 * parallel decision trees; any other selection does nothing. Inside each tree the enemy's
 * EnemyStates value comes first, then its type and combat or hide state. A landed strike takes one
 * of two damage formulas: a plain one when BeatBox.Beated is false and NotesCounter is below 10,
 * and a note-based one otherwise. The method reads the shared hit field for effect placement, so
 * the caller must have filled it for this strike.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public partial class Explore_Movement : MonoBehaviour {

	/// <summary>
	/// Damager is the base damage for a plain hit and is subtracted from HP as given. A landed hit
	/// always runs HP change, MakeThemHurtM, the hit sound on AuSource1 and then an effect call; a
	/// blocked hit runs MissShowingM and NoteSoundsResetter.
	/// </summary>
	public void NewEnemyHittingMethod(EnemyHealthPointsScript Enemy, AudioClip HitSound, int Damager){
		// Sword tree: its note-based branch draws a random amount from two rounded values just
		// above Damager, and it never calls CheckHammerStunM.
		if(Attack_HUD_Select == Attack_HUD_Objects.Sword){
			// Only Grounded, Airborne and Hiding have cases; any other EnemyStates value leaves
			// the enemy untouched with no miss feedback.
			switch(Enemy.CurrEnemyState){
				case EnemyHealthPointsScript.EnemyStates.Grounded:
													// A Volcanoid can only be damaged while in
													// SecondaryIdle; every other combat state deflects
													// the strike.
													if(Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Volcanoid){
														if(Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle){
															// Plain branch versus note branch: with Beated false
															// and NotesCounter 9 the plain branch runs; with
															// NotesCounter 10, or with Beated true at any count,
															// the note branch runs.
															if(BeatBox.Beated == false && NotesCounter < 10){
																Enemy.HP -= Damager; 
																Enemy.MakeThemHurtM();
																Trackingtong.Testtem(AuSource1, HitSound);
																AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
															}
															else{
																// The note branch passes Damager+1 and Damager+2
																// through AttackRounderM to bound Random.Range; with
																// Damager 10 the bounds are AttackRounderM(11) and
																// AttackRounderM(12).
																Enemy.HP -= Random.Range(AttackRounderM(Damager+1), AttackRounderM(Damager+2));
																Enemy.MakeThemHurtM();
																Trackingtong.Testtem(AuSource1, HitSound);
																// Unlike the plain branch, the note branch calls
																// NotesEffectsMethod and does not call
																// NoteSoundsResetter.
																NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);							
															}
														}
														else{
															// On a deflected Volcanoid strike the miss feedback
															// is paired with sparks using the clip in
															// CharacterSounds slot 6, so that array needs at
															// least seven entries.
															MissShowingM();
															NoteSoundsResetter();
															SparksHitsMethod(Enemy.gameObject, CharacterSounds[6].Clip);
														}
													}
													else if(Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ElDuro){
														// ElDuro mirrors Volcanoid for the hittable state;
														// the two non-hittable cases differ only in whether
														// sparks are shown.
														if(Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle){
															if(BeatBox.Beated == false && NotesCounter < 10){
																Enemy.HP -= Damager; 
																Enemy.MakeThemHurtM();
																Trackingtong.Testtem(AuSource1, HitSound);
																AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
															}
															else{
																Enemy.HP -= Random.Range(AttackRounderM(Damager+1), AttackRounderM(Damager+2));
																Enemy.MakeThemHurtM();
																Trackingtong.Testtem(AuSource1, HitSound);
																NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);							
															}
														}
														else if(Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking){
															// A strike during Attacking misses without sparks.
															MissShowingM();
															NoteSoundsResetter();
														}
														else{
															// Every other ElDuro combat state shows sparks
															// before the miss.
															SparksHitsMethod(Enemy.gameObject, CharacterSounds[6].Clip);
															MissShowingM();
															NoteSoundsResetter();
														}
													}
													else if(Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.MaskedKid){
														// MaskedKid dodges the sword while in
														// SecondResponding and either Outside or DecoyHide;
														// in SecondResponding with any other hide state the
														// strike falls through to the damage branch.
														if(Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondResponding && (Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside || Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.DecoyHide)){
															MissShowingM();
															NoteSoundsResetter();
														}
														else if(Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingOut || Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingIn){
															MissShowingM();
															NoteSoundsResetter();
														}
														else{
															// For MaskedKid, as for Volcanoid and ElDuro, the
															// beat test is applied without checking UseBeat.
															if(BeatBox.Beated == false && NotesCounter < 10){
																Enemy.HP -= Damager; 
																Enemy.MakeThemHurtM();
																Trackingtong.Testtem(AuSource1, HitSound);
																AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();						
															}
															else{
																Enemy.HP -= Random.Range(AttackRounderM(Damager+1), AttackRounderM(Damager+2));
																Enemy.MakeThemHurtM();
																Trackingtong.Testtem(AuSource1, HitSound);
																NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);							
															}
														}
													}
													else if(Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos){
														// Grounded Zompos cannot be hurt by the sword in any
														// combat or hide state.
														MissShowingM();
														NoteSoundsResetter();
													}
													else if(Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie){
														// CanHit gates DavidBlowie damage and starts false,
														// so any combat state other than Stunned or Hurting
														// is a miss.
														bool CanHit = false;
														if(Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned){
															CanHit = true;
														}
														else if(Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting){
															// If the enemy has no tk2dSpriteAnimator, CanHit
															// stays false and a Hurting DavidBlowie cannot be
															// hit.
															if(Enemy.GetComponent<tk2dSpriteAnimator>()){
																tk2dSpriteAnimator DavidSpriteM = Enemy.GetComponent<tk2dSpriteAnimator>();
																// Only the second half of the hurt clip is hittable;
																// the half uses integer division, so with a 9-frame
																// clip 9/2 is 4 and frames 4 through 8 accept the
																// hit.
																if(DavidSpriteM.CurrentFrame >= DavidSpriteM.CurrentClip.frames.Length/2){
																	CanHit = true;
																}
															}
														}
														if(CanHit == true){
															// UseBeat decides whether the beat test applies at
															// all for DavidBlowie; when off, every allowed hit
															// takes the plain branch.
															if(UseBeat == true){
																if(BeatBox.Beated == false && NotesCounter < 10){
																	Enemy.HP -= Damager; 
																	Enemy.MakeThemHurtM();
																	Trackingtong.Testtem(AuSource1, HitSound);
																	AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
																}
																else{
																	Enemy.HP -= Random.Range(AttackRounderM(Damager+1), AttackRounderM(Damager+2));
																	Enemy.MakeThemHurtM();
																	Trackingtong.Testtem(AuSource1, HitSound);
																	NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);							
																}
															}
															else{
																// With UseBeat off the damage is always exactly
																// Damager, with AttackEffectsMethod and the
																// note-sound reset.
																Enemy.HP -= Damager;
																Enemy.MakeThemHurtM();
																Trackingtong.Testtem(AuSource1, HitSound);
																AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
															}															
														}
														else{
															MissShowingM();
															NoteSoundsResetter();															
														}
													}
													else{
														// Any enemy type not listed above is always hittable
														// when grounded, subject only to the same UseBeat
														// and beat test.
														if(UseBeat == true){
															if(BeatBox.Beated == false && NotesCounter < 10){
																Enemy.HP -= Damager;
																Enemy.MakeThemHurtM();
																Trackingtong.Testtem(AuSource1, HitSound);
																AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
															}
															else{
																Enemy.HP -= Random.Range(AttackRounderM(Damager+1), AttackRounderM(Damager+2));
																Enemy.MakeThemHurtM();
																Trackingtong.Testtem(AuSource1, HitSound);
																NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);					
															}
														}
														else{
															Enemy.HP -= Damager;
															Enemy.MakeThemHurtM();
															Trackingtong.Testtem(AuSource1, HitSound);
															AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
														}
													}
													break;
				// Airborne and Hiding enemies can never be hit by the sword; both only show the
				// miss and reset note sounds.
				case EnemyHealthPointsScript.EnemyStates.Airborne:
													MissShowingM();
													NoteSoundsResetter();													
													break;
				case EnemyHealthPointsScript.EnemyStates.Hiding:
													MissShowingM();
													NoteSoundsResetter();													
													break;
			}
		}
		else if(Attack_HUD_Select == Attack_HUD_Objects.Hammer){//for hammers
			switch(Enemy.CurrEnemyState){
				case EnemyHealthPointsScript.EnemyStates.Grounded:
													if(Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Volcanoid){
														if(Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle){
															if(BeatBox.Beated == false && NotesCounter < 10){
																Enemy.HP -= Damager;
																Enemy.MakeThemHurtM();
																// The stun check runs after HP is reduced and the
																// hurt reaction has started, before the sound and
																// effects.
																CheckHammerStunM();
																Trackingtong.Testtem(AuSource1, HitSound);
																AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
															}
															else{
																// Hammer note damage uses the rounded base value
																// only, with no random spread.
																Enemy.HP -= AttackRounderM(Damager);
																Enemy.MakeThemHurtM();
																CheckHammerStunM();
																Trackingtong.Testtem(AuSource1, HitSound);
																NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);						
															}
														}
														else{
															// A deflected hammer strike on Volcanoid shows
															// sparks with the slot 6 clip, as the sword does.
															MissShowingM();
															NoteSoundsResetter();
															SparksHitsMethod(Enemy.gameObject, CharacterSounds[6].Clip);
														}
													}
													else if(Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ElDuro){
														if(Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle){
															if(BeatBox.Beated == false && NotesCounter < 10){
																Enemy.HP -= Damager;
																Enemy.MakeThemHurtM();
																CheckHammerStunM();
																Trackingtong.Testtem(AuSource1, HitSound);
																AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
															}
															else{
																Enemy.HP -= AttackRounderM(Damager);
																Enemy.MakeThemHurtM();
																CheckHammerStunM();
																Trackingtong.Testtem(AuSource1, HitSound);
																NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);						
															}
														}
														else{
															// Outside SecondaryIdle, the hammer still misses
															// ElDuro during Attacking but lands reduced damage
															// in every other combat state.
															if(Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking){
																MissShowingM();
																NoteSoundsResetter();																
															}
															else{
																if(BeatBox.Beated == false && NotesCounter < 10){
																	// Reduced damage ignores Damager and takes 40
																	// percent of PlayerPower rounded to an int:
																	// PlayerPower 12 gives 4.8, which rounds to 5.
																	Enemy.HP -= Mathf.RoundToInt(PlayerPower*0.4f);
																	Enemy.MakeThemHurtM();
																	CheckHammerStunM();
																	Trackingtong.Testtem(AuSource1, HitSound);
																	AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
																}
																else{
																	// The note branch passes that same 40 percent value
																	// through AttackRounderM.
																	Enemy.HP -= AttackRounderM(Mathf.RoundToInt(PlayerPower*0.4f));
																	Enemy.MakeThemHurtM();
																	CheckHammerStunM();
																	Trackingtong.Testtem(AuSource1, HitSound);
																	NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);						
																}
															}
														}
													}
													else if(Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.MaskedKid){
														// The hammer miss for MaskedKid checks Responding,
														// not SecondResponding as the sword does, and has no
														// moving-in or moving-out miss.
														if(Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Responding){
															if(Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside || Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.DecoyHide){
																MissShowingM();
																NoteSoundsResetter();																
															}
															else{
																if(BeatBox.Beated == false && NotesCounter < 10){
																	Enemy.HP -= Damager;
																	Enemy.MakeThemHurtM();
																	CheckHammerStunM();
																	Trackingtong.Testtem(AuSource1, HitSound);
																	AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();						
																}
																else{
																	Enemy.HP -= AttackRounderM(Damager);
																	Enemy.MakeThemHurtM();
																	CheckHammerStunM();
																	Trackingtong.Testtem(AuSource1, HitSound);
																	NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);							
																}															
															}															
														}
														else{
															// In every other MaskedKid combat state the hammer
															// lands, subject to the beat test.
															if(BeatBox.Beated == false && NotesCounter < 10){
																Enemy.HP -= Damager;
																Enemy.MakeThemHurtM();
																CheckHammerStunM();
																Trackingtong.Testtem(AuSource1, HitSound);
																AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
															}
															else{
																Enemy.HP -= AttackRounderM(Damager);
																Enemy.MakeThemHurtM();
																CheckHammerStunM();
																Trackingtong.Testtem(AuSource1, HitSound);
																NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);												
															}
														}
													}
													else if(Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos){
														// Zompos, immune to the sword, takes hammer damage
														// but only while its hide state is Outside; any
														// other hide state misses.
														if(Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside){
															// For Zompos the hammer honours UseBeat, unlike the
															// Volcanoid, ElDuro and MaskedKid hammer branches.
															if(UseBeat == true){
																if(BeatBox.Beated == false && NotesCounter < 10){
																	Enemy.HP -= Damager;
																	Enemy.MakeThemHurtM();
																	CheckHammerStunM();
																	Trackingtong.Testtem(AuSource1, HitSound);
																	AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
																}
																else{
																	Enemy.HP -= AttackRounderM(Damager);
																	Enemy.MakeThemHurtM();
																	CheckHammerStunM();
																	Trackingtong.Testtem(AuSource1, HitSound);
																	NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);														
																}
															}
															else{
																Enemy.HP -= Damager;
																Enemy.MakeThemHurtM();
																CheckHammerStunM();
																Trackingtong.Testtem(AuSource1, HitSound);
																AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
															}
														}
														else{
															MissShowingM();
															NoteSoundsResetter();															
														}
													}
													else if(Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie){
														// DavidBlowie uses the same Stunned or
														// second-half-of-Hurting gate as in the sword tree.
														bool CanHit = false;
														if(Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned){
															CanHit = true;
														}
														else if(Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting){
															// GetComponent is looked up twice here, once to test
															// for the animator and once to read it.
															if(Enemy.GetComponent<tk2dSpriteAnimator>()){
																tk2dSpriteAnimator DavidSpriteM = Enemy.GetComponent<tk2dSpriteAnimator>();
																if(DavidSpriteM.CurrentFrame >= DavidSpriteM.CurrentClip.frames.Length/2){
																	CanHit = true;
																}
															}
														}
														// When allowed, the hammer adds CheckHammerStunM to
														// each landed path; otherwise it shows a plain miss
														// without sparks.
														if(CanHit == true){
															if(UseBeat == true){
																if(BeatBox.Beated == false && NotesCounter < 10){
																	Enemy.HP -= Damager;
																	Enemy.MakeThemHurtM();
																	CheckHammerStunM();
																	Trackingtong.Testtem(AuSource1, HitSound);
																	AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
																}
																else{
																	Enemy.HP -= AttackRounderM(Damager);
																	Enemy.MakeThemHurtM();
																	CheckHammerStunM();
																	Trackingtong.Testtem(AuSource1, HitSound);
																	NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);													
																}
															}
															else{
																Enemy.HP -= Damager;
																Enemy.MakeThemHurtM();
																CheckHammerStunM();
																Trackingtong.Testtem(AuSource1, HitSound);
																AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
															}															
														}
														else{
															MissShowingM();
															NoteSoundsResetter();															
														}
													}
													else{
														// Unlisted enemy types take hammer damage whenever
														// grounded, using the same UseBeat and beat test
														// split.
														if(UseBeat == true){
															if(BeatBox.Beated == false && NotesCounter < 10){
																Enemy.HP -= Damager;
																Enemy.MakeThemHurtM();
																CheckHammerStunM();
																Trackingtong.Testtem(AuSource1, HitSound);
																AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
															}
															else{
																// As elsewhere in the hammer tree, AttackRounderM
																// receives Damager unchanged.
																Enemy.HP -= AttackRounderM(Damager);
																Enemy.MakeThemHurtM();
																CheckHammerStunM();
																Trackingtong.Testtem(AuSource1, HitSound);
																NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);							
															}														
														}
														else{
															// In this UseBeat-off path, MakeThemHurtM is
															// called, like the other damaging paths.
															Enemy.HP -= Damager;
															Enemy.MakeThemHurtM();
															CheckHammerStunM();
															Trackingtong.Testtem(AuSource1, HitSound);
															AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);  NoteSoundsResetter();							
														}
													}
													break;
				// As with the sword, Airborne and Hiding enemies always dodge the hammer; no
				// damage, stun check or sparks occur.
				case EnemyHealthPointsScript.EnemyStates.Airborne:
													MissShowingM();
													NoteSoundsResetter();													
													break;
				case EnemyHealthPointsScript.EnemyStates.Hiding:
													MissShowingM();
													NoteSoundsResetter();													
													break;
			}			
		}
	}
}
