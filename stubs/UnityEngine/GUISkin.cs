// Stand-in for Unity's GUISkin: a named set of custom styles, set up by the host as the skin asset
// would hold them; a style it lacks is a blank one of that name.
using System;

namespace UnityEngine
{
	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle GetStyle(string styleName)
		{
			foreach (GUIStyle style in customStyles)
			{
				if (style != null && string.Equals(style.name, styleName, StringComparison.OrdinalIgnoreCase))
				{
					return style;
				}
			}
			GUIStyle blank = new GUIStyle();
			blank.name = styleName;
			return blank;
		}
	}
}
