/*
 * On mouse down, activates popupMenuObj together with all its children.
 */
using UnityEngine;

public class OnMouseDown_PopupMenu : MonoBehaviour 
{
	public GameObject popupMenuObj;
	
	public void OnMouseDown()
	{
		popupMenuObj.SetActiveRecursively(true);
	}
}
