/*
 * Carries out item uses on the game board. Wall breaking, seed plus, seed minus and change to
 * chlory take two steps. UseItem stores the item as ready and gives each eligible wall or cell a
 * selection buff whose receiver is this object; when an OnAddBuff message arrives, the price is
 * charged, a sound plays and the selection is cleared. Speed up and speed down are charged and
 * applied to matching cells at once. Choosing an item while one is ready first strips the pending
 * selection and resets the frame colour.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : PausibleBehaviour
{
	private GameBoard board;

	private BuffCache buffCache;

	public GameObject[] frameList;

	public ItemData[] itemList;

	/// <summary>
	/// Item waiting for a target, null when none is pending; its price is charged only in
	/// OnAddBuff.
	/// </summary>
	private Item readyItem;

	/// <summary>
	/// Objects given the current selection buff, kept so the buff can be removed from them on
	/// confirmation or cancellation.
	/// </summary>
	private List<GameObject> readyObjs = new List<GameObject>();

	/// <summary>
	/// Incremented on every UseItem call of any type, including targeted items that are later
	/// cancelled.
	/// </summary>
	public int useItemCount;

	public AudioClip soundSeedPlus;

	public AudioClip soundSeedMinus;

	public AudioClip soundSeedUp;

	public AudioClip soundSeeddown;

	public AudioClip soundToChlory;

	public AudioClip soundBreakWall;

	/// <summary>
	/// Display object told to Invalidate whenever the stored sunlight total changes.
	/// </summary>
	public GameObject sunlight;

	private void Awake()
	{
		// Both tagged objects must exist when this component wakes, since the other methods use
		// these references without checks.
		this.board = GameObject.FindGameObjectWithTag("GameBoard").GetComponent<GameBoard>();
		this.buffCache = GameObject.FindGameObjectWithTag("Cache").GetComponent<BuffCache>();
	}

	private void Start()
	{
	}

	protected override void PausibleUpdate()
	{
	}

	private void UseItem(Item item)
	{
		// Keeps only one selection active: the pending item's buffs are removed and its frame
		// colour reset before the new item is set up.
		if (this.readyItem != null)
		{
			foreach (GameObject readyObj in this.readyObjs)
			{
				if (readyObj != null)
				{
					readyObj.SendMessage("RemoveOnSelectBuff");
				}
			}
			this.CancelItem(this.readyItem.type);
			this.readyItem = null;
			this.readyObjs.Clear();
		}
		// Every wall gets the BREAK_WALL selection buff; null entries are still stored in
		// readyObjs but skipped when sending.
		if (item.type == Item.Type.BREAK_WALL)
		{
			List<GameObject> walls = this.board.GetAllWalls();
			this.readyItem = item;
			Buff buff = this.buffCache.GetBuff(Buff.Type.BREAK_WALL);
			buff.receiver = base.gameObject;
			foreach (GameObject wall in walls)
			{
				this.readyObjs.Add(wall);
				if (wall != null)
				{
					wall.SendMessage("AddOnSelectBuff", buff);
				}
			}
		}
		else if (item.type == Item.Type.SEED_PLUS || item.type == Item.Type.SEED_MINUS)
		{
			List<CellBase> cells = this.board.GetAllCells();
			if (item.type == Item.Type.SEED_PLUS || item.type == Item.Type.SEED_MINUS)
			{
				this.readyItem = item;
				foreach (CellBase cell in cells)
				{
					// SEED_PLUS targets the player's own non-neutral cells, SEED_MINUS the
					// non-neutral cells of any other tribe.
					if (item.type == Item.Type.SEED_PLUS && cell.tribe != CellBase.Tribe.NEUTRALITY && cell.tribe == this.board.ControllableTribe)
					{
						this.readyObjs.Add(cell.gameObject);
					}
					else if (item.type == Item.Type.SEED_MINUS && cell.tribe != CellBase.Tribe.NEUTRALITY && cell.tribe != this.board.ControllableTribe)
					{
						this.readyObjs.Add(cell.gameObject);
					}
				}
				Buff buff = null;
				if (item.type == Item.Type.SEED_PLUS)
				{
					buff = this.buffCache.GetBuff(Buff.Type.SEED_PLUS);
				}
				else if (item.type == Item.Type.SEED_MINUS)
				{
					buff = this.buffCache.GetBuff(Buff.Type.SEED_MINUS);
				}
				if (buff != null)
				{
					buff.receiver = base.gameObject;
				}
				foreach (GameObject readyObj in this.readyObjs)
				{
					readyObj.SendMessage("AddOnSelectBuff", buff);
				}
			}
		}
		else if (item.type == Item.Type.SEED_SPEED_UP || item.type == Item.Type.SEED_SPEED_DOWN)
		{
			// Speed items need no target, so they are paid for right away and readyItem stays
			// null.
			this.UseSunlight(item.price);
			List<CellBase> cells = this.board.GetAllCells();
			if (item.type == Item.Type.SEED_SPEED_UP && this.soundSeedUp)
			{
				AudioManager.instance.PlayEffect(this.soundSeedUp);
			}
			if (item.type == Item.Type.SEED_SPEED_DOWN && this.soundSeeddown)
			{
				AudioManager.instance.PlayEffect(this.soundSeeddown);
			}
			foreach (CellBase cell in cells)
			{
				// ResetFrameColorDelay is broadcast to this object's children once for each cell
				// on the board.
				base.gameObject.BroadcastMessage("ResetFrameColorDelay", item);
				// Each matching cell gets its own buff fetched from the cache: speed down for
				// non-neutral enemy cells, speed up for the player's cells.
				if (item.type == Item.Type.SEED_SPEED_DOWN && cell.tribe != this.board.ControllableTribe && cell.tribe != CellBase.Tribe.NEUTRALITY)
				{
					cell.SendMessage("AddBuff", this.buffCache.GetBuff(Buff.Type.SEED_SPEED_DOWN));
				}
				else if (item.type == Item.Type.SEED_SPEED_UP && cell.tribe == this.board.ControllableTribe && cell.tribe != CellBase.Tribe.NEUTRALITY)
				{
					cell.SendMessage("AddBuff", this.buffCache.GetBuff(Buff.Type.SEED_SPEED_UP));
				}
			}
		}
		else if (item.type == Item.Type.CHANGE_TO_CHLORY)
		{
			List<CellBase> cells = this.board.GetAllCells();
			this.readyItem = item;
			foreach (CellBase cell in cells)
			{
				// Every cell outside the player's tribe is offered, neutral cells included.
				if (cell.tribe != this.board.ControllableTribe)
				{
					this.readyObjs.Add(cell.gameObject);
				}
			}
			Buff buff = this.buffCache.GetBuff(Buff.Type.CHANGE_TO_CHLORY);
			if (buff != null)
			{
				buff.receiver = base.gameObject;
			}
			foreach (GameObject readyObj in this.readyObjs)
			{
				if (readyObj != null)
				{
					readyObj.SendMessage("AddOnSelectBuff", buff);
				}
			}
		}
		this.useItemCount++;
	}

	/// <summary>
	/// Subtracts price from the saved sunlight total, e.g. 10 with price 3 saves 7, then asks the
	/// display and this object's children to Invalidate.
	/// </summary>
	private void UseSunlight(int price)
	{
		int count = PreferencesManager.GetSunlight();
		count -= price;
		PreferencesManager.SetSunlight(count);
		this.sunlight.SendMessage("Invalidate");
		base.gameObject.BroadcastMessage("Invalidate");
	}

	/// <summary>
	/// Confirms the pending targeted item; readyItem must be set, because its price is read first.
	/// Afterwards the selection buff is removed from every ready object and the pending state is
	/// cleared.
	/// </summary>
	private void OnAddBuff(Buff buff)
	{
		this.UseSunlight(this.readyItem.price);
		if (buff.type == Buff.Type.SEED_PLUS && this.soundSeedPlus != null)
		{
			AudioManager.instance.PlayEffect(this.soundSeedPlus);
		}
		else if (buff.type == Buff.Type.SEED_MINUS && this.soundSeedMinus != null)
		{
			AudioManager.instance.PlayEffect(this.soundSeedMinus);
		}
		else if (buff.type == Buff.Type.CHANGE_TO_CHLORY && this.soundToChlory != null)
		{
			AudioManager.instance.PlayEffect(this.soundToChlory);
		}
		else if (buff.type == Buff.Type.BREAK_WALL && this.soundBreakWall != null)
		{
			AudioManager.instance.PlayEffect(this.soundBreakWall);
		}
		base.gameObject.BroadcastMessage("ResetFrameColor", this.BuffTypeToItemType(buff.type));
		foreach (GameObject readyObj in this.readyObjs)
		{
			if (readyObj != null)
			{
				readyObj.SendMessage("RemoveOnSelectBuff", SendMessageOptions.DontRequireReceiver);
			}
		}
		this.readyObjs.Clear();
		this.readyItem = null;
	}

	/// <summary>
	/// Both overloads do the same work and differ only in which enum they take; the type is
	/// converted for the frame reset or the buff sweep.
	/// </summary>
	private void CancelItem(Item.Type type)
	{
		base.gameObject.BroadcastMessage("ResetFrameColor", type);
		this.RemoveOnSelectBuff(this.ItemTypeToBuffType(type));
		this.readyItem = null;
	}

	private void CancelItem(Buff.Type type)
	{
		base.gameObject.BroadcastMessage("ResetFrameColor", this.BuffTypeToItemType(type));
		this.RemoveOnSelectBuff(type);
		this.readyItem = null;
	}

	/// <summary>
	/// Clears selection buffs from all walls for BREAK_WALL and from all cells for any other type,
	/// not only from readyObjs; a target lacking RemoveOnSelectBuff makes SendMessage log an error.
	/// </summary>
	private void RemoveOnSelectBuff(Buff.Type type)
	{
		if (type == Buff.Type.BREAK_WALL)
		{
			List<GameObject> walls = this.board.GetAllWalls();
			foreach (GameObject wall in walls)
			{
				if (wall != null)
				{
					wall.SendMessage("RemoveOnSelectBuff");
				}
			}
		}
		else
		{
			List<CellBase> cells = this.board.GetAllCells();
			foreach (CellBase cell in cells)
			{
				cell.gameObject.SendMessage("RemoveOnSelectBuff");
			}
		}
	}

	/// <summary>
	/// Maps each buff type to the item type of the same name; any other buff type falls back to
	/// BREAK_WALL.
	/// </summary>
	private Item.Type BuffTypeToItemType(Buff.Type type)
	{
		if (type == Buff.Type.BREAK_WALL)
		{
			return Item.Type.BREAK_WALL;
		}
		if (type == Buff.Type.CHANGE_TO_CHLORY)
		{
			return Item.Type.CHANGE_TO_CHLORY;
		}
		if (type == Buff.Type.SEED_MINUS)
		{
			return Item.Type.SEED_MINUS;
		}
		if (type == Buff.Type.SEED_PLUS)
		{
			return Item.Type.SEED_PLUS;
		}
		if (type == Buff.Type.SEED_SPEED_DOWN)
		{
			return Item.Type.SEED_SPEED_DOWN;
		}
		if (type == Buff.Type.SEED_SPEED_UP)
		{
			return Item.Type.SEED_SPEED_UP;
		}
		return Item.Type.BREAK_WALL;
	}

	/// <summary>
	/// Inverse of BuffTypeToItemType, with the same BREAK_WALL fallback.
	/// </summary>
	private Buff.Type ItemTypeToBuffType(Item.Type type)
	{
		if (type == Item.Type.BREAK_WALL)
		{
			return Buff.Type.BREAK_WALL;
		}
		if (type == Item.Type.CHANGE_TO_CHLORY)
		{
			return Buff.Type.CHANGE_TO_CHLORY;
		}
		if (type == Item.Type.SEED_MINUS)
		{
			return Buff.Type.SEED_MINUS;
		}
		if (type == Item.Type.SEED_PLUS)
		{
			return Buff.Type.SEED_PLUS;
		}
		if (type == Item.Type.SEED_SPEED_DOWN)
		{
			return Buff.Type.SEED_SPEED_DOWN;
		}
		if (type == Item.Type.SEED_SPEED_UP)
		{
			return Buff.Type.SEED_SPEED_UP;
		}
		return Buff.Type.BREAK_WALL;
	}
}
