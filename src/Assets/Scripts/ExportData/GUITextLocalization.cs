/*
 * Fills the attached GUIText from a localization key, resolving text and font through
 * MyLocalization; it refreshes in Awake and whenever SetKey arrives.
 */
using UnityEngine;

public class GUITextLocalization : MonoBehaviour {
	
	GUIText guiText;
	
	public string key;

	private MyLocalization local;
	
	void Awake(){
		RefreshText();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Reached by message; MapLoader broadcasts the level title key here.
	/// </summary>
	void SetKey(string key){
		this.key = key;
		RefreshText();
	}
	
	public void RefreshText(){
		if(local == null){
			local = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<MyLocalization>();
		}
		
		if(guiText == null){
			guiText = this.gameObject.GetComponent<GUIText>();
		}
		
		// A key with no entry leaves the current text and font as they were.
		TextData textData = local.Get(key);
		
		if(textData != null){
			Font font = local.GetFont(textData.font);
			guiText.font = font;
			guiText.material = font.material;
			guiText.text = textData.text.Replace("\\n", "\n");
		}
	}
	
	private string GetLocalText(){
		return local.Get(key).text;
	}
	
	private void SetText(string text){
		guiText.text = text;
	}
	
	private void SetLocalFont(Font font){
		guiText.font = font;
		guiText.material = font.material;
	}
	
}
