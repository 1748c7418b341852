// Stand-in for Unity's Material and Shader: a material holds its shader, colour, main texture, render
// queue and named colours; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Shader shader;
		public Texture mainTexture;
		public int renderQueue = 2000;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
			colors = new Dictionary<string, Color>(source.colors);
		}

		// The main colour is the shader's "_Color" property.
		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Color GetColor(string name)
		{
			return colors.TryGetValue(name, out Color value) ? value : Color.white;
		}

		public void SetColor(string name, Color value)
		{
			colors[name] = value;
		}
	}

	public class Shader : Object
	{
	}
}
