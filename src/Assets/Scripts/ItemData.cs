/*
 * Inspector-editable entry pairing an index and sprite prefab with an item type.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemData
{
	public int index;

	public GameObject spritePrefab;

	public Item.Type type = Item.Type.SEED_MINUS;
}
