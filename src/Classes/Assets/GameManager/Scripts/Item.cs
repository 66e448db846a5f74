/*
 * An item button updated through PausibleUpdate with its own mouse handling. Its count is how many
 * uses the stored sunlight buys at price. A press and release inside frameTexture routes to
 * OnMouseClick, which marks the item selected and sends UseItem to parentObj. The selection is
 * cleared by ResetFrameColor messages or by the timeout that ResetFrameColorDelay arms.
 */
using UnityEngine;

public class Item : PausibleBehaviour {

	public enum Type {
		SEED_SPEED_UP,
		SEED_SPEED_DOWN,
		SEED_PLUS,
		SEED_MINUS,
		BREAK_WALL,
		CHANGE_TO_CHLORY,
	}
	public Type type = Type.SEED_PLUS;
	
	public Color selectColor = Color.blue;
	
	public GameObject parentObj; 
	public int index;
	public int _count;
	/// <summary>
	/// Clamped to zero or above on set; the label caps at 99, so 150 shows "99".
	/// </summary>
	public int count
	{
		get{return _count;}
		set{
			_count = Mathf.Max(0,value);
			if(countLabel != null)	countLabel.text = ""+Mathf.Min(99,_count);
		}
	}
	
	public int price = 1;
	bool isEnable = true;
	float timeRate;
	float timeSum;
	
	public GUITexture frameTexture;
	public GUITexture itemTexture;
	public GUIText countLabel;
	
	public Texture invisibleTexture;
	public Texture visibleTexture;
	public Texture pressedTexture;
	
	bool isMouseDown;
	
	bool isSelected;

	float timeOutRate;
	float timeOutSum;
	
	void Start()
	{
		Invalidate();
	}
	
	protected override void PausibleUpdate () {
		// Once armed, the frame resets every 10 seconds from then on, because only timeOutSum is
		// cleared.
		if(timeOutRate > 0)
		{
			timeOutSum += Time.deltaTime;
			if(timeOutSum >= timeOutRate)
			{
				ResetFrameColor();
				timeOutSum = 0;
			}
		}
		
		// With no affordable uses, all mouse input is ignored.
		if(count > 0)
		{
			if(Input.GetMouseButtonDown(0))
			{
				Vector3 mpos = Input.mousePosition;
				if(frameTexture.HitTest(mpos))
				{
					itemTexture.texture = pressedTexture;
					itemTexture.SendMessage("Invalidate");
					isMouseDown = true;
				}
			}
			else if(isMouseDown && Input.GetMouseButtonUp(0))
			{
				Vector3 mpos = Input.mousePosition;
				if(frameTexture.HitTest(mpos))
				{
					Invalidate();
					gameObject.SendMessage("OnMouseClick",SendMessageOptions.DontRequireReceiver);
				}
			}
			else if(isMouseDown)
			{
				Vector3 mpos = Input.mousePosition;
				if(!frameTexture.HitTest(mpos))
				{
					Invalidate();
					isMouseDown = false;
				}
			}
		}
	}
	
	//Button Object
	void OnMouseClick()
	{
		// Speed items can only be selected. Other types toggle, so a second click sends CancelItem
		// with the type.
		if (type == Type.SEED_SPEED_DOWN || type == Type.SEED_SPEED_UP) {
			if(!isSelected){
				isSelected = true;
				frameTexture.color = selectColor;
				parentObj.SendMessage("UseItem",this);
			}
		} else {
			if(!isSelected){
				isSelected = true;
				frameTexture.color = selectColor;
				parentObj.SendMessage("UseItem",this);
			}
			else
			{
				parentObj.SendMessage("CancelItem",type);
			}
		}
		
	}
	/// <summary>
	/// Arms the timeout only when the used item has this item's type, restarting it from zero.
	/// </summary>
	void ResetFrameColorDelay(Item item)
	{
		if(item.type == type)
		{
			timeOutSum = 0;
			timeOutRate = 10;
		}
	}
	void ResetFrameColor(Type type)
	{
		if(type == this.type)
			ResetFrameColor();
	}
	void ResetFrameColor()
	{
		isSelected = false;
		frameTexture.color = Color.gray;
	}
	void Invalidate()
	{
		// Integer division: 7 sunlight at price 3 gives 2 uses; a price of 0 throws
		// DivideByZeroException.
		count = PreferencesManager.GetSunlight()/price;
		if(count > 0)	itemTexture.texture = visibleTexture;
		else			itemTexture.texture = invisibleTexture;
		itemTexture.SendMessage("Invalidate");
	}
}
