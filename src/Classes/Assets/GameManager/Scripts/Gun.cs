/*
 * A pausible launcher that readies one shot after delay seconds and fires a Bullet when clicked.
 * Recharging only runs while count is above zero. The isRecharge setter keeps bulletAni visible
 * exactly when a shot is ready.
 */
using UnityEngine;

public class Gun : PausibleBehaviour {
	
	public float delay;
	public int count;
	
	public GameObject bulletAni;
	public GameObject bulletPrefab;
	public float velocity;

	float timeSum = 0;
	bool _isRecharge = false;
	bool isRecharge
	{
		get{return _isRecharge;}
		set{
			_isRecharge = value;
			bulletAni.SetActiveRecursively(value);
		}
	}
	
	public Vector3 ang = Vector3.zero;
	
	/// <summary>
	/// Launch point in the gun's local space.
	/// </summary>
	Vector3 startPos = new Vector3(0.003f,0.13f,-0.001f);
	void Start()
	{
		isRecharge = false;
	}
	
	protected override void PausibleUpdate () {
		if(!_isRecharge && count > 0)
		{
			timeSum += Time.deltaTime;
			if(timeSum >= delay)
			{
				// Zeroing drops any time beyond delay, so each recharge waits at least a full
				// delay.
				timeSum = 0;
				isRecharge = true;
			}
		}
	}
	void OnMouseClick()
	{
		if(isRecharge)
		{
			isRecharge = false;
			GameObject bullet = (GameObject)GameObject.Instantiate(bulletPrefab);
			// Parenting first makes startPos and ang apply in the gun's local space.
			bullet.transform.parent = transform;
			bullet.transform.localPosition = startPos;
			bullet.transform.localRotation = Quaternion.Euler(ang);
			Bullet b = bullet.GetComponent<Bullet>();
			b.Init(ang,velocity);
		}
	}
}
