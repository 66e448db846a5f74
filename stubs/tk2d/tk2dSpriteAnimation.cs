// Stand-in for 2D Toolkit's sprite animation data (the real plugin is not available here): clips of frames, set up by the player.
using UnityEngine;

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips;
}

[System.Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once, PingPong, Single }

	public string name;
	public tk2dSpriteAnimationFrame[] frames;
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;
}

[System.Serializable]
public class tk2dSpriteAnimationFrame
{
	public tk2dSpriteCollectionData spriteCollection;	// null: the sprite's own collection
	public int spriteId;
	public bool triggerEvent;
	public string eventInfo = "";
}
