/*
 * One level bubble on the selection screen. ChangeChapter reads the saved score to decide whether
 * the level is open or locked. The state setter then loads the chapter's bubble texture and shows
 * or hides the label and stars. A click on an open bubble sends LoadLevel with this level to the
 * GameManager.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Level : MonoBehaviour
{
	public enum State
	{
		OPEN,
		LOCK
	}

	public GUITexture frame;

	public GameObject[] stars = new GameObject[3];

	[SerializeField]
	private int _starCount;

	public GameObject label;

	public int level = 1;

	[SerializeField]
	private Level.State _state = Level.State.LOCK;

	public float scaleNormal = 1f;

	public float scalePressed = 1.1f;

	/// <summary>
	/// Read by the state setter, so it must be set before state changes to pick the right chapter
	/// texture.
	/// </summary>
	private int chapter = 1;

	public Level.State state
	{
		get
		{
			return this._state;
		}
		set
		{
			string chapterNumber = this.chapter.ToString("D2");
			this._state = value;
			if (value == Level.State.LOCK)
			{
				// The chapter is padded to two digits, e.g. chapter 3 loads stage_03_bubble_lock.
				Texture texture = (Texture)Resources.Load("Image/LevelSelection/stage_" + chapterNumber + "_bubble_lock", typeof(Texture));
				this.frame.texture = texture;
				this.label.SetActiveRecursively(false);
				this.dismissStars();
			}
			else if (value == Level.State.OPEN)
			{
				Texture texture = (Texture)Resources.Load("Image/LevelSelection/stage_" + chapterNumber + "_bubble", typeof(Texture));
				this.frame.texture = texture;
				this.label.SetActiveRecursively(true);
				this.showStars();
			}
		}
	}

	public int starCount
	{
		get
		{
			return this._starCount;
		}
		set
		{
			this._starCount = value;
			if (this._state == Level.State.OPEN)
			{
				this.showStars();
			}
		}
	}

	private void Start()
	{
	}

	private void dismissStars()
	{
		for (int i = 0; i < this.stars.Length; i++)
		{
			this.stars[i].SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Shows the first starCount stars, e.g. starCount 2 shows stars[0] and stars[1] and hides
	/// stars[2].
	/// </summary>
	private void showStars()
	{
		for (int i = 0; i < this.stars.Length; i++)
		{
			if (this.starCount > i)
			{
				this.stars[i].SetActiveRecursively(true);
			}
			else
			{
				this.stars[i].SetActiveRecursively(false);
			}
		}
	}

	private void ChangeChapter(int chapter)
	{
		this.chapter = chapter;
		int levelScore = PreferencesManager.GetLevelScore(LevelData.GetLevelSigniture(chapter, this.level));
		// A negative score means no saved result; level 1 still opens with zero stars so each
		// chapter has a playable start.
		if (levelScore >= 0)
		{
			// Set before state, so the OPEN setter shows the right number of stars.
			this.starCount = levelScore;
			this.state = Level.State.OPEN;
		}
		else if (this.level == 1)
		{
			this.starCount = 0;
			this.state = Level.State.OPEN;
		}
		else
		{
			this.state = Level.State.LOCK;
		}
	}

	private void OnMouseClick()
	{
		if (this._state == Level.State.OPEN)
		{
			GameObject.FindGameObjectWithTag("GameManager").SendMessage("LoadLevel", this.level);
		}
	}
}
