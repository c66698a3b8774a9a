/*
 * Drives the top bar of the pre-start screen: gold text, a row of life icons and a countdown to
 * the next life. Lives are recomputed every frame, and the icons are redrawn only when the count
 * differs from the cached value or a lives change event arrives. Gold is redrawn on enable and on
 * cloverGold changes, and both event handlers queue their work onto the main thread. The gold and
 * lives buttons share one static click gate: a press closes it, plays the sibling PreStart Outro
 * and opens the store or the no-more-lives window, and PreStartIntroWindow replays the Intro and
 * reopens the gate once that window closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreStartTopUI : MonoBehaviour
{
	public Sprite fullLifeSprite;
	public Sprite emptyLifeSprite;

	public Transform GetMoreLivesPrefab;

	public Transform DiscFromFBPrefab;

	protected TextMesh livesCountdown;
	protected List<SpriteRenderer> lifeSprites;
	protected int lives = -1; //keeps track of the current value so it updates only when necessary

	/// <summary>
	/// Static, so the gate is shared by every instance; a button press closes it and
	/// PreStartIntroWindow reopens it.
	/// </summary>
	public static bool enableClickOnButtons = true;

	protected virtual void OnEnable()
	{
		// Paired with the unsubscribe in OnDisable, and the handler reacts only to cloverGold and
		// lives.
		GameStateSaver.current.savedProperties.PropertyChanged += SavedPropertiesChanged;
		UpdateGoldText();
	}

	void Start()
	{
		StartCoroutine(LateInitLives());
	}
		

	protected virtual void Update()
	{
		GameStateSaver.current.calculateLives();

		// Until LateInitLives has built the sprite list, updateLives returns early without storing
		// the count, so this check stays true every frame until then.
		if (lives != GameStateSaver.current.savedProperties.lives)
		{
			updateLives();
		}

		if (livesCountdown != null)
		{
			livesCountdown.text = GameStateSaver.current.timeRemainingUntilNextLife();
		}
	}

	protected virtual void OnDisable()
	{
		GameStateSaver.current.savedProperties.PropertyChanged -= SavedPropertiesChanged;
	}

	IEnumerator<YieldInstruction> LateInitLives()
	{
		//it takes 1 to 2 frames for the sprite renderers to be visible; we relied on this for adding additional lives, so we need to wait here
		yield return null;
		yield return null;
		initLives();
		updateLives();
	}

	protected void initLives()
	{
		livesCountdown = GlobalVar.GetChild(transform, "LivesText").GetComponent<TextMesh>();
		lifeSprites = new List<SpriteRenderer>();
		Transform lifeParent = GlobalVar.GetChild(transform, "Lives");
		foreach (Transform lifeCON in lifeParent)
		{
			lifeSprites.Add(lifeCON.GetComponent<SpriteRenderer>());
		}
	}

	protected void updateLives()
	{
		if (lifeSprites == null) return;
		
		int l = GameStateSaver.current.savedProperties.lives;
		int index = 0;
		foreach (SpriteRenderer sprite in lifeSprites)
		{
			// The first l icons show full lives: with 3 lives and five icons, indices 0 to 2 are
			// full and 3 and 4 are empty. A count above the icon count fills them all.
			sprite.sprite = (index < l) ? fullLifeSprite : emptyLifeSprite;
			index++;
		}

		lives = l;
	}

	protected void UpdateGoldText()
	{
		try
		{
			GlobalVar.GetChild(transform, "GoldText").GetComponent<TextMesh>().text = GameStateSaver.current.savedProperties.cloverGold.ToString();
		}
		catch
		{
			Debug.LogError("Prevented TOT canvases from not showing (I hope so)");
		}
	}

	public virtual void OnNoMoreGoldHandler(System.Action callback)
	{
		initAndGet_BuyMoreGold();
        // The callback runs when the store window opened by initAndGet_BuyMoreGold is closed.
        WindowsManager.AttachOnWindowClosedEvent(callback);
	}

	public void SavedPropertiesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		if (e.PropertyName == "cloverGold")
		{
			// Both updates are queued for the main thread instead of touching the TextMesh or
			// sprites inside the event.
			DoOnMainThread.ExecuteOnMainThread.Enqueue(() => { UpdateGoldText(); });
		}
		if (e.PropertyName == "lives")
		{
			DoOnMainThread.ExecuteOnMainThread.Enqueue(() => { updateLives(); });
		}
	}

	public virtual void buyMoreGold()
	{
		if(!enableClickOnButtons) return; 
			enablePreStartTopUIButtons (false);
			transform.parent.FindChild("PreStart").GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, false, buyMoreGoldPreStartOutroCallback, new List<string>{"Window_Small"}, false);
	}

	void buyMoreGoldPreStartOutroCallback(Spine.AnimationState state, int trackIndex)
	{
		// Removes itself so that the Outro's End event opens the store only once.
		state.End -= buyMoreGoldPreStartOutroCallback;	
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Store initiated:ObjectivesScreen:GoldPlusButton");
		WindowsManager.OpenWindow(WindowType.Store, true, true);
        // When the store closes, PreStartIntroWindow replays the Intro and reopens the button
        // gate.
        WindowsManager.AttachOnWindowClosedEvent(PreStartIntroWindow);
	}

	protected void initAndGet_BuyMoreGold()
	{
		Debug.LogError("Store initiated:");
		WindowsManager.OpenWindow(WindowType.Store, true, true);
	}

	public virtual void BuyMoreLivesWindow()
	{
		if(!enableClickOnButtons) return;
			enablePreStartTopUIButtons (false);
			transform.parent.FindChild("PreStart").GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, false, buyMoreLivesPreStartOutroCallback, new List<string>{"Window_Small"}, false);
	}

	void buyMoreLivesPreStartOutroCallback(Spine.AnimationState state, int trackIndex)
	{
		state.End -= buyMoreLivesPreStartOutroCallback;
		NoMoreLivesUI NMLUscript = initAndGet_BuyMoreLives("InGameCanvas");
		NMLUscript.WindowClosed += PreStartIntroWindow;
		// If the lives window reports that Facebook is not logged in, the
		// disconnected-from-Facebook prefab is shown.
		NMLUscript.FacebookNotLoggedInHandler = OpenDiscFromFB;
	}

	public void PreStartIntroWindow()
	{			
		Transform preStart = transform.parent.FindChild("PreStart");
		preStart.GetComponentInChildren<WindowAutoSet>().setDirty();
		preStart.GetComponent<AnimationGroup>().PlayAnimation("Intro", false, true, false, null, null, false);
		enablePreStartTopUIButtons (true);
	}

	public void enablePreStartTopUIButtons(bool enable)
	{
		enableClickOnButtons = enable;
	}

	protected NoMoreLivesUI initAndGet_BuyMoreLives(string parentName)
	{
		RectTransform clone = Instantiate(GetMoreLivesPrefab) as RectTransform;
		// Setting Transform.parent keeps the world scale, which changes the local scale under a
		// scaled parent, so the prefab's local scale is restored and the clone is centered in its
		// new parent.
		Vector3 originalScale = clone.localScale;
		clone.parent = GameObject.Find(parentName).transform;
		
		clone.transform.localScale = originalScale;
		clone.localPosition = Vector3.zero;
		
		NoMoreLivesUI NMLUscript = clone.GetComponent<NoMoreLivesUI>();
		return NMLUscript;
	}

	private void OpenDiscFromFB()
	{
		Transform discClone = Instantiate(DiscFromFBPrefab);
		InfoWindow window = discClone.GetComponent<InfoWindow>();
		window.WindowClosed += () => { transform.parent.FindChild("PreStart").GetComponent<AnimationGroup>().PlayAnimation("Intro", false, true, false, null, null, false); };
	}
}
