/*
 * Keeps one scene-wide localisation controller that static helpers use to read translated text and
 * textures from the SmartLocalization LanguageManager. Awake keeps the first instance and caches
 * the manager. Start subscribes to language changes and then picks a language from the system
 * language. Each change calls OnLanguageChanged, which rebuilds shared strings in GlobalVar and
 * GlobalPrices: price labels, task names and Facebook message titles and descriptions. The static
 * getters dereference instance, so an Awake must have run before they are called.
 */
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class LocalisationController : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake, and read by every static method.
	/// </summary>
	private static LocalisationController instance;

	LanguageManager languageManager;
	Dictionary<string, string> currentLanguageValues;
	List<SmartCultureInfo> availableLanguages;

	public static string getStringForCurrentLanguage (string key) {
		// The two-character sequence backslash-n becomes a real newline. A space before it is
		// dropped first, so "Go \nnow" becomes "Go" plus a newline plus "now". Reversing the two
		// Replace calls would leave the trailing space.
		return instance.languageManager.GetTextValue (key).Replace (" \\n", "\n").Replace("\\n", "\n");
	}

	public static Texture getTextureForCurrentLanguage (string key) {
		return instance.languageManager.GetTexture (key);
	}

	/// <summary>
	/// Destroys the whole GameObject of any later copy, so only the first controller keeps a cached
	/// manager.
	/// </summary>
	void Awake () {
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;
			languageManager = LanguageManager.Instance;
		}
	}

    public static void changeLanguage(SmartCultureInfo language) {
        instance.languageManager.ChangeLanguage(language);
    }

    void Start() {
        if (languageManager.NumberOfSupportedLanguages > 0) {
            currentLanguageValues = languageManager.RawTextDatabase;
            availableLanguages = languageManager.GetSupportedLanguages();
        } else {
            Debug.LogError("No languages are created!, Open the Smart Localization plugin at Window->Smart Localization and create your language!");
        }

        // Subscribes before initializeLanguage, so the change that call makes reaches
        // OnLanguageChanged and fills the globals.
        SmartLocalization.LanguageManager.Instance.OnChangeLanguage += OnLanguageChanged;

        initializeLanguage();
    }

    /// <summary>
    /// Only German, French, Italian and Spanish map to their own codes. Any other system language,
    /// for example Japanese, falls back to "en".
    /// </summary>
    private void initializeLanguage() {
        switch (Application.systemLanguage) {
            case SystemLanguage.German:
                languageManager.ChangeLanguage("de");
                break;
            case SystemLanguage.French:
                languageManager.ChangeLanguage("fr");
                break;
            case SystemLanguage.Italian:
                languageManager.ChangeLanguage("it");
                break;
            case SystemLanguage.Spanish:
                languageManager.ChangeLanguage("es");
                break;
            default:
                languageManager.ChangeLanguage("en");
                break;
        }
    }

    /// <summary>
    /// Checks HasInstance so that unsubscribing does not go through Instance when no manager
    /// exists.
    /// </summary>
    void OnDestroy() {
        if (LanguageManager.HasInstance) {
            LanguageManager.Instance.OnChangeLanguage -= OnLanguageChanged;
        }
    }

    public static UnityEngine.UI.Text getUIText(GameObject obj) {
        return obj.GetComponent<UnityEngine.UI.Text>();
    }

    public static UnityEngine.UI.Text getUIText(Transform obj) {
        return obj.GetComponent<UnityEngine.UI.Text>();
    }

    /// <summary>
    /// All three package prices get the same translated buy label.
    /// </summary>
    void initPricesDefaultText() {
        string defaultText = getStringForCurrentLanguage(BuyGoldKeys.BuyGold_Buy.ToString());
        GlobalPrices.largePackagePrice  = GlobalPrices.mediumPackagePrice = GlobalPrices.smallPackagePrice = defaultText;
    }

    /// <summary>
    /// Array order is positional: index 0 is reach score, and index 5 is destroy roboclovers.
    /// </summary>
    void initTaskStrings() {
        GlobalVar.TASKS_STRING = new string[] {
            getStringForCurrentLanguage (TaskKeys.Task_ReachScore.ToString ()),
            getStringForCurrentLanguage (TaskKeys.Task_ReachScoreInTime.ToString ()),
            getStringForCurrentLanguage (TaskKeys.Task_DropPinecones.ToString ()),
            getStringForCurrentLanguage (TaskKeys.Task_RemoveMud.ToString ()),
            getStringForCurrentLanguage (TaskKeys.Task_CollectClovers.ToString ()),
            getStringForCurrentLanguage (TaskKeys.Task_DestroyRoboclovers.ToString ())
        };
        // The level info container is built only while the table list is empty, so later language
        // changes reuse it.
        if (GlobalVar.tableInitialisers.Count == 0)
            GlobalVar.createLevelsInfoContainer();

        // Runs on every language change. It enables TransferToMainMenu on "Main Camera" only if
        // both the object and the component are found.
        GameObject obj = GameObject.Find("Main Camera");
        if(obj != null) {
            TransferToMainMenu transfer = obj.GetComponent<TransferToMainMenu>();
            if(transfer != null) {
                transfer.enabled = true;
            }
        }
    }

    /// <summary>
    /// Builds a new dictionary with one title and description pair per request type and replaces
    /// GlobalVar.MessagesStrings with it. SubscribeToCP reads the Messages_Subscribe keys.
    /// </summary>
    void initMessageStrings() {
        Dictionary<FacebookRequestType, MessageStrings> strings = new Dictionary<FacebookRequestType, MessageStrings>();
        strings.Add(FacebookRequestType.LifeGift, new MessageStrings(getStringForCurrentLanguage(MessagesKeys.Messages_LifeGift_Title.ToString()), getStringForCurrentLanguage(MessagesKeys.Messages_LifeGift_Description.ToString())));
        strings.Add(FacebookRequestType.SetOfLivesGift, new MessageStrings(getStringForCurrentLanguage(MessagesKeys.Messages_SetOfLivesGift_Title.ToString()), getStringForCurrentLanguage(MessagesKeys.Messages_SetOfLivesGift_Description.ToString())));
        strings.Add(FacebookRequestType.LifeAquired, new MessageStrings(getStringForCurrentLanguage(MessagesKeys.Messages_LifeAquired_Title.ToString()), getStringForCurrentLanguage(MessagesKeys.Messages_LifeAquired_Description.ToString())));
        strings.Add(FacebookRequestType.ClashModeMissionFailed, new MessageStrings(getStringForCurrentLanguage(MessagesKeys.Messages_ClashModeMissionFailed_Title.ToString()), getStringForCurrentLanguage(MessagesKeys.Messages_ClashModeMissionFailed_Description.ToString())));
        strings.Add(FacebookRequestType.ClashModeMissionSuccessfull, new MessageStrings(getStringForCurrentLanguage(MessagesKeys.Messages_ClashModeMissionSuccessfull_Title.ToString()), getStringForCurrentLanguage(MessagesKeys.Messages_ClashModeMissionSuccessfull_Description.ToString())));
        strings.Add(FacebookRequestType.ClashModeDefuserGift, new MessageStrings(getStringForCurrentLanguage(MessagesKeys.Messages_ClashModeDefuserGift_Title.ToString()), getStringForCurrentLanguage(MessagesKeys.Messages_ClashModeDefuserGift_Description.ToString())));
        strings.Add(FacebookRequestType.RampKeyGift, new MessageStrings(getStringForCurrentLanguage(MessagesKeys.Messages_RampKeyGift_Title.ToString()), getStringForCurrentLanguage(MessagesKeys.Messages_RampKeyGift_Description.ToString())));
        strings.Add(FacebookRequestType.RampKeyAquired, new MessageStrings(getStringForCurrentLanguage(MessagesKeys.Messages_RampKeyAquired_Title.ToString()), getStringForCurrentLanguage(MessagesKeys.Messages_RampKeyAquired_Description.ToString())));
        strings.Add(FacebookRequestType.ScratchCardGift, new MessageStrings(getStringForCurrentLanguage(MessagesKeys.Messages_ScratchCardGift_Title.ToString()), getStringForCurrentLanguage(MessagesKeys.Messages_ScratchCardGift_Description.ToString())));
        strings.Add(FacebookRequestType.DailyGift, new MessageStrings(getStringForCurrentLanguage(MessagesKeys.Messages_DailyGift_Title.ToString()), getStringForCurrentLanguage(MessagesKeys.Messages_DailyGift_Description.ToString())));
        strings.Add(FacebookRequestType.DailyGiftReturned, new MessageStrings(getStringForCurrentLanguage(MessagesKeys.Messages_DailyGiftReturned_Title.ToString()), getStringForCurrentLanguage(MessagesKeys.Messages_DailyGiftReturned_Description.ToString())));
        strings.Add(FacebookRequestType.LikeUs, new MessageStrings(getStringForCurrentLanguage(MessagesKeys.Messages_LikeUs_Title.ToString()), getStringForCurrentLanguage(MessagesKeys.Messages_LikeUs_Description.ToString())));
        strings.Add(FacebookRequestType.SubscribeToCP, new MessageStrings(getStringForCurrentLanguage(MessagesKeys.Messages_Subscribe_Title.ToString()), getStringForCurrentLanguage(MessagesKeys.Messages_Subscribe_Description.ToString())));

        GlobalVar.MessagesStrings = strings;
    }

    /// <summary>
    /// The parameter hides the cached field. Prices, tasks and messages are then rebuilt in that
    /// order from the new language.
    /// </summary>
    void OnLanguageChanged(LanguageManager languageManager) {
        this.currentLanguageValues = languageManager.RawTextDatabase;

        initPricesDefaultText();
        initTaskStrings();
        initMessageStrings();
    }
}
