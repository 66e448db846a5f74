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
		GameObject gameObject = Utils.getChildObj(base.gameObject, "Character");
		gameObject.SendMessage("PlayIndex", "Bomb");
		if (this.soundBomb != null)
		{
			AudioManager.instance.PlayEffect(this.soundBomb);
		}
	}

	private void Bomb()
	{
		CellBase component = base.gameObject.GetComponent<CellBase>();
		CellAI component2 = base.gameObject.GetComponent<CellAI>();
		List<CellBase> allRechableEnemyCells = this.gameBoard.GetAllRechableEnemyCells(component, this.dist);
		if (allRechableEnemyCells.Count > 0)
		{
			for (int i = 0; i < allRechableEnemyCells.Count; i++)
			{
				BuffCache component3 = GameObject.FindGameObjectWithTag("Cache").GetComponent<BuffCache>();
				Buff buff = component3.GetBuff(Buff.Type.NUCLIA_SEED_PLUS);
				buff.objs = new object[]
				{
					component.tribe,
					component.character,
					component2.ai,
					component.cellInformation.eventInterval
				};
				allRechableEnemyCells[i].SendMessage("AddBuff", buff, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
