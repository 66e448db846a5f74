/*
 * Plays looping background music, loaded by name from Resources under Sound/BGM, and one-shot
 * effects, both through the object's one AudioSource. The on/off choices are read from
 * PreferencesManager in Awake and written back by SetBGM and SetEffect. The static instance points
 * at the last AudioManager to wake.
 */
using UnityEngine;

// Lives on the "AudioManager" object (tag "AudioManager") of the first scene and is kept across scenes.
public class AudioManager : MonoBehaviour {
	
	public static AudioManager instance;
	
	const string BGM_PATH = "Sound/BGM/";
	
	private bool onBGM = true;
	private bool onEffect = true;
	
	private AudioSource audioSource;
	
	void Awake(){
		instance = this;
		DontDestroyOnLoad(gameObject);
		
		audioSource = audio;
		onBGM = PreferencesManager.GetBackgroundMusic();
		onEffect = PreferencesManager.GetSoundEffect();
	}
	
	public void PlayBGM(string name){
		// Only a different name reloads the clip, so asking again for the music already playing
		// does not restart it.
		if(audioSource.clip == null || audioSource.clip.name != name){
			audioSource.Stop();
			audioSource.clip = (AudioClip)Resources.Load(BGM_PATH + name, typeof(AudioClip));
		}
		audioSource.loop = true;
		if(onBGM && audioSource.clip != null && !audioSource.isPlaying){
			audioSource.Play();
		}
	}
	
	public void PlayEffect(AudioClip clip){
		if(clip != null && onEffect){
			audioSource.PlayOneShot(clip);
		}
	}
	
	public void SetBGM(bool isOn){
		onBGM = isOn;
		PreferencesManager.SetBackgroundMusic(isOn);
		if(!isOn){
			audioSource.Stop();
		}else if(audioSource.clip != null && !audioSource.isPlaying){
			audioSource.Play();
		}
	}
	
	public void SetEffect(bool isOn){
		onEffect = isOn;
		PreferencesManager.SetSoundEffect(isOn);
	}
}
