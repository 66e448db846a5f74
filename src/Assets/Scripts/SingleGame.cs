/*
 * On press, plays the left and right parts forward with left reporting back here; OnLeftComplete
 * then loads ChapterSelection.
 */
using UnityEngine;

public class SingleGame : MonoBehaviour
{
	public GameObject left;

	public GameObject right;

	private void OnMouseDown()
	{
		this.left.GetComponent<LeftBottom>().receiver = base.gameObject;
		this.left.SendMessage("PlayForward");
		this.right.SendMessage("PlayForward");
	}

	private void OnLeftComplete()
	{
		Application.LoadLevel("ChapterSelection");
	}
}
