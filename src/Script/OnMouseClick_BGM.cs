/*
 * Toggles background music on click. The saved setting is loaded on Awake, and the label key and
 * the off icon are kept in step with it.
 */
using UnityEngine;

public class OnMouseClick_BGM : MonoBehaviour {

	public GameObject guiText;
	public GameObject iconDeco;
	
	public string bgmOnTextKey = string.Empty;
	public string bgmOffTextKey = string.Empty;
	
	private bool onBGM = true;
	
	private AudioManager audioManager;
	
	/// <summary>
	/// Reads the stored preference so that Start draws the saved state; it needs an object tagged
	/// AudioManager.
	/// </summary>
	private void Awake()
	{
		onBGM = PreferencesManager.GetBackgroundMusic();
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
	}
	
	void Start()
	{
		Invalidate();
	}
	
	void Invalidate()
	{
		if(guiText != null)
		{
			guiText.SendMessage("SetKey", onBGM?bgmOnTextKey:bgmOffTextKey);
		}
		
		// The deco icon is shown only while music is off.
		iconDeco.SetActiveRecursively(!onBGM);
	}
	
	void OnMouseClick()
	{
		onBGM = !onBGM;
		// The label reads the field rather than isOn, and the two are equal on this path.
		SetBGMSetting(onBGM);
	}
	
	private void SetBGMSetting(bool isOn)
	{
		if(guiText != null)
		{
			guiText.SendMessage("SetKey", onBGM?bgmOnTextKey:bgmOffTextKey);
		}
		
		iconDeco.SetActiveRecursively(!isOn);
		audioManager.SetBGM(isOn);
	}
} // end of class
