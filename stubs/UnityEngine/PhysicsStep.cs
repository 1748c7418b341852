// Stand-in for Unity's physics step (run by the loop right after each FixedUpdate pass), as plain as
// the scripts need: each non-kinematic Rigidbody moves by its velocity, with gravity and drag added
// and its frozen axes kept (no rotation); a solid collider it ends up in pushes it out along the axis
// of least overlap and stops its velocity into that surface. Colliders' world boxes (their bounds)
// that begin, stay or stop touching get OnTriggerEnter/Stay/Exit or OnCollisionEnter/Stay/Exit, as
// Unity sends them; a pair pushed apart in a step touched in that step. A body frozen on its axis of
// least overlap is not pushed (it stays put). No mass, friction, bounce, rotation or continuous
// detection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class PhysicsStep
	{
		// Boxes this close count as touching, so that a body resting on a floor stays in contact.
		private const float TouchGap = 0.001f;
		// Push-outs a body gets in one step at most (one per collider it is in, deepest first).
		private const int MaxPushes = 8;
		// The axes in the order a tie picks them: up and down first, then sideways, then depth.
		private static readonly int[] Axes = { 1, 0, 2 };

		// The pairs of colliders touching after the last step, and whether each touches as a trigger.
		private static readonly List<(Collider, Collider, bool)> s_Touching = new List<(Collider, Collider, bool)>();
		// The pairs of colliders pushed apart in this step, both ways round.
		private static readonly HashSet<(Collider, Collider)> s_Met = new HashSet<(Collider, Collider)>();

		static PhysicsStep()
		{
			StandIn.Resetting += s_Touching.Clear;
		}

		internal static void Simulate()
		{
			float step = Time.fixedDeltaTime;
			List<Collider> live = Physics.LiveColliders(-1);
			s_Met.Clear();
			foreach (Object found in Engine.FindObjects(typeof(Rigidbody)))
			{
				Rigidbody body = (Rigidbody)found;
				if (!body.isKinematic)
				{
					Move(body, step, live);
				}
			}
			SendContacts(live);
		}

		// Gravity, then drag (as PhysX damps: by 1 - drag * step), then the move, then out of solid colliders.
		private static void Move(Rigidbody body, float step, List<Collider> live)
		{
			Vector3 velocity = body.velocity;
			if (body.useGravity)
			{
				velocity += Physics.gravity * step;
			}
			velocity *= Math.Max(0f, 1f - body.drag * step);
			for (int axis = 0; axis < 3; axis++)
			{
				if (Frozen(body, axis))
				{
					velocity = With(velocity, axis, 0f);
				}
			}
			body.velocity = velocity;
			body.transform.position += velocity * step;
			int pushes = 0;
			while (pushes < MaxPushes && PushOut(body, live))
			{
				pushes++;
			}
		}

		// Out of the solid collider the body is deepest in (by its least overlap, when that axis is free); false when there is none.
		private static bool PushOut(Rigidbody body, List<Collider> live)
		{
			int bestAxis = -1;
			float bestDepth = 0f;
			float bestSign = 0f;
			(Collider, Collider) bestPair = (null, null);
			foreach (Collider own in live)
			{
				if (own.isTrigger || BodyOf(own) != body)
				{
					continue;
				}
				Bounds mine = own.bounds;
				foreach (Collider other in live)
				{
					if (other.isTrigger || BodyOf(other) == body)
					{
						continue;
					}
					Bounds theirs = other.bounds;
					if (!Touching(mine, theirs, 0f))
					{
						continue;
					}
					float depth;
					float sign;
					int axis = LeastAxis(mine, theirs, body, out depth, out sign);
					if (axis >= 0 && depth > bestDepth)
					{
						bestAxis = axis;
						bestDepth = depth;
						bestSign = sign;
						bestPair = (own, other);
					}
				}
			}
			if (bestAxis < 0)
			{
				return false;
			}
			body.transform.position += With(Vector3.zero, bestAxis, bestSign * bestDepth);
			s_Met.Add(bestPair);
			s_Met.Add((bestPair.Item2, bestPair.Item1));
			if (Get(body.velocity, bestAxis) * bestSign < 0f)
			{
				body.velocity = With(body.velocity, bestAxis, 0f);
			}
			return true;
		}

		// Exit for the pairs that stopped touching and were not pushed apart in this step (both colliders
		// still live: one switched off, gone or out of the scene sends none, as in Unity), then Enter or
		// Stay for the touching ones.
		private static void SendContacts(List<Collider> live)
		{
			List<(Collider, Collider, bool)> touching = new List<(Collider, Collider, bool)>();
			for (int i = 0; i < live.Count; i++)
			{
				for (int j = i + 1; j < live.Count; j++)
				{
					if (Counts(live[i], live[j]) && (Touching(live[i].bounds, live[j].bounds, TouchGap) || s_Met.Contains((live[i], live[j]))))
					{
						touching.Add((live[i], live[j], live[i].isTrigger || live[j].isTrigger));
					}
				}
			}
			HashSet<(Collider, Collider, bool)> now = new HashSet<(Collider, Collider, bool)>(touching);
			HashSet<(Collider, Collider, bool)> before = new HashSet<(Collider, Collider, bool)>(s_Touching);
			HashSet<Collider> alive = new HashSet<Collider>(live);
			foreach ((Collider, Collider, bool) pair in s_Touching)
			{
				if (!now.Contains(pair) && alive.Contains(pair.Item1) && alive.Contains(pair.Item2))
				{
					Send(pair, "Exit");
				}
			}
			s_Touching.Clear();
			s_Touching.AddRange(touching);
			foreach ((Collider, Collider, bool) pair in touching)
			{
				Send(pair, before.Contains(pair) ? "Stay" : "Enter");
			}
		}

		// As in Unity: a trigger pair needs a Rigidbody on one side, a solid pair a non-kinematic one; never two of one body.
		private static bool Counts(Collider a, Collider b)
		{
			Rigidbody bodyA = BodyOf(a);
			Rigidbody bodyB = BodyOf(b);
			if (bodyA == bodyB)
			{
				return false;
			}
			if (a.isTrigger || b.isTrigger)
			{
				return true;
			}
			return (bodyA != null && !bodyA.isKinematic) || (bodyB != null && !bodyB.isKinematic);
		}

		// The pair's colliders, and whether it touches as a trigger.
		private static void Send((Collider, Collider, bool) pair, string phase)
		{
			Notify(pair.Item1, pair.Item2, pair.Item3, phase);
			Notify(pair.Item2, pair.Item1, pair.Item3, phase);
		}

		// To the collider's object, and to its Rigidbody's object when that is another: the other collider,
		// or a Collision with it touching at the middle of the boxes' shared face.
		private static void Notify(Collider own, Collider other, bool trigger, string phase)
		{
			object value = other;
			if (!trigger)
			{
				Bounds mine = own.bounds;
				Bounds theirs = other.bounds;
				float depth;
				float sign;
				int axis = LeastAxis(mine, theirs, null, out depth, out sign);
				Vector3 point = Vector3.zero;
				for (int a = 0; a < 3; a++)
				{
					float low = Math.Max(Get(mine.min, a), Get(theirs.min, a));
					float high = Math.Min(Get(mine.max, a), Get(theirs.max, a));
					point = With(point, a, (low + high) * 0.5f);
				}
				// On the face of the lower box along the axis (or the upper's, when a gap is left between them).
				float face = sign > 0f ? Math.Max(Get(mine.min, axis), Get(theirs.max, axis)) : Math.Max(Get(theirs.min, axis), Get(mine.max, axis));
				point = With(point, axis, face);
				value = new Collision(other, new ContactPoint(point, With(Vector3.zero, axis, sign)));
			}
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			GameObject target = own.gameObject;
			if (target != null && target.activeInHierarchy)
			{
				Engine.SendMessage(target, message, value);
			}
			Rigidbody body = BodyOf(own);
			if (body != null && body.gameObject != target && body.gameObject.activeInHierarchy)
			{
				Engine.SendMessage(body.gameObject, message, value);
			}
		}

		// The Rigidbody the collider moves with: on its object or the nearest parent's.
		private static Rigidbody BodyOf(Collider collider)
		{
			for (Transform t = collider.transform; t != null; t = t.parent)
			{
				Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
				if (body != null)
				{
					return body;
				}
			}
			return null;
		}

		private static bool Frozen(Rigidbody body, int axis)
		{
			return (body.constraints & (RigidbodyConstraints)(2 << axis)) != 0;
		}

		private static bool Touching(Bounds a, Bounds b, float gap)
		{
			for (int axis = 0; axis < 3; axis++)
			{
				if (Overlap(a, b, axis) < -gap)
				{
					return false;
				}
			}
			return true;
		}

		// The axis by which the box leaves the other the shortest way, how far and which way; -1 when the body holds it frozen.
		private static int LeastAxis(Bounds mine, Bounds theirs, Rigidbody body, out float depth, out float sign)
		{
			int axis = -1;
			depth = 0f;
			sign = 0f;
			foreach (int a in Axes)
			{
				float s;
				float d = Depth(mine, theirs, a, out s);
				if (axis < 0 || d < depth)
				{
					axis = a;
					depth = d;
					sign = s;
				}
			}
			return body != null && Frozen(body, axis) ? -1 : axis;
		}

		// How far the box must move along the axis to leave the other, and which way (+1 or -1).
		private static float Depth(Bounds mine, Bounds theirs, int axis, out float sign)
		{
			float up = Get(theirs.max, axis) - Get(mine.min, axis);
			float down = Get(mine.max, axis) - Get(theirs.min, axis);
			sign = up <= down ? 1f : -1f;
			return Math.Min(up, down);
		}

		// How far the boxes reach into each other along the axis (below zero: the gap between them).
		private static float Overlap(Bounds a, Bounds b, int axis)
		{
			return Math.Min(Get(a.max, axis), Get(b.max, axis)) - Math.Max(Get(a.min, axis), Get(b.min, axis));
		}

		private static float Get(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}

		private static Vector3 With(Vector3 v, int axis, float value)
		{
			return new Vector3(axis == 0 ? value : v.x, axis == 1 ? value : v.y, axis == 2 ? value : v.z);
		}
	}
}
