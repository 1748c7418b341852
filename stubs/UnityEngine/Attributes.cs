// Stand-in for Unity's inspector and component attributes: markers only (SerializeField is read by the
// stand-in's serializer, RequireComponent by AddComponent); nothing is drawn.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are dropped here; Unity keeps them in the attribute's min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		/// <summary>
		/// The text is dropped here; Unity keeps it in the attribute's header field.
		/// </summary>
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }

		public string menuName { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		readonly Type required;

		public RequireComponent(Type requiredComponent)
		{
			required = requiredComponent;
		}

		internal Type[] Types()
		{
			return new Type[] { required };
		}
	}
}
