/*
 * Displays the received occupy seed count as text on this object's TextMesh.
 */
using UnityEngine;

public class InActiveCellOccupy : MonoBehaviour 
{
	private TextMesh textMesh;
	
	void Start () 
	{
		textMesh = gameObject.GetComponent<TextMesh>();
	}

	public void OnOccupySeedChange(int seed)
	{
		textMesh.text = seed + string.Empty;
	}
}
