// Stand-in for Unity's serializer: gives a fresh script object the defaults Unity's serializer gives
// (empty strings, arrays and lists) and does Instantiate's copy of an object tree, by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serializer
	{
		const int MaxDepth = 10;
		static readonly Assembly StandInAssembly = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		static bool IsSystem(Type type)
		{
			return type.Assembly == typeof(object).Assembly || (type.Namespace != null && type.Namespace.StartsWith("System"));
		}

		static bool IsList(Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
		}

		// A script's [Serializable] class or struct (Unity serializes its fields in place).
		static bool IsPlainSerializable(Type type)
		{
			return !type.IsPrimitive && !type.IsEnum && !typeof(Object).IsAssignableFrom(type) && !IsSystem(type)
				&& type.Assembly != StandInAssembly && type.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Delegate).IsAssignableFrom(type);
		}

		// Unity's serializer never leaves these null, and copies them on Instantiate.
		static bool IsStandInValue(Type type)
		{
			return type == typeof(GUIStyle) || type == typeof(GUIStyleState) || type == typeof(AnimationCurve);
		}

		static bool CanSerialize(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type.Assembly == StandInAssembly)
			{
				return true;
			}
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				return type.GetArrayRank() == 1 && !element.IsArray && !IsList(element) && CanSerialize(element);
			}
			if (IsList(type))
			{
				Type element = type.GetGenericArguments()[0];
				return !element.IsArray && !IsList(element) && CanSerialize(element);
			}
			return IsPlainSerializable(type);
		}

		// The fields Unity would serialize on a script type (public or [SerializeField], of a serializable type).
		static FieldInfo[] SerializedFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] cached))
			{
				return cached;
			}
			List<FieldInfo> fields = new List<FieldInfo>();
			for (Type t = type; t != null && t.Assembly != StandInAssembly && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// A field marked only with [SerializeReference] is skipped here, unlike Unity,
					// which serializes it by reference and allows interface and abstract field
					// types; such a field is neither given defaults nor copied by Instantiate in
					// this stub.
					if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
					{
						continue;
					}
					if (CanSerialize(field.FieldType))
					{
						fields.Add(field);
					}
				}
			}
			cached = fields.ToArray();
			fieldCache[type] = cached;
			return cached;
		}

		// A stand-in type's own state: every instance field below Unity's base classes.
		static IEnumerable<FieldInfo> StandInFields(Type type)
		{
			for (Type t = type; t != null && t.Assembly == StandInAssembly && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsDefined(typeof(NonSerializedAttribute), false))
					{
						yield return field;
					}
				}
			}
		}

		static object NewInstance(Type type)
		{
			try
			{
				return Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				return RuntimeHelpers.GetUninitializedObject(type);
			}
		}

		internal static void ApplyDefaults(object target)
		{
			ApplyDefaults(target, 0);
		}

		static void ApplyDefaults(object target, int depth)
		{
			foreach (FieldInfo field in SerializedFields(target.GetType()))
			{
				Type type = field.FieldType;
				object value = field.GetValue(target);
				if (type == typeof(string))
				{
					if (value == null)
					{
						field.SetValue(target, "");
					}
				}
				else if (type.IsArray)
				{
					if (value == null)
					{
						field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
					}
				}
				else if (IsList(type))
				{
					if (value == null)
					{
						field.SetValue(target, Activator.CreateInstance(type));
					}
				}
				else if (IsStandInValue(type))
				{
					if (value == null)
					{
						field.SetValue(target, NewInstance(type));
					}
				}
				else if (IsPlainSerializable(type) && depth < MaxDepth && !type.IsAbstract && !type.IsInterface)
				{
					if (value == null)
					{
						value = NewInstance(type);
					}
					ApplyDefaults(value, depth + 1);
					field.SetValue(target, value);
				}
			}
		}

		// Instantiate -------------------------------------------------------------------------

		internal static Object Clone(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation, bool worldSpace)
		{
			if ((object)original == null || original.destroyed)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = original.ShallowCopy();
				Dictionary<object, object> none = new Dictionary<object, object>();
				foreach (FieldInfo field in original.GetType().Assembly == StandInAssembly ? (IEnumerable<FieldInfo>)StandInFields(original.GetType()) : SerializedFields(original.GetType()))
				{
					field.SetValue(copy, CopyValue(field.GetValue(original), none, 0));
				}
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject root = CopyTree(source, map, made);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component from && !(from is Transform))
				{
					CopyFields(from, (Component)pair.Value, map);
				}
			}
			Transform transform = root.transform;
			if (setPose)
			{
				transform.SetParent(parent, false);
				transform.position = position;
				transform.rotation = rotation;
			}
			else if (parent == null)
			{
				transform.position = source.transform.position;
				transform.rotation = source.transform.rotation;
			}
			else if (worldSpace)
			{
				transform.position = source.transform.position;
				transform.rotation = source.transform.rotation;
				transform.SetParent(parent, true);
			}
			else
			{
				transform.SetParent(parent, false);
			}
			foreach (GameObject go in made)
			{
				go.isAsset = false;
				Engine.AddGameObject(go);
				foreach (Component component in go.components)
				{
					Engine.AddComponent(component);
				}
			}
			Engine.Refresh(root);
			return original is GameObject ? root : (Object)map[original];
		}

		// Makes the copies (inert until the whole tree is ready) and maps each original to its copy.
		static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<GameObject> made)
		{
			GameObject copy = new GameObject(source.name, true);
			made.Add(copy);
			map[source] = copy;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfFlag = source.activeSelfFlag;
			Transform from = source.transform;
			if (from.GetType() != typeof(Transform))
			{
				copy.AddComponent(from.GetType());
			}
			Transform to = copy.transform;
			map[from] = to;
			foreach (FieldInfo field in StandInFields(from.GetType()))
			{
				field.SetValue(to, CopyValue(field.GetValue(from), map, 0));
			}
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			foreach (Component component in source.components)
			{
				if (component is Transform)
				{
					continue;
				}
				Component clone = (Component)NewInstance(component.GetType());
				clone.owner = copy;
				if (component is Behaviour behaviour)
				{
					((Behaviour)clone).enabledFlag = behaviour.enabledFlag;
				}
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in from.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map, made);
				childCopy.transform.SetParent(to, false);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			Type type = from.GetType();
			foreach (FieldInfo field in SerializedFields(type))
			{
				field.SetValue(to, CopyValue(field.GetValue(from), map, 0));
			}
			foreach (FieldInfo field in StandInFields(type))
			{
				field.SetValue(to, CopyValue(field.GetValue(from), map, 0));
			}
		}

		// Lists and arrays are copied, [Serializable] script classes copied deep, references into the tree re-pointed.
		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			// A null field stays null in the copy here; Unity's serializer writes a null string,
			// array, list or [Serializable] class field as an empty one, so in Unity the clone's
			// field comes out empty rather than null.
			if (value == null)
			{
				return null;
			}
			if (value is Object reference)
			{
				return map.TryGetValue(reference, out object copy) ? copy : reference;
			}
			Type type = value.GetType();
			if (type.IsValueType || value is string)
			{
				return value;
			}
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
				}
				return copy;
			}
			if (IsList(type))
			{
				IList list = (IList)value;
				IList copy = (IList)Activator.CreateInstance(type, list.Count);
				foreach (object item in list)
				{
					copy.Add(CopyValue(item, map, depth));
				}
				return copy;
			}
			if (IsStandInValue(type))
			{
				object copy = NewInstance(type);
				foreach (FieldInfo field in StandInFields(type))
				{
					field.SetValue(copy, CopyValue(field.GetValue(value), map, depth + 1));
				}
				return copy;
			}
			if (IsPlainSerializable(type) && depth < MaxDepth)
			{
				object copy = NewInstance(type);
				foreach (FieldInfo field in SerializedFields(type))
				{
					field.SetValue(copy, CopyValue(field.GetValue(value), map, depth + 1));
				}
				return copy;
			}
			return value;
		}
	}
}
