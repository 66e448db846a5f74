/*
 * On Android, the first back-key press shows a toast for duration seconds, and a second press
 * while it is still visible quits the application. Once the time runs out, the toast hides and the
 * next press shows it again.
 */
using UnityEngine;

public class Toast : MonoBehaviour {
	public GUIText text;
	public GUITexture background;
	
	public float duration;


	private float timeSum;
	private bool onShow;



	// Use this for initialization
	void Awake () {
		timeSum = 0f;
		ShowToast (false);
	}
	
	// Use this for initialization
	void Start () {
		onShow = false;
	}

	// Update is called once per frame
	void Update () {
		
		if( onShow ) {
			timeSum += Time.deltaTime;
			if( timeSum >= duration ) {
				onShow = false;
				ShowToast( false );
			}
		}

		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp (KeyCode.Escape)) {
				if(onShow){
					Debug.Log("Quit");
					Application.Quit();
				}else{
					timeSum = 0f;
					onShow = true;
					ShowToast( true );

				}
				return;
			}
		}
	}

	private void ShowToast( bool flag ) {
		if( flag ) {
			text.gameObject.SetActiveRecursively( true );
			background.gameObject.SetActiveRecursively( true );
		}
		else {
			text.gameObject.SetActiveRecursively( false );
			background.gameObject.SetActiveRecursively( false );
		}
	}
}
