// Stand-in for Unity's player loop: keeps the live objects, sends the scripts' messages by reflection in
// Unity's order, runs coroutines, destroys at the end of the frame and loads scenes; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		enum Message
		{
			Awake,
			OnEnable,
			Start,
			FixedUpdate,
			Update,
			LateUpdate,
			OnGUI,
			OnDisable,
			OnDestroy,
			Count
		}

		// Scene objects and their components, alive or destroyed this frame, in creation order.
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<Type, MethodInfo[]> messageCache = new Dictionary<Type, MethodInfo[]>();

		internal static readonly List<string> sceneNames = new List<string>();
		internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		// Builds a scene that has no builder of its own (none: it loads with no objects).
		internal static Action emptySceneBuilder;
		internal static string activeSceneName = "";
		static string pendingScene;

		internal static bool inFixedUpdate;
		// Counts the loop's phases, so a coroutine waits at least until the next phase of its kind.
		static int phaseStamp;

		internal static void AddGameObject(GameObject go)
		{
			gameObjects.Add(go);
		}

		internal static void AddComponent(Component component)
		{
			components.Add(component);
		}

		// A scene object put under a prefab becomes part of the prefab (out of the scene, no more messages).
		internal static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			go.lifeActive = false;
			gameObjects.Remove(go);
			foreach (Component component in go.components)
			{
				components.Remove(component);
			}
			foreach (Transform child in go.transform.children)
			{
				MakeAsset(child.gameObject);
			}
		}

		internal static void ReplaceComponent(Component old, Component replacement)
		{
			int index = components.IndexOf(old);
			if (index >= 0)
			{
				components[index] = replacement;
			}
		}

		internal static void Clear()
		{
			foreach (GameObject go in gameObjects)
			{
				go.destroyed = true;
				go.lifeActive = false;
			}
			foreach (Component component in components)
			{
				component.destroyed = true;
			}
			foreach (Coroutine coroutine in coroutines)
			{
				coroutine.done = true;
			}
			gameObjects.Clear();
			components.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			sceneNames.Clear();
			sceneBuilders.Clear();
			emptySceneBuilder = null;
			activeSceneName = "";
			pendingScene = null;
			inFixedUpdate = false;
		}

		// One frame, in Unity's order.
		internal static void Step(float deltaTime)
		{
			StandIn.RaiseFrameStarting();
			ProcessDestroys();
			Time.Advance(deltaTime);
			StartPass();
			while (Time.fixedTimeValue + Time.fixedDeltaTime <= Time.frameTime)
			{
				Time.fixedTimeValue += Time.fixedDeltaTime;
				inFixedUpdate = true;
				try
				{
					Pass(Message.FixedUpdate);
					PhysicsStep.Simulate();
				}
				finally
				{
					inFixedUpdate = false;
				}
				ProcessDestroys();
			}
			Pass(Message.Update);
			ProcessDestroys();
			ResumeCoroutines(false);
			ProcessDestroys();
			Pass(Message.LateUpdate);
			ProcessDestroys();
			StandIn.RaiseGuiPass();
			// OnGUI is sent once per frame here, with no event behind it. Unity sends it at least
			// twice a frame, once for layout and once for repaint, and again for each input event,
			// so code that relies on how many times OnGUI runs sees fewer calls here.
			Pass(Message.OnGUI);
			ResumeCoroutines(true);
			ProcessDestroys();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
			StandIn.RaiseFrameEnded();
		}

		static void StartPass()
		{
			// Objects made by a Start get their own Start in the same pass, before any Update.
			bool any = true;
			while (any)
			{
				any = false;
				foreach (Component component in components.ToArray())
				{
					if (component.onEnabled && !component.started && !component.destroyed)
					{
						component.started = true;
						any = true;
						object result = Call(component, Message.Start);
						if (result is IEnumerator routine && component is MonoBehaviour behaviour)
						{
							StartCoroutine(behaviour, routine);
						}
					}
				}
			}
		}

		static void Pass(Message message)
		{
			foreach (Component component in components.ToArray())
			{
				if (component.onEnabled && component.started && !component.destroyed)
				{
					Call(component, message);
				}
			}
		}

		// Messages -------------------------------------------------------------------------------

		static MethodInfo[] Messages(Type type)
		{
			if (!messageCache.TryGetValue(type, out MethodInfo[] methods))
			{
				methods = new MethodInfo[(int)Message.Count];
				for (int i = 0; i < methods.Length; i++)
				{
					methods[i] = FindMethod(type, ((Message)i).ToString(), 0);
				}
				messageCache[type] = methods;
			}
			return methods;
		}

		// The most derived method of that name taking argCount parameters, private or inherited, below Unity's own bases.
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == name && method.GetParameters().Length == argCount && !method.ContainsGenericParameters)
					{
						return method;
					}
				}
			}
			return null;
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(ScriptableObject) || t == typeof(object);
		}

		static object Call(Component component, Message message)
		{
			MethodInfo method = Messages(component.GetType())[(int)message];
			return method == null ? null : Invoke(method, component, null);
		}

		internal static object CallNamed(object target, string name)
		{
			MethodInfo method = FindMethod(target.GetType(), name, 0);
			return method == null ? null : Invoke(method, target, null);
		}

		// As in Unity, an exception in a script's message is logged and the loop goes on.
		internal static object Invoke(MethodInfo method, object target, object[] args)
		{
			try
			{
				return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return null;
			}
		}

		internal static bool SendMessage(GameObject go, string methodName, object value)
		{
			bool received = false;
			foreach (Component component in go.components.ToArray())
			{
				if (component.destroyed)
				{
					continue;
				}
				MethodInfo method = FindMethod(component.GetType(), methodName, 1);
				if (method != null)
				{
					Invoke(method, component, new object[] { value });
					received = true;
					continue;
				}
				method = FindMethod(component.GetType(), methodName, 0);
				if (method != null)
				{
					Invoke(method, component, null);
					received = true;
				}
			}
			return received;
		}

		// Activation ----------------------------------------------------------------------------

		// Brings the object's tree in line with activeInHierarchy: Awake/OnEnable on activation, OnDisable on deactivation.
		internal static void Refresh(GameObject go)
		{
			if (go.isAsset || go.destroyed)
			{
				return;
			}
			bool active = go.activeInHierarchy;
			if (active && !go.lifeActive)
			{
				go.lifeActive = true;
				foreach (Component component in go.components.ToArray())
				{
					if (!go.lifeActive)
					{
						break;
					}
					Wake(component);
				}
			}
			else if (!active && go.lifeActive)
			{
				go.lifeActive = false;
				foreach (Component component in go.components.ToArray())
				{
					Sleep(component);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				Refresh(child.gameObject);
			}
		}

		internal static void WakeComponent(Component component)
		{
			if (component.owner.lifeActive)
			{
				Wake(component);
			}
		}

		static void Wake(Component component)
		{
			if (component.destroyed)
			{
				return;
			}
			if (!component.awoken)
			{
				component.awoken = true;
				Call(component, Message.Awake);
			}
			if (component.owner.lifeActive && component.IsEnabled && !component.onEnabled && !component.destroyed)
			{
				component.onEnabled = true;
				Call(component, Message.OnEnable);
			}
		}

		static void Sleep(Component component)
		{
			if (component is MonoBehaviour behaviour)
			{
				StopCoroutines(behaviour, c => true);
			}
			if (component.onEnabled)
			{
				component.onEnabled = false;
				Call(component, Message.OnDisable);
			}
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			if (behaviour.owner == null || !behaviour.owner.lifeActive || !behaviour.awoken || behaviour.destroyed)
			{
				return;
			}
			if (behaviour.enabledFlag && !behaviour.onEnabled)
			{
				behaviour.onEnabled = true;
				Call(behaviour, Message.OnEnable);
			}
			else if (!behaviour.enabledFlag && behaviour.onEnabled)
			{
				behaviour.onEnabled = false;
				Call(behaviour, Message.OnDisable);
			}
		}

		// Destruction ---------------------------------------------------------------------------

		internal static void ScheduleDestroy(Object obj)
		{
			if (!destroyQueue.Contains(obj))
			{
				destroyQueue.Add(obj);
			}
		}

		static void ProcessDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object obj in batch)
				{
					DestroyNow(obj);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				DestroyGameObject(go);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
			}
			else if (obj is Component component)
			{
				Sleep(component);
				if (component.awoken)
				{
					Call(component, Message.OnDestroy);
				}
				component.destroyed = true;
				component.owner.components.Remove(component);
				components.Remove(component);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go, tree);
			foreach (GameObject member in tree)
			{
				if (member.lifeActive)
				{
					member.lifeActive = false;
					foreach (Component component in member.components.ToArray())
					{
						Sleep(component);
					}
				}
			}
			foreach (GameObject member in tree)
			{
				foreach (Component component in member.components.ToArray())
				{
					if (component.awoken && !component.destroyed)
					{
						Call(component, Message.OnDestroy);
					}
				}
			}
			foreach (GameObject member in tree)
			{
				member.destroyed = true;
				foreach (Component component in member.components)
				{
					if (component is MonoBehaviour behaviour)
					{
						StopCoroutines(behaviour, c => true);
					}
					component.destroyed = true;
				}
			}
			go.transform.Detach();
			gameObjects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
		}

		static void CollectTree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children)
			{
				CollectTree(child.gameObject, tree);
			}
		}

		// Finding -------------------------------------------------------------------------------

		internal static List<Object> FindObjects(Type type)
		{
			List<Object> found = new List<Object>();
			if (typeof(GameObject).IsAssignableFrom(type))
			{
				foreach (GameObject go in gameObjects)
				{
					if (!go.destroyed && go.activeInHierarchy)
					{
						found.Add(go);
					}
				}
			}
			else
			{
				foreach (Component component in components)
				{
					if (!component.destroyed && type.IsInstanceOfType(component) && component.owner.activeInHierarchy)
					{
						found.Add(component);
					}
				}
			}
			return found;
		}

		// A name, or a path of names separated by '/' (a leading '/' starts at a root), of an active object.
		internal static GameObject FindByName(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in gameObjects)
			{
				if (go.destroyed || go.name != parts[parts.Length - 1] || !go.activeInHierarchy)
				{
					continue;
				}
				Transform t = go.transform;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0 && match; i--)
				{
					t = t.parent;
					match = t != null && t.name == parts[i];
				}
				if (match && (!rooted || t.parent == null))
				{
					return go;
				}
			}
			return null;
		}

		internal static int RootIndex(GameObject go)
		{
			int index = 0;
			foreach (GameObject other in gameObjects)
			{
				if (other == go)
				{
					return index;
				}
				if (other.transform.parent == null)
				{
					index++;
				}
			}
			return -1;
		}

		// Coroutines ----------------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("Coroutine couldn't be started: the routine is null.");
				return null;
			}
			if (owner.owner == null || !owner.owner.lifeActive || owner.destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(owner, routine);
			coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine coroutine in coroutines)
			{
				if (coroutine.owner == owner && !coroutine.done && which(coroutine))
				{
					coroutine.done = true;
				}
			}
		}

		// Runs the coroutine's innermost routine until it waits on something (nested routines run in place).
		static void Advance(Coroutine coroutine)
		{
			while (!coroutine.done)
			{
				if (coroutine.stack.Count == 0)
				{
					coroutine.done = true;
					// Routines waiting on this one go on at once, as in Unity.
					foreach (Coroutine waiting in coroutines.ToArray())
					{
						if (!waiting.done && waiting.wait == coroutine)
						{
							Advance(waiting);
						}
					}
					return;
				}
				IEnumerator top = coroutine.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					coroutine.done = true;
					return;
				}
				if (coroutine.done)
				{
					return;
				}
				if (!moved)
				{
					coroutine.stack.Pop();
					continue;
				}
				object wait = top.Current;
				if (wait is IEnumerator nested)
				{
					coroutine.stack.Push(nested);
					continue;
				}
				coroutine.wait = wait;
				coroutine.waitFrame = Time.frameCount;
				coroutine.waitStamp = phaseStamp;
				if (wait is WaitForSeconds seconds)
				{
					coroutine.resumeTime = Time.time + seconds.seconds;
				}
				return;
			}
		}

		static bool Ready(Coroutine coroutine, bool endOfFrame)
		{
			object wait = coroutine.wait;
			if (wait is WaitForEndOfFrame)
			{
				return endOfFrame && phaseStamp > coroutine.waitStamp;
			}
			if (endOfFrame)
			{
				return false;
			}
			if (wait is Coroutine other)
			{
				return other.done;
			}
			if (Time.frameCount <= coroutine.waitFrame)
			{
				return false;
			}
			if (wait is WaitForSeconds)
			{
				return Time.time >= coroutine.resumeTime;
			}
			// Any other yielded value, null included, resumes in the Update phase of a later
			// frame. Unity gives some yield instructions their own timing, such as resuming
			// WaitForFixedUpdate after the fixed step; this stub does not.
			return true;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			phaseStamp++;
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (!coroutine.done && Ready(coroutine, endOfFrame))
				{
					Advance(coroutine);
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		// Scenes --------------------------------------------------------------------------------

		internal static void RequestLoad(string name)
		{
			pendingScene = name;
		}

		// Destroys every root not kept with DontDestroyOnLoad, then builds the named scene.
		internal static void LoadScene(string name)
		{
			foreach (GameObject go in gameObjects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad)
				{
					DestroyGameObject(go);
				}
			}
			activeSceneName = name;
			// The scene is made by the builder the host registered under that name, not loaded
			// from a scene asset.
			if (sceneBuilders.TryGetValue(name, out Action build) && build != null)
			{
				build();
			}
			else
			{
				// An unregistered name still loads here: it runs the empty-scene builder, or gives
				// a scene with no objects, and the old roots are already destroyed. Unity instead
				// logs an error for a scene that is not in the build and loads nothing.
				emptySceneBuilder?.Invoke();
			}
		}
	}
}
