/*
 * Drives a side-walking NPC back and forth between MinX and MaxX through its Rigidbody, with tk2d
 * sprite flipping and animations. Awake trims the collider, may move the NPC to a random x on
 * ground no lower than its start, and picks a random first direction. Update then runs OverMethod
 * every frame, which reads State to set velocity, facing and animation, and freezes the body and
 * plays idle while the DialogScript is enabled. Turnarounds and pauses run as coroutines that only
 * write State: DirectionTimer after a bound is passed, and for Stopper movers a StoppingTimer to
 * FlipsTime loop that pauses, glances around and picks a new direction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NpcMoverScript : MonoBehaviour {
	
		public string MovingAnim;
		public string IdleAnim;
		public float MinX;
		public float MaxX;
		public float Speed;
		public float WaitTime;
		/// <summary>
		/// Lower and upper bound in seconds for how long a Stopper walks before pausing; both
		/// indices are read, so it needs at least two entries.
		/// </summary>
		public float[] StrollingTimes;
		public float FlipTime;
		/// <summary>
		/// Lower and exclusive upper bound for how many flips happen during a pause, since the int
		/// overload of Random.Range is used.
		/// </summary>
		public int[] StrollFlips;
		private int FlipsCounter;
		private int MaxFlips;
		/// <summary>
		/// When true, FlipX is false while moving left and true while moving right; when false, the
		/// reverse.
		/// </summary>
		public bool LooksLeft;
		public MovingStates State;
		public enum MovingStates {Right, Left, Looking, Flipping}
		public TypesOfMovement TypeOfMover;
		public enum TypesOfMovement {StraightShooter, Stopper}

		private tk2dSprite Spritter;
		private tk2dSpriteAnimator Amminator;
		private float HeighReduxOffset; //Make the collider itself go down a little a bit
		private MovingStates PreState;
		/// <summary>
		/// When set to true, a Stopper mover starts a new walk timer on the next frame and the flag
		/// is cleared.
		/// </summary>
		public bool Resume;

		void OnTriggerEnter (Collider Detektor)
		{
		}
		
		void OnTriggerExit (Collider Detektor)
		{
		}

		void Awake ()
		{
			HeighReduxOffset = 0.0375f;
			// Only objects without an EnemyHealthPointsScript get their collider shortened.
			if(!GetComponent<EnemyHealthPointsScript>())
			{
				if(GetComponent<CapsuleCollider>())
				{
					GetComponent<CapsuleCollider>().height -= HeighReduxOffset;
				}
				if(GetComponent<BoxCollider>())
				{
					Vector3 tempVect = GetComponent<BoxCollider>().size;
					GetComponent<BoxCollider>().size = new Vector3(tempVect.x, tempVect.y - HeighReduxOffset, tempVect.z);
				}
			}
			Vector3 OriginalPos = transform.position;
			RaycastHit Hit, Hit2; float OriginalDistance = 0;
			// Both rays reach at most 26 units down. The random x is kept only if ground there is
			// no farther below than under the start, e.g. start floor 2.0 below and new floor 1.5
			// below keeps the new x, 2.5 would not; if the first ray misses, the NPC stays where
			// it is.
			if(Physics.Raycast(OriginalPos, Vector3.down, out Hit, 26f))
			{
				OriginalDistance = Hit.distance;
				Vector3 SpawnPos = new Vector3(Random.Range(MinX, MaxX), OriginalPos.y, OriginalPos.z);
				if(Physics.Raycast(SpawnPos, Vector3.down, out Hit2, 26f))
				{
					if(Hit2.distance <= OriginalDistance)
					{
						transform.position = SpawnPos;
					}
					else
					{
						transform.position = OriginalPos;
					}
				}
				else
				{
					transform.position = OriginalPos;
				}
			}
			// The int Random.Range excludes 100, so 51 of the 100 possible values pick Left.
			if(Random.Range(0, 100) <= 50)
			{
				State = MovingStates.Left;
			}
			else
			{
				State = MovingStates.Right;
			}

			// In this scene, a capsule whose center z exceeds 1.3 has its shape copied onto the
			// first transform named DamageDisplay, which is hidden, reset to local origin and unit
			// scale, and moved to layer 0.
			if(GetComponent<CapsuleCollider>() && Application.loadedLevelName == "Castle Dinner Hall")
			{
				CapsuleCollider NewCollider = GetComponent<CapsuleCollider>();
				if(NewCollider.center.z > 1.3f)
				{
					for(int i = 0; i < GetComponentsInChildren<Transform>().Length; i++)
					{
						if(GetComponentsInChildren<Transform>()[i].name == "DamageDisplay")
						{
							if(GetComponentsInChildren<Transform>()[i].GetComponent<HpNumberFloatScript>())
							{
								GetComponentsInChildren<Transform>()[i].GetComponent<HpNumberFloatScript>().enabled = false;
							}
							GetComponentsInChildren<Transform>()[i].GetComponent<MeshRenderer>().enabled = false;
							GetComponentsInChildren<Transform>()[i].localPosition = Vector3.zero;
							GetComponentsInChildren<Transform>()[i].localScale = new Vector3(1,1,1);
							GetComponentsInChildren<Transform>()[i].gameObject.AddComponent<CapsuleCollider>();
							GetComponentsInChildren<Transform>()[i].GetComponent<CapsuleCollider>().center = NewCollider.center;
							GetComponentsInChildren<Transform>()[i].GetComponent<CapsuleCollider>().radius = NewCollider.radius;
							GetComponentsInChildren<Transform>()[i].GetComponent<CapsuleCollider>().height = NewCollider.height;
							GetComponentsInChildren<Transform>()[i].GetComponent<CapsuleCollider>().direction = NewCollider.direction;
							GetComponentsInChildren<Transform>()[i].gameObject.layer = 0;
							break;
						}
					}
				}
			}
		}

		void Start ()
		{
			Spritter = GetComponent<tk2dSprite>();
			Amminator = GetComponent<tk2dSpriteAnimator>();
			FlipsCounter = 0;
			MaxFlips = 0;
			if(TypeOfMover == TypesOfMovement.Stopper)
			{
				// Stopper movers begin by walking for a random time between the two StrollingTimes
				// values.
				StartCoroutine(StoppingTimer(Random.Range(StrollingTimes[0], StrollingTimes[1])));
			}
		}
		
		
		void Update ()
		{
			OverMethod();
		}
		
		void OverMethod ()
		{
			// Constraints are applied first so that an enabled dialog freezes the body in the same
			// frame.
			Stopper();
			if(GetComponent<DialogScript>().enabled)
			{
				if(!Amminator.IsPlaying(IdleAnim))
				{
					Amminator.Play(IdleAnim);
				}
			}
			else
			{
				switch (TypeOfMover) 
				{
				case TypesOfMovement.StraightShooter:
					
					if(!Amminator.IsPlaying(MovingAnim))
					{
						Amminator.Play(MovingAnim);
					}
					// Looking has no case here, so nothing sets velocity while DirectionTimer
					// waits; the moving animation keeps playing.
					switch (State) 
					{
					case MovingStates.Left:
					
						if(LooksLeft)
						{
							if(Spritter.FlipX)
							{
								Spritter.FlipX = false;
							}
						}
						else {
							if(!Spritter.FlipX)
							{
								Spritter.FlipX = true;
							}
						}
						if(transform.position.x < MinX)
						{
							if(State == MovingStates.Left)
							{
								State = MovingStates.Looking;
								GetComponent<Rigidbody>().velocity = Vector3.zero;
								StartCoroutine(DirectionTimer(MovingStates.Right));
							}
						}
						else 
						{
							if(GetComponent<DialogScript>().enabled)
							{
								GetComponent<Rigidbody>().velocity = Vector3.zero;
							}
							else 
							{
								// Vertical velocity is carried over so gravity still acts while
								// walking; z is zeroed.
								GetComponent<Rigidbody>().velocity = new Vector3(-Speed, GetComponent<Rigidbody>().velocity.y, 0);
							}
						}
						break;
					case MovingStates.Right:
						
						if(LooksLeft)
						{
							if(!Spritter.FlipX)
							{
								Spritter.FlipX = true;
							}
						}
						else {
							if(Spritter.FlipX)
							{
								Spritter.FlipX = false;
							}
						}
						if(transform.position.x > MaxX)
						{
							if(State == MovingStates.Right)
							{
								State = MovingStates.Looking;
								GetComponent<Rigidbody>().velocity = Vector3.zero;
								StartCoroutine(DirectionTimer(MovingStates.Left));
							}
						}
						else 
						{
							if(GetComponent<DialogScript>().enabled)
							{
								GetComponent<Rigidbody>().velocity = Vector3.zero;
							}
							else 
							{
								GetComponent<Rigidbody>().velocity = new Vector3(Speed, GetComponent<Rigidbody>().velocity.y, 0);
							}
						}
						break;
					}
					break;
				case TypesOfMovement.Stopper:
					// The idle animation plays while waiting at a bound or pausing to flip.
					if(State == MovingStates.Looking || State == MovingStates.Flipping)
					{
						if(!Amminator.IsPlaying(IdleAnim))
						{
							Amminator.Play(IdleAnim);
						}
					}
					else 
					{
						if(!Amminator.IsPlaying(MovingAnim))
						{
							Amminator.Play(MovingAnim);
						}
					}
					
					if(Resume)
					{
						StartCoroutine(StoppingTimer(Random.Range(StrollingTimes[0], StrollingTimes[1])));
						Resume = false;
					}
					switch (State) 
					{
					case MovingStates.Left:
						
						if(LooksLeft)
						{
							if(Spritter.FlipX)
							{
								Spritter.FlipX = false;
							}
						}
						else {
							if(!Spritter.FlipX)
							{
								Spritter.FlipX = true;
							}
						}
						if(transform.position.x < MinX)
						{
							if(State == MovingStates.Left)
							{
								State = MovingStates.Looking;
								GetComponent<Rigidbody>().velocity = Vector3.zero;
								// Pending walk and flip timers are cancelled before the
								// turnaround, and a fresh walk timer runs alongside
								// DirectionTimer.
								StopAllCoroutines();
								StartCoroutine(DirectionTimer(MovingStates.Right));
								StartCoroutine(StoppingTimer(Random.Range(StrollingTimes[0], StrollingTimes[1])));
							}
						}
						else 
						{
							if(GetComponent<DialogScript>().enabled)
							{
								GetComponent<Rigidbody>().velocity = Vector3.zero;
							}
							else 
							{
								GetComponent<Rigidbody>().velocity = new Vector3(-Speed, GetComponent<Rigidbody>().velocity.y, 0);
							}
						}
						break;
					case MovingStates.Right:
						
						if(LooksLeft)
						{
							if(!Spritter.FlipX)
							{
								Spritter.FlipX = true;
							}
						}
						else {
							if(Spritter.FlipX)
							{
								Spritter.FlipX = false;
							}
						}
						if(transform.position.x > MaxX)
						{
							if(State == MovingStates.Right)
							{
								State = MovingStates.Looking;
								GetComponent<Rigidbody>().velocity = Vector3.zero;
								StopAllCoroutines();
								StartCoroutine(DirectionTimer(MovingStates.Left));
								StartCoroutine(StoppingTimer(Random.Range(StrollingTimes[0], StrollingTimes[1])));
							}
						}
						else 
						{
							if(GetComponent<DialogScript>().enabled)
							{
								GetComponent<Rigidbody>().velocity = Vector3.zero;
							}
							else 
							{
								GetComponent<Rigidbody>().velocity = new Vector3(Speed, GetComponent<Rigidbody>().velocity.y, 0);
							}
						}
						break;
					// FlipsTime toggles FlipX while in this state; the Left and Right cases set
					// the facing again once walking resumes.
					case MovingStates.Flipping:
						GetComponent<Rigidbody>().velocity = Vector3.zero;
						break;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Sets State to the given direction after WaitTime, whatever State has become by then.
		/// </summary>
		IEnumerator DirectionTimer (MovingStates Dirge)
		{
			yield return new WaitForSeconds(WaitTime);
			State = Dirge;
		}
		
		/// <summary>
		/// While the dialog is enabled every position and rotation axis is frozen; otherwise only z
		/// position and rotation are, so the NPC can still walk and fall in x and y.
		/// </summary>
		void Stopper ()
		{
			if(GetComponent<Rigidbody>())
			{
				if(GetComponent<DialogScript>().enabled)
				{
					GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None 
						| RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
				}
				else 
				{
					GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None 
						| RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				}
			}
		}
		
		IEnumerator StoppingTimer (float Timer)
		{
			PreState = State;
			yield return new WaitForSeconds(Timer);
			State = MovingStates.Flipping;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			FlipsCounter = 0;
			// The int Random.Range excludes the upper value, so StrollFlips of 2 and 5 give 2 to 4
			// flips; the count is checked after a flip, so at least one flip happens even when
			// this is 0.
			MaxFlips = Random.Range(StrollFlips[0], StrollFlips[1]);
			StartCoroutine(FlipsTime());
		}
		
		IEnumerator FlipsTime ()
		{
			yield return new WaitForSeconds(FlipTime);
			FlipsCounter ++;
			Spritter.FlipX = !Spritter.FlipX;
			// After the last flip, a roll of 0 to 199 favours heading back toward the middle:
			// right of the midpoint, rolls under 140 go left (70%); left of it, only rolls under
			// 60 go left (30%).
			if(FlipsCounter >= MaxFlips)
			{
				int Dice = Random.Range(0, 200);
				if(transform.position.x > Mathf.Lerp(MinX, MaxX, 0.50f))
				{
					if(Dice < 140)
					{
						State = MovingStates.Left;
					}
					else 
					{
						State = MovingStates.Right;
					}
				}
				else 
				{
					if(Dice < 60)
					{
						State = MovingStates.Left;
					}
					else 
					{
						State = MovingStates.Right;
					}
				}
				// The next walk period starts here, closing the walk, pause and flip cycle.
				StartCoroutine(StoppingTimer(Random.Range(StrollingTimes[0], StrollingTimes[1])));
			}
			else 
			{
				StartCoroutine(FlipsTime());
			}
		}

		/// <summary>
		/// Cancels every running timer on this component and leaves State as it is; a Stopper stays
		/// halted in its current state until Resume is set.
		/// </summary>
		public void StopAll ()
		{
			StopAllCoroutines();
		}


}
