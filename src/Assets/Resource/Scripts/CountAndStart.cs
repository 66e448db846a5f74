/*
 * Plays a timed intro: wait, show the title with its sound, hide it, wait, show the start sprite
 * with its sound, then hide it and notify the receiver. States advance strictly from PRE_TITLE to
 * SPRITE, and each delay is measured from the end of the previous step. Play re-enables ticking
 * but does not reset the state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CountAndStart : PausibleBehaviour {
	
	public GameObject titleBackgroundTexture;
	public GameObject titleMesh;
	public GameObject startSprite;
	public GameObject receiver;
	public string message;
	public float preTitleDelay =  0.0f;
	public float titleDelay = 1.0f;
	public float preSpriteDelay = 1.0f;
	public float spriteDelay = 1.0f;
	public bool isDestory = true;
	public bool isPlay = true;

	public AudioClip soundTitle;
	public AudioClip soundSprite;

	enum State {
		PRE_TITLE,
		TITLE,
		PRE_SPRITE,
		SPRITE,
	}
	State state = State.PRE_TITLE;
	
	private float timeSum = 0.0f;
	
	IEnumerator GameStart() {
		if (receiver != null) {
			receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}

		// Lets the sprite sound finish before destruction. A 3 s clip with a spriteDelay of 1
		// waits a further 2 s.
		if (soundSprite != null && soundSprite.length > spriteDelay) {
			yield return new WaitForSeconds(soundSprite.length - spriteDelay);	
		}

		if (isDestory) {
			Destroy(this.gameObject);
		}
	}

	void Play() {
		isPlay = true;
	}

	override protected void PausibleUpdate () {
		if (isPlay) {
			timeSum += Time.deltaTime;
			if (state == State.PRE_TITLE) {
				if (timeSum > preTitleDelay) {
					if (soundTitle != null) {
						AudioManager.instance.PlayEffect(soundTitle);
					}

					if (titleMesh != null) {
						titleMesh.SetActiveRecursively(true);
					}

					state = State.TITLE;
					// Subtracting the delay carries any overshoot into the next step's timing.
					timeSum -= preTitleDelay;
				}
			} else if (state == State.TITLE) {
				if (timeSum > titleDelay) {
					if (titleMesh != null) {
						titleMesh.SetActiveRecursively(false);
					}
					state = State.PRE_SPRITE;
					timeSum -= titleDelay;
				}
			} else if (state == State.PRE_SPRITE) {
				if (timeSum > preSpriteDelay) {
					if (soundSprite != null) {
						AudioManager.instance.PlayEffect(soundSprite);
					}
					// startSprite has no null check here, so it must be assigned.
					startSprite.SetActiveRecursively(true);
					state = State.SPRITE;
					timeSum -= preSpriteDelay;
				}
			} else if (state == State.SPRITE) {
				if (timeSum > spriteDelay) {
					startSprite.SetActiveRecursively(false);
					isPlay = false;
					
					StartCoroutine("GameStart");
				}
			}
		}
	}
}
