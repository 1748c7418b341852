// Stand-in for Unity's Transform: keeps local position, rotation and scale and the parent/children tree;
// world values are worked out through the parent chain (position, rotation, scale), no matrices kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Transform : Component
	{
		Vector3 localPositionValue;
		Quaternion localRotationValue = Quaternion.identity;
		Vector3 localScaleValue = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		// Unity swaps the Transform for a subclass (a RectTransform) when one is added: the new one takes its place in the tree.
		internal void MoveInto(Transform other)
		{
			other.owner = owner;
			other.localPositionValue = localPositionValue;
			other.localRotationValue = localRotationValue;
			other.localScaleValue = localScaleValue;
			other.parentTransform = parentTransform;
			if (parentTransform != null)
			{
				parentTransform.children[parentTransform.children.IndexOf(this)] = other;
			}
			foreach (Transform child in children)
			{
				child.parentTransform = other;
				other.children.Add(child);
			}
			children.Clear();
			parentTransform = null;
			destroyed = true;
		}

		public Vector3 localPosition
		{
			get { return localPositionValue; }
			set { localPositionValue = value; }
		}

		public Quaternion localRotation
		{
			get { return localRotationValue; }
			set { localRotationValue = value; }
		}

		public Vector3 localScale
		{
			get { return localScaleValue; }
			set { localScaleValue = value; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue); }
			set { localPositionValue = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
			set { localRotationValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScaleValue : Scale(parentTransform.lossyScale, localScaleValue); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentTransform != null)
				{
					t = t.parentTransform;
				}
				return t;
			}
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == parentTransform)
			{
				return;
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			if (parentTransform != null)
			{
				// A root keeps its scene: one leaving a tree takes on its old root's fate at a scene load.
				owner.dontDestroyOnLoad = root.owner.dontDestroyOnLoad;
				parentTransform.children.Remove(this);
			}
			parentTransform = parent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
			if (owner != null && parent != null && parent.owner.isAsset && !owner.isAsset)
			{
				Engine.MakeAsset(owner);
			}
			if (owner != null)
			{
				Engine.Refresh(owner);
			}
		}

		// Takes a destroyed object out of its parent's children.
		internal void Detach()
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
				parentTransform = null;
			}
		}

		// A path of child names separated by '/', looked up from this transform down.
		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		/// <summary>
		/// Internal in this stub, where Unity's TransformPoint is public to scripts; like Unity's,
		/// it maps a point from this transform's local space into world space by scaling, rotating
		/// and offsetting it at each level up the parent chain.
		/// </summary>
		internal Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = localRotationValue * Scale(localScaleValue, position) + localPositionValue;
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		/// <summary>
		/// Internal in this stub, where Unity's InverseTransformPoint is public to scripts; like
		/// Unity's, it maps a world point into this transform's local space, undoing the parent
		/// chain from the root down.
		/// </summary>
		internal Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = parentTransform == null ? position : parentTransform.InverseTransformPoint(position);
			p = Quaternion.Inverse(localRotationValue) * (p - localPositionValue);
			return new Vector3(Divide(p.x, localScaleValue.x), Divide(p.y, localScaleValue.y), Divide(p.z, localScaleValue.z));
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = relativeTo == Space.World ? position + translation : position + rotation * translation;
		}

		public void Rotate(Vector3 eulers)
		{
			Rotate(eulers, Space.Self);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion turn = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
			{
				localRotationValue = localRotationValue * turn;
			}
			else
			{
				rotation = turn * rotation;
			}
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotationValue = localRotationValue * AngleAxis(angle, axis);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction != Vector3.zero)
			{
				rotation = Quaternion.LookRotation(direction, Vector3.up);
			}
		}

		static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		// A turn of angle degrees about axis.
		static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 unit = axis.normalized;
			double half = angle * Math.PI / 360.0;
			float sin = (float)Math.Sin(half);
			return new Quaternion(unit.x * sin, unit.y * sin, unit.z * sin, (float)Math.Cos(half));
		}

		static float Divide(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}
	}

	public enum Space
	{
		World = 0,
		Self = 1
	}
}
