/*
 * A board switch that counts how many tentacles are linked to it. The first link swaps the sprite
 * to its _on variant and sends OnPlay to each movement the game board registers under this
 * switch's id. When the count falls to zero or below, the plain sprite comes back and the same
 * movements get OnStop. Per transition at most one break sound and one move sound play, and only
 * for movements whose object name contains Wall. Hovering is passed on to this object as OnSelect
 * and OnUnselect.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchButton : LinkHole {
	public int id = -1;
	
	public int linekdCount;
	public tk2dSprite sprite;
	public string spriteName;
	
	public AudioClip soundSwitchLinked;
	public AudioClip soundMove;
	public AudioClip soundBreak;
	void Awake () {
		base.Awake ();
	}

	void Start () {
		base.Start ();
		
		// The name read at start is the off look; the on look is looked up as the same name with
		// _on appended.
		spriteName = sprite.GetCurrentSpriteDef ().name;
	}
	
	void jyOnMouseOver (Vector3 pos) {
		gameObject.SendMessage ("OnSelect");
	}
	
	void jyOnMouseExit (Vector3 pos) {
		gameObject.SendMessage ("OnUnselect");
	}
	
	protected override void OnLinked (GameObject obj) {
		
		linekdCount++;
		// Only the step from 0 to 1 links triggers the movements; more tentacles just raise the
		// count.
		if (linekdCount == 1) {
			if (soundSwitchLinked != null) {
				AudioManager.instance.PlayEffect (soundSwitchLinked);
			}
			
			bool isBreakSounded = false;
			bool isMoveSounded = false;
			sprite.spriteId = sprite.GetSpriteIdByName (spriteName + "_on");
			GameBoard board = GameObject.FindGameObjectWithTag ("GameBoard").GetComponent <GameBoard>();
			List<Movement> movements = board.GetMovementsById (id);
			foreach (Movement movement in movements) {
				if (movement != null) {
					movement.SendMessage ("OnPlay", SendMessageOptions.DontRequireReceiver);
					// BREAK-type walls give the break sound and any other wall type the move
					// sound, each at most once per link.
					if (!isBreakSounded && movement.gameObject.name.Contains ("Wall") && movement.type == Movement.Type.BREAK) {
						isBreakSounded = true;
						if (soundBreak != null) {
							AudioManager.instance.PlayEffect (soundBreak);
						}
					}
					if (!isMoveSounded && movement.gameObject.name.Contains ("Wall") && movement.type != Movement.Type.BREAK) {
						isMoveSounded = true;
						if (soundMove != null) {
							AudioManager.instance.PlayEffect (soundMove);
						}
					}
				}
			}
		}
	}
	
	protected override void OnUnlinked (GameObject obj) {
		linekdCount--;
		
		// The count is not clamped, so every unlink at or below zero repeats this reset.
		if (linekdCount <= 0) {
			sprite.spriteId = sprite.GetSpriteIdByName (spriteName);
			GameBoard board = GameObject.FindGameObjectWithTag ("GameBoard").GetComponent <GameBoard>();
			List<Movement> movements = board.GetMovementsById (id);
			bool isMoveSounded = false;
			foreach (Movement movement in movements) {
				if (movement != null) {
					movement.SendMessage ("OnStop", SendMessageOptions.DontRequireReceiver);
					// Unlinking plays only the move sound; breaking walls stay silent here.
					if (!isMoveSounded && movement.gameObject.name.Contains ("Wall") && movement.type != Movement.Type.BREAK) {
						isMoveSounded = true;
						if (soundMove != null) {
							AudioManager.instance.PlayEffect (soundMove);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Seeds injected into a switch are ignored.
	/// </summary>
	protected override void OnInjectSeed (object[] aParam) {
	}
}
