// Stand-in for Unity's Component, Behaviour and MonoBehaviour: a part of a GameObject; enabled sends
// OnEnable/OnDisable; coroutines are run by the stand-in's frame loop (see Engine.cs, Coroutine.cs).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject owner;
		// Lifecycle as the loop sees it: Awake sent, OnEnable sent (and no OnDisable since), Start sent.
		internal bool awoken;
		internal bool onEnabled;
		internal bool started;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner == null ? null : owner.transform; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		internal override string GetObjectName()
		{
			return owner == null ? base.GetObjectName() : owner.name;
		}

		internal override void SetObjectName(string value)
		{
			if (owner == null)
			{
				base.SetObjectName(value);
			}
			else
			{
				owner.name = value;
			}
		}

		// Whether the component counts as enabled (a plain component always does).
		internal virtual bool IsEnabled
		{
			get { return true; }
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return owner.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return owner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return owner.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return owner.GetComponentInParent<T>();
		}
	}

	public partial class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value)
				{
					return;
				}
				enabledFlag = value;
				Engine.EnabledChanged(this);
			}
		}

		internal override bool IsEnabled
		{
			get { return enabledFlag; }
		}

		public bool isActiveAndEnabled
		{
			get { return enabledFlag && gameObject.activeInHierarchy; }
		}
	}

	public partial class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		// Starts the behaviour's method of that name with its one argument, as in Unity.
		public Coroutine StartCoroutine(string methodName, object value)
		{
			Coroutine coroutine = StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, new object[] { value }));
			if (coroutine != null)
			{
				coroutine.methodName = methodName;
			}
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.StopCoroutines(this, c => c.root == routine && routine != null);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Engine.StopCoroutines(this, c => c == routine && routine != null);
		}

		// As in Unity, stops only coroutines started by name.
		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, c => c.methodName == methodName);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, c => true);
		}
	}
}
