// Stand-in for 2D Toolkit's tk2dAnimatedSprite (the real plugin is not available here): steps the clip's frames
// by Time.deltaTime at the clip's fps, switching the blank sprite and firing frame events and the end of a Once clip.
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);
	public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);

	public tk2dSpriteAnimation anim;
	public int clipId;
	public bool playAutomatically;
	[System.NonSerialized] public bool paused;
	[System.NonSerialized] public AnimationCompleteDelegate animationCompleteDelegate;
	[System.NonSerialized] public AnimationEventDelegate animationEventDelegate;

	[System.NonSerialized] tk2dSpriteAnimationClip currentClip;
	[System.NonSerialized] bool playing;
	[System.NonSerialized] float clipTime;	// in frames since the clip's start
	[System.NonSerialized] int step;	// the last whole frame shown

	public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }
	public bool isPlaying() { return playing; }

	public void Start() { if (playAutomatically) Play(); }

	public int GetClipIdByName(string name)
	{
		if (anim != null && anim.clips != null)
			for (int i = 0; i < anim.clips.Length; i++)
				if (anim.clips[i].name == name) return i;
		return -1;
	}

	public void Play() { Play(clipId, 0f); }
	public void Play(int id, float clipStartTime)
	{
		clipId = id;
		playing = false;
		currentClip = anim != null && id >= 0 && id < anim.clips.Length ? anim.clips[id] : null;
		if (currentClip == null || currentClip.frames == null || currentClip.frames.Length == 0) return;
		int n = currentClip.frames.Length;
		clipTime = clipStartTime * currentClip.fps;
		step = (int)clipTime;
		if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single) ShowFrame(0);
		else if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && step >= n) ShowFrame(n - 1);
		else { playing = true; ShowFrame(FrameAt(step)); }
	}

	public void Stop() { playing = false; }

	public void SetFrame(int currFrame)
	{
		if (currentClip == null) currentClip = anim.clips[clipId];
		step = currFrame % currentClip.frames.Length;
		clipTime = step;
		ShowFrame(step);
	}

	void Update()
	{
		if (!playing || paused) return;
		clipTime += Time.deltaTime * currentClip.fps;
		// A handler may play another clip: the loop then ends, since Play puts step at its clipTime.
		while (playing && step < (int)clipTime) {
			step++;
			if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && step >= currentClip.frames.Length) {
				playing = false;
				if (animationCompleteDelegate != null) animationCompleteDelegate(this, clipId);
			} else ShowFrame(FrameAt(step));
		}
	}

	int FrameAt(int k)
	{
		int n = currentClip.frames.Length;
		if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.PingPong && n > 1) { k %= 2 * n - 2; return k < n ? k : 2 * n - 2 - k; }
		return k % n;
	}

	void ShowFrame(int f)
	{
		tk2dSpriteAnimationClip clip = currentClip;
		tk2dSpriteAnimationFrame frame = clip.frames[f];
		SwitchCollectionAndSprite(frame.spriteCollection != null ? frame.spriteCollection : collection, frame.spriteId);
		if (frame.triggerEvent && animationEventDelegate != null) animationEventDelegate(this, clip, frame, f);
	}
}
