// Stand-in for 2D Toolkit's sprite definition: only the sprite's name; no mesh, UVs or material.
public class tk2dSpriteDefinition
{
	public string name;
}
