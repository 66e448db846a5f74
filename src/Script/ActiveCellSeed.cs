/*
 * Writes a received seed count into this object's TextMesh, showing negative values as zero.
 */
using UnityEngine;

public class ActiveCellSeed : MonoBehaviour 
{
	private TextMesh textMesh;

	public void OnSeedChange(int seed)
	{
		if(textMesh == null)
		{
			textMesh = gameObject.GetComponent<TextMesh>();
		}
		if(textMesh != null)
		{
			textMesh.text = Mathf.Max(seed, 0)+string.Empty;
		}
	}
}
