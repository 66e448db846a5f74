/*
 * Toggles sound effects on click. The saved setting is loaded on Awake, and the label key and the
 * off icon are kept in step with it.
 */
using UnityEngine;

public class OnMouseClick_Effect : MonoBehaviour 
{
	public GameObject guiText;
	public GameObject iconDeco;
	
	public string EffectOnTextKey = string.Empty;
	public string EffectOffTextKey = string.Empty;
	
	private bool onEffect = true;
	
	private AudioManager audioManager;
	
	private void Awake()
	{
		// Reads the stored preference so that Start draws the saved state; it needs an object
		// tagged AudioManager.
		onEffect = PreferencesManager.GetSoundEffect();
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
	}
	
	void Start()
	{
		Invalidate();
	}
	
	void Invalidate()
	{
		// The deco icon is shown only while effects are off.
		iconDeco.SetActiveRecursively(!onEffect);
		
		if(guiText != null)
		{
			guiText.SendMessage("SetKey", onEffect?EffectOnTextKey:EffectOffTextKey);
		}
	}
	
	void OnMouseClick()
	{
		onEffect = !onEffect;
		// Applies the new state to the label, the icon and the audio manager in one step.
		SetEffectSetting(onEffect);
	}
	
	private void SetEffectSetting(bool isOn)
	{
		if(guiText != null)
		{
			guiText.SendMessage("SetKey", onEffect?EffectOnTextKey:EffectOffTextKey);
		}
		
		iconDeco.SetActiveRecursively(!isOn);
		audioManager.SetEffect(isOn);
	}
	
} // end of class
