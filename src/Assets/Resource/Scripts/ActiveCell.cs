/*
 * Runs one player-owned or enemy-owned cell. The cell gains seeds over time, sends them out
 * through its tentaclers to link holes on other cells, and changes hands when injections from
 * another tribe drive its seed count to zero or below. Each unpaused frame runs three accumulating
 * timers: seed growth, seed transfer and an optional timed event. The tentacler pool is sized from
 * the cell's level by allocateTentacler, which runs on Initialize and on OnLevelChange. A mouse
 * drag from a controllable cell draws a guide line, and releasing the button over a link hole
 * calls TryLinkTo. Incoming seeds arrive through OnInjectSeed and AddSeed, and a takeover is
 * handed once to gameBoard.ChangeToActiveCell.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActiveCell : CellBase
{
    /// <summary>
    /// Tentaclers flagged isDestory stay in this list after being retired, so loops over it also
    /// visit retired entries.
    /// </summary>
    public List<Tentacler> tentaclerList = new List<Tentacler>();
    private float transferTimeSum = 0.0f;
    /// <summary>
    /// Scales the seed growth interval, so values above 1 slow growth and values below 1 speed it
    /// up.
    /// </summary>
    public float seedUpMuliplyer = 1.0f;
    public float seedUpTimeSum = 0.0f;
    public bool onDrawGuide = false;
    public float eventTimeSum = 0.0f;
    /// <summary>
    /// Set true on the first takeover and never cleared here, so later hostile injections on this
    /// instance cannot trigger occupied again.
    /// </summary>
    private bool isOccuping = false;
    private PoolManager pool;
	public AudioClip soundTentaclerExtraction;

    void Awake()
    {
        base.Awake();
        // Needs a scene object tagged PoolManager that carries a PoolManager component.
        pool = GameObject.FindGameObjectWithTag("PoolManager").GetComponent<PoolManager>();
    }

    override public void Initialize()
    {
        allocateTentacler();
    }

    override protected void PausibleUpdate()
    {
        base.PausibleUpdate();

        seedUpTimeSum += Time.deltaTime;
        // Counts deployed tentaclers, meaning any not in NONE state, so the growth interval can
        // depend on how many are out.
        int upperCount = 0;
        foreach (Tentacler tentacler in tentaclerList)
        {
            if (tentacler.state != Tentacler.State.NONE)
                upperCount++;
        }
        float seedUpRate = characterInformation.GetSeedUpRate(level, seed, upperCount);
        // With a rate of 2 and a multiplier of 1.5, a seed is added every 3 s. Subtracting the
        // interval instead of zeroing keeps the leftover time, but at most one seed is added per
        // frame.
        if (seedUpTimeSum > seedUpRate * seedUpMuliplyer)
        {
            seedUpTimeSum -= seedUpRate * seedUpMuliplyer;
            seed++;
        }


        transferTimeSum += Time.deltaTime;
        if (transferTimeSum > characterInformation.GetTransferRate(level, seed))
        {
            transferTimeSum -= characterInformation.GetTransferRate(level, seed);
            foreach (Tentacler tentacler in tentaclerList)
            {
                // Seed is checked before each tentacler, so if it reaches zero partway through the
                // loop, the remaining tentaclers are skipped.
                if (seed <= 0) continue;
                if (tentacler.state == Tentacler.State.LINKED || tentacler.state == Tentacler.State.LOCKED)
                    tentacler.transferSeed();
            }
        }

        // An interval of zero or less turns off the timed event. Otherwise OnTimeEvent goes to
        // every component on this GameObject, and none is required to handle it.
        if (cellInformation.eventInterval > 0) {
            eventTimeSum += Time.deltaTime;
            if (cellInformation.eventInterval <= eventTimeSum) {
                eventTimeSum -= cellInformation.eventInterval;
                gameObject.SendMessage("OnTimeEvent", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    override protected void invalidate()
    {
    }

    override protected bool isOccupied()
    {
        // A cell counts as taken once its seed is zero or negative.
        if (seed <= 0) return true;
        else return false;
    }

    override protected void occupied(CellBase.Tribe tribe, CellBase.Character character, int marginPower, IAIBase newAI, float eventInterval)
    {
        gameBoard.ChangeToActiveCell(this, tribe, character, marginPower, newAI, eventInterval);
    }

    override protected void mouseDown(Vector3 mousePos)
    {
    }

    override protected void mouseMove(Vector3 mousePos)
    {
        if (tribe == gameBoard.ControllableTribe || gameBoard.ControllableTribe == Tribe.ALL)
        {
            gameBoard.DrawGuideLine(mouseDragLine);
            onDrawGuide = true;
        }
    }

    override protected void mouseUp(Vector3 mousePos)
    {
        if (tribe == gameBoard.ControllableTribe || gameBoard.ControllableTribe == Tribe.ALL)
        {
            gameBoard.RemoveGuideLine();
            onDrawGuide = false;
            Ray ray = new Ray(mousePos, Vector3.forward);
            RaycastHit hit = new RaycastHit();
            // The ray starts at the release point and points along +z, and the mask 1 << 24 limits
            // hits to colliders on layer 24.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 24))
            {
                GameObject hitObj = hit.collider.gameObject;
                LinkHole linkHole = hitObj.GetComponent<LinkHole>();
                if (linkHole != null) TryLinkTo(linkHole);
            }
        }
    }

    override public int GetSeed()
    {
        return seed;
    }

    /// <summary>
    /// Adds seeds still held inside every tentacler, including retired ones, to the seeds in the
    /// cell.
    /// </summary>
    override public int getTotalSeed()
    {
        int sum = seed;
        foreach (Tentacler tentacler in tentaclerList)
        {
            sum += tentacler.depositedSeed;
        }
        return sum;
    }

    override protected void AddOccupyPower(CellBase.Tribe tribe, CellBase.Character character, int power)
    {
    }


    /// <summary>
    /// Refuses a null target or this cell's own link hole. A link is made only when an idle
    /// tentacler exists and no tentacler already aims at that hole. The target is registered with
    /// gameBoard before the tentacler is pointed at it.
    /// </summary>
    public void TryLinkTo(LinkHole targetLinkHole)
    {
        if (targetLinkHole == null || targetLinkHole.gameObject == this.gameObject)
            return;

        // 현재 연결되지 않은 완드 하나를 찾는다
        Vector3 startPos = GetCenterPoint();
        Vector3 endPos = targetLinkHole.GetLinkPoint(startPos);

        Tentacler tentacler = GetAvailableTentacler();
        Debug.Log("Tentacler : " + tentacler);
        Debug.Log("Duplicate : " + isDuplicateTarget(targetLinkHole));
        if (tentacler != null && !isDuplicateTarget(targetLinkHole))
        {
            float x1 = startPos.x;
            float y1 = startPos.y;
            float x2 = endPos.x;
            float y2 = endPos.y;
            float x = x2 - x1;
            float y = y2 - y1;
            float len = Mathf.Sqrt(x * x + y * y);
            gameBoard.RegistTarget(this, targetLinkHole);
            tentacler.SetTarget(targetLinkHole);
			if (soundTentaclerExtraction != null) {
				AudioManager.instance.PlayEffect(soundTentaclerExtraction);
			}
        }
    }

    /// <summary>
    /// Compares by reference against every tentacler's target, including retired ones.
    /// </summary>
    bool isDuplicateTarget(LinkHole targetLinkHole)
    {
        foreach (Tentacler tentacler in tentaclerList)
        {
            if (tentacler.targetLinkHole == targetLinkHole)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Chooses by state alone and returns the first NONE tentacler in list order, or null when all
    /// are out.
    /// </summary>
    public Tentacler GetAvailableTentacler()
    {
        foreach (Tentacler tentacler in tentaclerList)
        {
            if (tentacler.state == Tentacler.State.NONE)
            {
                return tentacler;
            }
        }
        return null;
    }

    int GetEnabledTentaclerCount()
    {
        int cnt = 0;
        foreach (var tentacler in tentaclerList)
        {
            if (!tentacler.isDestory) cnt += 1;
        }

        return cnt;
    }

    /// <summary>
    /// Brings the count of non-retired tentaclers to the level's maximum. It grows by creating new
    /// tentaclers. It shrinks by picking the first idle non-retired one, or, if none is idle, the
    /// last busy non-retired one. For example, going from 3 to 2 with [LINKED, NONE, LINKED]
    /// retires index 1. Busy picks are sent back, and the break stops the loop when nothing is left
    /// to retire.
    /// </summary>
    void allocateTentacler()
    {
        int newCnt = characterInformation.getMaxTentaclerOfLevel(level);
        int oldCnt = GetEnabledTentaclerCount();
        if (oldCnt < newCnt)
        {
            for (; oldCnt < newCnt; oldCnt++)
            {
                tentaclerList.Add(createTentacler());
            }
        }
        else if (oldCnt > newCnt)
        {
            while (oldCnt > newCnt)
            {
                Tentacler nextDelTentacler = null;
                foreach (Tentacler t in tentaclerList)
                {
                    if (t.state == Tentacler.State.NONE && !t.isDestory)
                    {
                        nextDelTentacler = t;
                        break;
                    }
                    else if (!t.isDestory)
                    {
                        nextDelTentacler = t;
                    }
                }

                if (nextDelTentacler != null)
                {
                    nextDelTentacler.isDestory = true;
                    if (nextDelTentacler.state != Tentacler.State.NONE)
                    {
                        nextDelTentacler.SetReturning();
                    }

                    oldCnt -= 1;
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Seeds from the same tribe add to the count, and seeds from another tribe subtract. With 5
    /// seeds and 8 incoming from an enemy, seed becomes −3 and the takeover gets a margin power of
    /// 3.
    /// </summary>
    override public void AddSeed(int plusSeed, CellBase.Tribe tribe, CellBase.Character character, IAIBase newAI, float eventInterval)
    {
        if (tribe == this.tribe)
        {
            seed += plusSeed;
        }
        else
        {
            seed -= plusSeed;
            if (isOccupied() && !isOccuping)
            {
                isOccuping = true;
                occupied(tribe, character, Mathf.Abs(seed), newAI, eventInterval);
            }
        }
    }

    bool existMarginTentaclers()
    {
        foreach (Tentacler tentacler in tentaclerList)
        {
            if (tentacler.state == Tentacler.State.LINKED || tentacler.state == Tentacler.State.LOCKED)
                return true;
        }
        return false;
    }


    /// <summary>
    /// Moves every tentacler, both the logical parent and the transform parent, so they survive
    /// when this cell is replaced.
    /// </summary>
    public void ChangeTentaclersParent(ActiveCell cell)
    {
        foreach(Tentacler tentacler in tentaclerList) {
            tentacler.parentCell = cell;
            tentacler.transform.parent = cell.transform;
        }
    }

    /// <summary>
    /// Retires and recalls each tentacler that is out. Idle tentaclers and tentaclers that are
    /// already returning are left alone.
    /// </summary>
    public void ReturnAllTentaclers()
    {
        foreach(Tentacler tentacler in tentaclerList) {
            if(tentacler.state != Tentacler.State.NONE && tentacler.state != Tentacler.State.RETURNING) {
                tentacler.isDestory = true;
                tentacler.SetReturning();
            }
        }
    }

    Tentacler createTentacler()
    {
        // Creates the tentacler from the character's prefab and places it at the cell's local
        // origin, with z taken from dataBank so its depth is set consistently.
        Tentacler tentacler = (Tentacler)Instantiate(characterInformation.tentaclerPrefab);
        tentacler.transform.parent = transform;
        tentacler.transform.localPosition = new Vector3(0, 0, gameBoard.dataBank.tentaclerAxisZ);
        tentacler.parentCell = this;
        return tentacler;
    }

    /// <summary>
    /// Matches by GameObject rather than by component reference. preLinkHole must be non-null.
    /// </summary>
    public void ChangeTarget(LinkHole preLinkHole, LinkHole postLinkHole)
    {
        foreach(Tentacler tentacler in tentaclerList) {
            if(tentacler.targetLinkHole != null && tentacler.targetLinkHole.gameObject == preLinkHole.gameObject) {
                tentacler.targetLinkHole = postLinkHole;
            }
        }
    }

    /// <summary>
    /// For each tentacler whose left strand crosses the cut line, passes the distance from that
    /// strand's start to the crossing. A start of (0,0) and a crossing of (3,4) give 5.
    /// </summary>
    public void CutTentacler(Line2 line)
    {
        foreach (Tentacler tentacler in tentaclerList)
        {
            Vector2 intersection = new Vector2();
            if (line.Intersect(tentacler.tentaclers[Tentacler.LEFT].line, out intersection))
            {
                Line2 line2 = new Line2(tentacler.tentaclers[Tentacler.LEFT].line.pos1, intersection);
                float dist = line2.Distance();
                tentacler.CutTentacler(dist);
            }
        }
    }

    public Tentacler GetTentaclerTargetTo(LinkHole targetLinkHole)
    {
        foreach (Tentacler tentacler in tentaclerList)
        {
            if (tentacler.targetLinkHole == targetLinkHole)
            {
                return tentacler;
            }
        }
        return null;
    }

    override protected void OnUnlinked(GameObject obj)
    {
    }

    /// <summary>
    /// aParam must hold the sending Tentacler and the int seed count, in that order. The sender's
    /// cell must carry a CellAI so that its tribe, character, AI and event interval can pass into a
    /// takeover.
    /// </summary>
    override protected void OnInjectSeed(System.Object[] aParam)
    {
        Tentacler tentacler = (Tentacler)aParam[0];
        int plusSeed = (int)aParam[1];
        ActiveCell parentCell = tentacler.parentCell;
        CellAI ai = parentCell.gameObject.GetComponent<CellAI>();
        AddSeed(plusSeed, parentCell.tribe, parentCell.character, ai.ai, parentCell.cellInformation.eventInterval);
    }

    /// <summary>
    /// Moves this cell's own tentaclers first. Then it sends other cells' tentaclers that aim here
    /// a new link point, computed from each sender's own center.
    /// </summary>
    void OnTranslate(Vector3 centerPos)
    {
        this.centerPos = centerPos;

        foreach (Tentacler tentacler in tentaclerList)
        {
            tentacler.OnTranslate(centerPos);
        }

        List<Tentacler> targettedTentaclerList = gameBoard.GetTentaclersTargetTo(this);
        foreach (Tentacler tentacler in targettedTentaclerList)
        {
            tentacler.SendMessage("OnTranslateTarget", linkHole.GetLinkPoint(tentacler.parentCell.GetCenterPoint()));
        }
    }


    void OnLevelChange(int level) {
        allocateTentacler();
    }
}
