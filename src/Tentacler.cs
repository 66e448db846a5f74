/*
 * Grows a tentacle from its parent cell toward a target hole, moving the parent's seeds into it as
 * it lengthens, and retracts it. SetTarget starts LINKING, or LOCKING when an enemy tentacle
 * already links back; each update then steps the length toward a margin until the end is reached,
 * which leads to LINKED (OnLinked is sent) or LOCKED. While linked or locked, seeds placed on the
 * cores flow toward the tip and reach the target one at a time. SetReturning shrinks both halves
 * to zero, then refunds or delivers the stored seeds and returns to NONE. LEFT is the growing
 * half; RIGHT holds the far piece after a cut.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tentacler : PausibleBehaviour {
	public ActiveCell parentCell;
	public LinkHole targetLinkHole;
	
	public static int LEFT = 0;
	public static int RIGHT = 1;
	/// <summary>
	/// Index with LEFT and RIGHT; both entries are built in Awake, which reads information, so
	/// information must be set first.
	/// </summary>
	public TentaclerBase[] tentaclers = new TentaclerBase[2];
	public Tentacler.State state = State.NONE;
	
	public enum State {
		NONE,
		LINKING,
		LINKED,
		RETURNING,
		LOCKING,
		LOCKED,
	};
	
	bool isMoved = false;
	bool isUpdate = false;
	
	PoolManager pool;
	
	public bool isDestory = false;
	
	public TentaclerInformation information;
	
	int numOfCore = 0;
	
	/// <summary>
	/// Total seeds held by both halves, to be refunded or delivered on retraction.
	/// </summary>
	public int depositedSeed {
		get {
			int _depositedSeed = tentaclers[LEFT].depositedSeed;
			_depositedSeed += tentaclers[RIGHT].depositedSeed;
			
			return _depositedSeed;
		}
	}
	
	Line2 _targetLine = null;
	Line2 targetLine {
		get {
			return _targetLine;
		}
		
		// Only changed endpoints update the two angles and the start of LEFT.
		set {
			if (_targetLine == null || _targetLine.pos1 != value.pos1
			    || _targetLine.pos2 != value.pos2) {
				_targetLine = value;
				
				setTargetAngle ();
				
				tentaclers[LEFT].line.pos1 = _targetLine.pos1;
			}
		}
	}
		
	void Awake () {
		pool = GameObject.FindGameObjectWithTag("PoolManager").GetComponent<PoolManager>();
		
		tentaclers[LEFT] = new TentaclerBase (information.tentaclerSpritePrefab, this);
		tentaclers[LEFT].baseSprite.gameObject.GetComponent<LeftTentaclerBase>().receiver = this.gameObject;
		tentaclers[RIGHT] = new TentaclerBase (information.tentaclerSpritePrefab, this);
	}
	
	void Start () {
		initTentaclers (parentCell.GetCenterPoint());
	}
	
	AnimationState lastAniState = null;
	
	protected override void PausibleUpdate () {
		float deltaTime = Time.deltaTime;
		
		// Each extending step moves by at most rate times deltaTime toward the margin; the step
		// that closes it switches the state.
		if (state == State.LINKING || state == State.LOCKING) {
			bool isLastMove = false;
			bool existTargetMe = false;
			float distance = getMoveDistance (deltaTime, out isLastMove, out existTargetMe);
			moveTentaclerDistance (distance);
			isUpdate = true;
			
			if (isLastMove) {
				// seedÆÈÁö´Â ÀÏ´Ü ´º´ÙÂè¿ëÀ¸·Î »ç¿ë
				if (state == State.LINKING) {
					if (existTargetMe) {
						state = State.LOCKING;
					} else {
						targetLinkHole.SendMessage ("OnLinked", this.gameObject, SendMessageOptions.DontRequireReceiver);
						state = State.LINKED;
					}
				} else if (state == State.LOCKING) {
					// 2ÃéÀÇ seed´Â Á» Æ¯º°ÇÏ¹Ç·Î 2ÃéÀÇ °æ¿ì LOCKED»óÅÂ¸¦ ¹«½ÃÇÏ°í µµ·Á°£´Ù.
					if (targetLinkHole is ActiveCell && ((ActiveCell) targetLinkHole).tribe == CellBase.Tribe.FATTY) {
						SetReturning ();
					} else {
						state = State.LOCKED;
					}
				}
			}
			// A parent down to one seed stops a tentacle that is still linking.
			if (parentCell.seed <= 1 && state == State.LINKING) {
				SetReturning ();
			}
		} else if (state == State.LINKED || state == State.LOCKED) {
			bool existTargetMe = false;
			float marginDistance = getMarginDistance (out existTargetMe);
			// A LOCKED tentacle whose opposite tentacle is gone goes back to LINKING to cover the
			// whole line.
			if (state == State.LOCKED && !existTargetMe) {
				state = State.LINKING;
			} else if (Mathf.Abs (marginDistance) >= 0.0001f || isMoved) {
				moveTentaclerDistance (marginDistance);
				isMoved = false;
			}
		} else if (state == State.RETURNING) {
			// Clamping to the current length lets each half land exactly on 0, which the equality
			// test below needs.
			float deltaDistance = Mathf.Min (deltaTime * information.GetReturningRate(parentCell.level, parentCell.seed), tentaclers[LEFT].distance);
			float deltaDistance2 = Mathf.Min (deltaTime * information.GetReturningRate(parentCell.level, parentCell.seed), tentaclers[RIGHT].distance);
			tentaclers[LEFT].distance -= deltaDistance;
			tentaclers[RIGHT].distance -= deltaDistance2;
			isUpdate = true;
		
			if (tentaclers[LEFT].distance == 0 && tentaclers[RIGHT].distance == 0) {
				state = State.NONE;
				tentaclers[LEFT].removeAllCore ();
				tentaclers[RIGHT].removeAllCore ();
				lastAniState = null;
				numOfCore = 0;
				
				// LEFT's seeds go back to the parent; RIGHT's, nonzero only after a cut, go to the
				// target as {this, count}.
				parentCell.seed += tentaclers[LEFT].depositedSeed;
				tentaclers[LEFT].depositedSeed = 0;
				if (targetLinkHole != null) {
					targetLinkHole.SendMessage ("OnInjectSeed", new object[]{this, tentaclers[RIGHT].depositedSeed}, SendMessageOptions.DontRequireReceiver);
				}
				tentaclers[RIGHT].depositedSeed = 0;
				targetLinkHole = null;
			}
		}
		if (state == State.LINKED || state == State.LOCKED) {
			spreadTimeSum += Time.deltaTime;
			// Subtracting the interval keeps the remainder, so ticks stay evenly spaced even when
			// frames are long.
			if (spreadTimeSum > information.GetSpreadRate(parentCell.level, parentCell.seed)) {
				spreadTimeSum -= information.GetSpreadRate(parentCell.level, parentCell.seed);
				List<Core> coreList = tentaclers[LEFT].coreList;
				// Core 0 sits at the tip and the last core nearest the parent, so each tick moves
				// every seed flag one core tipward.
				for (int i = 0; i < coreList.Count - 1; i++) {
					coreList[i].isContainSeed = coreList[i+1].isContainSeed;
				}
				// A flag that reaches core 0 is cleared and delivered to the target as one seed.
				if (coreList.Count > 0 && coreList[0].isContainSeed) {
					coreList[0].isContainSeed = false;
					targetLinkHole.SendMessage ("OnInjectSeed", new object[]{this, 1}, SendMessageOptions.DontRequireReceiver);
				}
				coreList[coreList.Count - 1].isContainSeed = false;
			}
		}
		
		// isDestory waits until the tentacle has fully retracted, then removes it from the
		// parent's list and destroys it.
		if (isDestory && this.state == State.NONE) {
			parentCell.tentaclerList.Remove(this);
			Destroy (this.gameObject);
		}
	}

	private float spreadTimeSum;
	
	public AudioClip soundReturn;
	
	void LateUpdate () {
		// Both halves are redrawn at most once per frame, after all moves in Update.
		if (isUpdate) {
			isUpdate = false;
			
			tentaclers[LEFT].Invalidate();
			tentaclers[RIGHT].Invalidate();
		}
	}
	
	/**
	 * ¹æ¾ç¸¶´Ù Æ¯ÀÌÇÏ°Ô Á¾ÀÚ¸¦ Àü¼ÛÇÑ´ÙÀ½. »õ·Î¿î ¾¾¾ÕÀÌ ¸¸µé¾îÁö¸é ±×°÷±îÁö Á¾ÀÚ¸¦ º¸³»°í Ã£¾Æ¿Â´Ù.
	 * ¾¾¾Õ¿¡¼­ Ãâ¹ßÇÒ ¶§ margin seedÀúÀå¼Ò´Â Àß ºÎºÐ°ª¸¸ ³²±âµµ·Ï ÇÑ´Ù.
	 */
	public bool transferSeed () {
		List<Core> coreList = tentaclers[LEFT].coreList;
		// A new seed goes on the last core, nearest the parent, and only when that core is empty;
		// the caller sees whether it was taken.
		if (coreList.Count > 0 && !coreList[coreList.Count - 1].isContainSeed) {
			coreList[coreList.Count - 1].isContainSeed = true;
			return true;
		}
		
		return false;
	}
	
	void moveTentaclerDistance (float moveDist) {
		tentaclers[LEFT].distance += moveDist;
		
		float totalDistance = tentaclers[LEFT].distance;
		
		// ÇöÀçDistance¿¡ ÇØ´çÇÏ´Â Number¸¦ ±¸ÇÑ´Ù.
		int totalSeedNumber = tentaclers[LEFT].depositedSeed + tentaclers[RIGHT].depositedSeed;
		// Seeds held are floor(distance / seedDistance) + 1: with seedDistance 0.5, growing from
		// 0.9 to 1.1 takes the count from 2 to 3, so the parent pays 1. Shrinking gives a negative
		// delta that refunds seeds.
		int deltaSeedNumber = (getSeedOfDistance (totalDistance) + 1)- totalSeedNumber;
		int margin = parentCell.seed - deltaSeedNumber;
		tentaclers[LEFT].depositedSeed += deltaSeedNumber;
		parentCell.seed = margin;
		// Running the parent out of seeds turns the tentacle back before any core is added.
		if (parentCell.seed <= 0) {
			SetReturning ();
			return;
		}
		
		// Cores are added until there are floor(distance / gap) + 1; with gap 0.2 and length 0.5
		// that is 3, at reverse distances 0, 0.2 and 0.4 from the tip.
		while (numOfCore < getNumberOfCoreOfDistance(totalDistance)) {
			GameObject core = pool.Pop("Core", information.coreSpritePrefab);
			tk2dSprite coreSprite = core.GetComponent<tk2dSprite>();
			coreSprite.spriteId = coreSprite.GetSpriteIdByName (information.coreSpriteName);
			Core coreObj = new Core(core, numOfCore * information.GetCoreGap(parentCell.level, parentCell.seed));
			tentaclers[LEFT].attachCoreOnReverseDistance (coreObj, information.coreAxisZ);
			numOfCore++;
		}
	}
	
	float getMoveDistance (float deltaTime, out bool isLastMove, out bool existTargetMe) {
		float marginDistance = getMarginDistance (out existTargetMe);
		float deltaDistance = getDeltaDistance(deltaTime);
		
		// The step is the smaller of the margin and rate times deltaTime, with the margin's sign:
		// margin 0.3 and step 0.5 move 0.3 and end the move.
		float dist = Mathf.Min (Mathf.Abs (marginDistance), deltaDistance) * (marginDistance < 0 ? -1 : 1);
		if (Mathf.Abs (marginDistance) <= deltaDistance) {
			isLastMove = true;
		} else {
			isLastMove = false;
		}

		return dist;
	}	
	
	float getDeltaDistance (float deltaTime) {
		float deltaDistance = 0;
		if (state == State.LINKING) {
			deltaDistance = deltaTime * information.GetLinkingRate(parentCell.level, parentCell.seed);
		} else if (state == State.LOCKING) {
			deltaDistance = deltaTime * information.GetLockingRate(parentCell.level, parentCell.seed);
		}
		return deltaDistance;
	}
	
	float getMarginDistance (out bool existTargetMe) {
		float distance = 0;
		
		Tentacler tentaclerOfTargetCell = null;
		// Only a target whose exact type is ActiveCell is checked for an opposing tentacle.
		if (targetLinkHole.GetType() == typeof(ActiveCell)) {
			tentaclerOfTargetCell = parentCell.GetGameBoard().GetTentaclerTargetTo((ActiveCell) targetLinkHole, parentCell);
		}
		if (tentaclerOfTargetCell == null) {
			existTargetMe = false;
			// With no opposing tentacle the margin is what is left of the full line.
			distance = targetLine.Distance() - tentaclers[LEFT].distance;
		} else {
			existTargetMe = true;
			if (state == State.LINKING) {
				// While linking toward an opposing tentacle the two lengths share the line;
				// locking aims for the midpoint. Other states with an opposite leave the margin at
				// 0.
				distance = targetLine.Distance() - tentaclers[LEFT].distance - tentaclerOfTargetCell.tentaclers[LEFT].distance;
			} else if (state == State.LOCKING || state == State.LOCKED) {
				distance = targetLine.Distance () / 2 - tentaclers[LEFT].line.Distance();
			}
		}
		return distance;
	}
	
	public void SetTarget (LinkHole targetLinkHole) {
		this.targetLinkHole = targetLinkHole;
		
		Vector3 pos1 = parentCell.GetLinkPoint(targetLinkHole.transform.position);
		Vector3 pos2 = targetLinkHole.GetLinkPoint(pos1);
		targetLine = new Line2 (pos1, pos2);
		
		Tentacler tentaclerOfTargetCell = null;
		if (targetLinkHole.GetType() == typeof(ActiveCell)) {
			tentaclerOfTargetCell = parentCell.GetGameBoard().GetTentaclerTargetTo((ActiveCell) targetLinkHole, parentCell);
		}
		// Against a same-tribe tentacle that one retracts; against a LINKED enemy tentacle both
		// switch to LOCKING.
		if (tentaclerOfTargetCell != null && tentaclerOfTargetCell.parentCell.tribe == parentCell.tribe) {
			tentaclerOfTargetCell.SetReturning ();
			this.state = State.LINKING;
		} else if (tentaclerOfTargetCell != null && tentaclerOfTargetCell.state == State.LINKED) {
			this.state = State.LOCKING;
			
			tentaclerOfTargetCell.state = State.LOCKING;
		} else {
			this.state = State.LINKING;
		}
	}
	
	void setTargetAngle () {
		float targetAngle = targetLine.Angle ();
		tentaclers[LEFT].angle = targetAngle;
		// RIGHT points the opposite way: 30 degrees gives 210, 270 gives 90.
		tentaclers[RIGHT].angle = (targetAngle + 180) % 360;
	}
	
	void readyTentaclers () {
		setTargetAngle ();
	}
	
	/**
	 * ÃÊ±â tentacler¸¦ ¼³Á¤ÇÑ´Ù. Æ®¸®°Å°¡ ´ç±â±â Àü±îÁö tentacler´Â »ç¶óÁöÁö ¾Ê´Â´Ù.
	 */
	void initTentaclers (Vector3 centerPos) {
		// Both halves collapse to the cell centre with zero length, which leaves the tentacle
		// invisible until targeted.
		tentaclers[LEFT].line = new Line2 (centerPos, centerPos);
		tentaclers[LEFT].distance = 0;
		tentaclers[RIGHT].line = new Line2 (centerPos, centerPos);
		tentaclers[RIGHT].distance = 0;
	}
	
	/**
	 * Tentacler°¡ ³»ºÎ ÂåÀÏÀÏ¶§ Àß·Á³ª°£´Ù.
	 */
	public void CutTentacler (float leftDistance) {
		// Only a LINKED tentacle is split; in every state it then retracts.
		if (state == State.LINKED) {
			float totalDistance = tentaclers[LEFT].distance;
			// RIGHT must take LEFT's tip before LEFT's distance changes, since setting distance
			// redraws and moves that tip.
			tentaclers[RIGHT].line.pos1 = tentaclers[LEFT].line.pos2;
			tentaclers[LEFT].distance = leftDistance;
			tentaclers[RIGHT].distance = totalDistance - leftDistance;
			
			// LEFT's length is already the cut length here and RIGHT's already set, as the core
			// reallocation needs. With length 4 cut at 1.5, RIGHT runs 2.5 back from the old tip.
			List<Core> excludedList = tentaclers [LEFT].reallocateCoreList (totalDistance);
			tentaclers[RIGHT].allocateCoreList (excludedList);
			
			// RIGHT takes the seeds matching its own length, taken out of LEFT's count.
			int rightSeedOfTentaclers = getSeedOfDistance (tentaclers[RIGHT].distance) + 1;
			tentaclers[LEFT].depositedSeed -= rightSeedOfTentaclers;
			tentaclers[RIGHT].depositedSeed = rightSeedOfTentaclers;
			
		}
		
		SetReturning ();
	}
	
	public void SetReturning () {
		if (soundReturn != null) {
			AudioManager.instance.PlayEffect (soundReturn);
		}
		
		// ·¹ÀÌÀúÀÇ ·£µ¤À» Ç®¾îÁØ´Ù.
		if (targetLinkHole != null && state == State.LINKED) {
			targetLinkHole.SendMessage ("OnUnlinked", this.gameObject, SendMessageOptions.DontRequireReceiver);
		}
		parentCell.GetGameBoard().UnresgistTarget(parentCell, targetLinkHole);
		state = State.RETURNING;
	}
	
	public void Destroy () {
		// Destroys the object at once, without waiting for retraction as the isDestory path does.
		Destroy (this.gameObject);
	}
	
	int getSeedOfDistance (float distance) {
		// The integer cast floors: 1.1 over a seed distance of 0.5 gives 2.
		return (int) (distance / information.GetSeedDistance (parentCell.level, parentCell.seed));
	}
	
	int getNumberOfCoreOfDistance (float distance) {
		return (int) (distance / information.GetCoreDistanceGap (parentCell.level, parentCell.seed)) + 1;
	}
	
	
	/**
	 * Áß½ÉÀ§Ä¡°¡ ¹Ù²î¾úÀ»¶§ ºÒ¸® ÇÁ·ÎµÎ½£° ºÒ¸® ÇÁ·ÎµÎ½£Ä ´ÙÀ½¿¡ ÂîÁ¦ÇÏ¸é ¾ÈÁÂ´Ù.
	 */
	public void OnTranslate (Vector3 centerPos) {
		// isMoved makes the next linked or locked update step even with no margin.
		isMoved = true;
		if (this.state == State.NONE) {
			initTentaclers (centerPos);
		} else {
			// The target line is worked out again from the new link point, which recomputes angles
			// only if an endpoint changed.
			Vector3 pos1 = parentCell.GetLinkPoint(targetLinkHole.transform.position);
			Vector3 pos2 = targetLinkHole.GetLinkPoint(pos1);
			targetLine = new Line2 (pos1, pos2);
			isUpdate = true;
		}
	}
	
	public void OnTranslateTarget (Vector3 targetPos) {
		if (this.state != State.NONE) {
			Vector3 pos1 = parentCell.GetLinkPoint(targetPos);
			Vector3 pos2 = targetLinkHole.GetLinkPoint(pos1);
			targetLine = new Line2 (pos1, pos2);
			
			isUpdate = true;
		}
	}

	void OnCollisionCut (Collision collision) {
		if (state == State.LINKING || state == State.LOCKING || state == State.LOCKED) {
			SetReturning ();
		} else if (state == State.LINKED) {
			// The cut length is measured from the cell centre to the first contact point.
			Vector3 cutPoint = collision.contacts[0].point;
			float leftTentaclerDist = new Line2 (parentCell.GetCenterPoint(), cutPoint).Distance();
			
			CutTentacler (leftTentaclerDist);
		}
	}
	
	public void OnPauseAni (bool flag) {
		base.OnPauseAni (flag);
	}
}
