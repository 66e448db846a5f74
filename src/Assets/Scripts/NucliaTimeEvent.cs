/*
 * A time event plays the Bomb animation on the Character child and the bomb sound. Bomb gives each
 * enemy cell within dist, as GameBoard reports them, a NUCLIA_SEED_PLUS buff that carries this
 * cell's tribe, character, AI and event interval.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NucliaTimeEvent : MonoBehaviour
{
	private GameBoard gameBoard;

	public float dist;

	public AudioClip soundBomb;

	private void Start()
	{
		this.gameBoard = GameObject.FindGameObjectWithTag("GameBoard").GetComponent<GameBoard>();
	}

	private void OnTimeEvent()
	{
		GameObject character = Utils.getChildObj(base.gameObject, "Character");
		character.SendMessage("PlayIndex", "Bomb");
		if (this.soundBomb != null)
		{
			AudioManager.instance.PlayEffect(this.soundBomb);
		}
	}

	private void Bomb()
	{
		CellBase cell = base.gameObject.GetComponent<CellBase>();
		CellAI cellAI = base.gameObject.GetComponent<CellAI>();
		List<CellBase> allRechableEnemyCells = this.gameBoard.GetAllRechableEnemyCells(cell, this.dist);
		if (allRechableEnemyCells.Count > 0)
		{
			for (int i = 0; i < allRechableEnemyCells.Count; i++)
			{
				BuffCache buffCache = GameObject.FindGameObjectWithTag("Cache").GetComponent<BuffCache>();
				Buff buff = buffCache.GetBuff(Buff.Type.NUCLIA_SEED_PLUS);
				// The receiving buff reads objs in this order: tribe, character, AI, event
				// interval.
				buff.objs = new object[]
				{
					cell.tribe,
					cell.character,
					cellAI.ai,
					cell.cellInformation.eventInterval
				};
				allRechableEnemyCells[i].SendMessage("AddBuff", buff, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
