/*
 * Loops random clips named "Ani_01" to "Ani_0N" and picks a new one each time a clip completes.
 * The first clip starts at a random offset, and a frame event tagged "Bomb" is forwarded upward.
 */
using UnityEngine;

public class CellAnimation : MonoBehaviour {
	public int aniLength = 1;

	tk2dAnimatedSprite aniSprite;

	void Awake ()
	{
		aniSprite = this.gameObject.GetComponent<tk2dAnimatedSprite>();
		aniSprite.animationCompleteDelegate = AnimationCompleteDelegate;
	}

	// Use this for initialization
	void Start () {
		aniSprite.animationEventDelegate += AnimationEventDelegate;
		playRandomAni(true);
	}

	void AnimationCompleteDelegate (tk2dAnimatedSprite sprite, int clipId) {
		playRandomAni(false);
	}

	void playRandomAni(bool isRndInit) {
		// The integer Random.Range excludes its upper bound, so this picks from 1 to aniLength.
		int aniInt = Random.Range(1, aniLength + 1);
		int clipId = aniSprite.GetClipIdByName("Ani_0" + aniInt);
		float time = 0;
		if (isRndInit) {
			time = Random.Range(0.0f, 10.0f);
		}
		
		aniSprite.Play(clipId, time);
		// The offset is truncated and wrapped to the clip length: 7.3 with 4 frames gives frame 3.
		aniSprite.SetFrame((int)time % aniSprite.CurrentClip.frames.Length);
	}

	void PlayIndex (string clipName) {
		var clipId = aniSprite.GetClipIdByName(clipName);
		aniSprite.clipId = clipId;
		aniSprite.Play();
	}
	
	void AnimationEventDelegate (tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
	{
		if (frame.eventInfo.Equals("Bomb")) {
			this.gameObject.SendMessageUpwards("Bomb");
		}
	}

}
