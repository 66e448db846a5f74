/*
 * Replaces this object's bubble particle effect on each level change, tinted with color.
 */
using UnityEngine;

public class CellBubble : MonoBehaviour 
{
	public GameObject[] bubblesPrefab;	
	public Color color = Color.white;
	
	private GameObject currentBubble;
	
	private tk2dAnimatedSprite roundAniSprite;
	
	private bool isStart = true;
	// Use this for initialization
	void Start () 
	{
	}

	public void OnLevelChange(int level)
	{
		if(currentBubble != null)
		{
			Object.Destroy(currentBubble.gameObject);
		}
		// Levels are 1-based, so level 1 picks bubblesPrefab[0], and the array needs an entry for
		// each level CellBase allows (1 to 3).
		currentBubble = (GameObject)Instantiate(bubblesPrefab[level-1]);
		currentBubble.GetComponent<ParticleSystem>().startColor = color;
		currentBubble.transform.parent =  gameObject.transform;
		currentBubble.transform.localPosition = new Vector3(0, 0, 0);
	}
}
