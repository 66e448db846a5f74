/*
 * Static helpers that find a GameObject's named descendant or its parent, convert between Vector2
 * and Vector3, and format a time.
 */
using UnityEngine;

public static class Utils {
	
	// The child of that name: the direct children first, then their children.
	public static GameObject getChildObj(GameObject obj, string name){
		foreach(Transform child in obj.transform){
			if(child.name == name){
				return child.gameObject;
			}
		}
		// Subtrees are searched one child at a time, so a deep match under an earlier child beats
		// a shallower one under a later child.
		foreach(Transform child in obj.transform){
			GameObject ret = getChildObj(child.gameObject, name);
			if(ret != null){
				return ret;
			}
		}
		return null;
	}
	
	public static GameObject getParentObj(GameObject obj){
		Transform parent = obj.transform.parent;
		if(parent == null){
			return null;
		}
		return parent.gameObject;
	}
	
	public static Vector3 vector2to3(Vector2 vec, float z){
		return new Vector3(vec.x, vec.y, z);
	}
	
	public static Vector2 vector3to2(Vector3 vec){
		return new Vector2(vec.x, vec.y);
	}
	
	// time: hundredths of a second, shown as "mm:ss.hh"
	public static string TimeToString(int time){
		if(time < 0){
			time = 0;
		}
		// For example, 12345 gives 2 minutes, 3 seconds and 45 hundredths, shown as "02:03.45".
		// Past 99 minutes the minute field grows beyond two digits.
		int minute = time / 6000;
		int second = (time / 100) % 60;
		int hundredth = time % 100;
		return minute.ToString("D2") + ":" + second.ToString("D2") + "." + hundredth.ToString("D2");
	}
}
