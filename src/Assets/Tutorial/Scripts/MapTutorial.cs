/*
 * Runs the map-screen tutorial for the first level and for the level after the super spin unlocks.
 * isTutorialActivating works out the level and whether to show the tutorial, and Awake and Start
 * lock the map UI. The caller then passes in the shadow and text box through initInstance, and
 * after a one-second delay waitThanInit highlights or locks the level points and fills in the
 * text. The tutorial ends through stepDone, skip or a click on the spin button, which fade the
 * panel out and destroy the object. OnDestroy then restores buttons, colliders and sorting layers.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MapTutorial : Tutorial
{
    private const int ORDER_IN_LAYER_ON_TOP = 15;
    /// <summary>
    /// Set in Awake; the static entry points and MapTutorialKiller reach the live tutorial through
    /// it.
    /// </summary>
    public static MapTutorial instance;
    /// <summary>
    /// Index 0 is the first-level tutorial and index 1 is the super spin unlock tutorial; the code
    /// compares Level against these indices throughout.
    /// </summary>
    private static int[] LevelsHaveTutorial = new int[] { 1, GlobalVar.SUPER_SPIN_UNLOCK_LEVEL + 1 };

    /// <summary>
    /// Added at runtime to the active marker on level 1 only, so it stays null on the spin level.
    /// </summary>
    private SortingOrder highlightedLevelPoint;
    private SortingOrder highlightedTextNumber;

    public GameObject[] CharactersOnTutorials;

    /// <summary>
    /// Both are static so isTutorialActivating can set them before any instance exists; Step is
    /// always reset to 1 there.
    /// </summary>
    public static int Level;
    public static int Step;
    private int zeroOil = 4;//Oil magic numbers - upped two points for levelPoint and one for subtext number

    private GameObject character;
    private GameObject shadow;
    private Button[] buttonsToDeactivate;
    private GameObject ptc;
    /// <summary>
    /// Starts false, so the first Update in landscape applies the landscape layout once.
    /// </summary>
    private bool wasLandscape;
    LevelPointScript[] levelPointScriptElements;
    /// <summary>
    /// Raised with true from initInstance and with false once the fade-out finishes.
    /// </summary>
    public static event Action<bool> OnTutorialStartEnd;
    public static bool isTutorialActivating()
    {
        // The next level to play is one past the number of scored levels, e.g. with 0 scores Level
        // is 1 and the first tutorial runs.
        Level = GameStateSaver.current.savedProperties.scoresByLevel.Count + 1;
        Step = 1;

        if (Array.IndexOf(LevelsHaveTutorial, Level) > -1)
        {
            // The spin tutorial shows only while the wheel is still locked in the save data.
            if (Level == LevelsHaveTutorial[1])
            {
                return GameStateSaver.current.savedProperties.spinTheWheelLocked;
            }
            return true;
        }
        return false;
    }
    private void Awake()
    {
        instance = this;
        // Collected in Awake so that Start can disable them and OnDestroy can enable them again.
        buttonsToDeactivate = GameObject.Find("UI/Content").GetComponentsInChildren<Button>();
    }
    private void Start()
    {
        foreach (Button b in buttonsToDeactivate)
        {
            // Every button except the spin button is disabled, so the spin button stays usable on
            // both tutorials.
            if (!b.name.Equals("SpinTheWheelButton"))
            {
                b.enabled = false;
            }
            else if (Level == LevelsHaveTutorial[1])
            {
                // On the spin level the tutorial prefab is parented to the spin button at its
                // centre, and clicking the button ends the tutorial.
                ptc = Instantiate(prefab_tutorial);
                ptc.transform.parent = b.transform;
                ptc.transform.localPosition = Vector2.zero;
                ptc.transform.localScale = Vector2.one;

                b.onClick.AddListener(new UnityAction(killDShit));
            }
        }
        if (Level == LevelsHaveTutorial[1])
        {
            // Grants one super spin and saves it straight away, then refreshes the counter shown
            // on the map.
            GameStateSaver.current.savedProperties.superSpinCount = 1;
            GameStateSaver.current.savedProperties.lastSuperSpinDate = DateTime.Now;
            SaveLoad.Save();

            MapUI.instance.updateSuperSpinCount();
        }
    }

    private void killDShit()
    {
         if(instance != null)
        {
            // Fades the whole shadow object, whereas skip fades only its first child.
            StartCoroutine(fadeOutAndEnd(shadow));
        }
    }

    private void OnDestroy()
    {
        foreach (Button b in buttonsToDeactivate)
        {
            b.enabled = true;
        }
        enableClickingOnLevels();
        if (Level == LevelsHaveTutorial[1])
        {
            // Undoes the OnWindowUI layer that waitThanInit set on the spin button.
            setRendererLayerForButton("SpinTheWheelButton", "UI");
        }
        Destroy(character);
        Destroy(shadow);

    }
    protected override void Update()
    {
        base.Update();

        // Applies the layout again only when the orientation flips, not on every frame.
        if (wasLandscape != isLandscape)
        {
            wasLandscape = isLandscape;
            if (isLandscape)
            {
                setToLandscape();
            }
            else
            {
                setToPortrait();
            }
        }
    }

    /// <summary>
    /// Requires Awake to have set instance, and works on instance rather than this.
    /// </summary>
    public void initInstance(GameObject shadow, GameObject ui)
    {
        if (Level == 1)
        {
            instance.character = Instantiate(CharactersOnTutorials[0]);
        }
        else if (Level == LevelsHaveTutorial[1])
        {
            instance.character = Instantiate(CharactersOnTutorials[1]);
            SkeletonAnimation skelAn = instance.character.GetComponent<SkeletonAnimation>();
            // The sorting layer is raised only when the character has a SkeletonAnimation
            // component.
            if(skelAn != null)
            {
                instance.character.GetComponent<Renderer>().sortingLayerName = "OnWindowUI";
                instance.character.GetComponent<Renderer>().sortingOrder = 9;
            }
        }
        instance.shadow = shadow;
        instance.ui = ui;
        textBoxLayout = ui.GetComponent<TextBoxLayout>();

        // Map scrolling is turned off for the length of the tutorial.
        Camera.main.GetComponent<MapCameraControler>().MoveEnabled = false;

        instance.StartCoroutine(instance.waitThanInit());

        if (OnTutorialStartEnd != null)
        {
            OnTutorialStartEnd(true);
        }
    }
    IEnumerator waitThanInit()
    {
        yield return new WaitForSeconds(1);
        // The map's level points are looked up only after this one-second wait.
        levelPointScriptElements = GameObject.Find("Map").transform.GetComponentsInChildren<LevelPointScript>();
        for (int i = 0; i < levelPointScriptElements.Length; i++)
        {
            if (levelPointScriptElements[i].Level == Level)
            {
                // On level 1 the current level point is drawn above the shadow, with the marker at
                // order 15 and its number at 16, so the number sits on top of the marker.
                if (Level == LevelsHaveTutorial[0])
                {
                    levelPointScriptElements[i].SetSortingLayerName("WindowsUI");
                    instance.highlightedLevelPoint = levelPointScriptElements[i].transform.FindChild("MapMarker_Active(Clone)").gameObject.AddComponent<SortingOrder>();
                    instance.highlightedLevelPoint.OrderInLayer = ORDER_IN_LAYER_ON_TOP;
                    instance.highlightedTextNumber = levelPointScriptElements[i].transform.FindChild("TextNumber").gameObject.GetComponent<SortingOrder>();
                    instance.highlightedTextNumber.OrderInLayer = ORDER_IN_LAYER_ON_TOP + 1;
                }
                else
                {
                    // On the spin level every level point, the current one included, loses its
                    // collider, so the spin button is the only way on.
                    levelPointScriptElements[i].GetComponent<Collider2D>().enabled = false;
                }
            }
            else
            {
                levelPointScriptElements[i].GetComponent<Collider2D>().enabled = false;
            }
        }
        if (Level == 1)
        {
            setSkin();
        }

        // Content, button layer and layout are applied only here, after the delay, because they
        // need the level points and the character set up.
        setUIContent();
        setRendererLayerForButton("SpinTheWheelButton", "OnWindowUI");

        if (isLandscape)
            setToLandscape();
        else
            setToPortrait();
    }

    private void enableClickingOnLevels()
    {
        // Null when the tutorial ends before waitThanInit has run.
        if (levelPointScriptElements != null)
        {
            for (int i = 0; i < levelPointScriptElements.Length; i++)
            {
                if (levelPointScriptElements[i] != null)
                {
                    levelPointScriptElements[i].GetComponent<Collider2D>().enabled = true;
                }
            }
        }
    }

    private void setRendererLayerForButton(string buttonName, string layer)
    {
        // Raises or restores every renderer under the named UI/Content child, so particle and
        // sprite children move with the button.
        Renderer[] o = GameObject.Find("UI/Content/"+buttonName).GetComponentsInChildren<Renderer>();
        foreach (Renderer r in o)
        {
            r.sortingLayerName = layer;
        }
    }

    private void setSkin()
    {
        string skinName = string.Empty;

        if (Level == 1)
        {
            // Any other step leaves skinName empty before it is passed to SetSkin.
            switch (Step)
            {
                case 1:
                    skinName = CharactersSkin.Twitchy_showing.ToString();
                    break;
                case 2:
                    skinName = CharactersSkin.Twitchy_happy.ToString();
                    break;
                case 3:
                    skinName = CharactersSkin.Twitchy_happy2.ToString();
                    break;
            }
        }

        SkeletonAnimation skelAn = instance.character.GetComponent<SkeletonAnimation>();
        skelAn.skeleton.SetSkin(skinName);
        skelAn.skeleton.SetToSetupPose();
    }
    private void setUIContent()
    {
        string textKey;
        string buttonKey;
        // The spin level uses fixed keys; other levels build their keys from level and step.
        if (Level == LevelsHaveTutorial[1])
        {
            textKey = "Tutorial.Map.UnlockSpin";
            buttonKey = "General_Play";
        }
        else
        {
            textKey = Tutorial.getStringKey(Level, Step, true, false);
            buttonKey = Tutorial.getStringKey(Level, Step, true, true);
        }
        instance.textBoxLayout.text = LocalisationController.getStringForCurrentLanguage(textKey);

        instance.textBoxLayout.buttonText = LocalisationController.getStringForCurrentLanguage(buttonKey);

        // Only level 1 shows a button; on the spin level the player taps the spin button itself.
        if (Level == 1)
        {
            instance.textBoxLayout.showButton = true;
        }
        else
        {
            instance.textBoxLayout.showButton = false;
        }
        instance.textBoxLayout.applyChanges();
    }
    public override void setToLandscape()
    {
        // Exceptions here are written to the log and the layout is left as it was.
        try
        {
            if (Level == LevelsHaveTutorial[0])
            {
                instance.character.transform.position = new Vector2(10.05f, 1.15f);
                instance.character.transform.localScale = Vector2.one;

                RectTransform rectTransformUI = ui.GetComponent<RectTransform>();
                rectTransformUI.anchoredPosition3D = new Vector3(114.7f, 173.5f, 0);
                rectTransformUI.localScale = new Vector2(.5f, .5f);
            }
            else if(Level == LevelsHaveTutorial[1])
            {
                instance.character.transform.position = new Vector2(7.3f, 17.8f);
                instance.character.transform.localScale = new Vector2(.8f, .8f);

                RectTransform rectTransformUI = ui.GetComponent<RectTransform>();
                rectTransformUI.anchoredPosition3D = new Vector3(-124, 139 , 0);
                rectTransformUI.localScale = new Vector2(.50f, .50f);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.StackTrace);
        }
    }
    public override void setToPortrait()
    {
        try
        {
            if (Level == LevelsHaveTutorial[0])
            {
                instance.character.transform.position = new Vector2(8.73f, 0.97f);
                instance.character.transform.localScale = new Vector2(1.5f, 1.5f);

                RectTransform rectTransformUI = instance.ui.GetComponent<RectTransform>();
                rectTransformUI.anchoredPosition3D = new Vector3(79.9f, 199.1f, 0);
                rectTransformUI.localScale = new Vector2(.5f, .5f);
            }
            else if (Level == LevelsHaveTutorial[1])
            {
                instance.character.transform.position = new Vector2(9.7f, 14.2f);
                instance.character.transform.localScale = new Vector2(1f, 1f);

                RectTransform rectTransformUI = instance.ui.GetComponent<RectTransform>();
                rectTransformUI.anchoredPosition3D = new Vector3(-52.2f, 141.6f, 0);
                rectTransformUI.localScale = new Vector2(.50f, .50f);
            }
            else
            {
                Debug.LogError("Map tutorial problem!");
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.StackTrace);
        }
    }
    public override void stepDone(bool forcedMove = false)
    {
        // Level 1 passes 0 to levelInit and loads the game through the loading screen.
        if (Level == 1 && Step == 1)
        {
            GlobalVar.levelInit(0);
            LoadingScreenManager.Activate();
            Application.LoadLevel("TransferToGame");
        }
        else if (Level == LevelsHaveTutorial[1] && Step == 1)
        {
            // Opens the wheel and then fades the tutorial out.
            MapUI.instance.SpinTheWheelButtonClicked();
            killDShit();
        }
        else
        {
            Debug.LogError("Map tutorial - nothing to do after this step!");
        }
    }

    public override void skip()
    {
        instance.StartCoroutine(fadeOutAndEnd(shadow.transform.GetChild(0).gameObject));
    }

    IEnumerator fadeOutAndEnd(GameObject panel)
    {
        try
        {
            // On the spin level these fields were never assigned, so the access throws and is only
            // logged, and the fade still runs.
            instance.highlightedLevelPoint.OrderInLayer = zeroOil;
            instance.highlightedTextNumber.OrderInLayer = zeroOil;
            
        }
        catch (Exception e)
        {
            Debug.Log(e.StackTrace);
        }

        instance.StartCoroutine(instance.fadeOut(panel));

        // Unity's null check turns true once fadeOut has destroyed the panel, which ends the wait.
        while (panel != null)
        {
            yield return new WaitForFixedUpdate();
        }

        // Destroying this object runs OnDestroy, which restores buttons and colliders.
        Destroy(this.gameObject);
        if(ptc != null)
        {
            Destroy(ptc);
        }
        if (OnTutorialStartEnd != null)
        {
            OnTutorialStartEnd(false);
        }
    }

}
