/*
 * Starts the object at zero scale and plays its Animation when it is clicked.
 */
using UnityEngine;

public class IconTouchEffect1 : MonoBehaviour {

	// Use this for initialization
	public void Start ()
	{
		this.transform.localScale = new Vector3(0, 0, 0);
	}

	public void OnMouseDown ()
	{
		this.enabled = true;
 		Animation anim = this.gameObject.GetComponent<Animation>();
		anim.Play();
	}
}
