// Stand-in for Unity's ScriptableObject: a plain data asset; CreateInstance gives it the serializer's
// defaults and sends Awake and OnEnable, as Unity does.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
			Serializer.ApplyDefaults(instance);
			Engine.CallNamed(instance, "Awake");
			Engine.CallNamed(instance, "OnEnable");
			return instance;
		}
	}
}
