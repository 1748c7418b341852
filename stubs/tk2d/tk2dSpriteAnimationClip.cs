// Stand-in for 2D Toolkit's animation clip and its frames: a named list of frames (collection and sprite id) played
// at fps, looping or once; no art is behind the sprite ids.
public class tk2dSpriteAnimationClip
{
	public enum WrapMode
	{
		Loop,
		Once
	}

	public string name = "";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimationFrame
{
	public tk2dSpriteCollectionData spriteCollection;
	public int spriteId;
}
