// Stand-in for Unity's Resources: returns what the host registered under a path (StandIn.RegisterResource);
// for any other path with a type, a blank placeholder of that type named after the path's last part.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, List<Object>> registered = new Dictionary<string, List<Object>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		internal static void Register(string path, Object asset)
		{
			path = Normalize(path);
			if (!registered.TryGetValue(path, out List<Object> list))
			{
				list = new List<Object>();
				registered[path] = list;
			}
			list.Add(asset);
		}

		internal static void Clear()
		{
			registered.Clear();
			placeholders.Clear();
		}

		static string Normalize(string path)
		{
			return path.Replace('\\', '/').Trim().Trim('/');
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		static Object Load(string path, Type systemTypeInstance)
		{
			path = Normalize(path);
			if (registered.TryGetValue(path, out List<Object> list))
			{
				foreach (Object asset in list)
				{
					Object match = Match(asset, systemTypeInstance);
					if (match != null)
					{
						return match;
					}
				}
			}
			// Unity gives null for a path with nothing under it; here a typed load gets a
			// placeholder, kept per type and path, so repeated loads return the same object.
			string key = systemTypeInstance.FullName + ":" + path;
			if (!placeholders.TryGetValue(key, out Object placeholder))
			{
				placeholder = Placeholder(path, systemTypeInstance);
				placeholders[key] = placeholder;
			}
			return placeholder;
		}

		// Every live object of the type, inactive scene objects and loaded assets included.
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.gameObjects)
			{
				// Only GameObjects come from the scene here, so for a component type scene objects
				// add nothing and only registered prefabs' components are found, unlike Unity,
				// which also returns the components of scene objects.
				if (!go.destroyed && go is T match)
				{
					found.Add(match);
				}
			}
			foreach (List<Object> list in registered.Values)
			{
				foreach (Object asset in list)
				{
					if (Match(asset, typeof(T)) is T match)
					{
						found.Add(match);
					}
				}
			}
			return found.ToArray();
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			path = Normalize(path);
			List<T> found = new List<T>();
			foreach (KeyValuePair<string, List<Object>> entry in registered)
			{
				if (path.Length == 0 || entry.Key.Equals(path, StringComparison.OrdinalIgnoreCase) || entry.Key.StartsWith(path + "/", StringComparison.OrdinalIgnoreCase))
				{
					foreach (Object asset in entry.Value)
					{
						if (Match(asset, typeof(T)) is T match)
						{
							found.Add(match);
						}
					}
				}
			}
			return found.ToArray();
		}

		// The asset itself, or the asked component of a registered prefab.
		static Object Match(Object asset, Type type)
		{
			if (type.IsInstanceOfType(asset))
			{
				return asset;
			}
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
			{
				return go.GetComponent(type);
			}
			return null;
		}

		// Nothing matches an untyped load; a typed one gets a blank asset (a prefab for a GameObject or component).
		static Object Placeholder(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type.IsAbstract && !typeof(Component).IsAssignableFrom(type))
			{
				return null;
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = new GameObject(name, true);
				if (type == typeof(GameObject))
				{
					return prefab;
				}
				if (type.IsInstanceOfType(prefab.transform))
				{
					return prefab.transform;
				}
				return type.IsAbstract ? null : prefab.AddComponent(type);
			}
			Object asset;
			try
			{
				asset = (Object)Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				asset = (Object)RuntimeHelpers.GetUninitializedObject(type);
			}
			asset.name = name;
			return asset;
		}
	}
}
