/*
 * Shows a cell's seed count on a tk2d text mesh, finding the CellBase two parents up and
 * rebuilding the mesh on the first frame and whenever the value changes.
 */
using UnityEngine;

public class SeedUpdate : MonoBehaviour {
	
	private int seed;
	
	private CellBase cell; 
	private tk2dTextMesh textMesh;
	
	private bool updateFlag = true;
	
	// Use this for initialization
	void Start () {
		GameObject cellObj = Utils.getParentObj(Utils.getParentObj(this.gameObject));
		cell = cellObj.GetComponent<CellBase>();
		textMesh = this.GetComponent<tk2dTextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		int s = cell.GetSeed();
		if(seed != s){
			updateFlag = true;
		}
		
		if(updateFlag){
			textMesh.text = s+string.Empty;
			textMesh.Commit();
			seed = s;
			updateFlag = false;
		}
	}
}
