/*
 * Keeps inactive GameObjects in per-key lists inside map. The lists are filled at Start from
 * predefines and by Push, and handed out by Pop. Every activation change goes through ActiveObj,
 * which toggles the object recursively and sends OnPoolActive or OnPoolDeactive without failing
 * when no receiver exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PoolPredefine
{
	public GameObject prefab;
	public int count;
	public string key = string.Empty;		
}

public class PoolManager : MonoBehaviour {

	public PoolPredefine[] predefines;
	/// <summary>
	/// Maps each key string to its List&lt;GameObject&gt;; a key with no list reads as null.
	/// </summary>
	private Hashtable map = new Hashtable();
	
	void Start () {
		if (predefines != null)
		{
			foreach(PoolPredefine each in predefines)
			{
				PredefineInstantiates(each.key, each.prefab, each.count);
			}
		}
	}
	
	public void PredefineInstantiates(string key, GameObject prefab, int count)
	{
		List<GameObject> list = GetListFromMap(key);
		for (int i = 0; i < count; ++i)
		{		
			// Created inactive and placed under this transform, so preloaded objects stay hidden
			// until popped.
			GameObject obj = Instantiate(prefab, false);
			obj.transform.parent = transform;
			list.Add(obj);
		}
	}
	
	public GameObject Instantiate(GameObject prefab, bool isActive)
	{
		GameObject obj = (GameObject) Object.Instantiate(prefab);
		
		ActiveObj(obj, isActive);		
		
		return obj;
	}
	
	public void Push(string key, GameObject obj)
	{
		List<GameObject> list = GetListFromMap(key);
		
		obj.transform.parent = transform;				
		ActiveObj(obj, false);
		list.Add(obj);
	}
	
	public GameObject Pop(string key)
	{
		GameObject obj = PopFirst(key);
		return obj;		
	}
	
	public GameObject Pop(string key, GameObject prefab)
	{
		GameObject obj = PopFirst(key);
		if (obj == null)
		{
			// Falls back to a new active instance when the key's list is empty or missing; that
			// instance is not parented under the pool.
			obj = Instantiate(prefab, true);
		}		
		return obj;
	}	
	
	List<GameObject> GetListFromMap(string key)
	{
		List<GameObject> list = (List<GameObject>)map[key];
		if (list == null)
		{
			list = AddEmptyList(key);
		}
		return list;
	}	 
	
	GameObject PopFirst(string key)
	{
		List<GameObject> list = (List<GameObject>)map[key];
		
		// Takes objects from the front of the list. Pop(key) returns null without creating a list
		// when nothing is stored.
		if (list != null && list.Count > 0)
		{
			GameObject first = list[0];
			list.Remove(first);
			
			ActiveObj(first, true);	
			 
			return first;
		}
				
		return null;		
	}	
	
	List<GameObject> AddEmptyList(string key)
	{
		List<GameObject> list = new List<GameObject>();
		// Reached only after the lookup gave null, so Hashtable.Add does not meet an existing key.
		map.Add(key, list);
		
		return list;
	}	 	
	
	void ActiveObj(GameObject obj, bool isActive)
	{		
		obj.SetActiveRecursively(isActive);
		SendPoolState(obj, isActive);
	}

	void SendPoolState(GameObject obj, bool isActive)
	{
		if (obj != null)
		{
			if (isActive)
			{
				obj.SendMessage("OnPoolActive", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				obj.SendMessage("OnPoolDeactive", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
}
