using System;
using UnityEngine;

/*WindowAutoSet script - used to automatically scale the window when the orientation changes
 * 
 * public bool isInWindowManager - needs to be set to true if the script is attached on windows under WindowManager
 * public WindowSize windowSize - needs to be set if the isInWindowManager is true - sets the scale of the window
 *								   and positions the title and xbutton
 *								   
 * public bool UseCustomScaleValues - used to use non-standart scaling values
 *									  if set to true - the new scaling values have to be set from the parent script on this script:
 *									  ex: GetComponent<WindowAutoSet>().Horizontal = new Vector2(20,20); - horizontal scaling values
 *										  GetComponent<WindowAutoSet>().Vertical = new Vector2(12,12); - vertical scaling values 
*/

public class WindowAutoSet : HorizontalVerticalScale {

	public bool		UseCustomScaleValues;
	public bool		isInWindowManager;
	public WindowSize windowSize;
	public RepositionedElement title;
	public RepositionedElement xButton;
	public RepositionedElement[] outlineElements;

	private 	  Spine.Skeleton spSk;
	private 	  AnimationGroup anGr;
	private 	  bool 	wasLandscapeBefore = false;
	private 	  Vector2	initScale;

	private bool active = false;
	private float scalePercent;

	public event Action OnOrientationChange;
	public	  bool	  isLandscapeNow{ get; private set;}

	private Transform father;

	public string skinName_Horizontal = "Horizontal";
	public string skinName_Vertical	= "Vertical";

	private Spine.Skeleton spineSkeleton {

		get{ 
			if(spSk == null) 
				spSk = GetComponent<SkeletonAnimation>().skeleton;
			return spSk;
		}
	}

	private AnimationGroup animationGroup {
		
		get{ 
			if(anGr == null) 
				anGr = GetComponentInParent<AnimationGroup>();
			return anGr;
		}
	}

	//------------------------| Monobehaviour

	void Awake()
	{
		//save the scale from the Editor - this is the value we need to use when we calculate the new scale in HorizontalVertical
		initScale = transform.localScale;
	}

	void Start()
	{

		//Set the scable values on start based on the window size - this can also be set in custom values and then UseCustomScaleValues needs to be set to true
		if(!UseCustomScaleValues)
			switch(windowSize)
			{
				case WindowSize.Small:
					Horizontal = new Vector2(30f,30f);
					Vertical   = new Vector2(30f,30f);
					break;
				case WindowSize.Tall:
					Horizontal = new Vector2(25f,25f);
					Vertical   = new Vector2(30f,30f);
					break;
				case WindowSize.Big:
					Horizontal = new Vector2(30f,30f);
					Vertical   = new Vector2(27f,27f);
					break;
			}

		orientationCheck();

		//apply the scale
		if(isLandscapeNow) 
			transform.localScale = Horizontal;
		else
			transform.localScale = Vertical;
		//if the window is in the wIndowManager the scale is handled by the window manager script
		if(!isInWindowManager)
			initialize();
	}

	void Update ()
	{
		if( active == false)
			return;
		
		orientationCheck();

		if(isLandscapeNow != wasLandscapeBefore) //Orientation has changed
		{
			wasLandscapeBefore = isLandscapeNow;

			UpdateOrientation( isLandscapeNow );
			updateOutline();
			if(windowSize == WindowSize.Big)
				rotate(isLandscapeNow);
			
			if(OnOrientationChange != null) //Call Events for rest of scripts - updateChildrenOrientation happens there
				OnOrientationChange();
		}
	}

	void OnDisable()
	{
		suspend();
	}

	//------------------------| Public

	public void setDirty() //called from the WindowManager after the window is intialized
	{
		active = true;
		orientationCheck();
		wasLandscapeBefore = !isLandscapeNow;
	}
	/* initialize() is called from the parent if the "isInWindowManager" is false */ 
	public void initialize()
	{
		
		if(title.Transform != null)
			title.InitPosition = title.Transform.localPosition;
		
		if(xButton.Transform != null)
			xButton.InitPosition = xButton.Transform.localPosition;

		if(outlineElements.Length != 0)
			foreach(RepositionedElement outline in outlineElements)
			{
				outline.InitPosition = outline.Transform.localPosition;
				outline.InitScale = outline.Transform.localScale;
			}
			
		//---|
		orientationCheck();
		wasLandscapeBefore = isLandscapeNow;


		if(windowSize == WindowSize.Big)
			rotate(isLandscapeNow);

		calcOutlineNonResizedPositions();
		UpdateOrientation( isLandscapeNow );
		updateTitle();
		updateXbuttonPosition();
		active = true;
		updateOutline();
		//---|
		
		if(OnOrientationChange != null) //Call Events for rest of scripts - updateChildrenOrientation happens there
			OnOrientationChange();
		
	}

	private void setSkin(bool isLandscape){
		string skin = isLandscape ? skinName_Horizontal : skinName_Vertical;

		spineSkeleton.SetSkin(skin);
	}
 
	private void rotate(bool isLandscape)
	{
		
		updateTitle();
		updateXbuttonPosition();

		setSkin(isLandscape);

		//avoid playing Intro while the window is closing
		if(animationGroup.LastPlayed != "Outro"){
			animationGroup.PlayAnimation("Intro",false, false, true, null, null, false);
		}
	}
    
	public void suspend()
	{
		active = false;
		outlineElements = new RepositionedElement[0];
	}

	//------------------------| Private

	private void orientationCheck()
	{
		isLandscapeNow = ((float)Screen.width/(float)Screen.height > 1f); //1f - important to use 1f and not 1
	}

