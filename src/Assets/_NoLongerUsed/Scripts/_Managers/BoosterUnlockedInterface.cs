/*
 * Fills a booster-unlock screen from the static BoosterUnlockInfo state and hands control back to
 * PostSuccess when the player proceeds. Awake finds PostSuccess on the "InterfaceSuccess" object,
 * and Start calls setCharmData once. setCharmData picks one of three layouts: super spin, in-game
 * booster or pre-start booster. Each layout sets a localised headline texture, a charm sprite and
 * the name and description texts. BoosterUnlockInfo must be set before Start runs, because it is
 * read only at that point. proceed plays an animation whose callback calls PostSuccess.
 */
using UnityEngine;

public class BoosterUnlockedInterface : MonoBehaviour 
{
	public Sprite[] inGameBoosters;
	public Sprite[] preStartBoosters;

	public Sprite superSpin;
	
	public SpriteRenderer headline;
	public SpriteRenderer charm;
	
	public TextMesh name;
	public TextMesh description;

	private PostSuccess postSuccess;

	public Sprite SpinHeadline;

	void Awake()
	{
		// GameObject.Find returns null when no active object has this name, and the GetComponent
		// call then throws in Awake.
		postSuccess = GameObject.Find("InterfaceSuccess").GetComponent<PostSuccess>();
	}

	void Start ()
	{
		setCharmData();
	}
	
	public void proceed()
	{
		// proceedButtonCallback is passed as the Spine delegate, so PostSuccess is reached only
		// when WindowsManager fires it, not directly from the button.
		WindowsManager.PlayAnimation("UnlockCharmProceed", new Spine.AnimationState.StartEndDelegate(this.proceedButtonCallback));
	}
	
	private void proceedButtonCallback(Spine.AnimationState state, int index)
	{
		postSuccess.InvokeActionAfterUnlockBooster();
	}
	
	private void setCharmData()
	{
		Texture t;
		
		// The spin flag is checked first, so a pending spin unlock wins over whatever
		// inGameBooster and index hold.
		if(BoosterUnlockInfo.spinUnlocked)
		{
			t = LocalisationController.getTextureForCurrentLanguage(TextureKeys.Texture_Sebastians_Super_Spin_Unlocked.ToString());
			// This pivot sits lower (0.42) than the 0.5 used by the two booster layouts.
			headline.sprite = Sprite.Create(t as Texture2D, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.42f));
			charm.sprite = superSpin;
			// The spin layout shows no name, only a description.
			name.text = string.Empty;
			description.text = LocalisationController.getStringForCurrentLanguage("SuperSpin.Description");
			
			// Clearing the flag here keeps the next unlock screen from showing the spin layout
			// again.
			BoosterUnlockInfo.setSpinUnlocked(false);

			// Only the spin case does this: when the window closes, the loading screen is shown
			// and the Map scene loads asynchronously.
			WindowsManager.AttachOnWindowClosedEvent(delegate {
				LoadingScreenManager.Activate();
				Application.LoadLevelAsync("Map");
			});
		}
		// In-Game Booster - index is based on index in BoosterController
		else if(BoosterUnlockInfo.inGameBooster)
		{
			t = LocalisationController.getTextureForCurrentLanguage(TextureKeys.Texture_New_Charm_Unlocked.ToString());
			headline.sprite = Sprite.Create(t as Texture2D, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
			// index addresses the sprite array directly, so a value outside its length throws
			// before the switch runs.
			charm.sprite = inGameBoosters[BoosterUnlockInfo.index];

			switch(BoosterUnlockInfo.index)
			{
				// Index 0 only logs an error, and indices above 4 match no case; in both, the name
				// and description keep their previous text.
				case 0:
					Debug.LogError("Can not unlock " + LocalisationController.getStringForCurrentLanguage(BoosterKeys.Booster_InGame_Shuffle_Name.ToString()));
					break;
				case 1:
					name.text = LocalisationController.getStringForCurrentLanguage(BoosterKeys.Booster_InGame_Swap_Name.ToString());
					description.text = LocalisationController.getStringForCurrentLanguage(BoosterKeys.Booster_InGame_Swap_Description.ToString());
					break;
				case 2:
					name.text = LocalisationController.getStringForCurrentLanguage(BoosterKeys.Booster_InGame_RemoveOne_Name.ToString());
					description.text = LocalisationController.getStringForCurrentLanguage(BoosterKeys.Booster_InGame_RemoveOne_Description.ToString());
					break;
				case 3:
					name.text = LocalisationController.getStringForCurrentLanguage(BoosterKeys.Booster_InGame_RemoveRow_Name.ToString());
					description.text = LocalisationController.getStringForCurrentLanguage(BoosterKeys.Booster_InGame_RemoveRow_Description.ToString());
					break;
				case 4:
					name.text = LocalisationController.getStringForCurrentLanguage(BoosterKeys.Booster_InGame_RemoveObstacles_Name.ToString());
					description.text = LocalisationController.getStringForCurrentLanguage(BoosterKeys.Booster_InGame_RemoveObstacles_Description.ToString());
					break;
			}
		}
		// Pre-Start Booster - index is based on index in PreStartBoosterController
		else
		{
			t = LocalisationController.getTextureForCurrentLanguage(TextureKeys.Texture_New_Charm_Unlocked.ToString());
			headline.sprite = Sprite.Create(t as Texture2D, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
			// Pre-start indices 0 to 2 have text. Any other index that is still within
			// preStartBoosters gets a sprite but no text.
			charm.sprite = preStartBoosters[BoosterUnlockInfo.index];
			
			switch(BoosterUnlockInfo.index)
			{
				case 0:
					name.text = LocalisationController.getStringForCurrentLanguage(BoosterKeys.Booster_PreStart_FiveMore_Name.ToString());
					description.text = LocalisationController.getStringForCurrentLanguage(BoosterKeys.Booster_PreStart_FiveMore_Description.ToString());
					break;
				case 1:
					name.text = LocalisationController.getStringForCurrentLanguage(BoosterKeys.Booster_PreStart_FivePower_Name.ToString());
					description.text = LocalisationController.getStringForCurrentLanguage(BoosterKeys.Booster_PreStart_FivePower_Description.ToString());
					break;
				case 2:
					name.text = LocalisationController.getStringForCurrentLanguage(BoosterKeys.Booster_PreStart_Clowney_Name.ToString());
					description.text = LocalisationController.getStringForCurrentLanguage(BoosterKeys.Booster_PreStart_Clowney_Description.ToString());
					break;
			}
		}
	}

	/// <summary>
	/// These static fields carry the unlock choice across objects and scene loads until they are
	/// reset.
	/// </summary>
	public static class BoosterUnlockInfo
	{
		public static bool inGameBooster;
		public static int index;
		public static bool spinUnlocked;

		/// <summary>
		/// setInfo leaves spinUnlocked untouched. For example, after setSpinUnlocked(true) and then
		/// setInfo(true, 2), the screen still shows the spin layout.
		/// </summary>
		public static void setInfo(bool isInGameBooster, int index)
		{
			inGameBooster 					= isInGameBooster;
			BoosterUnlockInfo.index		= index;
		}

		public static void setSpinUnlocked(bool activate)
		{
			spinUnlocked 					= activate;
		}
	}
}
