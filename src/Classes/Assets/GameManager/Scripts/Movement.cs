using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Moves an object along a list of MovePath segments once OnPlay starts it, and registers it with
/// GameBoard at Start. LOOP cycles through the segments until OnStop. LATCH runs to the final
/// segment and halts, and OnStop sends it back toward the first. BREAK unregisters from the board
/// and destroys itself after the first segment's duration. Each frame the position comes from
/// MovePath.GetPosition, keeping Z unchanged, and OnTranslate is sent whenever the position
/// changes.
/// </summary>
public class Movement : PausibleBehaviour {

	public enum Type {
		LATCH,
		LOOP,
		BREAK,
	}

	public bool onStartMove = false;
	public bool isPaused = false;
	public Type type = Type.LOOP;

	public bool _isReverse = false; // false:Forward, true:Reverse
	/// <summary>
	/// Flipping direction mirrors the elapsed time within the current segment, so duration 2 with
	/// timeSum 0.5 becomes 1.5. It also clears a LATCH halt.
	/// </summary>
	public bool isReverse
	{
		get{return _isReverse;}
		set{
			if(_isReverse != value)
			if(paths.Count > 0)
			{
				timeSum = paths[curPathIndex].duration-timeSum;
				isPaused = false;
			}
			_isReverse = value;
		}
	}
	public int curPathIndex = 0;
	public float curTime = 0;
	public float timeSum =0;
	Vector3 centerPos = Vector3.zero;

	public List<MovePath> paths = new List<MovePath>();
	public int id = -1;

	/// <summary>
	/// paths is assigned by reference, so both objects share one list; isPaused is not copied, and
	/// _isReverse skips the setter.
	/// </summary>
	public void Copy(Movement movement)
	{
		type = movement.type;
		centerPos = movement.centerPos;
		paths = movement.paths;
		onStartMove = movement.onStartMove;
		_isReverse = movement._isReverse;
		id = movement.id;
		curPathIndex = movement.curPathIndex;
		curTime = movement.curTime;
		timeSum = movement.timeSum;
	}
	void Start()
	{
		GameBoard gameBoard = GameObject.FindGameObjectWithTag("GameBoard").GetComponent<GameBoard>();
		gameBoard.RegistMoveObj(this);
		// Starting baseline for the change check that triggers OnTranslate.
		centerPos = transform.position;
	}
	protected override void PausibleUpdate () 
	{
		// 가만히 서있는 상태는 거름
		if(onStartMove && !isPaused && paths.Count > 0)
		{
			MovePath curPath = paths[curPathIndex];
			float deltaTime = Time.deltaTime;
			timeSum += deltaTime;
			
			// LATCH타입과 특정 조건일 때 정지
			// True:완전정지
			if(type == Type.LATCH)
			if((!isReverse&&curPathIndex == paths.Count-1) || (isReverse&&curPathIndex == 0))
			if(timeSum >= curPath.duration)
			{
				isPaused = true;
				timeSum = curPath.duration;
			}
			// A LATCH segment whose origin equals its destination holds still without touching the
			// position.
			if(timeSum < curPath.duration && type == Type.LATCH && curPath.origin == curPath.destination)
				return; // 의미없는 제자리
			
			// At most one segment boundary is crossed per frame, with leftover time carried into
			// the next segment.
			if(timeSum > curPath.duration)
			{
				timeSum -= curPath.duration;
				curPath = GetNextPath(isReverse);
			}
			Vector2 spos = curPath.GetPosition(timeSum,isReverse);
			transform.position = new Vector3(spos.x,spos.y,transform.position.z);
			
			// check translate
			Vector3 popPos = Camera.main.WorldToViewportPoint(transform.position);
			Vector3 cPos = transform.position;
			// Sent only on frames where the position actually changed.
			if(cPos != centerPos)
				gameObject.SendMessage("OnTranslate",cPos,SendMessageOptions.DontRequireReceiver);
			centerPos = cPos;
		}
	}
	MovePath GetNextPath(bool isReverse)
	{
		//Next
		curPathIndex += isReverse ? -1:1;
		// Adding Count before the modulo wraps -1 to the last index: with 3 paths, reverse from 0
		// gives 2 and forward from 2 gives 0.
		curPathIndex = (curPathIndex + paths.Count)%paths.Count;
		if(curPathIndex < paths.Count)
			return paths[curPathIndex];
		return null;
	}
	void OnPlay()
	{
		if(type == Type.LOOP)		onStartMove = true;
		else if(type == Type.LATCH)
		{
			onStartMove = true;
			isReverse = false;
		}
		else if(type == Type.BREAK)
		{
			GameBoard gameBoard = GameObject.FindGameObjectWithTag("GameBoard").GetComponent<GameBoard>();
			gameBoard.UnregistWallObj(gameObject,this);	// GridMap에서 제거
			StartCoroutine("BreakWall");	//스스로 파괴
		}
	}
	
	/// <summary>
	/// Waits for the first segment's duration, or not at all without paths. It then spawns the
	/// board's break particle, destroys it after the particle duration, and destroys the wall at
	/// once.
	/// </summary>
	IEnumerator BreakWall()
	{
		if(paths.Count > 0)
		yield return new WaitForSeconds(paths[0].duration);
		
		GameBoard gameBoard = GameObject.FindGameObjectWithTag("GameBoard").GetComponent<GameBoard>();
		GameObject destroyEffect = (GameObject)GameObject.Instantiate(gameBoard.dataBank.breakParticlePrefab,transform.position,Quaternion.identity);
		ParticleSystem particle = destroyEffect.GetComponent<ParticleSystem>();
		particle.Play();
		
		Destroy(destroyEffect,particle.duration);
		Destroy(gameObject);
	}
	/// <summary>
	/// LOOP stops in place, LATCH turns around toward index 0 and keeps moving, and BREAK ignores
	/// this.
	/// </summary>
	void OnStop()
	{
		if(type == Type.LOOP)		onStartMove = false;
		else if(type == Type.LATCH)	isReverse = true;//입장시 반대로
	}
}
