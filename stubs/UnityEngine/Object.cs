// Stand-in for Unity's Object: name, instance id, Unity's null rule (a destroyed object equals null),
// Instantiate (a member-wise copy of the object tree), Destroy at the end of the frame, Find by type.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Object
	{
		static int nextInstanceId;

		int instanceId;
		string objectName = "";

		// Set once the object is really destroyed (end of frame, DestroyImmediate, Reset).
		internal bool destroyed;

		public Object()
		{
			instanceId = ++nextInstanceId;
		}

		// Instantiate's copy of a plain asset (a material, a ScriptableObject...): a new object with the same fields.
		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.instanceId = ++nextInstanceId;
			return copy;
		}

		public string name
		{
			get { return GetObjectName(); }
			set { SetObjectName(value); }
		}

		internal virtual string GetObjectName()
		{
			return objectName;
		}

		internal virtual void SetObjectName(string value)
		{
			objectName = value ?? "";
		}

		public int GetInstanceID()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		// Instantiate: GameObjects and Components copy their whole tree; other objects (assets) are copied member-wise.
		public static Object Instantiate(Object original)
		{
			return Serializer.Clone(original, null, false, default(Vector3), default(Quaternion), false);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Serializer.Clone(original, null, true, position, rotation, true);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return Serializer.Clone(original, parent, true, position, rotation, true);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Serializer.Clone(original, null, false, default(Vector3), default(Quaternion), false);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Serializer.Clone(original, parent, false, default(Vector3), default(Quaternion), false);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Serializer.Clone(original, null, true, position, rotation, true);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Serializer.Clone(original, parent, true, position, rotation, true);
		}

		public static void Destroy(Object obj)
		{
			if (IsNull(obj))
			{
				return;
			}
			Engine.ScheduleDestroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
			{
				return;
			}
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component c)
			{
				go = c.gameObject;
			}
			// As in Unity, only a root object (or a component on one) is kept across loads.
			if (go != null && go.transform.parent == null)
			{
				go.dontDestroyOnLoad = true;
			}
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = Engine.FindObjects(type);
			Array array = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				array.SetValue(found[i], i);
			}
			// Unity's result can be cast to the asked type's array (FindObjectsOfType(typeof(GameObject)) as GameObject[]).
			return (Object[])array;
		}
	}
}
