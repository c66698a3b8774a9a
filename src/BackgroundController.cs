/*
 * Switches between a landscape and a portrait canvas according to the screen aspect ratio. It also
 * exposes itself as a static instance, toggles a sibling "Trail" object, and shows or hides a
 * rules window with skeleton animations. While the grid has not finished dealing, each orientation
 * switch restarts the grid's opening animation.
 */
using UnityEngine;
using TOT;
using TOT.Animations;
using System;

public class BackgroundController : MonoBehaviour
{
	public GameObject landsapeCanvas, portraitCanvas;
	public GameObject rulesWindow;
	public GameObject shadowPanel;
	void OnEnable()
	{
		animationGroup = GetComponent<AnimationGroup>();
		try
		{
			// A missing AnimationGroup or intro animation is logged instead of stopping enable.
			animationGroup.PlayAnimation("intro", false);
		}
		catch (Exception exc)
		{
			Debug.LogError("No reference - no problem!\n" + exc.StackTrace);
		}
	}

	private float ratio;
	private AnimationGroup animationGroup;
	private GameObject trail;
	public static BackgroundController instance;

	void Awake()
	{
		instance = this;
		// The trail is a sibling named "Trail" under the same parent; lookup fails if it is
		// absent.
		trail = transform.parent.FindChild("Trail").gameObject;
	}
	void Start()
	{
		animationGroup = GetComponent<AnimationGroup>();
        // ratio is still 0 here, so the first Update always detects a change and checks
        // orientation again, with the extra false argument.
        GlobalVar.checkOrientation(getRatio() > 1, setLandscape, setPortrait);
		// The rules window is parked 1992 units up until showRulesWindow brings it to the centre.
		rulesWindow.transform.localPosition = 1992 * Vector2.up;
	}

	// Update is called once per frame
	void Update()
	{
		if (orientationChanged())
		{
			GlobalVar.checkOrientation(ratio > 1f, setLandscape, setPortrait,false);
		}
	}
	bool orientationChanged()
	{
		float ar = getRatio();
		// Any exact change in width/height counts, even one that keeps the same orientation.
		if (ar != ratio)
		{
			ratio = ar;
			return true;
		}
		return false;
	}

	float getRatio()
	{
		return (float)Screen.width / (float)Screen.height;
	}

	void setPortrait()
	{
		landsapeCanvas.SetActive(false);
		portraitCanvas.SetActive(true);
		if (!Grid.instance.isDoneDealing)
		{
			StartCoroutine(Grid.instance.reAnimateOpening());
		}

	}

	void setLandscape()
	{

		portraitCanvas.SetActive(false);
		landsapeCanvas.SetActive(true);
		if (!Grid.instance.isDoneDealing)
		{
			StartCoroutine(Grid.instance.reAnimateOpening());
		}

	}

	public void activateTrail()
	{
		trail.SetActive(true);

	}

	public void deactivateTrail()
	{
		trail.SetActive(false);

	}
	public void showRulesWindow()
	{
		deactivateTrail();
		shadowPanel.SetActive(true);
		rulesWindow.transform.localPosition = Vector2.zero;
		// The trail is hidden while the rules are open and reactivated by hideRulesWindow.
		rulesWindow.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Left-Mid_intro", false);
	}

	public void hideRulesWindow()
	{
		activateTrail();
		shadowPanel.SetActive(false);
		rulesWindow.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Mid-Right_outro", false);
	}
}
