// Stand-in for 2D Toolkit's sprite collection: a list of named sprite definitions without textures; a name asked
// for that is not in it is added as a blank definition (missing art is a blank placeholder).
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : UnityEngine.Object
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	public int GetSpriteIdByName(string spriteName)
	{
		for (int i = 0; i < spriteDefinitions.Length; i++)
		{
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == spriteName)
			{
				return i;
			}
		}
		Array.Resize(ref spriteDefinitions, spriteDefinitions.Length + 1);
		spriteDefinitions[spriteDefinitions.Length - 1] = new tk2dSpriteDefinition { name = spriteName };
		return spriteDefinitions.Length - 1;
	}

	// An id with no definition behind it reads as a blank, unnamed sprite.
	internal tk2dSpriteDefinition GetDefinition(int id)
	{
		if (id >= 0 && id < spriteDefinitions.Length && spriteDefinitions[id] != null)
		{
			return spriteDefinitions[id];
		}
		return new tk2dSpriteDefinition { name = "" };
	}
}
