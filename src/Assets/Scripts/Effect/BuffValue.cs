/*
 * Serializable buff data, editable in the Inspector and copied by BuffCache.
 */
using System;
using UnityEngine;

[Serializable]
public class Buff
{
	public enum Type{
		SEED_SPEED_DOWN,
		SEED_SPEED_UP,
		SEED_PLUS,
		SEED_MINUS,
		NUCLIA_SEED_PLUS,
		BREAK_WALL,
		CHANGE_TO_CHLORY,
	}
	
	public Buff()
	{
	}

	/// <summary>
	/// The copy shares the values and objs arrays and the effect objects with the source; receiver
	/// is not copied.
	/// </summary>
	public Buff Clone(){
		return new Buff()
								{
									type = this.type,
									startTime = this.startTime,
									duration = this.duration,
									time = this.time,
									effectPrefab = this.effectPrefab,
									effectObj = this.effectObj,
									values = this.values,
									objs = this.objs
								};
	}
	
	public Buff.Type type = Buff.Type.SEED_SPEED_UP;
	
	public float startTime;
	public float duration;
	public float time;
	
	public GameObject effectPrefab;
	public GameObject effectObj;
	
	public float[] values;
	public object[] objs;
	
	public GameObject receiver;
}
