/*
 * Sizes a scroll panel of booster entries to the number of boosters it must hold, and decides
 * whether it may scroll. setNumbOfBoostersToShow must run before either setScrollArea method,
 * because it sets the count they read. It also shows or hides the clash-mode entries and stores
 * the scroll flag that setScrolingVal applies later.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScrollPanelCtrl : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake, so it refers to the instance that woke last.
	/// </summary>
	public static ScrollPanelCtrl instance;
	//for maximum visible boosters
	private const int HORIZONTAL_ROWS_SHOWING = 2;
	private const int VERTICAL_ROWS_SHOWING = 1;
	private const int HORIZONTAL_COLUMNS_SHOWING = 2;
	private const int VERTICAL_COLUMNS_SHOWING = 4;

	//for each booster - background pic size
	private const float HORIZONTAL_WIDTH = 120.9f;  
	private const float HORIZONTAL_HEIGHT = 120f;

	private const float VERTICAL_WIDTH = 194.59f;
	private const float VERTICAL_HEIGHT = 45.34f;

	private const float HORIZONTAL_DIFFERENCE = 60.9f;
	private const float VERTICAL_DIFFERENCE = 49.2f;

	private ScrollRect scrollRect;
	public List<GameObject> scrollPanelElements;

	private RectTransform panelRect;
	private int boostersToShow;

	private bool scrollEnabled;

	public Vector2 landscapeSize;
	public Vector2 portraitSize;

	// Use this for initialization
	void Awake () 
	{
		// The content panel is the first child, and its width grows with the booster count.
		panelRect = transform.GetChild(0).GetComponent<RectTransform>();
		instance = this;
		scrollRect = GetComponent<ScrollRect>();
	}
	
	void Start ()
	{

	}

	public void setNumbOfBoostersToShow()
	{
		boostersToShow = GlobalVar.BOOSTER_UNLOCK_LEVELS.Length;
		increaseBoosterNumber(GlobalVar.isInClashMode);
	}

	private void increaseBoosterNumber(bool state)
	{
		foreach(GameObject booster in scrollPanelElements)
		{	
			if(booster.GetComponent<BoosterUIInfo>().isClashModeBooster)
			{
				booster.transform.parent.gameObject.SetActive(state);
				// Each clash-mode entry is counted whether it is shown or hidden.
				boostersToShow++;
			}
		}
		scrollEnabled = state;
	}

	public void setScrollArea_Horizontal()
	{
		float addableWidth = 0;
		GetComponent<RectTransform>().sizeDelta = new Vector2(HORIZONTAL_WIDTH , HORIZONTAL_HEIGHT  );	//set background pic size
		int maxVisibleBoosters = HORIZONTAL_ROWS_SHOWING * HORIZONTAL_COLUMNS_SHOWING;
		if(boostersToShow  > maxVisibleBoosters)
		{		
			int temp = boostersToShow - maxVisibleBoosters;
			// Two rows share each extra column, so two extra boosters add half a booster width.
			// For example, 7 boosters give 3 extra, 3/2+1 = 2, so the width is 120.9 + 120.9 =
			// 241.8.
			int temp2 = (temp/2) + 1;
			addableWidth = temp2*HORIZONTAL_WIDTH / 2;
		}
		panelRect.sizeDelta = new Vector2(HORIZONTAL_WIDTH + addableWidth, HORIZONTAL_HEIGHT );
		// The 200 offset is added to the current position, so each call shifts the panel further.
		panelRect.anchoredPosition = new Vector2( panelRect.anchoredPosition.x + 200f, panelRect.anchoredPosition.y	);
	}

	public void setScrollArea_Vertical()
	{
		float addableWidth = 0;
		GetComponent<RectTransform>().sizeDelta = new Vector2(VERTICAL_WIDTH, VERTICAL_HEIGHT);	//set background pic size
		int maxVisibleBoosters = VERTICAL_ROWS_SHOWING * VERTICAL_COLUMNS_SHOWING;
		if(boostersToShow  > maxVisibleBoosters)
		{	
			int temp = boostersToShow - maxVisibleBoosters;
			// For example, 6 boosters give 2 extra, and 2 × 194.59 / 4 = 97.295 is added.
			addableWidth = temp * VERTICAL_WIDTH  / 4;
		}
		panelRect.sizeDelta = new Vector2( VERTICAL_WIDTH + addableWidth, 4 );
		panelRect.anchoredPosition = new Vector2( panelRect.anchoredPosition.x + 200f, panelRect.anchoredPosition.y	);
	}

	public void enablecrolling()
	{
		scrollRect.enabled = true;
	}


	public void setScrolingVal()
	{
		scrollRect.enabled = scrollEnabled;
	}


}
