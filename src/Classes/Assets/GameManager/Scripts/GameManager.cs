/*
 * Runs one level's pause, success and failure flow. Awake reads the level's LevelData and saved
 * best time from the top WindowManager entry, and Start hands the best time to the Timer. Start
 * then freezes gameplay and timer until PlayGame undoes both. Pausing has three layers that are
 * set and cleared together: PauseGame covers this hierarchy's PausibleBehaviours, tutorials, input
 * and items; PauseTimer covers the Timer; PauseAnimation covers scene-wide animations, sprites and
 * particles. Closing the menu only starts its hide animation. PauseMenu.CompleteHide later calls
 * OnPauseClose, which resumes everything.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	
	// PopupOrder가 다음인  LayerIndex
	// 자기자신이 팝업이여도 상관없다.
	//그냥 자기 아래 팝업의 인덱스만 구하면 되도록
	public int POPUP_LAYER_INDEX;
	
	public Camera guiCamera;
	
	//STAGE CLEAR
	public GameObject stageClearPrefab;	// GUI가 캔버스에 포함된 ClearStageText를 가진 GameObject
	GameObject stageClear;
	
	//STAGE Failed
	public GameObject stageFailedPrefab;
	GameObject stageFailed;
	
	// Pause
	public GameObject pauseMenuPanel;
	public GameObject pauseButton;
	public GameObject guiPanel;

	public GameObject gameCountPanel;
	
	public Timer timer;
	public LevelData levelData;	//레벨데이터는 GameManager, Board에서 참조
	public ItemManager itemManager;
	public GameObject inputManager;

	/// <summary>
	/// Makes ShowPauseMenu ignore a request that matches the current state.
	/// </summary>
	bool isShowPause = false;
	
	/// <summary>
	/// Stays -1 until Awake reads the saved value; Timer.SetBestTime ignores values of zero or
	/// below.
	/// </summary>
	int bestTime = -1;
	
	void Awake()
	{
		// Needs the top window entry to hold a LevelData under the "LevelData" key.
		WindowData window = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>().Peek();
		levelData = (LevelData)window.GetValue("LevelData");
		bestTime = PreferencesManager.GetBestTime(levelData.mapPath);
		// Keeps the screen from dimming or sleeping during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Start()
	{
		timer.SendMessage("SetBestTime",bestTime);
		
		//게임이 시작하기전까지 멈춤
		PauseGame(true);
		PauseTimer(true);
	}
	/// <summary>
	/// Reached after the hide animation through PauseMenu.CompleteHide, so play resumes only once
	/// the menu is gone; it undoes all three pause layers and restores the pause button.
	/// </summary>
	void OnPauseClose()
	{
		pauseMenuPanel.SetActiveRecursively(false);
		PauseGame(false);
		
		PauseTimer(false);//타이머
		PauseAnimation(false);
		pauseButton.SetActiveRecursively(true);
	}
	public void ShowPauseMenu(bool isShow)
	{
		// On false, nothing resumes here; only PauseHide is played, and OnPauseClose does the
		// resuming later.
		if(isShowPause != isShow)
		{
			isShowPause = isShow;
			
			if(isShow)	GameObject.FindGameObjectWithTag("GameBoard").SendMessage("dismissAni");
			
			if(isShow)
			{
				PauseGame(isShow);
				PauseTimer(isShow);
				PauseAnimation(isShow);
			}
			// The optional countdown panel receives both pause and resume.
			if(gameCountPanel != null)
			gameCountPanel.SendMessage("Pause",isShow);
			
			Animation animation = pauseMenuPanel.GetComponent<Animation>();
			if(isShow)
			{
				pauseMenuPanel.SetActiveRecursively(true);
				// Panel children refresh before PauseAppear plays; SetInvalidate(true) is set back
				// to false by PauseMenu.CompleteHide.
				pauseMenuPanel.BroadcastMessage("Invalidate");
				pauseMenuPanel.BroadcastMessage("SetInvalidate",true);
				animation.Play("PauseAppear");
			}
			else	animation.Play("PauseHide");
		}
	}
	/// <summary>
	/// Coroutine that captures time and seed count before the one-second wait. The board keeps
	/// running until the clear prefab appears and everything is frozen.
	/// </summary>
	public IEnumerator ShowSuccess()
	{
		pauseButton.SetActiveRecursively(false);
		PauseTimer(true);
		
		int time = timer.time;
		int totalSeed = GameObject.FindGameObjectWithTag("GameBoard").GetComponent<GameBoard>().GetTotalControllableSeed();
		
		yield return new WaitForSeconds(1);
		
		stageClear = (GameObject)GameObject.Instantiate(stageClearPrefab,new Vector3(0,0.1f,0),Quaternion.identity);
		// ShowContents receives, in order: time, null, seed total, 0, chapter index, level index
		// and score gap list.
		stageClear.SendMessage("ShowContents",new object[7]{time,null, totalSeed,0,levelData.chapterIndex, levelData.levelIndex,levelData.scoreGapList});
		

		PauseGame(true);
		PauseAnimation(true);
	}
	public IEnumerator ShowFail()
	{
		pauseButton.SetActiveRecursively(false);
		PauseTimer(true);
		
		yield return new WaitForSeconds(1);
		
		stageFailed = (GameObject)GameObject.Instantiate(stageFailedPrefab,new Vector3(0,0f,0),Quaternion.identity);
		PauseGame(true);
		PauseAnimation(true);
	}

	/// <summary>
	/// When the app returns from the background, opens the pause menu unless a Popup-tagged object
	/// exists.
	/// </summary>
	void OnApplicationPause(bool isPause)
	{
		if(isPause == false)
		if(GameObject.FindGameObjectWithTag("Popup") == null)
		{
			ShowPauseMenu(true);
		}
	}
	void PlayGame()
	{
		PauseTimer(false);
		PauseGame(false);
	}

	void PauseAnimation(bool isPause)
	{
		// Covers every animation in the scene. Speeds are forced to 0 or 1, so any other playback
		// speed becomes 1 after resuming.
		Animation[] animations = (Animation[])FindSceneObjectsOfType(typeof(Animation));
		foreach(Animation ani in animations)
		foreach(AnimationState state in ani)
		{
			if(isPause)		state.speed = 0.0f;
			else			state.speed = 1.0f;
		}
		tk2dAnimatedSprite[] spriteAnims = (tk2dAnimatedSprite[])FindSceneObjectsOfType(typeof(tk2dAnimatedSprite));
		foreach(tk2dAnimatedSprite anim in spriteAnims)
			if(isPause)		anim.Stop ();
			else			anim.Play ();
		
		ParticleSystem[] particles = (ParticleSystem[])FindSceneObjectsOfType(typeof(ParticleSystem));
		foreach(ParticleSystem particle in particles)
			if(isPause)		particle.Pause();
			else			particle.Play ();
	}
	/// <summary>
	/// Reaches only PausibleBehaviours in this object's hierarchy; other objects depend on the
	/// tutorial, input and item messages below.
	/// </summary>
	void PauseGame(bool isPause)
	{
		//PausePausibleBehaviorObjects
		PausibleBehaviour[] pausibleObjects = gameObject.GetComponentsInChildren<PausibleBehaviour>();
		foreach(PausibleBehaviour obj in pausibleObjects)
			obj.Pause(isPause);
		
		Tutorial[] tutorialObj = (Tutorial[])FindSceneObjectsOfType(typeof(Tutorial));
		foreach(Tutorial obj in tutorialObj)
		if(obj.gameObject.name.StartsWith("Tutorial"))
		{
			obj.Pause(isPause);
			obj.gameObject.GetComponent<Movement>().Pause(isPause);
			// Shifts Z by -5 on pause and +5 on resume, so calls must alternate for Z to return to
			// where it began.
			obj.SendMessage("TranslatePositionZ",isPause?-5.0f:5.0f);
		}
		
		// SendMessage matches by name, so the receiver must define a method named exactly
		// PuaseInput.
		inputManager.SendMessage("PuaseInput",isPause);
		itemManager.BroadcastMessage("Pause",isPause);
	}
	void PauseTimer(bool isPause)
	{
		timer.OnTimerPause(isPause);
	}
}
