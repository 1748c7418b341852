using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class EnemyHealthPointsScript : MonoBehaviour 
{
	public enum CombatStates {Friendly, Responding, Prepping, Hinting, Attacking, Stunned, Tired, OtherAttacking, Hurting, MovingIn, MovingOut,
		SecondMoveIn, SecondMoveOut, SecondaryIdle, SecondResponding, ManualCOntrol, AuxStateN1, Recovering};
	
	//this will determine the enemy's state of being in the ground, airbone, or whatever.
	public enum EnemyStates {Grounded, Airborne, Hiding};
	
	//Here I set the enemy's sounds.
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
	
	//This is to serve as a way to differentiate between the creatures that may appear on the flying state of the enemy, to differentiate them from ground-based
	//enemies, to give them enemy-specific behaviors.
	public enum TypesOfEnemies 
	{
		Aminowanas,PvtSalty,Larvies,PartyGhost, ItzySpider, DavidBlowie, Battys,
		Zompos, Interacting, Mothys, AntRovers, Volcanoid,
		ElDuro, Monkan, Volcarilla, Monitor, PolaDroid, MaskedKid};
	
	public enum UpperDownerPos {Top,Bottom};
	
	public enum HideStates {Hidden,Rising,Outside,Hiding,RisingDecoy, DecoySet, DecoyUse,DecoyHide};
	
	public enum ShieldSpawnModes {AtStart, OnAgro, WhenCritical};
	
	public enum TacklingPos {AtInitial, AtSecondary};
	
	public enum TacklingStates {StandingBy, Tackling, Waiting, Returning};
	
	public enum TypeOfEnemyInteraction {PartyGhostInteracting};
	//Entries of Anims read by name: the attack clips that HintingAnimDelgator plays when there is no attack list.
	public enum AnimTypes {AttackingRight = 2, AttackingLeft = 3};
	
	//In this methodes I perform the behavior of hiders, which is basically that of waiting and attacking. Not much quicvtimes or anything like that.
	private void NonCombatHideAndSeekEnemy()
	{
		//If the enemy is not hidden, it plays its going-down animation and hides once it completes.
		if(CurrHideState != HideStates.Hidden)
		{
			//This is just the animation variant if the enemy has a decoy set.
			if(CurrHideState == HideStates.DecoyHide || CurrHideState == HideStates.DecoySet || CurrHideState == HideStates.RisingDecoy)
			{
				// The decoy states share one hiding clip; the IsPlaying check stops it and its
				// sound from restarting every frame.
				if(!EnemyAnimator.IsPlaying(HideAndSeekAnims[4]))
				{
					EnemyAnimator.Play(HideAndSeekAnims[4]);
					Trackington.Testtem(GetComponent<AudioSource>(),ExtraSound);
				}
			}
			
			if(CurrHideState == HideStates.Rising || CurrHideState == HideStates.Outside)
			{
				if(!EnemyAnimator.IsPlaying(HideAndSeekAnims[3]))
				{
					EnemyAnimator.Play(HideAndSeekAnims[3]);
					Trackington.Testtem(GetComponent<AudioSource>(),ExtraSound);
				}
			}
			
			// Clears the pending HideObject/HideDecoy/SelectUnhideObject timers so none of them
			// can overwrite the hide state set by the completion delegate below.
			StopAllCoroutines();
			
			HideTrans = false;
			
			// Assigned every frame while not hidden; the clip started above ends in
			// EnemyHidingDelegate, which sets Hidden and stops this branch from running again.
			EnemyAnimator.AnimationCompleted = EnemyHidingDelegate;
			return;
		}
		
		//If the enemy is hidden, then it stays in this form.
		if(!EnemyAnimator.IsPlaying(HideAndSeekAnims[0]))
			EnemyAnimator.Play(HideAndSeekAnims[0]);
	}
	
	//This is the one control the hide and seek behavior of the enemy:
	private void HideAndSeekEnemy()
	{
		// HideTrans works as a one-shot latch for each state: it is set when a state's timer
		// coroutine starts, and cleared by that coroutine or by the explosion handlers so the next
		// state can start its own timer.
		switch(CurrHideState)
		{
			//In this case, the enemy disappears without it changing its position, so it keeps updating the position while idle.
		case HideStates.Hidden:
			// Without this latch a new SelectUnhideObject coroutine would start every frame while
			// hidden.
			if(!HideTrans)
			{
				HideTrans = true;
				
				EnemyAnimator.Play(HideAndSeekAnims[0]);
				
				//Here I start the coroutine that will unhide the enemy in a random time.
				StartCoroutine(SelectUnhideObject());
			}
			break;
			//At this state, when the enemy is going out of the ground, it will just wait till it's complete to
			//reactive combat.
		case HideStates.Rising:
		
			// The state only moves on through the completion delegate, so the rising clip has to
			// be started beforehand by SelectUnhideObject.
			EnemyAnimator.AnimationCompleted = EnemyRisingDelegate;
			break;
			//When the rising is with a decoy, the delegate attached has a different teleport.
		case HideStates.RisingDecoy:
			
			EnemyAnimator.AnimationCompleted = DecoyRisingDelegate;
			break;
			//This is the state where the enemy maintains when it's out of the ground, without any decoys. It checks
			//if the player is attacking, and the relative position so that either doing a left or right attack.
		case HideStates.Outside:
			
			if(!HideTrans)
			{
				StartCoroutine(HideObject());
				HideTrans = true;
			}
				
			//If the player is attacking, and the animation has been restarted for it, it activates the enemy's attack.
			if(Player.GetComponent<Explore_Movement>().IsAttacking && AttackLimiter < 1)
			{
				AttackLimiter = 1;
				
				// If both side flags are true, both clips are played and the right-side one wins
				// because it is played last.
				if(PlayerLeft)
				{
					EnemyAnimator.Play(Anims[3].Text);
				}
					
				if(PlayerRight)
				{
					EnemyAnimator.Play(Anims[2].Text);
				}

				if(AttackSound != null)
				{
					Trackington.Testtem(GetComponent<AudioSource>(),AttackSound);
				}
					
				//This is the functyion that actually reduces the player's health.
				Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= AttackPower;
				
				//In here I set the state that once the enemy's attack has complete the animation, it will go back to normal.
				EnemyAnimator.AnimationCompleted =  AttackCompleteDelegate;
			}
				
			//This is to set the player as able to attack again.
			if(!Player.GetComponent<Explore_Movement>().IsAttacking)
			{
				AttackLimiter = 0;
			}
				
			break;
			//This is the state where the enemy will go back into the ground with the regular hider. 
		case HideStates.Hiding:
			EnemyAnimator.AnimationCompleted =  EnemyHidingDelegate;
			break;
			//This is for the starting of the DecoyHide.
		case HideStates.DecoySet:
			if(!HideTrans)
			{
				HideTrans = true;
				
				StartCoroutine(HideDecoy());
			}
			
			// Any player attack except the MrHandyAttack mode sets off the decoy while it is
			// exposed.
			if(Player.GetComponent<Explore_Movement>().IsAttacking)
			{
				if(Player.GetComponent<Explore_Movement>().Fight_States == Explore_Movement.Fighting_States.Attacking)
				{
					if(Player.GetComponent<Explore_Movement>().Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.None)
					{
						NewDecoyExplosionDoer();
					}
				}
			}
			break;
		case HideStates.DecoyHide:
			EnemyAnimator.AnimationCompleted = DecoyHidingDelegate;
			break;
			//This is for when the decoy is used, and this one checks if the explosion is done.
		case HideStates.DecoyUse:
			CheckForExplosionDone();
			break;
		}
		
		// Only the exposed states count as grounded; every rising, hiding and decoy state counts
		// as Hiding.
		if(CurrHideState == HideStates.Outside || CurrHideState == HideStates.DecoySet)
		{
			if(CurrEnemyState != EnemyStates.Grounded)
			{
				CurrEnemyState = EnemyStates.Grounded;
			}
		}
		else
		{
			if(CurrEnemyState != EnemyStates.Hiding)
			{
				CurrEnemyState = EnemyStates.Hiding;
			}
		}
	}
	
	//The delegate for just the rising state.
	private void EnemyRisingDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		// The rising clip has finished, so the idle clip is played before the enemy becomes
		// attackable in Outside.
		EnemyAnimator.Play(Anims[1].Text);
		
		CurrHideState = HideStates.Outside;
	}
	
	//The delegate for the hiding state.
	private void EnemyHidingDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		CurrHideState = HideStates.Hidden;
	}
	
	//The delegate for the decoy rising to set it.
	private void DecoyRisingDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		EnemyAnimator.Play(HideAndSeekAnims[5]);
		
		CurrHideState = HideStates.DecoySet;
	}
	
	//The delegate for the decoy hiding
	private void DecoyHidingDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		CurrHideState = HideStates.Hidden;
	}
	
	//The delegate for the decoy explosion
	private void DecoyBoomDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		// HideTrans has to be cleared here, otherwise the Hidden case would never restart the
		// unhide timer.
		HideTrans = false;
		
		CurrHideState = HideStates.Hidden;
	}
	
	//Here I create a state where I can check for the explosion end,
	//and if I must change states to snap the control back to the animator.
	private void CheckForExplosionDone()
	{
		// The pooled explosion turning itself inactive is the only signal that the decoy is done;
		// HideTrans is cleared so the Hidden case can schedule the next rise.
		if(!DecoyExplosion.activeInHierarchy)
		{
			HideTrans = false;
			
			CurrHideState = HideStates.Hidden;
		}
	}
	
	//And here I create the decoy itself.
	private void DecoyExplosionDoer()
	{
		// The explosion and its charge sound are started only once, even if this is called again
		// while the explosion is still active.
		if(!DecoyExplosion.activeInHierarchy)
		{
			DecoyExplosion.SetActive(true);
			
				Trackington.Testtem(GetComponent<AudioSource>(),ChargeSound);
		}
		
			// Stops HideDecoy so it cannot switch the state to DecoyHide while the explosion is
			// playing.
			StopAllCoroutines();
		
			EnemyAnimator.Play(HideAndSeekAnims[0]);
		
			// From here on the Hidden clip is shown and CheckForExplosionDone waits for the
			// explosion to end.
			CurrHideState = HideStates.DecoyUse;
	}
	
	//Here is the enemy's charging and disappearing routine for the ground-based hid and seek.
	IEnumerator HideObject()
	{
		//Here we make the enemy wait to hide.
		yield return new WaitForSeconds(ChargeTime);
		
		EnemyAnimator.Play(HideAndSeekAnims[3]);
		
		Trackington.Testtem(GetComponent<AudioSource>(),ExtraSound);
		
		HideTrans = false;
		
		CurrHideState = HideStates.Hiding;
	}
	
	//Here is the enemy's charging and disappearing routine for the decoy version of the ground-based hid and seek.
	IEnumerator HideDecoy()
	{
		//Here we make the enemy wait to hide.
		yield return new WaitForSeconds(ChargeTime);
		
		EnemyAnimator.Play(HideAndSeekAnims[4]);
		
		Trackington.Testtem(GetComponent<AudioSource>(),ExtraSound);
		
		HideTrans = false;
		
		CurrHideState = HideStates.DecoyHide;
	}
	
	//And this is the routine to bring the enemy back up, because it's not just a direct coming up of the creature.
	IEnumerator SelectUnhideObject()
	{
		//Here we make the enemy wait to come up.
		yield return new WaitForSeconds(ChargeTime/2);
		
		//It will randomly appear as just the enemy or the decoy.
		if(Random.Range(0,150) <= 100)
		{
			EnemyAnimator.Play(HideAndSeekAnims[1]);
		
			Trackington.Testtem(GetComponent<AudioSource>(),ExtraSound);
			
			HideTrans = false;
		
			CurrHideState = HideStates.Rising;
		}
		else
		{
			EnemyAnimator.Play(HideAndSeekAnims[2]);
		
			Trackington.Testtem(GetComponent<AudioSource>(),ExtraSound);
			
			HideTrans = false;
		
			CurrHideState = HideStates.RisingDecoy;
		}
	}
	
	//This is the behavior for the spiders that go under the platforms.
	private void UpperDownerEnemy()
	{	
		//Depending on its height, the enemy counts as airborne or grounded.
		if(this.transform.position.y > (BottomPos + HeightUpperDiffer))
		{
			// HeighDiff must be positive for the state to change at all; with 0 or less the spider
			// stays in its current state.
			if(CurrEnemyState != EnemyStates.Airborne)
			{
				if(HeighDiff > 0)
				{
					CurrEnemyState = EnemyStates.Airborne;
				}
			}
		}
		else
		{
			if(CurrEnemyState != EnemyStates.Grounded)
			{
				if(HeighDiff > 0)
				{
					CurrEnemyState = EnemyStates.Grounded;
				}
			}
		}
		
		//In here according to the spider's state, it behaves
		switch (CurrUpDowPos)
		{
			//If the character is below the top, it goes upwards, if no, it just stays there.
		case UpperDownerPos.Top:
			if(this.transform.position.y < TopPos)
			{
				MovementVector.y = ChaseSpeed;
				
				Trackington.Testtem(GetComponent<AudioSource>(),IdleSound);
			}
			else
			{
				MovementVector.y = 0;
				
				Trackington.AuSourceStopper(GetComponent<AudioSource>());
			}
			break;
			//If the character is above the bottom, this one starts going down.
		case UpperDownerPos.Bottom:
			if(this.transform.position.y > BottomPos)
			{
				MovementVector.y = -ChaseSpeed;
				
				Trackington.Testtem(GetComponent<AudioSource>(),IdleSound);
			}
			else
			{
				MovementVector.y = 0;
				
				Trackington.AuSourceStopper(GetComponent<AudioSource>());
			}
			break;
		}
		
		//When the boxcollider iis initially null, I set it up as the basic size reference.
		if(BoxerBox == null)
		{
			IniBoxer = GetComponent<BoxCollider>().size.y;
			
			BoxerBox = GetComponent<BoxCollider>();
		}
		//When the capsulecollider iis initially null, I set it up as the basic size reference.
		if(CapsCap == null)
		{
			IniCaps = GetComponent<CapsuleCollider>().height;
			
			CapsCap = GetComponent<CapsuleCollider>();
		}
		//From here now, the sizes are set up and from now on I can modify them.
		else if(CapsCap != null && BoxerBox != null)
		{
			//This is when the siczer is going up and down by its collider size.
			float tempor = CollsDiffer * Mathf.InverseLerp(BottomPos, TopPos, this.transform.position.y);
				
				BoxerBox.size = new Vector3(BoxerBox.size.x,IniBoxer + tempor,BoxerBox.size.z);
			
			CapsCap.height = IniCaps + tempor;
		}
		
		//After setting upo all movement, this behavior handles its attacks.
		if(Player != null)
		{
			// The vertical detection band is fixed at ±1.5 units around the spider, and only the
			// horizontal reach uses DistanceDiff.
			PlayerInBounds = Trackington.IfObjectInBounds(PlayerInBounds, Player, this.transform.position.x - DistanceDiff, this.transform.position.x + DistanceDiff,
				this.transform.position.y - 1.5f, this.transform.position.y + 1.5f);
			//Here I use my spiders to attack the player when it's in bounds, or not, for it to return to poisiitn to the height change.
			if(PlayerInBounds && Player.GetComponent<Explore_Movement>().enabled && Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)
			{
				if(!AttackingAll)
				{
					StartCoroutine(AttackAllTimer());
					
					AttackingAll = true;
				}
			}
			else if(AttackingAll)
			{
				// StopAllCoroutines also ends any UpDownTimer already running, so only one patrol
				// loop runs once attacking stops.
				StopAllCoroutines();
				
				StartCoroutine(UpDownTimer());
				
				AttackingAll = false;
			}
		}
	}
	
	//Here is the timer for the ItzySpider to attack in the up and down state.
	IEnumerator AttackAllTimer()
	{
		// Behaviour depends on the exact object name; a renamed spider fires nothing but still
		// loops.
		if(gameObject.name == "Itzi Spider")
		{
			if(!InCombat)
			{
				// Pushes is set on the shared prefab and not on the spawned copy, so it applies to
				// every later spawn.
				ProjectilePrefab.GetComponent<NewGhostFistFabScr>().Pushes = true;
			}
			else
			{
				ProjectilePrefab.GetComponent<NewGhostFistFabScr>().Pushes = false;
			}
			
			ObjectPool.Spawn(ProjectilePrefab,	new Vector3(transform.position.x, transform.position.y - 0.09f, transform.position.z));
				
			Trackington.Testtem(GetComponent<AudioSource>(), AttackSound);
		}
		
		//In the event the variable matches the condition, the boss attack is set as ennabled.
		if(gameObject.name == "Super Itzi Spider")
		{
			if(!InCombat)
			{
				ProjectilePrefab.GetComponent<NewGhostFistFabScr>().Pushes = true;
			}
			else
			{
				ProjectilePrefab.GetComponent<NewGhostFistFabScr>().Pushes = false;
			}
				
			ObjectPool.Spawn(ProjectilePrefab,	new Vector3(transform.position.x, transform.position.y - 0.20f, transform.position.z));
		}

			yield return new WaitForSeconds(AttackTime);
			
			// The routine restarts itself after each wait and keeps firing until StopAllCoroutines
			// ends it.
			StartCoroutine(AttackAllTimer());
	}
	
	
	//this is for the pathway for the spiders to go upper and down when not beeing triggered at not.
	IEnumerator UpDownTimer()
	{
		yield return new WaitForSeconds(UppingTime);
		
		CurrUpDowPos = UpperDownerPos.Bottom;
		
		yield return new WaitForSeconds(UppingTime);
		
		CurrUpDowPos = UpperDownerPos.Top;
		
		// The patrol loops forever: down after one UppingTime, then up after the next.
		StartCoroutine(UpDownTimer());
	}
	
	//Here I set up the routine for the ending of the PartyGhost scene.
	IEnumerator PartyGhostLoadRutine()
	{
		//In here I just attach a timer for the cutscene to end more or less when its designed. Only serves to turn on the black screen.
		yield return new WaitForSeconds(1.5f);
		
		GetComponent<BlackScreenFader>().enabled = true;
		
		//Here entirely so that I leave enough time for the screen to have black completely:
		yield return new WaitForSeconds(1);
		
		//This is where the player gets attached to the ghost, so that there is no jitters.
		Player.transform.parent = transform;
			
		PlayerTempprefSaver.PrefSaver();
		
		//Here I set the pref to actually, not despawn it if I'm coming back to world zero.
		PlayerPrefs.SetInt("TakenByGhost",1);
		
		//If for some reason the level doesn't load at all, I set the script to simply stop.
		if(!Trackington.CheckIfCanLoadM(PartyGhostTargetScene, LaggedSceneLoaderScr.FiltertModes.Black))
		{
			this.enabled = false;
		}
	}
	
	//In this methodo I make it so that if Mr Handy is in combat, the ghost that I'm facing can be beaten.
	private void GhostCheckForHandyInCombat()
	{
		GameObject Handy = GameObject.Find("Mr Handy");

		if(Handy != null)
		{
			//This is in the event Mr Handy is out of candle:
			if(Handy.GetComponent<MrHandyCharacterScript>().CandleLifeTime <= 0 && !LampBounds)
			{
				BeatableGhost = false;
				
				//That means that when the ghost reaches zero hp, it turns to its Interacting mode, where it remains while
				//the dialogue nodes run.
				if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
				{
					//I only use the party ghost methodology:
					if(ChaseSpeed > 0.25f)
					{
						ChaseSpeed = 0.25f;
					}
					
					MothLaunchVect = Vector3.zero;
										
					//Also, to avoid colliding with attacks, I set here a timer for it to not take damage till the sequence ends.
					Values[0].ParamValue = Time.time + 3f;
					
					//This is to fix an issue where the camera is bugged:
					if(Trackington.PlayerFindingMethod3().GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting)
					{
						Trackington.FindCameraManM().CurrentStates = Character_Follow.CameraStates.CutScene;
					}
					
					//Lastly, I change the states.
					TypeOfEnemy = TypesOfEnemies.Interacting;
				}
			}
			else if(Handy.GetComponent<MrHandyCharacterScript>().CandleLifeTime > 0)
			{
				BeatableGhost = true;
			}
		}
		else if(!LampBounds)
		{
			BeatableGhost = false;
			
			//That means that when the ghost reaches zero hp, it turns to its Interacting mode, where it remains while
			//the dialogue nodes run.
			if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
			{
				//I only use the party ghost methodology:
				if(ChaseSpeed > 0.25f)
				{
					ChaseSpeed = 0.25f;
				}
				
				MothLaunchVect = Vector3.zero;
									
				//Also, to avoid colliding with attacks, I set here a timer for it to not take damage till the sequence ends.
				Values[0].ParamValue = Time.time + 3f;
				
				//This is to fix an issue where the camera is bugged:
				if(Trackington.PlayerFindingMethod3().GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting)
				{
					Trackington.FindCameraManM().CurrentStates = Character_Follow.CameraStates.CutScene;
				}
				
				//Lastly, I change the states.
				TypeOfEnemy = TypesOfEnemies.Interacting;
			}
		}
		else if(LampBounds)
		{
			BeatableGhost = true;
		}
	}
	
	//Here are the method to turn on and off the balloons on the lateral sides of the spider, which I use for it to point towards
	//when it is in idle.
	private void BalloonOn()
	{
		// The balloon goes on the side opposite the player's flag; a balloon is only ever turned
		// off through BalloonOff.
		if(PlayerLeft)
		{
			RightBalloon.SetActive(true);
		}
			
		if(PlayerRight)
		{
			LeftBalloon.SetActive(true);
		}
	}
	
	private void BalloonOff()
	{
		LeftBalloon.SetActive(false);
		RightBalloon.SetActive(false);
	}
	
	//Here I handle the dialogue activation of Blowie's NPC script if the player has not yet defeated the ghost.
	private void BlowieCanTalkMethod()
	{
		// Blowie can talk only while the ghost cannot be beaten; each check changes the object
		// only when its state differs.
		if(!BeatableGhost && !BlowieNpcObject.activeInHierarchy)
		{
			BlowieNpcObject.SetActive(true);
		}
		else if(BeatableGhost && BlowieNpcObject.activeInHierarchy)
		{
			BlowieNpcObject.SetActive(false);
		}
	}
	
	//In here I call the prepping state of the spider enemies:
	private void EnemyPreppingAnimsM()
	{
		// A change in HP since CompareHP was last recorded is taken as damage, and the hurt clips
		// play.
		if(CompareHP != HP)
		{
			if(PlayerLeft && !EnemyAnimator.IsPlaying(Anims[15].Text))
			{
				EnemyAnimator.Play(Anims[15].Text);
			}
			
			if(PlayerRight && !EnemyAnimator.IsPlaying(Anims[14].Text))
			{
				EnemyAnimator.Play(Anims[14].Text);
			}
		}
		else
		{
			// Once HP is steady, the next finished clip goes back to idle facing the player.
			EnemyAnimator.AnimationCompleted = DamageAnimDelgator;
		}
	}
	
	private void DamageAnimDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if(PlayerLeft)
		{
			EnemyAnimator.Play(Anims[1].Text);
		}
		else if(PlayerRight)
		{
			EnemyAnimator.Play(Anims[0].Text);
		}
	}
	
	//In here I call the tired state of the spider enemies:
	private void EnemyTiredAnimsM()
	{
		if(CompareHP == HP)
		{
			// An unfinished hurt clip is left to end before the tired clip starts.
			if(EnemyAnimator.IsPlaying(Anims[15].Text) || EnemyAnimator.IsPlaying(Anims[14].Text))
			{
				EnemyAnimator.AnimationCompleted = TiredAnimDelgator;
			}
			else
			{
				if(PlayerLeft)
				{
					EnemyAnimator.Play(Anims[13].Text);
				}
					
				if(PlayerRight)
				{
					EnemyAnimator.Play(Anims[12].Text);
				}
			}
		}
		else
		{
			if(PlayerLeft && !EnemyAnimator.IsPlaying(Anims[15].Text))
			{
				EnemyAnimator.Play(Anims[15].Text);
			}
			
			if(PlayerRight && !EnemyAnimator.IsPlaying(Anims[14].Text))
			{
				EnemyAnimator.Play(Anims[14].Text);
			}
		}
	}
	
	private void TiredAnimDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if(PlayerLeft)
		{
			EnemyAnimator.Play(Anims[13].Text);
		}
		else if(PlayerRight)
		{
			EnemyAnimator.Play(Anims[12].Text);
		}
	}
	
