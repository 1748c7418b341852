// Stand-in for Unity's Renderer and MeshRenderer: hold their materials and sorting; nothing is drawn,
// and a renderer counts as visible while it is enabled on an active object.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool enabledFlag = true;
		Material[] shared = new Material[0];
		// Whether this renderer has its own material copies (a copy made by Instantiate makes its own again).
		[NonSerialized] bool instanced;

		public int sortingLayerID;
		public int sortingOrder;

		public bool enabled
		{
			get { return enabledFlag; }
			set { enabledFlag = value; }
		}

		public bool isVisible
		{
			get { return enabledFlag && gameObject.activeInHierarchy; }
		}

		// As in Unity, a copy of the array: changing its elements changes nothing.
		public Material[] sharedMaterials
		{
			get { return (Material[])shared.Clone(); }
			set
			{
				shared = value != null ? (Material[])value.Clone() : new Material[0];
				instanced = false;
			}
		}

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set
			{
				if (shared.Length == 0)
				{
					shared = new Material[1];
				}
				shared[0] = value;
				instanced = false;
			}
		}

		// As in Unity, the first use gives this renderer its own copies of its materials.
		public Material[] materials
		{
			get
			{
				Instance();
				return (Material[])shared.Clone();
			}
			set
			{
				sharedMaterials = value;
				instanced = true;
			}
		}

		public Material material
		{
			get
			{
				Instance();
				return shared.Length > 0 ? shared[0] : null;
			}
			set
			{
				sharedMaterial = value;
				instanced = true;
			}
		}

		void Instance()
		{
			if (instanced)
			{
				return;
			}
			for (int i = 0; i < shared.Length; i++)
			{
				if (shared[i] != null)
				{
					shared[i] = new Material(shared[i]);
				}
			}
			instanced = true;
		}
	}

	public class MeshRenderer : Renderer
	{
	}
}
