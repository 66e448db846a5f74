/*
 * On select, scales the listed objects by multipler and plays a sound, unless the board's
 * CutAnimation reports the mouse down. Unselecting restores scale 1.
 */
using UnityEngine;

public class CellSelectEffect : MonoBehaviour {
	
	public GameObject[] objs;
	
	public float multipler = 1.0f;
	
	public AudioClip soundCellSelect;
	
	public void OnSelect(){
		if(!GameObject.FindGameObjectWithTag("GameBoard").GetComponent<CutAnimation>().isMouseDown){
			if(soundCellSelect != null){
				AudioManager.instance.PlayEffect(soundCellSelect);
			}
			foreach(GameObject obj in objs){
				obj.transform.localScale = new Vector3(multipler, multipler, 1);
			}
		}
	}
	
	public void OnUnselect(){
		foreach(GameObject obj in objs){
			obj.transform.localScale = new Vector3(1, 1, 1);
		}
	}
}
