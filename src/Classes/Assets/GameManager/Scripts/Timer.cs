/*
 * A pausible level clock in hundredths of a second. Frame time collects in timeRate and moves into
 * the integer time field whenever updateInterval units have built up, refreshing the text. Near a
 * positive best time it plays an alarm and blinks the texture. Once time passes the best, it plays
 * a second sound and stops blinking.
 */
using UnityEngine;

public class Timer : PausibleBehaviour {

	public GUIText timeText;
	public GUIText bestTimeText;
	public GUITexture timerGUITexture;
	public AudioClip soundAlarm;
	public AudioClip soundAlarmPass;
	public Texture textureNormal;
	public Texture textureAlarm;
	public int alarmTime = 500;
	
	public int updateInterval = 13;
	public int time;
	
	float alarmTimeSum = 0;
	float timeRate;
	public int bestTime = -1;
	bool isAlarm = false;
	public float alarmTimeRate = 0.1f; // 알람 깜박이는 시간
	
	void Awake()
	{
	}
	
	void SetBestTime(int bestTime)
	{
		if(bestTime > 0)
		{
			this.bestTime =bestTime;
			bestTimeText.text = Utils.TimeToString(bestTime);
		}
	}
	
	public void OnTimerPause(bool isPause)
	{
		onStart = !isPause;
	}

	protected override void PausibleUpdate()
	{
		// Converts to hundredths of a second: a 0.016 s frame adds 1.6.
		float deltaTime = Time.deltaTime*100.0f;
		timeRate += deltaTime ;

		// With bestTime 3000 and alarmTime 500, the alarm starts once time is above 2500 and below
		// 3000.
		if(isAlarm == false && bestTime > 0 && bestTime-alarmTime < time && time < bestTime)
		{
			AudioManager.instance.PlayEffect(soundAlarm);
			isAlarm = true;
		}
		else if(isAlarm == true && bestTime < time) {
			AudioManager.instance.PlayEffect(soundAlarmPass);
			isAlarm = false;
			timerGUITexture.texture = textureNormal;
		}
		if(isAlarm)
		{
			// Blinking uses real seconds, not hundredths.
			alarmTimeSum += Time.deltaTime;
			if(alarmTimeSum >= alarmTimeRate)
			{
				alarmTimeSum -= alarmTimeRate;
				if(timerGUITexture.texture == textureNormal)
					timerGUITexture.texture = textureAlarm;
				else
					timerGUITexture.texture = textureNormal;
			}
		}

		
		// With updateInterval 13 and timeRate 13.7, time gains 13 and 0.7 remains, so the display
		// moves in steps of at least 13.
		if(timeRate >= updateInterval)
		{
			time += (int)timeRate;
			
			timeRate -= (int)timeRate;
			timeText.text = Utils.TimeToString(time);
		}
	}
}
