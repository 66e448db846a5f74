/*
 * Destroys its GameObject once the time added up in PausibleUpdate reaches lifeTime seconds.
 */
using UnityEngine;

public class LifeTimeDestory : PausibleBehaviour
{
	public float lifeTime;
	private float timeSum = 0;
	
	protected override void PausibleUpdate () {
	
		timeSum += Time.deltaTime;
		
		if(timeSum >= lifeTime)
		{
			Destroy(gameObject);
		}
	}
}
