/*
 * Runs the in-game tutorial as a single active component whose static `instance` is reached from
 * everywhere, so most methods act on `instance` rather than `this`. `instantiateTutorial` loads
 * the controller prefab. `Start` then builds the tutorial UI, locks boosters for
 * `GlobalVar.level`, places scripted clovers on the board and finds the arrow. Each step runs the
 * `showTutorial` coroutine, which fetches the slide for (`currentLevel`, `currentStep`) from
 * `SlideDataHolder`, fades in a shadow panel, shows the arrow, then the character and text box.
 * `stepDone` advances the step until the level's count in `LevelHasSteps` is passed, and
 * `hideTutorial` then restores boosters and the pause button and raises `OnTutorialClosed`.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Tutorial : MonoBehaviour
{
	/// <summary>
	/// Handler shape for `showShadowEvent`: a slide to show and a callback to run once its panel
	/// has been created.
	/// </summary>
	public delegate void ShowShadow(SlideDataHolder.Slide slide, Action callback);

	//Hardcoded upon request - should not appear anywhere else.
	protected const float SECS_TO_SHOW = 0.2f;
	/// <summary>
	/// Peak alpha for shadow panels in 0..1 colour units, about 0.694; `fadeIn` climbs towards it
	/// and `fadeOut` starts from it.
	/// </summary>
	private const float MAX_OPACITY = (177f / 255f);
	/// <summary>
	/// Multiplies the slide's arrow scale only when the arrow is anchored to the UI in
	/// `placeArrowAnchor`.
	/// </summary>
	private const float IF_HAND_SCALE_MULTIPLIER = 1.6f;

	/// <summary>
	/// Set in `Awake`; nearly every method reads state through it, so only one tutorial can be live
	/// at a time.
	/// </summary>
	public static Tutorial instance;
	/// <summary>
	/// True from `initTutorialGameObjects` until `hideTutorial`, `destroyTutorial` or `OnDestroy`
	/// clears it.
	/// </summary>
	public static bool isTutorialActive = false;
	/// <summary>
	/// Slide of the step on screen, shared with subclasses; the orientation setters re-apply its
	/// layout.
	/// </summary>
	protected static SlideDataHolder.Slide currentSlideData;
	/// <summary>
	/// Stored by `instantiateTutorial` before the new object's `Start` runs, and read there to
	/// choose between board seeding and the immediate level 0 slide.
	/// </summary>
	private static bool instantStart = false;

	/// <summary>
	/// The argument is false when the closing slide could be skipped by a tap or removed itself on
	/// a timer, and true otherwise (see `disableTutorialCheck`).
	/// </summary>
	public event Action<bool> OnTutorialClosed;
	/// <summary>
	/// Normally empty; after a failed panel instantiation it holds the callback overload of
	/// `showTutorialPanel`, which removes itself after one retry.
	/// </summary>
	public event ShowShadow showShadowEvent;

	public GameObject prefab_tutorial;
	protected static string tutorialPath = string.Empty;
	[HideInInspector]
	public bool changeColor = false;


	protected GameObject ui;
	protected GameObject arrow;
	protected GameObject[] charactersOnScene;
	protected TextBoxLayout textBoxLayout;
	private GameObject currentShadowPanel;
	private Transform father;
	/// <summary>
	/// Full-screen tap catcher, sized and shown by `setBigAssButton` on slides that allow skip on
	/// tap.
	/// </summary>
	private Button bigAssButton;
	private ArrowPointController arrowController;
	private int currentStep = 0;
	private int currentLevel = 0;
	/// <summary>
	/// Maps a level to its last step number; `stepDone` ends the tutorial once `currentStep` goes
	/// past it. A level missing here makes the indexer throw `KeyNotFoundException`.
	/// </summary>
	private Dictionary<int, int> LevelHasSteps = new Dictionary<int, int>(){
		{0,0},
		{1,2},
		{2,3},
		{3,3},
		{4,1},
		{5,1},
		{6,2},
		{10,2},
		{11,2},
		{17,3},
		{23,1},
		{26,2},
		{31,1}
	};
	private SlideDataHolder slideDataHolder;
	private Button pauseButton;
    /// <summary>
    /// Written from `OnApplicationFocus`; while false, the orientation setters change nothing.
    /// </summary>
    protected bool focused = true;
    /// <summary>
    /// Cached landscape flag, null until first computed; `Update` refreshes it every frame.
    /// </summary>
    private bool? isL;
	/// <summary>
	/// Boosters switched off for the tutorial, all switched back on by `activateOtherBoosters` at
	/// the end.
	/// </summary>
	List<Button> inactiveBoosters;
	/// <summary>
	/// Old shadow panels waiting to be destroyed once their replacement exists.
	/// </summary>
	private List<GameObject> unusedPanels = new List<GameObject>();
	public Action shadowInstantiateFailed;
	/// <summary>
	/// Set by `lastColoverInSwipeList` and used once by the next `showTutorialPanel`, which flips
	/// that panel and clears the flag.
	/// </summary>
	private bool rotatePanel = false;
	/// <summary>
	/// True while the arrow sits on the UI canvas, so orientation changes must re-anchor it.
	/// </summary>
	private bool arrowLockedToInterface = false;
	public bool isShowSwipeEnabled = true;
	/// <summary>
	/// Toggled on each call of `pointOnPositions_FirstTimeHorseShoesLevelOnly` while the two-point
	/// tap demo is running.
	/// </summary>
	private bool isPointing = false;
	#region Setup
	/// <summary>
	/// With no instance yet, loads the controller prefab; its `Awake` and `Start` then run the
	/// setup. With an instance, it only restarts the immediate slide when `instantStart` is true.
	/// </summary>
	public static void instantiateTutorial(Transform father, bool instantStart = false)
	{
		Tutorial.instantStart = instantStart;
		if (instance == null)
		{
			GameObject go = (GameObject)Instantiate(Resources.Load<GameObject>("Prefabs/Tutorial/TutorialController"));
			Tutorial t = go.GetComponent<Tutorial>();
			t.father = father;
		}
		else
		{
			startTutorial(instantStart);
		}
	}

	/// <summary>
	/// Only the immediate start shows anything here: it forces level 0 step 0, a single-slide case
	/// that `stepDone` closes right away because `LevelHasSteps[0]` is 0.
	/// </summary>
	private static void startTutorial(bool instantStart)
	{
		if (!instantStart)
		{
			return;
		}
		instance.currentLevel = 0;
		instance.currentStep = 0;
		instance.StartCoroutine(instance.showTutorial(SECS_TO_SHOW, 0, 0));
	}

	public int getStepNumberForCurrentLevel()
	{
		return LevelHasSteps[instance.currentLevel];
	}

	/// <summary>
	/// Runs before `Start`, so `instance` and `slideDataHolder` exist before any setup reads them.
	/// The pause button is looked up under the scene's InGameCanvas.
	/// </summary>
	void Awake()
	{
		instance = this;
		slideDataHolder = this.GetComponent<SlideDataHolder>();
		pauseButton = GlobalVar.GetChild(GameObject.Find("InGameCanvas/MainContent").transform, "PauseButton").GetComponent<Button>();
	}

	/// <summary>
	/// Order matters: the UI must exist before the arrow is found inside it, and `currentLevel`
	/// must be set before the booster and board setup, which branch on it. Step 1 is the first real
	/// step, since step 0 is kept for the level 0 slide.
	/// </summary>
	void Start()
	{
        currentLevel = 0;
        currentStep = 0;
        initTutorialGameObjects();
        currentLevel = GlobalVar.level;
        currentStep = 1;

        setBoostersState();

        if (!instantStart)
        {
            setTutorialCloversOnBoard();
        }

        arrow = ui.transform.FindChild("arrow").gameObject;
        arrow.transform.parent = father;
        arrowController = arrow.GetComponent<ArrowPointController>();

        startTutorial(instantStart);
    }

	void OnDestroy()
	{
		isTutorialActive = false;
	}

	protected virtual void Update()
	{
		updateOrientation();
	}

	/// <summary>
	/// Only an exact `Tutorial` records focus; subclasses are left out by the type check.
	/// </summary>
	void OnApplicationFocus(bool focused)
	{
        if (this.GetType() == typeof(Tutorial))
            instance.focused = focused;
	}


	#endregion
	#region Getters/Setters
	/// <summary>
	/// Square or taller screens count as portrait. For example, 1920 by 1080 gives a ratio of 1.78,
	/// which is landscape.
	/// </summary>
	public bool isLandscape
	{
		get
		{
            if (isL == null)
                updateOrientation();
			return isL.Value;
		}
	}

	private void updateOrientation()
	{
		isL = ((float)Screen.width / (float)Screen.height) > 1f;
	}


	public int getStep()
	{
		return instance.currentStep;
	}
	#endregion
	#region Initialize

	/// <summary>
	/// The UI prefab is parented under InGameCanvas and stretched to fill it, since a zero
	/// `sizeDelta` with zero position fills the anchors. It starts hidden, along with the skip
	/// button and the character.
	/// </summary>
	private void initTutorialGameObjects()
	{
		ui = Instantiate(prefab_tutorial);
		ui.name = "TutorialUI";
		charactersOnScene = new GameObject[1];

		ui.transform.parent = GameObject.Find("InGameCanvas").transform;
		ui.transform.localScale = new Vector2(1, 1);
		RectTransform rt = ui.GetComponent<RectTransform>();
		rt.anchoredPosition = Vector2.zero;
		rt.sizeDelta = Vector2.zero;

		charactersOnScene[0] = ui.transform.FindChild("character").gameObject;
		bigAssButton = ui.transform.FindChild("BigAssButton").GetComponent<Button>();
		
		textBoxLayout = ui.transform.FindChild("TextBoxLayout").GetComponent<TextBoxLayout>();
		
		ui.SetActive(false);
		bigAssButton.gameObject.SetActive(false);

		foreach (GameObject go in charactersOnScene)
		{
			go.SetActive(false);
		}
		isTutorialActive = true;
	}

	/// <summary>
	/// Called on every slide. Booster buttons are toggled by their `enabled` flag. The swap button
	/// disabled on the TOT level is added to `inactiveBoosters` so the end of the tutorial turns it
	/// back on.
	/// </summary>
	private void modifyBoosterUsage()
	{
		if (instance.currentLevel == GlobalVar.TOT_UNLOCK_LEVEL)
		{
			switch (instance.currentStep)
			{
				case 2:
					InGameMenu.getSwapButton().enabled = false;
					inactiveBoosters.Add(InGameMenu.getSwapButton());
					break;
			}
		}
		else if (instance.currentLevel == 11)
		{
			switch (instance.currentStep)
			{
				case 1:
					InGameMenu.getRemoveOneButton().enabled = false;
					break;
				case 2:
					InGameMenu.getRemoveOneButton().enabled = true;
					break;
			}
		}
		else if (instance.currentLevel == 17)
		{
			switch (instance.currentStep)
			{
				case 1:
					InGameMenu.getRemoveColorButton().enabled = false;
					break;
				case 2:
					InGameMenu.getRemoveColorButton().enabled = true;
					break;
			}
		}
	}

	private void activateOtherBoosters()
	{
		foreach (Button b in inactiveBoosters)
		{
			b.enabled = true;
		}

		InGameMenu.Instance.TurnBoostersOnOff();
	}

	/// <summary>
	/// Shuffle is always locked. The level whose booster is being introduced gets one extra charge
	/// of that booster, recorded as an analytics source, and boosters from higher unlock indexes
	/// are locked. Any other level locks every booster except those never added here. Reads
	/// `instance.currentLevel`, so it must run after `Start` sets it.
	/// </summary>
	public void setBoostersState()
	{
		inactiveBoosters = new List<Button>();
		inactiveBoosters.Add(InGameMenu.getShuffleButton());

		if (instance.currentLevel == GlobalVar.BOOSTER_UNLOCK_LEVELS[4])
		{
			GameStateSaver.current.savedProperties.removeObstaclesCount = regulateBoosterCount(GameStateSaver.current.savedProperties.removeObstaclesCount);
			inactiveBoosters.Add(InGameMenu.getSwapButton());
			inactiveBoosters.Add(InGameMenu.getRemoveOneButton());
			inactiveBoosters.Add(InGameMenu.getRemoveColorButton());

			GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "removeObstaclesCount", "Tutorial");
		}
		else if (instance.currentLevel == GlobalVar.BOOSTER_UNLOCK_LEVELS[3])
		{
			GameStateSaver.current.savedProperties.removeColorCount = regulateBoosterCount(GameStateSaver.current.savedProperties.removeColorCount);
			inactiveBoosters.Add(InGameMenu.getSwapButton());
			inactiveBoosters.Add(InGameMenu.getRemoveOneButton());
			GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "removeColorCount", "Tutorial");
		}
		else if (instance.currentLevel == GlobalVar.BOOSTER_UNLOCK_LEVELS[2])
		{
			GameStateSaver.current.savedProperties.removeOneCloverCount = regulateBoosterCount(GameStateSaver.current.savedProperties.removeOneCloverCount);
			inactiveBoosters.Add(InGameMenu.getSwapButton());
			GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "removeOneCloverCount", "Tutorial");
		}
		else if (instance.currentLevel == GlobalVar.BOOSTER_UNLOCK_LEVELS[1])
		{
			GameStateSaver.current.savedProperties.changeCloversCount = regulateBoosterCount(GameStateSaver.current.savedProperties.changeCloversCount);
			GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "changeCloversCount", "Tutorial");
		}
		else
		{
			inactiveBoosters.Add(InGameMenu.getSwapButton());
			inactiveBoosters.Add(InGameMenu.getRemoveOneButton());
			inactiveBoosters.Add(InGameMenu.getRemoveColorButton());
			inactiveBoosters.Add(InGameMenu.getRemoveObstaclesButton());
		}
	
		foreach (Button b in inactiveBoosters)
		{
			b.enabled = false;
		}
	}


	private int regulateBoosterCount(int boosterCount)
	{
		return boosterCount + 1;
	}
	#endregion

	#region Tutorial
	/// <summary>
	/// Tapping clovers is blocked for the whole sequence. The self-destruct timer is scheduled
	/// before the waits, so it counts from the call; with 0 it defaults to 4 s. From `stepDone`,
	/// text appears after 0.8 + 0.2 + 0.2 = 1.2 s.
	/// </summary>
	public IEnumerator showTutorial(float seconds, float secondsBefore, float secondsToDestroy = 0)
	{
        Clover.isForbidenToTap = true;

        if (instance.currentStep == 1)
        {
            pauseButton.enabled = false;
        }

		currentSlideData = instance.slideDataHolder.getSlide(instance.currentLevel, instance.currentStep);

		if (currentSlideData.isSelfeDestructive)
			Invoke("destroySlide", (secondsToDestroy !=0)? secondsToDestroy : 4);

		instance.modifyBoosterUsage();

		if (currentSlideData.enableSkipOnTap)
			instance.setBigAssButton();

		yield return new WaitForSeconds(secondsBefore);

		List<Transform> swipeRoute;
		instance.showTutorialPanel(currentSlideData, out swipeRoute);

		yield return new WaitForSeconds(seconds);

		instance.showArrow(currentSlideData, ui, ref instance.arrow, swipeRoute);

		yield return new WaitForSeconds(seconds);

		instance.showCharacter(currentSlideData);
		instance.showTutorialWindow(currentSlideData);
        Clover.isForbidenToTap = false;
    }

	private void destroySlide()
	{
		stepDone(false);
	}

	/// <summary>
	/// Zero `localScale` in slide data means the current scale is kept. The landscape text box
	/// height is forced to 10, while portrait keeps the existing height. Errors are only logged,
	/// and a UI-locked arrow is still re-anchored.
	/// </summary>
	public virtual void setToLandscape()
	{
		if (!focused)
			return;
		try
		{
			for (int i = 0; i < charactersOnScene.Length; i++)
			{
				charactersOnScene[i].transform.eulerAngles = currentSlideData.characterDataHolder.landscape.eulerAngles;
				if (currentSlideData.characterDataHolder.landscape.localScale != Vector3.zero)
					charactersOnScene[i].transform.localScale = currentSlideData.characterDataHolder.landscape.localScale;
				charactersOnScene[i].GetComponent<Renderer>().sortingLayerName = "WindowsUI";

				RectTransform ts = charactersOnScene[i].GetComponent<RectTransform>();
				ts.anchoredPosition = currentSlideData.characterDataHolder.landscape.anchoredPosition;
			}

			RectTransform tf = textBoxLayout.GetComponent<RectTransform>();

			tf.anchorMax = currentSlideData.textBoxDataHolder.landscape.anchorMax;
			tf.anchorMin = currentSlideData.textBoxDataHolder.landscape.anchorMin;
			tf.sizeDelta = new Vector2(currentSlideData.textBoxDataHolder.landscape.sizeDelta.x, 10f);
			tf.anchoredPosition = currentSlideData.textBoxDataHolder.landscape.anchoredPosition;

			textBoxLayout.applyChanges();
		}
		catch (Exception e)
		{
			Debug.Log("Fail to set landscape tutorial:\n" + e.StackTrace);
		}
		if (arrowLockedToInterface)
			placeArrowAnchor(currentSlideData);
	}

	/// <summary>
	/// Builds a rotation through the `eulerAngles` setter, giving the same result as
	/// `Quaternion.Euler`.
	/// </summary>
	private Quaternion quaternionFromEuler(Vector3 eulerAngles)
	{
		return new Quaternion()
		{
			eulerAngles = eulerAngles
		};
	}

	public virtual void setToPortrait()
	{
		if (!focused)
			return;
		try
		{
			for (int i = 0; i < charactersOnScene.Length; i++)
			{
				charactersOnScene[i].transform.eulerAngles = currentSlideData.characterDataHolder.portrait.eulerAngles;
				if (currentSlideData.characterDataHolder.portrait.localScale != Vector3.zero)
					charactersOnScene[i].transform.localScale = currentSlideData.characterDataHolder.portrait.localScale;
				charactersOnScene[i].GetComponent<Renderer>().sortingLayerName = "Background";

				RectTransform ts = charactersOnScene[i].GetComponent<RectTransform>();
				ts.anchoredPosition = currentSlideData.characterDataHolder.portrait.anchoredPosition;
			}

			RectTransform tf = textBoxLayout.GetComponent<RectTransform>();

			tf.anchorMax = currentSlideData.textBoxDataHolder.portrait.anchorMax;
			tf.anchorMin = currentSlideData.textBoxDataHolder.portrait.anchorMin;
			tf.sizeDelta = new Vector2(currentSlideData.textBoxDataHolder.portrait.sizeDelta.x, tf.sizeDelta.y);
			tf.anchoredPosition = currentSlideData.textBoxDataHolder.portrait.anchoredPosition;
			textBoxLayout.applyChanges();
		}
		catch (Exception e)
		{
			Debug.Log("Fail to set portrait tutorial:\n" + e.StackTrace);
		}
		if (arrowLockedToInterface)
			placeArrowAnchor(currentSlideData);
	}


	#region Clovers
	/// <summary>
	/// Level 6 uses the TOT layout. Levels 10, 23 and 31 also have static helpers that only append
	/// to `GlobalVar` lists and are not called from here.
	/// </summary>
	public void setTutorialCloversOnBoard()
	{
		Board board = GameObject.Find("Game/Board").GetComponent<Board>();
		switch (currentLevel)
		{
			case 1:
				populateLvl1(board);
				break;
			case 2:
				populateLvl2(board);
				break;
			case 3:
				populateLvl3(board);
				break;
			case 5:
				populateLvl5(board);
				break;
			case 6:
				populateTOT(board);
				break;
			case 10:
				populateLvl10(board);
				break;
			case 11:
				populateLvl11(board);
				break;
			case 17:
				populateLvl17(board);
				break;
			case 26:
				populateLvl26(board);
				break;
			case 31:
				populateLvl31(board);
				break;
			default:
				Debug.Log("Nista za strpati na tablu");
				break;
		}
	}

	public void preventRandomMatches()
	{
		Board board = GameObject.Find("Game/Board").GetComponent<Board>();
		board.cloverMatrix[2, 3].createClover(2, 0, false);
		board.cloverMatrix[2, 4].createClover(8, 0, false);
		board.cloverMatrix[2, 5].createClover(2, 0, false);
		changeColor = false;
	}

	/// <summary>
	/// Minimum swipe length for scripted steps. Level 2 steps 1 and 3 need 4 clovers, level 3 step
	/// 1 needs 6, and every other case, such as level 2 step 2, accepts any swipe.
	/// </summary>
	public bool approveSwipe(int matches)
	{
		if (instance.currentLevel == 2)
		{
			if (instance.currentStep == 1 || instance.currentStep == 3)
				return matches >= 4;
		}
		if (instance.currentLevel == 3 && instance.currentStep == 1)
		{
			return matches >= 6;
		}

		return true;
	}

	/// <summary>
	/// Arms `rotatePanel` when the swipe ends at (3,5) on level 2 step 1, or anywhere with x other
	/// than 1 on level 3 step 1, so the next panel is mirrored.
	/// </summary>
	public void lastColoverInSwipeList(Vector2 c)
	{
		if ((instance.currentLevel == 2 && instance.currentStep == 1 && c.x == 3 && c.y == 5) || (instance.currentLevel == 3 && instance.currentStep == 1 && c.x != 1))
		{
			rotatePanel = true;
		}
	}


	private void populateLvl1(Board board)
	{

	}

	private void populateLvl2(Board board)
	{
		board.cloverMatrix[2, 2].createClover(4, 0, false);
		board.cloverMatrix[2, 3].createClover(4, 0, false);
		board.cloverMatrix[2, 4].createClover(4, 0, false);
		board.cloverMatrix[2, 5].createClover(4, 0, false);
		board.cloverMatrix[1, 3].createClover(4, 0, false);
		board.cloverMatrix[1, 4].createClover(4, 0, false);
		board.cloverMatrix[3, 0].createClover(1, 0, false);
		board.cloverMatrix[3, 1].createClover(1, 0, false);
		board.cloverMatrix[3, 2].createClover(1, 0, false);
		board.cloverMatrix[4, 3].createClover(1, 0, false);
	}

    private void populateLvl3(Board board)
    {
        board.cloverMatrix[1, 5].createClover(16, 0, false);
        board.cloverMatrix[1, 6].createClover(16, 0, false);
        board.cloverMatrix[2, 6].createClover(16, 0, false);

        board.cloverMatrix[3, 6].createClover(16, 0, false);
        board.cloverMatrix[3, 7].createClover(16, 0, false);
        board.cloverMatrix[3, 5].createClover(16, 0, false);

        // `isBomb` is set before `createClover` is called with true here, as in the other bomb
        // layouts below.
        board.cloverMatrix[2, 5].isBomb = 4;
        board.cloverMatrix[2, 5].createClover(1, 0, true);
    }

    private void populateTOT(Board board)
    {
        try
        {
            board.colorOfTOT = 3;
            board.cloverMatrix[1, 5].createClover(255, 1024, false);
            board.cloverMatrix[3, 5].createClover(255, 1024, false);
            board.cloverMatrix[4, 3].createClover(255, 1024, false);
        }
        catch
        {
            Debug.LogError("Nece TOT da se prikaze, kaze null mu je cloverMatrix");
        }
	}

	private void populateLvl5(Board board)
	{
		board.cloverMatrix[1, 5].createClover(16, 0, false);
		board.cloverMatrix[2, 5].createClover(16, 0, false);
		board.cloverMatrix[3, 6].createClover(16, 0, false);
	}

	private void populateLvl10(Board board)
	{
		board.cloverMatrix[7, 4].isBomb = 1;
		board.cloverMatrix[7, 4].createClover(1, 0, true);
		board.cloverMatrix[7, 3].isBomb = 8;
		board.cloverMatrix[7, 3].createClover(8, 0, true);
	}

	public static void populateLvl10_roboclover()
	{
		GlobalVar.initialPineconesPositions.Add(new Vector3(7, 7, 128));
	}

	private void populateLvl11(Board board)
	{
		board.cloverMatrix[2, 3].isBomb = 1;
		board.cloverMatrix[2, 3].createClover(4, 0, true);
		board.cloverMatrix[2, 4].isBomb = 2;
		board.cloverMatrix[2, 4].createClover(8, 0, true);
	}

	private void populateLvl17(Board board)
	{
		board.cloverMatrix[3, 5].createClover(8, 0, false);
		board.cloverMatrix[4, 5].createClover(8, 0, false);
		board.cloverMatrix[5, 5].createClover(8, 0, false);

		board.cloverMatrix[6, 1].createClover(1, 0, false);

	}

	public static void populateLvl23()
	{
		GlobalVar.frozenItems.Add(new Vector2(2, 3));
		GlobalVar.frozenItems.Add(new Vector2(2, 4));
		GlobalVar.frozenItems.Add(new Vector2(3, 2));
		GlobalVar.frozenItems.Add(new Vector2(4, 2));
		GlobalVar.frozenItems.Add(new Vector2(5, 3));
		GlobalVar.frozenItems.Add(new Vector2(5, 4));
		GlobalVar.frozenItems.Add(new Vector2(3, 5));
		GlobalVar.frozenItems.Add(new Vector2(4, 5));
	}

	private void populateLvl26(Board board)
	{
		board.cloverMatrix[2, 4].createClover(16, 0, false);
		board.cloverMatrix[3, 4].createClover(16, 0, false);
		board.cloverMatrix[4, 4].createClover(16, 0, false);
	}

	public static void populateLvl31_pinecone()
	{
		GlobalVar.initialPineconesPositions.Add(new Vector3(3, 2, 0));
	}

	private void populateLvl31(Board board)
	{
		board.cloverMatrix[2, 2].createClover(16, 0, false);
		board.cloverMatrix[3, 1].createClover(16, 0, false);
		board.cloverMatrix[4, 2].createClover(16, 0, false);
	}
	#endregion

	/// <summary>
	/// Exceptions from destruction are swallowed and only logged.
	/// </summary>
	private void killUnusedPanels()
	{
		try
		{
			foreach (GameObject g in unusedPanels)
			{
				Destroy(g);
			}
			unusedPanels.Clear();
		}
		catch
		{
			Debug.LogError("empty list");
		}
	}

	/// <summary>
	/// Does nothing when there are no subscribers; otherwise forwards the slide and callback to
	/// them.
	/// </summary>
	public void invokeShowShadowEvent(SlideDataHolder.Slide slide, Action callback)
	{
		if (showShadowEvent != null)
			showShadowEvent(slide, callback);
	}

	/// <summary>
	/// Subscribed only by `catchInstantiateFailedException`. It unsubscribes itself after one
	/// attempt so a retry runs once, then invokes the callback.
	/// </summary>
	private void showTutorialPanel(SlideDataHolder.Slide slide, Action callbackWhilePanelIsFading)
	{
		showTutorialPanel(slide);
		showShadowEvent -= showTutorialPanel;
		callbackWhilePanelIsFading();
	}

	/// <summary>
	/// Collects children named `swipe0`, `swipe1` and onward, stopping at the first missing index.
	/// With `swipe0`, `swipe1` and `swipe3` present, only two entries are returned.
	/// </summary>
	private void showTutorialPanel(SlideDataHolder.Slide slide, out List<Transform> swipeRoute)
	{
		showTutorialPanel(slide);
		swipeRoute = new List<Transform>();
		bool areSwipesPresent = true;
		int i = 0;
		while (areSwipesPresent)
		{
			Transform t = instance.currentShadowPanel.transform.FindChild("swipe" + i);
			if (t != null)
			{
				swipeRoute.Add(t);
			}
			else
			{
				areSwipesPresent = false;
			}
			++i;

		}
	}

	/// <summary>
	/// The previous panel is queued and destroyed only after the new one is created and placed at z
	/// -5. If creation throws, the old panel is kept in the queue and the failure handler runs.
	/// </summary>
	private void showTutorialPanel(SlideDataHolder.Slide slide)
	{
		if (instance.currentShadowPanel != null)
		{
			instance.unusedPanels.Add(instance.currentShadowPanel);
		}

		try
		{
			instance.currentShadowPanel = Instantiate(slide.shadowDataHolder.shadowPrefab);
			instance.currentShadowPanel.transform.parent = father;
			instance.currentShadowPanel.transform.localPosition = new Vector3(slide.shadowDataHolder.position.x, slide.shadowDataHolder.position.y, -5f);

			if (rotatePanel)
			{
				Quaternion e = new Quaternion();
				e.eulerAngles = new Vector3(instance.currentShadowPanel.transform.localRotation.x, instance.currentShadowPanel.transform.localRotation.y + 180f, instance.currentShadowPanel.transform.localRotation.z);
				instance.currentShadowPanel.transform.localRotation = e;
				rotatePanel = false;
			}

			instance.killUnusedPanels();

			instance.StartCoroutine(fadeIn(currentShadowPanel));

			if (instance.currentLevel == 23 && instance.currentStep == 1)
			{
				instance.currentShadowPanel.GetComponentInChildren<Renderer>().sortingOrder -= 1;
			}
		}
		catch (ArgumentException e)
		{
			catchInstantiateFailedException(e);
		}
		catch (NullReferenceException e)
		{
			catchInstantiateFailedException(e);
		}
	}

	/// <summary>
	/// Notifies listeners, then resets `showShadowEvent` so it holds only the retrying overload.
	/// </summary>
	private void catchInstantiateFailedException(Exception e)
	{
		if (shadowInstantiateFailed != null)
			shadowInstantiateFailed();

		showShadowEvent = null;
		showShadowEvent += showTutorialPanel;
		Debug.LogError("There is no shadow panel for this slide! Please assign one\n" + e.StackTrace);
	}

	#region Animations
	/// <summary>
	/// Fades the panel itself when it has no children, otherwise each direct child. Children
	/// without a `SpriteRenderer` leave null slots whose exceptions are logged each frame. Alpha
	/// rises by 0.05 per frame: 0, 0.05 … 0.65, which is 14 frames, stopping short of about 0.694.
	/// </summary>
	protected IEnumerator fadeIn(GameObject panel, Action callback = null)
	{
		float step = 0.05f;

		//Solves a problem with shader when the preimage is white.
		if (panel.name.Equals("TM_LVL2_STEP2_NEW(Clone)") || panel.name.Equals("TM_LVL3_STEP2_NEW(Clone)"))
		{
			panel = panel.transform.GetChild(0).gameObject;
		}
		SpriteRenderer[] rend;
		if (panel.transform.childCount == 0)
		{
			rend = new SpriteRenderer[1];
		}
		else
		{
			rend = new SpriteRenderer[panel.transform.childCount];
		}
		for (int i = 0; i < rend.Length; ++i)
		{
			SpriteRenderer temp;
			if (panel.transform.childCount == 0)
			{
				temp = panel.GetComponent<SpriteRenderer>();
			}
			else
			{
				temp = panel.transform.GetChild(i).GetComponent<SpriteRenderer>();
			}
			if (temp != null)
			{
				Color tempcol = temp.color;
				tempcol.a = 0;
				temp.color = tempcol;

				rend[i] = temp;
			}
		}
		for (float opac = 0; opac < MAX_OPACITY; opac += step)
		{
			for (int i = 0; i < rend.Length; ++i)
			{
				try
				{
					Color temp = rend[i].color;
					temp.a = opac;
					rend[i].color = temp;
				}
				catch (NullReferenceException nre)
				{
					Debug.Log("Puklo. El nema spriterend najvrv " + nre.StackTrace);
				}
			}
			yield return new WaitForEndOfFrame();
		}

		if (callback != null)
			callback();
	}

	/// <summary>
	/// Mirrors `fadeIn` with a 0.07 step: 0.694, 0.624 … about 0.064, which is 10 frames, then
	/// destroys the object it faded.
	/// </summary>
	protected IEnumerator fadeOut(GameObject panel)
	{
		float step = 0.07f;
		SpriteRenderer[] rend = null;
		//Solves a problem with shader when the preimage is white.
		if (panel.name.Equals("TM_LVL2_STEP2_NEW(Clone)") || panel.name.Equals("TM_LVL3_STEP2_NEW(Clone)"))
		{
			panel = panel.transform.GetChild(0).gameObject;
		}
		try
		{
			if (panel.transform.childCount == 0)
			{
				rend = new SpriteRenderer[1];
			}
			else
			{
				rend = new SpriteRenderer[panel.transform.childCount];
			}

		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
			yield break;
		}
		for (int i = 0; i < rend.Length; ++i)
		{
			SpriteRenderer temp;
			if (panel.transform.childCount == 0)
			{
				temp = panel.GetComponent<SpriteRenderer>();
			}
			else
			{
				temp = panel.transform.GetChild(i).GetComponent<SpriteRenderer>();
			}
			if (temp != null)
			{
				Color tempcol = temp.color;
				tempcol.a = 177f;
				temp.color = tempcol;

				rend[i] = temp;
			}
		}
		for (float opac = MAX_OPACITY; opac > 0; opac -= step)
		{
			for (int i = 0; i < rend.Length; ++i)
			{
				try
				{
					Color temp = rend[i].color;
					temp.a = opac;
					rend[i].color = temp;
				}
				catch (NullReferenceException nre)
				{
					Debug.Log("Puklo. El nema spriterend najvrv " + nre.StackTrace);
				}
			}
			yield return new WaitForEndOfFrame();
		}
		Destroy(panel);
	}
	#endregion

	/// <summary>
	/// Builds a localisation key with the level padded to two digits. Level 6 step 1 gives
	/// `Tutorial.Level06.Step1`; level 12 step 2 with map and button gives
	/// `Tutorial.Map.Level12.Step2.Button`.
	/// </summary>
	protected static string getStringKey(int lvl, int step, bool isMap, bool isButton = false)
	{
		string stringKey = "Tutorial";
		if (isMap)
		{
			stringKey += ".Map";
		}
		stringKey += ".Level";
		if (lvl < 10)
		{
			stringKey += "0" + lvl;
		}
		else
		{
			stringKey += lvl;
		}
		stringKey += ".Step" + step;
		if (isButton)
		{
			stringKey += ".Button";
		}
		return stringKey;
	}

	/// <summary>
	/// When the slide shows no button, the button key equals the body key, so `buttonText` receives
	/// the body string. The layout is applied last so it matches the current orientation.
	/// </summary>
	private void showTutorialWindow(SlideDataHolder.Slide slide)
	{
		ui.SetActive(true);
		string text = LocalisationController.getStringForCurrentLanguage(getStringKey(instance.currentLevel, instance.currentStep, false)).ToUpper();
		textBoxLayout.transform.localScale = new Vector2(0.5f, 0.5f);
		textBoxLayout.text = text;
		textBoxLayout.image = slide.textBoxDataHolder.image;
		textBoxLayout.showButton = slide.textBoxDataHolder.showButton;

		try
		{
			string key = getStringKey(instance.currentLevel, instance.currentStep, false, textBoxLayout.showButton);
			textBoxLayout.buttonText = LocalisationController.getStringForCurrentLanguage(key);
		}
		catch (NullReferenceException){ Debug.LogError("No button text here"); }

		if (isLandscape)
			instance.setToLandscape();
		else
			instance.setToPortrait();
	}

	/// <summary>
	/// Re-finds the arrow in the UI when the reference was lost; the coroutine is started with
	/// `instance.arrow`.
	/// </summary>
	protected virtual void showArrow(SlideDataHolder.Slide slide, GameObject ui, ref GameObject arrow, List<Transform> swipeRoute = null)
	{
		if (arrow == null)
		{
			arrow = ui.transform.FindChild("arrow").gameObject;
			arrow.transform.parent = father;
		}
		StartCoroutine(waitToLoopArrow(slide, instance.arrow, swipeRoute));
	}

	/// <summary>
	/// UI-locked slides reparent the arrow to the canvas with a `RectTransform`, falling back to
	/// the existing one when adding returns null, then play intro once and loop the one-tap
	/// animation on track 0. Otherwise the arrow moves under `Game`, either looping along the swipe
	/// route or tapping at the slide's orientation pose.
	/// </summary>
	private IEnumerator waitToLoopArrow(SlideDataHolder.Slide slide, GameObject arrow, List<Transform> swipeRoute)
	{
		if (slide.arrowDataHolder.lockedToUI)
		{
			arrowLockedToInterface = true;

			arrow.transform.parent = ui.transform;

			RectTransform rt = arrow.AddComponent<RectTransform>();
			if (rt == null)
			{
				rt = arrow.GetComponent<RectTransform>();
			}

			rt.localScale = new Vector2(30, 30);

			placeArrowAnchor(slide);

			yield return StartCoroutine(arrowController.executeImmediately(ArrowPointController.Action.intro));


			arrowController.skeletonAnimation.state.SetAnimation(0, "loop-oneTap", true);
		}
		else
		{
			arrowLockedToInterface = false;
			if (arrow.transform.parent.name != "Game")
				arrow.transform.parent = GameObject.Find("Game").transform;
			arrow.transform.localScale = new Vector2(0.8f, 0.8f);

			if (isShowSwipeEnabled && swipeRoute != null && swipeRoute.Count > 0)
			{
				arrow.transform.rotation = Quaternion.identity;

				arrowController.reset();
				// Route sequence: jump to the first point, play intro, glide through the rest,
				// play outro, repeat. With points `swipe0` to `swipe2`, it appears at `swipe0` and
				// moves to `swipe1` then `swipe2`. `RemoveAt` changes the caller's list.
				arrowController.addToActionSequence(ArrowPointController.Action.teleportToMovable, swipeRoute[0]);
				arrowController.addToActionSequence(ArrowPointController.Action.intro);
				swipeRoute.RemoveAt(0);
				arrowController.addToActionSequence(ArrowPointController.Action.moveToMoveable, swipeRoute);
				arrowController.addToActionSequence(ArrowPointController.Action.outro);
				arrowController.loopActionSequence();
			}
			else
			{
				if (isLandscape)
				{
					arrow.transform.localPosition = slide.arrowDataHolder.landscape.localPosition;
					arrow.transform.rotation = quaternionFromEuler(slide.arrowDataHolder.landscape.eulerAngles);
				}
				else
				{
					arrow.transform.localPosition = slide.arrowDataHolder.portrait.localPosition;
					arrow.transform.rotation = quaternionFromEuler(slide.arrowDataHolder.portrait.eulerAngles);
				}

				yield return StartCoroutine(arrowController.executeImmediately(ArrowPointController.Action.intro));

				arrowController.skeletonAnimation.state.SetAnimation(0, "loop-oneTap", true);
			}
		}

	}

	/// <summary>
	/// Moves the arrow to the UI's parent and applies the anchors, rotation and scaled size for the
	/// current orientation; also re-run from the orientation setters.
	/// </summary>
	private void placeArrowAnchor(SlideDataHolder.Slide slide)
	{
		RectTransform rt = arrow.GetComponent<RectTransform>();
		arrow.transform.parent = ui.transform.parent;
		if (isLandscape)
		{
			rt.anchorMin = slide.arrowDataHolder.landscape.anchorMin;
			rt.anchorMax = slide.arrowDataHolder.landscape.anchorMax;
			arrow.transform.rotation = quaternionFromEuler(slide.arrowDataHolder.landscape.eulerAngles);
			arrow.transform.localScale = slide.arrowDataHolder.landscape.localScale * IF_HAND_SCALE_MULTIPLIER;
			rt.anchoredPosition = slide.arrowDataHolder.landscape.anchoredPosition;
		}
		else
		{
			rt.anchorMin = slide.arrowDataHolder.portrait.anchorMin;
			rt.anchorMax = slide.arrowDataHolder.portrait.anchorMax;
			arrow.transform.rotation = quaternionFromEuler(slide.arrowDataHolder.portrait.eulerAngles);
			arrow.transform.localScale = slide.arrowDataHolder.portrait.localScale * IF_HAND_SCALE_MULTIPLIER;
			rt.anchoredPosition = slide.arrowDataHolder.portrait.anchoredPosition;
		}
	}

	public void pointOnPositions_FirstTimeHorseShoesLevelOnly()
	{
		StartCoroutine(pointOnPositions_FirstTimeHorseShoesLevelOnly_Coroutine());
	}

	/// <summary>
	/// Acts only on the TOT level's step 1. The first call loops a tap demo over board cells (4,3)
	/// and (2,5), converted to world space, and swaps the text. The next call stops it, restores
	/// the slide's arrow after 0.5 s and puts the original text back.
	/// </summary>
	private IEnumerator pointOnPositions_FirstTimeHorseShoesLevelOnly_Coroutine()
	{
		if (instance.currentLevel == GlobalVar.TOT_UNLOCK_LEVEL && instance.currentStep == 1)
		{
			if (!isPointing)
			{
				Vector2 pointA = father.FindChild("Board").transform.TransformPoint(new Vector2(4, 3));
				Vector2 pointB = father.FindChild("Board").transform.TransformPoint(new Vector2(2, 5));

				yield return StartCoroutine(arrowController.executeImmediately(ArrowPointController.Action.outro));

				arrowController.reset();
				arrowController.addToActionSequence(ArrowPointController.Action.teleportTo, pointA);
				arrowController.addToActionSequence(ArrowPointController.Action.intro);
				arrowController.addToActionSequence(ArrowPointController.Action.tap);
				arrowController.addToActionSequence(ArrowPointController.Action.outro);
				arrowController.addToActionSequence(ArrowPointController.Action.teleportTo, pointB);
				arrowController.addToActionSequence(ArrowPointController.Action.intro);
				arrowController.addToActionSequence(ArrowPointController.Action.tap);
				arrowController.addToActionSequence(ArrowPointController.Action.outro);
				arrowController.loopActionSequence();
				instance.textBoxLayout.text = LocalisationController.getStringForCurrentLanguage(TutorialLocalisationKeys.LVL6_STEP1tap).ToUpper();
				instance.textBoxLayout.applyChanges();
			}
			else
			{
				instance.arrowController.stopActionSequence();
				yield return new WaitForSeconds(0.5f);

				instance.showArrow(currentSlideData, ui, ref arrow);
				instance.textBoxLayout.text = LocalisationController.getStringForCurrentLanguage(TutorialLocalisationKeys.LVL6_STEP1).ToUpper();
				instance.textBoxLayout.applyChanges();
			}
			isPointing = !isPointing;
		}
		else
		{
			Debug.Log("No arrow in this Level");
		}
		yield return null;
	}


	/// <summary>
	/// Returns the next index with wrap-around. With three dots and index 2, `from` is `dots[2]`,
	/// `to` is `dots[0]`, and 0 is returned.
	/// </summary>
	private int getFromTo(int index, Vector2[] dots, out Vector2 from, out Vector2 to)
	{
		from = dots[index];
		if (++index == dots.Length)
			index = 0;
		to = dots[index];
		return index;
	}

	/// <summary>
	/// Orientation picks the character's angles, anchors and skin. An unknown skin is logged and
	/// the previous skin stays. Setup pose is applied afterwards so the skin's attachments show.
	/// </summary>
	private void showCharacter(SlideDataHolder.Slide slide)
	{
		foreach (GameObject go in charactersOnScene)
		{
			go.SetActive(true);
			SkeletonAnimation skeletonAnimation = go.GetComponent<SkeletonAnimation>();
			string skin = null;

			RectTransform rt = go.GetComponent<RectTransform>();

			if (isLandscape)
			{
				go.transform.eulerAngles = slide.characterDataHolder.landscape.eulerAngles;
				skin = slide.characterDataHolder.landscape.skin.ToString();
				rt.anchorMax = slide.characterDataHolder.landscape.anchorMax;
				rt.anchorMin = slide.characterDataHolder.landscape.anchorMin;
			}
			else
			{
				go.transform.eulerAngles = slide.characterDataHolder.portrait.eulerAngles;
				skin = slide.characterDataHolder.portrait.skin.ToString();
				rt.anchorMax = slide.characterDataHolder.portrait.anchorMax;
				rt.anchorMin = slide.characterDataHolder.portrait.anchorMin;
			}

			try
			{
				skeletonAnimation.skeleton.SetSkin(skin);
			}
			catch (ArgumentException e)
			{
				Debug.Log("No such skin.\n" + e.StackTrace);
			}

			skeletonAnimation.skeleton.SetToSetupPose();
		}
	}

	#endregion

	/// <summary>
	/// A 2000 by 2000 centered rect, so taps anywhere on the canvas reach this button.
	/// </summary>
	public void setBigAssButton()
	{
		bigAssButton.gameObject.SetActive(true);
		bigAssButton.GetComponent<RectTransform>().sizeDelta = new Vector2(2000, 2000);
		bigAssButton.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
	}

	public void hideBigAssButton()
	{
		bigAssButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// Level 0 skips the first branch and closes at once unless `forcedMove` is true. Otherwise the
	/// step is incremented first. For level 2, which has 3 steps, step 3 becomes 4, and since 3
	/// &lt; 4 the tutorial hides. Earlier steps fade out the panel and start the next slide, and
	/// level 2 or 3 step 3 self-destructs after 6 s.
	/// </summary>
	public virtual void stepDone(bool forcedMove = false)
	{
		if (instance.currentLevel != 0 && instance.currentStep != 0)
		{
			instance.currentStep++;
			instance.hideBigAssButton();
			if (instance.LevelHasSteps[instance.currentLevel] < instance.currentStep)
			{
				instance.hideTutorial();
			}
			else
			{
				instance.StartCoroutine(fadeOut(instance.currentShadowPanel));

				if ((instance.currentLevel == 2 && instance.currentStep == 3) || (instance.currentLevel == 3 && instance.currentStep == 3))
				{
					instance.StartCoroutine(showTutorial(SECS_TO_SHOW, 0.8f, 6f));
				}
				else
				{
					instance.StartCoroutine(showTutorial(SECS_TO_SHOW, 0.8f, 0f));
				}
			}
			instance.arrowController.stopActionSequence();
			instance.ui.SetActive(false);
		}
		else if (instance.currentStep == 0 && !forcedMove)
		{
			instance.hideTutorial();
		}
	}

	/// <summary>
	/// Jumps one past the last step, so `disableTutorialCheck` reads the final slide; for level 17
	/// the step becomes 4 and slide (17,3) is used.
	/// </summary>
	public virtual void skip()
	{
		instance.currentStep = instance.LevelHasSteps[instance.currentLevel] + 1;
		instance.hideTutorial();
	}

	/// <summary>
	/// Reads the slide at `currentStep - 1`, the one just finished, so it must run before the step
	/// counter is reset.
	/// </summary>
	private void disableTutorialCheck()
	{
		GameObject.Find("Game/Board").GetComponent<Board>().isTutorialGuided = Clover.isForbidenToTap = false;
		if (OnTutorialClosed != null)
		{
			currentSlideData = instance.slideDataHolder.getSlide(instance.currentLevel, instance.currentStep - 1);
			if (currentSlideData.enableSkipOnTap || currentSlideData.isSelfeDestructive)
				OnTutorialClosed(false);
			else
				OnTutorialClosed(true);
		}
	}

	/// <summary>
	/// Level 1 and level 2 are checked separately, while level 10 is only reached when the level is
	/// not 2.
	/// </summary>
	private void doOnTutorialEnd()
	{
		if (instance.currentLevel == 1)
		{
			addCloversToHintAfterTutorial(new List<Vector2>() { new Vector2(1, 5), new Vector2(2, 5), new Vector2(3, 5) });
		}
		if (instance.currentLevel == 2)
		{
			addCloversToHintAfterTutorial(new List<Vector2>() { new Vector2(3, 0), new Vector2(3, 1), new Vector2(3, 2), new Vector2(4, 3) });
		}
		else if(instance.currentLevel == 10)
		{
			addCloversToHintAfterTutorial(new List<Vector2>() { new Vector2(7, 3), new Vector2(7, 4) });
		}
	}

	/// <summary>
	/// Vector coordinates are rounded to integer indexes into `cloverMatrix`.
	/// </summary>
	private void addCloversToHintAfterTutorial(List<Vector2> coordinates)
	{
		Board board = GameObject.Find("Board").GetComponent<Board>();

		var list = new List<Clover>();
		foreach (var aCoordinate in coordinates)
		{
			list.Add(board.cloverMatrix[Mathf.RoundToInt(aCoordinate.x), Mathf.RoundToInt(aCoordinate.y)]);
		}
		board.addCloversToHintManualy(list);

	}

	/// <summary>
	/// End hints run first while `currentLevel` is still valid. The `finally` block makes sure the
	/// close event, the flag and counter reset, and the pause button re-enable happen even when
	/// cleanup throws.
	/// </summary>
	private void hideTutorial()
	{
		doOnTutorialEnd();
		try
		{
			arrowController.stopActionSequence();
			instance.ui.SetActive(false);
			foreach (GameObject go in instance.charactersOnScene)
			{
				go.SetActive(false);
			}
			instance.StartCoroutine(fadeOut(instance.currentShadowPanel));
			
			activateOtherBoosters();
		}
		catch (NullReferenceException e)
		{
			Debug.Log("Superclover tutorial: " + e.StackTrace);
		}
		finally
		{
			disableTutorialCheck();

			isTutorialActive = false;
			currentLevel = 0;
			currentStep = 0;

			pauseButton.enabled = true;
		}
	}

	/// <summary>
	/// Destroys the tutorial objects instead of hiding them, re-enables boosters and raises the
	/// close event. Unlike `hideTutorial`, it adds no end-of-tutorial hints.
	/// </summary>
	private void destroyTutorial()
	{
		Destroy(instance.currentShadowPanel);
		Destroy(instance.arrow);
		Destroy(instance.ui);
		foreach (GameObject go in charactersOnScene)
		{
			Destroy(go);
		}

		activateOtherBoosters();

		disableTutorialCheck();

		isTutorialActive = false;
		currentLevel = 0;
		currentStep = 0;
	}
}
