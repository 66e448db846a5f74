/*
 * Moves the object vertically to a point just past the top screen edge over duration seconds once
 * PlayTitleHide is called, then sends OnTitleHideComplete to receiver.
 */
using UnityEngine;

public class TitleHide : MonoBehaviour
{
	public bool onStart;

	public float duration = 1f;

	public GameObject receiver;

	private Vector3 initPos = Vector3.zero;

	private Vector3 lastPos = Vector3.zero;

	private float moveYPerSec;

	private void Start()
	{
		// The target y is the screen top in world units plus half the object's height, so the
		// object ends fully off screen; x and z keep their start values.
		Vector3 size = base.renderer.bounds.size;
		Vector3 screenTop = Camera.mainCamera.ScreenToWorldPoint(new Vector3(0f, Screen.height, 0f));
		this.initPos = base.transform.position;
		this.lastPos.x = this.initPos.x;
		this.lastPos.y = screenTop.y + size.y / 2f;
		this.lastPos.z = this.initPos.z;
	}

	private void Update()
	{
		if (!this.onStart)
		{
			return;
		}
		this.translateHide();
	}

	public void PlayTitleHide()
	{
		// A call made while the object is already moving is ignored.
		if (this.onStart)
		{
			return;
		}
		// Constant speed from distance over time, e.g. 4 units over 2 seconds gives 2 units per
		// second.
		this.moveYPerSec = (this.lastPos.y - this.initPos.y) / this.duration;
		this.onStart = true;
		base.renderer.enabled = true;
	}

	private bool translate(Vector3 pos, float moveY, Vector3 objectivePos)
	{
		base.transform.Translate(0f, moveY, 0f);
		pos = base.transform.position;
		return pos.y == objectivePos.y;
	}

	private void translateHide()
	{
		Vector3 position = base.transform.position;
		float moveY;
		// The last step is clamped to the remaining distance so the exact target is reached and
		// the equality test in translate can end the move.
		if (Mathf.Abs(this.moveYPerSec * Time.deltaTime) >= Mathf.Abs(this.lastPos.y - position.y))
		{
			moveY = this.lastPos.y - position.y;
		}
		else
		{
			moveY = this.moveYPerSec * Time.deltaTime;
		}
		if (this.translate(position, moveY, this.lastPos))
		{
			this.onStart = false;
			if (this.receiver != null)
			{
				this.receiver.SendMessage("OnTitleHideComplete");
			}
		}
	}
}
