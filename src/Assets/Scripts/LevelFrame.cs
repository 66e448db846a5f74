/*
 * Swaps the frame texture for the given chapter, e.g. chapter 4 loads stage_04_frame.
 */
using UnityEngine;

public class LevelFrame : MonoBehaviour
{
	private GUITexture texture;

	private void Awake()
	{
		this.texture = base.gameObject.GetComponent<GUITexture>();
	}

	private void ChangeChapter(int chapter)
	{
		string chapterNumber = chapter.ToString("D2");
		this.texture.texture = (Texture)Resources.Load("Image/LevelSelection/stage_" + chapterNumber + "_frame", typeof(Texture));
	}
}
