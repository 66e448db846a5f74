/*
 * Gates per-frame logic for subclasses: Update calls PausibleUpdate only while onStart is true.
 * OnPauseGame and Pause set onStart with opposite meanings. OnPauseAni separately freezes or
 * resumes animations, tk2d sprites and particles under this object.
 */
using UnityEngine;

public abstract class PausibleBehaviour : MonoBehaviour {

	public bool onStart = true;

	protected abstract void PausibleUpdate();

	void Update()
	{
		if(onStart)	PausibleUpdate();
	}
	public void OnPauseAni(bool flag)
	{
		Animation[] animations = gameObject.GetComponentsInChildren<Animation>();
		foreach(Animation ani in animations)
			foreach(AnimationState state in ani)
			{
				if(flag)		state.speed = 1.0f;
				else			state.speed = 0.0f;
			}
		
		// tk2dSpriteAnimation
		tk2dAnimatedSprite[] spriteAnims = gameObject.GetComponentsInChildren<tk2dAnimatedSprite>();
		foreach(tk2dAnimatedSprite anim in spriteAnims)
			anim.paused = !flag;
		
		// Particle
		ParticleSystem[] particles = gameObject.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem particle in particles)
			if(flag)	particle.Play();
			else		particle.Pause();
	}
	/// <summary>
	/// Here true means run, while Pause's true means stop.
	/// </summary>
	public void OnPauseGame(bool flag)
	{
		onStart = flag;
	}
	public void Pause(bool isPause)
	{
		onStart = !isPause;
	}
}
