/*
 * On start, registers with the GameBoard and copies the referenced BoxCollider's center and size
 * onto its own collider.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
	public BoxCollider collider;

	private void Start()
	{
		GameObject.FindGameObjectWithTag("GameBoard").GetComponent<GameBoard>().RegistWallObj(base.gameObject);
		((BoxCollider)base.gameObject.collider).center = this.collider.center;
		((BoxCollider)base.gameObject.collider).size = this.collider.size;
	}

	private void OnDestroy()
	{
	}
}
