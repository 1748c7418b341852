// Stand-in for 2D Toolkit's tk2dSpriteAnimator: plays clips of its library at their fps in the frame loop (LateUpdate,
// game time), sets the sprite's frame, loops or ends by wrap mode and calls AnimationCompleted at the end; no drawing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	public int DefaultClipId;
	[NonSerialized] public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	// The play state is not serialized: a copy made by Instantiate starts stopped, with no handler.
	[NonSerialized] tk2dSpriteAnimationClip currentClip;
	[NonSerialized] float clipTime;
	[NonSerialized] int currentFrame;
	[NonSerialized] bool playing;
	[NonSerialized] bool paused;
	[NonSerialized] tk2dBaseSprite sprite;
	[NonSerialized] Dictionary<string, tk2dSpriteAnimationClip> blankClips;

	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return currentClip; }
	}

	public int CurrentFrame
	{
		get { return currentFrame; }
	}

	public bool Playing
	{
		get { return playing; }
	}

	// The frames a second the current clip plays at.
	public float ClipFps
	{
		get { return currentClip == null ? 0f : currentClip.fps; }
	}

	// Time played into the current clip, in seconds.
	public float ClipTimeSeconds
	{
		get { return currentClip == null ? 0f : clipTime / currentClip.fps; }
	}

	// The library's clip of that name; a name the library lacks gives a one-frame blank clip of that name.
	public tk2dSpriteAnimationClip GetClipByName(string clipName)
	{
		if (Library != null && Library.clips != null)
		{
			foreach (tk2dSpriteAnimationClip clip in Library.clips)
			{
				if (clip != null && clip.name == clipName)
				{
					return clip;
				}
			}
		}
		return BlankClip(clipName);
	}

	public bool IsPlaying(string clipName)
	{
		return playing && currentClip != null && currentClip.name == clipName;
	}

	// Plays the current clip, or the default clip when none has been played yet.
	public void Play()
	{
		Play(currentClip ?? DefaultClip());
	}

	public void Play(string clipName)
	{
		Play(GetClipByName(clipName));
	}

	// A clip that is already playing goes on; any other starts from its first frame.
	public void Play(tk2dSpriteAnimationClip clip)
	{
		if (playing && clip == currentClip)
		{
			paused = false;
			return;
		}
		StartClip(clip, 0);
	}

	public void PlayFromFrame(int frame)
	{
		PlayFromFrame(currentClip ?? DefaultClip(), frame);
	}

	public void PlayFromFrame(string clipName, int frame)
	{
		PlayFromFrame(GetClipByName(clipName), frame);
	}

	public void PlayFromFrame(tk2dSpriteAnimationClip clip, int frame)
	{
		StartClip(clip, frame);
	}

	public void Stop()
	{
		playing = false;
	}

	public void StopAndResetFrame()
	{
		Stop();
		if (currentClip != null)
		{
			clipTime = 0f;
			ShowFrame(0);
		}
	}

	public void Pause()
	{
		paused = true;
	}

	void StartClip(tk2dSpriteAnimationClip clip, int frame)
	{
		currentClip = clip;
		clipTime = frame;
		playing = true;
		paused = false;
		ShowFrame(Math.Min(frame, clip.frames.Length - 1));
	}

	// Called by the frame loop like a script's LateUpdate: advances the clip by the frame's game time.
	void LateUpdate()
	{
		if (!playing || paused || currentClip == null)
		{
			return;
		}
		clipTime += Time.deltaTime * currentClip.fps;
		int frame = (int)clipTime;
		int count = currentClip.frames.Length;
		if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
		{
			ShowFrame(frame % count);
		}
		else if (frame < count)
		{
			ShowFrame(frame);
		}
		else
		{
			ShowFrame(count - 1);
			playing = false;
			if (AnimationCompleted != null)
			{
				AnimationCompleted(this, currentClip);
			}
		}
	}

	// Puts the frame's sprite on this object's sprite; a frame without a collection (a blank clip's) leaves it as it is.
	void ShowFrame(int frame)
	{
		currentFrame = frame;
		tk2dSpriteAnimationFrame shown = currentClip.frames[frame];
		if (shown == null || shown.spriteCollection == null)
		{
			return;
		}
		if (sprite == null)
		{
			sprite = GetComponent<tk2dBaseSprite>();
		}
		if (sprite != null)
		{
			sprite.Collection = shown.spriteCollection;
			sprite.spriteId = shown.spriteId;
		}
	}

	tk2dSpriteAnimationClip DefaultClip()
	{
		if (Library != null && Library.clips != null && DefaultClipId >= 0 && DefaultClipId < Library.clips.Length && Library.clips[DefaultClipId] != null)
		{
			return Library.clips[DefaultClipId];
		}
		return BlankClip("");
	}

	// A one-frame clip played once, kept per name so that asking again gives the same clip.
	tk2dSpriteAnimationClip BlankClip(string clipName)
	{
		if (blankClips == null)
		{
			blankClips = new Dictionary<string, tk2dSpriteAnimationClip>();
		}
		tk2dSpriteAnimationClip clip;
		if (!blankClips.TryGetValue(clipName ?? "", out clip))
		{
			clip = new tk2dSpriteAnimationClip
			{
				name = clipName,
				frames = new tk2dSpriteAnimationFrame[] { new tk2dSpriteAnimationFrame() },
				wrapMode = tk2dSpriteAnimationClip.WrapMode.Once
			};
			blankClips.Add(clipName ?? "", clip);
		}
		return clip;
	}
}
