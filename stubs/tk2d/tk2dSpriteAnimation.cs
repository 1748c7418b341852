// Stand-in for 2D Toolkit's animation library: the list of clips an animator plays from; no asset is loaded.
using UnityEngine;

public class tk2dSpriteAnimation : UnityEngine.Object
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
}
