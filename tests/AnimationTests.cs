// Scripts that go on when a 2D Toolkit clip ends.
using UnityEngine;
using Xunit;

public class AnimationTests : StandInTest
{
	/// <summary>
	/// Builds a clip that plays once, with frames that have no collection, so the stub animator's
	/// ShowFrame leaves the sprite as it is and only the frame index and the end of the clip count.
	/// </summary>
	static tk2dSpriteAnimator Animator(GameObject go, string clipName, int frameCount, float fps)
	{
		go.AddComponent<tk2dSprite>();
		tk2dSpriteAnimator animator = go.AddComponent<tk2dSpriteAnimator>();
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip { name = clipName, fps = fps, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };
		clip.frames = new tk2dSpriteAnimationFrame[frameCount];
		for (int i = 0; i < frameCount; i++)
		{
			clip.frames[i] = new tk2dSpriteAnimationFrame { spriteId = i };
		}
		animator.Library = new tk2dSpriteAnimation { clips = new[] { clip } };
		return animator;
	}

	[Fact]
	public void PlayAnimOnEnableTurnsItsObjectOffWhenTheClipEnds()
	{
		GameObject boom = new GameObject("Boom Fab");
		boom.SetActive(false);
		tk2dSpriteAnimator animator = Animator(boom, "Boom", 2, 10f);
		PlayAnimOnEnableScr script = boom.AddComponent<PlayAnimOnEnableScr>();
		script.AnimToPlay = "Boom";
		script.TurnOff = true;
		boom.SetActive(true);

		// At 10 fps, each 0.05 s step adds 0.5 to the clip time, so three steps give 1.5 at most:
		// frame 1 of 2, short of the end at 2. Past 2, the clip shows its last frame, stops and
		// raises AnimationCompleted.
		for (int i = 0; i < 3; i++)
		{
			StandIn.Step(0.05f);
		}
		Assert.True(boom.activeSelf);
		Assert.Equal(1, animator.CurrentFrame);
		Run(0.2f);
		Assert.False(boom.activeSelf);
	}

	[Fact]
	public void AnimDelegatorChainsIntoItsNextClip()
	{
		GameObject npc = new GameObject("Npc");
		tk2dSpriteAnimator animator = Animator(npc, "Idle", 1, 10f);
		AnimDelegatorScript delegator = npc.AddComponent<AnimDelegatorScript>();
		delegator.DelegateAnim = "Idle";
		StandIn.Step(0.05f);

		// The stub answers an unknown name with a blank one-frame clip at 30 fps that plays once.
		// One 0.05 s step adds 1.5 to its clip time, which is past that single frame, so it
		// completes in that step.
		animator.Play("Not In The Library");
		StandIn.Step(0.05f);
		Assert.True(animator.IsPlaying("Idle"));
	}
}
