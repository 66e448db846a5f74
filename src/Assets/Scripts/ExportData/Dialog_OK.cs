/*
 * Single-button dialog that starts hidden, shows raw or localized text, and on a click calls an
 * optional named method on a receiver before destroying itself.
 */
using UnityEngine;

public class Dialog_OK : MonoBehaviour {
	
	public GameObject receiver;
	public string okFunctionName = string.Empty;
	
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
	/// Looks up the key in the MyLocalization on the WindowManager-tagged object; an unknown key
	/// leaves text and font untouched, and _text keeps the escaped backslash-n sequences.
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
		if(obj.name.Equals("OK")){
			// Only a click on the object named "OK" forwards the message, but the dialog is
			// destroyed whatever was clicked.
			if(receiver != null && !okFunctionName.Equals(string.Empty)){
				receiver.SendMessage(okFunctionName, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		Destroy(this.gameObject);
	}
}
