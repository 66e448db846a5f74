/*
 * Two-button confirm dialog: it starts inactive, takes raw or localized text, and on a click
 * routes "Yes" or "No" to the matching optional method on the receiver, then destroys itself.
 */
using UnityEngine;

public class Dialog_YesNo : MonoBehaviour {
	
	public GameObject receiver;
	public string yesFunctionName = string.Empty;
	public string noFunctionName = string.Empty;
	
	public GUIText guiText;
	
	private string _text;
	
	public string text{
		get{ return _text; }
		set{ 
			_text = value;
			guiText.text = value;
		}
	}
	
	/// <summary>
	/// Same lookup as the single-button dialog: escaped "\n" becomes a real line break for display,
	/// and the font and material change only when the font is found.
	/// </summary>
	public string localText{
		set{
			MyLocalization local = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<MyLocalization>();
			TextData data = local.Get(value);
			
			if(data != null){
				_text = data.text;
				guiText.text = data.text.Replace("\\n", "\n");
				
				Font font = local.GetFont(data.font);
				if(font != null){
					guiText.font = font;
					guiText.material = font.material;
				}
			}
		}
	}
	
	private void Awake(){
		this.gameObject.SetActiveRecursively(false);
	}
	
	void OnMouseClick(GameObject obj){
		if(obj.name.Equals("Yes")){
			if(receiver != null && !yesFunctionName.Equals(string.Empty)){
				receiver.SendMessage(yesFunctionName, SendMessageOptions.DontRequireReceiver);
			}
		}else if(obj.name.Equals("No")){
			if(receiver != null && !noFunctionName.Equals(string.Empty)){
				receiver.SendMessage(noFunctionName, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// Runs for every click, so a click on an object named neither "Yes" nor "No" closes the
		// dialog without sending anything.
		Destroy(this.gameObject);
	}
}
