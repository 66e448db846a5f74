/*
 * Draws the player's cut gesture on the board: a start marker on press, a stretched path sprite
 * while dragging, and on release a cutting sprite that travels along the drag line. The three
 * jyOnMouse handlers share mouseDragLine. Release sets isCutting, so PausibleUpdate runs the
 * travel animation each frame until cuttingDelay passes, then removes the path and cutting
 * sprites.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CutAnimation : PausibleBehaviour 
{
	public tk2dSprite cutStartAniPrefab;
	public tk2dSprite cutPathPrefab;
	public tk2dAnimatedSprite cuttingAniPrefab;
	public float axisZ = 0.2f;
	public float cuttingDelay = 0.5f;
	
	private GameBoard gameBoard;
	
	private tk2dSprite cutStartAni;
	private tk2dSprite cutPathSprite;
	private tk2dAnimatedSprite cuttingAniSprite;
	
	public bool isMouseDown = false;
	
	public AudioClip soundCutting;
	
	private Line2 mouseDragLine = Line2.zero;
	/// <summary>
	/// Native width of the path sprite, used to scale the path so its length matches the drag
	/// distance.
	/// </summary>
	private float cutPathWidth;
	private bool isCutting = false;
	private float timeSum = 0f;
	
	void Start () 
	{
		gameBoard = gameObject.GetComponent<GameBoard>();	
		cutPathWidth = cutPathPrefab.GetBounds().size.x;
	}
	
	protected override void PausibleUpdate() 
	{
		if(isCutting)
		{
			showCuttingAni();
		}
	}
	
	private void jyOnMouseDown(Vector3 pos)
	{
		isMouseDown = true;
		mouseDragLine.pos1 = pos;
		mouseDragLine.pos2 = pos;
		showCutStartAni();
	}
	
	private void jyOnMouseUp(Vector3 pos)
	{
		timeSum = 0;
		isMouseDown = false;
		isCutting = true;	
		dismissCutStartAni();
		if(soundCutting != null)
		{
			AudioManager.instance.PlayEffect(soundCutting);
		}
	}
	
	private void jyOnMouseDrag(Vector3 pos)
	{
		mouseDragLine.pos2 = pos;
		drawCutPath();
	}
	
	private void showCutStartAni()
	{
		if(cutStartAni == null)
		{
			cutStartAni = (tk2dSprite)Instantiate(cutStartAniPrefab);	
			cutStartAni.transform.parent = transform;
			cutStartAni.transform.position = Utils.vector2to3(mouseDragLine.pos1, transform.position.z+axisZ);
		}
	}
	
	/// <summary>
	/// A zero-length drag, such as a click with no movement, ends cutting at once. The first frame
	/// only spawns the sprite at the start point, rotated to the drag angle. Later frames advance
	/// it by distance × deltaTime / cuttingDelay, so it crosses the line in about cuttingDelay
	/// seconds. For example, a 4-unit drag with a 0.5 delay at 0.02 s frames moves 0.16 per frame.
	/// </summary>
	private void showCuttingAni()
	{
		if(mouseDragLine.Distance() <= 0)
		{
			isCutting = false;
			dismissAni();
			return;
		}
		
		if(cuttingAniSprite == null)
		{
			cuttingAniSprite = (tk2dAnimatedSprite)Instantiate(cuttingAniPrefab, 
			                                                   Utils.vector2to3(mouseDragLine.pos1, transform.position.z+axisZ), 
			                                                   Quaternion.Euler(0, 0, mouseDragLine.Angle()));
		}
		else
		{
			float deltaTime = Time.deltaTime;
			timeSum += deltaTime;
			
			float dist = mouseDragLine.Distance()* (deltaTime/cuttingDelay);
			float x = dist*mouseDragLine.Cos();
			float y = dist*mouseDragLine.Sin();
			
			Vector3 prevCutAniPos = cuttingAniSprite.transform.position;
			cuttingAniSprite.transform.position = prevCutAniPos + new Vector3(x, y, 0);
		}
		
		// timeSum is reset in jyOnMouseUp, so each release gets a full cuttingDelay.
		if(timeSum > cuttingDelay)
		{
			isCutting = false;
			dismissAni();
		}
	}
	
	/// <summary>
	/// Leaves the start marker alone; dismissCutStartAni already removed it on release.
	/// </summary>
	private void dismissAni ()
	{
		isMouseDown = false;
		if(cutPathSprite != null) Destroy(cutPathSprite.gameObject);
		if(cuttingAniSprite != null) Destroy(cuttingAniSprite.gameObject);
		cutPathSprite = null;
		cuttingAniSprite = null;
	}
	
	private void dismissCutStartAni()
	{
		if(cutStartAni != null)
		{
			GameObject destroyTarget = cutStartAni.gameObject;
			cutStartAni = null;
			Destroy(destroyTarget);
		}
	}
	
	private void drawCutPath()
	{
		if(cutPathSprite == null)
		{
			cutPathSprite = (tk2dSprite)Instantiate(cutPathPrefab);	
		}
		
		cutPathSprite.transform.position = Utils.vector2to3(mouseDragLine.pos1, transform.position.z+axisZ);
		// The x scale is the drag distance divided by the sprite width. For example, a 3-unit drag
		// with a 0.5-wide sprite gives a scale of 6.
		cutPathSprite.transform.localScale = new Vector3(mouseDragLine.Distance() / cutPathWidth, 1, 1);
		cutPathSprite.transform.rotation = Quaternion.Euler(0, 0, mouseDragLine.Angle());
	}
}
