using UnityEngine;
using UnityEngine.UI;

public class MainMenuBackgroundAndLogo : MonoBehaviour {

	[Header("One time instantiate prefabs")]
	public Sprite BackgroundPortraitSprite;
	public Sprite BackgrounLandscapeSprite;
	public CanvasScaler canvasScaler;
	public Image BackgroundHolder;
	public Image LogoHolder;

	/// <summary>
	/// Starts false and is passed by value, so GlobalVar.checkOrientation sees only its current
	/// value, never changes it.
	/// </summary>
	bool isPortrait;

	void Start () {
		GlobalVar.checkOrientation(isPortrait, 
			() => {
				initializeOrientation();
			}, 
			() => {
				initializeOrientation();
			}, true);
	}
	
	void Update () {
		GlobalVar.checkOrientation(isPortrait, 
		() => {
			calculateAspect();
		}, 
		() => {
			calculateAspect();
		}, false);
	}
	
	void initializeOrientation(){
		var aspectRatio = (float)Screen.width / Screen.height;
		// Width divided by height: 1080x1920 gives 0.5625, which is portrait; a square screen
		// (1.0) counts as landscape.
		isPortrait = aspectRatio < 1;
		// A CanvasScaler match of 0 scales by width and 1 scales by height.
		canvasScaler.matchWidthOrHeight = isPortrait ? 0f : 1f;
		
		setBackgroundImageActive(!isPortrait);
	}
	
	void calculateAspect(){
		// Flips the stored flag instead of measuring the screen, so it stays right only if each
		// call follows a real orientation change.
		isPortrait = !isPortrait;
		canvasScaler.matchWidthOrHeight = isPortrait ? 0f : 1f;
		
		setBackgroundImageActive(!isPortrait);
	}
	
	void setBackgroundImageActive(bool isLandscape){
		if(isLandscape){
			BackgroundHolder.sprite = BackgrounLandscapeSprite;
			// Height follows the reference resolution while the 10000 width overshoots the screen
			// horizontally.
			BackgroundHolder.rectTransform.sizeDelta = new Vector2(10000f, canvasScaler.referenceResolution.y);
			LogoHolder.rectTransform.sizeDelta = new Vector2(150, 150);
			LogoHolder.rectTransform.anchoredPosition = new Vector2(0, 126);
		}else{
			BackgroundHolder.sprite = BackgroundPortraitSprite;
			BackgroundHolder.rectTransform.sizeDelta = new Vector2(canvasScaler.referenceResolution.x, 10000f);
			LogoHolder.rectTransform.sizeDelta = new Vector2(180, 180);
			LogoHolder.rectTransform.anchoredPosition = new Vector2(0, 171);
		}
	}
}