//Here I set the different attacks that will be managed through this script, against the assigned player, which
//will have their own states, values, animations and sounds.
		public List<EnemyAttacksBuilder> Attacks = new List<EnemyAttacksBuilder>();
		
		//This will handle the multiple attacks for all variants.
		List<EnemyAttacksBuilder> AttacksArray = new List<EnemyAttacksBuilder>();
		
	//Here, as long as they are being used, I set all animations:
		public List<StringsBuilder> Anims = new List<StringsBuilder>();
		
	//Here I sed all conditional values that will assist with the entire script:
		public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	private bool AtStart = true;
	
	//This one tells the ctreature what speeds of return to use depending on the monster.
	float ReturnSpeed = 0.4f;
	
	//This is the external manager to field most of the tracking for this monster.
	public PlayerTrackingFunctions Trackington = new PlayerTrackingFunctions();
	
	//This helps with the distance to detect in comparison with the general one.
	float DetectFrac = 4; float DetectMult = 3;
	
	//In here lies the amounts allowed in Accelerations.
		public int AccelerationsAmount = 3;
		
		public List<BoolsBuilder> AcceleratorBools = new List<BoolsBuilder>();
	
	//And these are all the methods to handle said accelerations counts and effects.
		//This one builds the accel list with all accelerations in false:
		void AcceleratorsBuilderM()
		{
			AcceleratorBools.Clear();
			
			// Rebuilding the list discards any accelerations already stacked.
			for(int i = 0; i < AccelerationsAmount; i++)
			{
				AcceleratorBools.Add(new BoolsBuilder());
				
				AcceleratorBools[i].BoolName = "Accel " + i;
				
				AcceleratorBools[i].Booler = false;
			}
		}
		
		//This method Adds one extra acceleration based on a bool check:
		public void AddOneAccelM()
		{
			// Adds nothing once every slot is true, so the stack is capped at AccelerationsAmount.
			for(int i = 0; i < AcceleratorBools.Count; i++)
			{
				if(!AcceleratorBools[i].Booler)
				{
					AcceleratorBools[i].Booler = true;
	
					return;
				}
			}
		}
		
		//This one clears these same bools, serves to clear the accel count.
		public void ClearAccelBoolsM()
		{
			for(int i = 0; i < AcceleratorBools.Count; i++)
			{
				AcceleratorBools[i].Booler = false;
			}
		}
		
		//This one reduces the time for said attack based on the accel bools count.
		public float AccelTimeReducerM(float BaseTime)
		{
			float Returner = BaseTime;
			
			// Each active slot takes away the same fraction of the base time, not of what is left;
			// for example, base 2, mult 0.25 and 3 active gives 0.5. With mult * count ≥ 1 the
			// result is 0 or negative.
			for(int i = 0; i < AcceleratorBools.Count; i++)
			{
				if(AcceleratorBools[i].Booler)
				{
					Returner -= BaseTime * PerAccelReduxMult;
				}
			}
			
			return Returner;
		}
}
