/*
 * Returns a copy of the first listed buff with the requested type, or null if none matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffCache : MonoBehaviour {
	
	public List<Buff> buffList = new List<Buff>();
	
	public Buff GetBuff(Buff.Type type){
		foreach(Buff buff in buffList){
			if(buff.type == type){
				return buff.Clone();
			}
		}
		return null;
	}
}
