// Stand-in for Unity's GameObject: holds its components, tag, layer and active flag; finding by name or
// tag walks the live objects in creation order; activation sends Awake/OnEnable/OnDisable as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		// Whether the loop treats the object as active (Awake/OnEnable sent); follows activeInHierarchy.
		internal bool lifeActive;
		// A prefab or other asset object: never in the scene, never sent messages.
		internal bool isAsset;
		internal bool dontDestroyOnLoad;
		Transform ownTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			ownTransform = new Transform();
			ownTransform.owner = this;
			this.components.Add(ownTransform);
			if (!asset)
			{
				Engine.AddGameObject(this);
				Engine.Refresh(this);
			}
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public SceneManagement.Scene scene
		{
			get { return isAsset ? default : new SceneManagement.Scene { name = Engine.activeSceneName, valid = true }; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return activeSelfFlag; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelfFlag)
				{
					return false;
				}
				Transform parent = ownTransform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value)
			{
				return;
			}
			activeSelfFlag = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (!componentType.IsInstanceOfType(ownTransform))
				{
					Transform replacement = (Transform)Activator.CreateInstance(componentType, true);
					ownTransform.MoveInto(replacement);
					Engine.ReplaceComponent(ownTransform, replacement);
					components[0] = replacement;
					ownTransform = replacement;
				}
				return ownTransform;
			}
			foreach (object attribute in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type required in ((RequireComponent)attribute).Types())
				{
					if (GetComponent(required) == null)
					{
						AddComponent(required);
					}
				}
			}
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.owner = this;
			Serializer.ApplyDefaults(component);
			components.Add(component);
			if (!isAsset)
			{
				Engine.AddComponent(component);
				Engine.WakeComponent(component);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in components)
			{
				if (type.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			Collect(this, typeof(T), found, true);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(this, typeof(T), found, includeInactive);
			return found.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			List<T> found = new List<T>();
			for (Transform t = ownTransform; t != null && found.Count == 0; t = t.parent)
			{
				Collect(t.gameObject, typeof(T), found, false);
			}
			return found.Count > 0 ? found[0] : default(T);
		}

		static void Collect<T>(GameObject go, Type type, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in go.components)
			{
				if (type.IsInstanceOfType(component))
				{
					found.Add((T)(object)component);
				}
			}
		}

		static void CollectInChildren<T>(GameObject go, Type type, List<T> found, bool includeInactive)
		{
			Collect(go, type, found, includeInactive);
			foreach (Transform child in go.transform.children)
			{
				CollectInChildren(child.gameObject, type, found, includeInactive);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.FindByName(name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		/// <summary>
		/// Any string is accepted as a tag here, and an unknown tag gives null. Unity throws a
		/// UnityException for a tag that is not defined in the Tag Manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.gameObjects)
			{
				if (go.tag == tag && go.activeInHierarchy && !go.destroyed)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.gameObjects)
			{
				if (go.tag == tag && go.activeInHierarchy && !go.destroyed)
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}
}
