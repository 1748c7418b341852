// Stand-in for Unity's coroutines and yield instructions: a coroutine is a stack of enumerators the
// stand-in's loop (Engine.cs) resumes when what it waits on is over (seconds of game time, a frame, ...).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;
		internal int waitFrame;
		internal int waitStamp;
		internal float resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator root)
		{
			this.owner = owner;
			this.root = root;
			stack.Push(root);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
