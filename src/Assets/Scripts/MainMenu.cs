/*
 * Sends ChangeChapter 9 to the tagged Background and starts the main music.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	private void Start()
	{
		GameObject.FindGameObjectWithTag("Background").SendMessage("ChangeChapter", 9);
		AudioManager.instance.PlayBGM("main");
	}
}