	public override void UpdateOrientation (bool isLandscape)
	{
		if(Horizontal != Vector2.zero && Vertical != Vector2.zero) 	//Nullify this scale - it is handled by the Orientation Scripts - only if scale is set - otherwise it is handled by UI Fit Scale
		{
			base.UpdateOrientation(isLandscape);
			scalePercent = transform.localScale.x / initScale.x;
		}
		updateChildrenOrientation(isLandscape);
	}

	public void updateChildrenOrientation()
	{
		updateChildrenOrientation(isLandscapeNow);
	}

	protected virtual void updateChildrenOrientation(bool isLandscape)
	{
		HorizontalVerticalScale[]   vert   = transform.parent.GetComponentsInChildren<HorizontalVerticalScale>(true);
		HorizontalVerticalPosition[] horPos = transform.parent.GetComponentsInChildren<HorizontalVerticalPosition>(true);
		HorizontalVerticalSprite[]   horSpr = transform.parent.GetComponentsInChildren<HorizontalVerticalSprite>(true);
		HorizontalVerticalRawImage[]   horRawImage = transform.parent.GetComponentsInChildren<HorizontalVerticalRawImage>(true);
		HorizontalVerticalFontSizes[]  horFont = transform.parent.GetComponentsInChildren<HorizontalVerticalFontSizes>(true);
		HorizontalVerticalRotation[] horRot = transform.parent.GetComponentsInChildren<HorizontalVerticalRotation>(true);
		HorizontalVerticalOffsets[] horOffs = transform.parent.GetComponentsInChildren<HorizontalVerticalOffsets>(true);

		foreach(HorizontalVerticalScale   h in vert)
			if(!h.name.Equals(name))
				h.UpdateOrientation(isLandscape);
		foreach(HorizontalVerticalPosition h in horPos)
			h.UpdateOrientation(isLandscape);
		foreach(HorizontalVerticalSprite h in horSpr)
			h.UpdateOrientation(isLandscape);
		foreach(HorizontalVerticalRawImage h in horRawImage)
			h.UpdateOrientation(isLandscape);
		foreach(HorizontalVerticalFontSizes h in horFont)
			h.UpdateOrientation(isLandscape);
		foreach(HorizontalVerticalRotation h in horRot)
			h.UpdateOrientation(isLandscape);
		foreach(HorizontalVerticalOffsets h in horOffs)
			h.UpdateOrientation(isLandscape);
	}

	private void updateTitle()
	{
		if(title.Transform == null) return;

		Vector2 newPos = Vector2.zero;
		switch(windowSize)
		{
			case WindowSize.Small:
				newPos = new Vector2(0f, 2.592f);
				break;
			case WindowSize.Tall:
				newPos = new Vector2(0f, 3.68f);
				break;
			case WindowSize.Big:
				if(isLandscapeNow)
				{
					newPos = new Vector2(0f, 2.62f);
					title.transform.localScale = new Vector2(1.12f, 1.12f);
				}
				else
				{
					newPos = new Vector2(0f, 5.84f);
					title.transform.localScale = Vector2.one;
				}
				break;
		}
		title.Transform.localPosition = newPos;
	}

	private void updateXbuttonPosition()
	{
		if(xButton.Transform == null) return;

		Vector2 newPos = Vector2.zero;
		switch(windowSize)
		{
			case WindowSize.Small:
				newPos = new Vector2(  4.153f, 2.594f);
				break;
			case WindowSize.Tall:
				newPos = new Vector2(  4.15f,  3.6f);
				break;
			case WindowSize.Big:
				if(isLandscapeNow)
					newPos = new Vector2(  6.793f, 2.48f);
				else	
					newPos = new Vector2(  4.393f, 5.794f);
				break;
		}
		xButton.Transform.localPosition = newPos;
	}
		
	private void calcOutlineNonResizedPositions()
	{
		if(isInWindowManager)
			father = transform.parent.FindChild("Outline");
		else
			father = transform.parent;

		if(outlineElements.Length == 0  && !isInWindowManager)	return;

		if(isInWindowManager)
		{
			outlineElements = new RepositionedElement[1];
			outlineElements[0] = new RepositionedElement();
			outlineElements[0].Transform = father;
		}

		//$transform -> $outline -> $veryFirstChildName -> outline .. //needs for the WindowsManager which is on the same level as outline
		foreach(RepositionedElement re in outlineElements)
		{		
			//save the scales and positions of the outline - thats how will we recalculate the size of the window without resizing the outline
			//we do that because we're using scale animation for opening the window - we don't want the whole popup including the outline to be animated - it loses its pulsing effect
			Vector3 absPos = father.TransformPoint( re.Transform.localPosition );
			re.RelativePosition = transform.InverseTransformPoint( absPos );
		}
	}

	private void updateOutline()
	{
		foreach(RepositionedElement re in outlineElements)
		{	
			//because we want the outline size, compared to the window's size not to change
			re.Transform.localScale = new Vector2(re.InitScale.x*scalePercent, re.InitScale.y*scalePercent);
		}
	}
}

public class WindowWithHighScore : WindowAutoSet
{

	protected override void updateChildrenOrientation(bool isLandscape)
	{
		base.updateChildrenOrientation(isLandscape);


		HorizontalVerticalHighScores[]  horHighScore = GetComponentsInChildren<HorizontalVerticalHighScores>();

		foreach(HorizontalVerticalHighScores h in horHighScore)
			h.UpdateOrientation(isLandscape);

	}
}
