/*
 * Keeps one persistent manager that opens and closes pop-up windows inside three pre-placed frames
 * named Small, Tall and Big. In the editor, Update rebuilds the Windows list so it holds one entry
 * per WindowType name. At runtime most static calls go through Instance. _OpenWindow clones the
 * configured content prefab, splits it into Inline, Outline and Controller parts, moves them into
 * the chosen frame and plays Intro, keeping the result in currentWindow. XButton optionally plays
 * Outro, then _CloseWindow destroys those parts, clears currentWindow and fires the one-shot
 * closed handlers. A separate static CanvasWindow is tracked too, and either one being set counts
 * as a window being open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Inspector-editable description of one window kind. Type must equal a WindowType name, Size picks
/// the frame, Content is the prefab cloned on open, and an empty TitleKey hides the title.
/// </summary>
[Serializable()]
public class Window
{
    public string Type;

    public WindowSize Size;
    public Transform Content;
    public string TitleKey;

    public Window(string windowType)
    {
        Type = windowType;
    }
}

[ExecuteInEditMode]
public class WindowsManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Start in play mode; most static entry points return early or do nothing
    /// while it is null.
    /// </summary>
    public static WindowsManager Instance = null;
    /// <summary>
    /// Canvas window tracked apart from currentWindow; CloseThanOpenWindow waits for it to close
    /// before opening.
    /// </summary>
    public static CanvasWindow current = null;
    public List<Window> Windows;

    private Canvas canvas;
    private CanvasScaler canvasScaler;
    private bool isLandscape;
    /// <summary>
    /// Set true only when the Intro animation ends, and false on close or while SetWindowActive
    /// hides the window.
    /// </summary>
    private bool isInteractible = false;
    private int defaultLayer;

    private GameObject overlay;

    /// <summary>
    /// Holds one entry each for Small, Tall and Big, filled once by InitializeWindowComponents
    /// during Start.
    /// </summary>
    private Dictionary<WindowSize, WindowComponents> windowComponents;
    /// <summary>
    /// The single window opened through this manager, or null; there is no stack of windows.
    /// </summary>
    private OpenedWindow currentWindow;

    /// <summary>
    /// References inside one frame: the outline container is the frame root, the inline container
    /// is its window_bn child, and the close button and title sit under window_bn.
    /// </summary>
    private class WindowComponents
    {
        public Transform InlineContentContainer;
        public Transform OutlineContentContainer;

        public GameObject CloseButton;
        public TextMesh TitleText;

        public Renderer WindowRenderer;

        public AnimationGroup Animations;
    }

    /// <summary>
    /// The three named parts of a cloned content prefab; ForEachContent and Destroy skip any part
    /// that is null.
    /// </summary>
    private class WindowContent
    {
        public Transform Inline;
        public Transform Outline;
        public Transform Controller;

        public WindowContent(Transform inline, Transform outline, Transform controller)
        {
            Inline = inline;
            Outline = outline;
            Controller = controller;
        }

        /// <summary>
        /// The parts stay parented to the clone until _OpenWindow moves them into a frame.
        /// </summary>
        public static WindowContent Create(Transform content)
        {
            Transform inline = GlobalVar.GetChild(content, "Inline");
            Transform outline = GlobalVar.GetChild(content, "Outline");
            Transform controller = GlobalVar.GetChild(content, "Controller");

            return new WindowContent(inline, outline, controller);
        }

        public void ForEachContent(Action<Transform> action)
        {
            if (Inline != null)
                action(Inline);

            if (Outline != null)
                action(Outline);

            if (Controller != null)
                action(Controller);
        }

        /// <summary>
        /// Each part is destroyed separately because after opening it lives under the frame, not
        /// under the clone, whose root is already destroyed.
        /// </summary>
        public void Destroy()
        {
            if (Inline != null)
                UnityEngine.Object.Destroy(Inline.gameObject);

            if (Outline != null)
                UnityEngine.Object.Destroy(Outline.gameObject);

            if (Controller != null)
                UnityEngine.Object.Destroy(Controller.gameObject);
        }
    }

    /// <summary>
    /// Pairs the frame with the content placed in it, plus the AnimationGroupItems found in that
    /// content, so closing can unregister exactly those items.
    /// </summary>
    private class OpenedWindow
    {
        public WindowComponents Components;
        public WindowContent Content;
        public List<AnimationGroupItem> AnimationGroupItems;

        public OpenedWindow(WindowComponents components, WindowContent content)
        {
            Components = components;
            Content = content;
            AnimationGroupItems = new List<AnimationGroupItem>();
        }
    }

    #region Event declarations
    /// <summary>
    /// One-shot: _CloseWindow copies the handler list and clears it before invoking it.
    /// </summary>
    private event Action WindowClosed;
    /// <summary>
    /// Cleared on every close, so handlers added through AttachOnEscapePressedEvent last only for
    /// the window open at that time.
    /// </summary>
    private event Action OnEscapePressed;
    /// <summary>
    /// Cleared right after it fires at the end of Intro, so each handler runs once.
    /// </summary>
    private event Action OnWindowOpened;
    #endregion

    #region Unity engine methods

    /// <summary>
    /// Past the play-mode check, a second manager destroys its GameObject, while the first one
    /// survives scene loads and becomes Instance.
    /// </summary>
    void Start()
    {
        // Cleared before the play-mode check so it is reset in the editor as well.
        current = null;

        if (!Application.isPlaying)
            return;

        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }

        Transform Canva = transform.FindChild("Canvas");

        canvas = Canva.GetComponent<Canvas>();
        canvasScaler = Canva.GetComponent<CanvasScaler>();

        // Must follow the canvas lookup and the Instance assignment, because UpdateCamera writes
        // through Instance.canvas.
        UpdateCamera(Camera.main);
        UpdateScreenRotation();
        InitializeWindowComponents();

        // Every frame starts hidden; _OpenWindow enables only the renderer of the frame it uses.
        foreach (WindowSize type in windowComponents.Keys)
            windowComponents[type].WindowRenderer.enabled = false;

        overlay = GlobalVar.GetChild(transform, "Panel").gameObject;
        overlay.SetActive(false);
        isInteractible = false;

        // Saved so that UpdateLayer() called with -1 can restore the manager's own layer.
        defaultLayer = gameObject.layer;
    }

    void Update()
    {
        if (!Application.isPlaying)
        {
            List<Window> newWindows = new List<Window>();

            // Rebuilds the list in enum order. An entry whose Type matches is kept with its
            // settings, and a missing name gets a fresh Window. Entries matching no name are
            // dropped, and only the first of any duplicates survives, because Find returns the
            // first match.
            foreach (string name in Enum.GetNames(typeof(WindowType)))
            {
                string windowType = name;
                bool createNew = true;

                if (Windows != null)
                {
                    Window window = Windows.Find(x => x.Type.Equals(windowType));

                    if (window != null)
                    {
                        newWindows.Add(window);
                        createNew = false;
                    }
                }

                if (createNew)
                    newWindows.Add(new Window(windowType));
            }

            Windows = newWindows;
        }
        else
        {
            // At runtime, canvas scaling follows the camera aspect only while a window is open.
            if (currentWindow != null)
                UpdateScreenRotation();
        }
        
    }

    /// <summary>
    /// Rebinds the canvas to the new scene's main camera after each level load; skipped until Start
    /// has found the canvas.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (canvas == null)
            return;

        canvas.worldCamera = Camera.main;
    }
    #endregion

    /// <summary>
    /// Close previous window, if any, and open wanted window
    /// </summary>
    /// <param name="type">Window type to open</param>
    /// <param name="showOverlay">Show overlay component when opening wanted window</param>
    public static void CloseThanOpenWindow(WindowType type, bool showOverlay = true, bool closeButtonEnabled = true, bool animateOutro = true, bool skipAnimations = false, bool destroyWindow = true, bool forceUpdate = false)
    {
        if (Instance == null)
            return;

        // Three cases. If a manager window is open, it is closed and the new window opens from the
        // close callback; WindowClosed handlers are not run and stay attached. If only a canvas
        // window is open, a one-off open is added to its WindowClosed and then it is closed.
        // Otherwise the window opens at once.
        if (Instance.currentWindow != null)
        {
            Instance.XButton(animateOutro && !skipAnimations, false, () =>
            {
                Instance._OpenWindow(type, showOverlay, closeButtonEnabled);
            });
        }
        else if (current != null)
        {
            current.WindowClosed += (() =>
            {
                Instance._OpenWindow(type, showOverlay, closeButtonEnabled);
            });

            CloseCurrentCanvasWindow();
        }
        else
        {
            Instance._OpenWindow(type, showOverlay, closeButtonEnabled);
        }
    }

    /// <summary>
    /// Close current canvas window. Current canvas window typically is the windoow that is attached
    /// as trailer to some clover.
    /// </summary>
    public static void CloseCurrentCanvasWindow()
    {
        if (current != null)
        {
            current.CloseWindow();
            current = null;
        }
    }

    public static void OpenWindow(WindowType type, bool showOverlay = true, bool closeButtonEnabled = true, bool enableBackKeyListener = true)
    {
        if (Instance == null)
            return;
        // Turns off the back key handler only when asked; XButton turns it back on at the next
        // close.
        if (!enableBackKeyListener) GlobalVar.backKeyPressHandler.isKeyActive = false;

        Instance._OpenWindow(type, showOverlay, closeButtonEnabled);
    }

    public static void CloseWindow(bool animate = true, bool callOnWindowClosedHandlers = true, bool skipAnimations = false, bool destroyWindow = true)
    {
        if (Instance == null)
            return;

        // When skipAnimations is true the window closes at once, whatever animate says.
        Instance.XButton(animate && !skipAnimations, callOnWindowClosedHandlers);
    }

    public static void UpdateLayer(int layerNumber = -1)
    {
        if (Instance == null)
            return;

        // A value of -1 restores the layer saved in Start. The layer is written to the manager and
        // to every descendant, so UpdateLayer(5) puts the whole tree on 5.
        UpdateLayer(Instance.transform, (layerNumber == -1) ? Instance.defaultLayer : layerNumber);
    }

    public static void UpdateCamera(Camera cam)
    {
        if (Instance == null)
            return;

        Instance.canvas.worldCamera = cam;
    }

    public static bool ButtonsEnabled()
    {
        // True only when neither a manager window nor a canvas window is open, the inverse of
        // IsWindowOpened.
        if (Instance.currentWindow == null && current == null)
            return true;

        return false;
    }

    public static bool IsWindowOpened()
    {
        if (Instance.currentWindow == null && current == null)
            return false;

        return true;
    }

    public static bool AttachOnWindowClosedEvent(Action callback)
    {
        // Returns false when no manager window is open, so the caller knows nothing was queued; an
        // open canvas window does not count here.
        if (Instance == null || Instance.currentWindow == null)
            return false;

        Instance.WindowClosed += callback;
        return true;
    }

    public static bool AttachOnWindowOpenedEvent(Action callback)
    {
        // Allowed at any time; the handler runs once when the next Intro finishes.
        if (Instance == null)
            return false;

        Instance.OnWindowOpened += callback;
        return true;
    }

    public static bool AttachOnEscapePressedEvent(Action callback)
    {
        if (Instance == null || Instance.currentWindow == null)
            return false;

        Instance.OnEscapePressed += callback;
        return true;
    }

    public static Delegate[] GetOnWindowClosedEvents()
    {
        // Returns null, not an empty array, when no handler is attached.
        if (Instance == null || Instance.WindowClosed == null)
            return null;

        return Instance.WindowClosed.GetInvocationList();
    }

    public static void ClearOnWindowClosedEvents()
    {
        if (Instance == null)
            return;

        Instance.WindowClosed = null;
    }

    public static void SetWindowActive(bool isActive)
    {
        // Hides or shows only the frame graphic and the Outline part, leaving Inline and
        // Controller as they are; it needs the content to have an Outline part.
        if (Instance != null && Instance.currentWindow != null)
        {
            Instance.currentWindow.Components.WindowRenderer.gameObject.SetActive(isActive);
            Instance.currentWindow.Content.Outline.gameObject.SetActive(isActive);
            Instance.isInteractible = isActive;
        }
    }

    public static void PlayAnimation(string animationKey, Spine.AnimationState.StartEndDelegate callback = null)
    {
        if (Instance != null)
            Instance._PlayAnimation(animationKey, callback);
    }
    #region Methods

    /// <summary>
    /// Adds T to the open window's Controller part and does nothing when no window is open; the
    /// content needs a Controller part.
    /// </summary>
    public static void SetControllerScript<T>() where T : Component
    {
        if (Instance != null)
        {
            if (Instance.currentWindow != null)
            {
                if (Instance.currentWindow.Content != null)
                    Instance.currentWindow.Content.Controller.gameObject.AddComponent<T>();
            }
        }
    }

    /// <summary>
    /// Returns default(T), which is null for reference types, whenever any link from Instance down
    /// to the Controller part is missing.
    /// </summary>
    public static T GetControllerScript<T>()
    {
        if (Instance != null)
        {
            if (Instance.currentWindow != null)
            {
                if (Instance.currentWindow.Content != null)
                {
                    if (Instance.currentWindow.Content.Controller != null)
                        return Instance.currentWindow.Content.Controller.GetComponent<T>();
                }
            }
        }

        return default(T);
    }

    /// <summary>
    /// Every frame must share one layout: a root named by size that carries the AnimationGroup and
    /// a Window renderer child, and a window_bn child that holds CloseButton and Title. Close
    /// buttons start hidden.
    /// </summary>
    private void InitializeWindowComponents()
    {
        WindowComponents smallComponents = new WindowComponents();
        WindowComponents tallComponents = new WindowComponents();
        WindowComponents bigComponents = new WindowComponents();

        smallComponents.OutlineContentContainer = GlobalVar.GetChild(transform, "Small");
        tallComponents.OutlineContentContainer = GlobalVar.GetChild(transform, "Tall");
        bigComponents.OutlineContentContainer = GlobalVar.GetChild(transform, "Big");

        smallComponents.InlineContentContainer = GlobalVar.GetChild(smallComponents.OutlineContentContainer, "window_bn");
        tallComponents.InlineContentContainer = GlobalVar.GetChild(tallComponents.OutlineContentContainer, "window_bn");
        bigComponents.InlineContentContainer = GlobalVar.GetChild(bigComponents.OutlineContentContainer, "window_bn");

        smallComponents.CloseButton = GlobalVar.GetChild(smallComponents.InlineContentContainer, "CloseButton").gameObject;
        tallComponents.CloseButton = GlobalVar.GetChild(tallComponents.InlineContentContainer, "CloseButton").gameObject;
        bigComponents.CloseButton = GlobalVar.GetChild(bigComponents.InlineContentContainer, "CloseButton").gameObject;

        smallComponents.TitleText = GlobalVar.GetChild(smallComponents.InlineContentContainer, "Title").GetComponent<TextMesh>();
        tallComponents.TitleText = GlobalVar.GetChild(tallComponents.InlineContentContainer, "Title").GetComponent<TextMesh>();
        bigComponents.TitleText = GlobalVar.GetChild(bigComponents.InlineContentContainer, "Title").GetComponent<TextMesh>();
        
        smallComponents.CloseButton.SetActive(false);
        tallComponents.CloseButton.SetActive(false);
        bigComponents.CloseButton.SetActive(false);

        smallComponents.WindowRenderer = GlobalVar.GetChild(smallComponents.OutlineContentContainer, "Window").GetComponent<Renderer>();
        tallComponents.WindowRenderer = GlobalVar.GetChild(tallComponents.OutlineContentContainer, "Window").GetComponent<Renderer>();
        bigComponents.WindowRenderer = GlobalVar.GetChild(bigComponents.OutlineContentContainer, "Window").GetComponent<Renderer>();

        smallComponents.Animations = smallComponents.OutlineContentContainer.GetComponent<AnimationGroup>();
        tallComponents.Animations = tallComponents.OutlineContentContainer.GetComponent<AnimationGroup>();
        bigComponents.Animations = bigComponents.OutlineContentContainer.GetComponent<AnimationGroup>();

        windowComponents = new Dictionary<WindowSize, WindowComponents>();
        windowComponents[WindowSize.Small] = smallComponents;
        windowComponents[WindowSize.Tall] = tallComponents;
        windowComponents[WindowSize.Big] = bigComponents;
    }
    #endregion

    #region Button methods
    /// <summary>
    /// Parameterless overload for button use: an animated close that runs WindowClosed handlers.
    /// </summary>
    public void XButton()
    {
        XButton(true, true);
    }

    /// <summary>
    /// The back key is re-enabled and interaction cut off first, and attached objects are
    /// re-enabled at the end even while Outro is still playing. With animate, the frame is hidden
    /// and _CloseWindow runs from the Outro end callback on the Window object. With no window open,
    /// _PlayAnimation calls back at once, so the callback still runs.
    /// </summary>
    public void XButton(bool animate, bool callWindowsClosedHandlers, Action callback = null)
    {
        GlobalVar.backKeyPressHandler.isKeyActive = true;        
        isInteractible = false;


        if (animate)
        {
            _PlayAnimation("Outro", (state, trackIndex) =>
            {
                if (currentWindow != null)
                {
                    currentWindow.Components.WindowRenderer.enabled = false;
                    currentWindow.Components.CloseButton.SetActive(false);
                    currentWindow.Components.TitleText.transform.parent.gameObject.SetActive(false);
                    currentWindow.Components.TitleText.text = string.Empty;
                }
                _CloseWindow(callWindowsClosedHandlers, callback);
            }, new List<string>() {"Window"});
        }
        else
        {
            if (currentWindow != null)
            {
                currentWindow.Components.WindowRenderer.enabled = false;
                currentWindow.Components.CloseButton.SetActive(false);
                currentWindow.Components.TitleText.transform.parent.gameObject.SetActive(false);
                currentWindow.Components.TitleText.text = string.Empty;
            }
            _CloseWindow(callWindowsClosedHandlers, callback);
        }

        ToggleActiveAttachedObject.SetEnableAttachedObjects(true);
    }

    /// <summary>
    /// Pushes one back-key listener per open, which _CloseWindow removes. Without a close button,
    /// the back key only triggers the forbid response and does not close the window.
    /// </summary>
    private void enableEscape(bool closeButtonEnabled)
    {
        if (closeButtonEnabled)
            GlobalVar.backKeyPressHandler.PushListener(() => { CloseWindow(); }, BackKeyPressHandler.State.Window);
        else
            GlobalVar.backKeyPressHandler.PushListener(() => { BackKeyPressHandler.ForbidEscapeButton(); }, BackKeyPressHandler.State.Window);
    }

    private void _OpenWindow(WindowType type, bool showOverlay, bool closeButtonEnabled)
    {
        enableEscape(closeButtonEnabled);

        // Matched by text, so the entry's Type must equal type.ToString() exactly; if nothing
        // matches, the method returns without opening.
        Window window = Windows.Find(x => type.ToString().Equals(x.Type));
        if (window == null)
            return;

        WindowComponents components;
        if (!windowComponents.TryGetValue(window.Size, out components))
            return;

        components.WindowRenderer.enabled = true;
        components.CloseButton.SetActive(closeButtonEnabled);

        overlay.SetActive(showOverlay);
        // Centres the overlay on the camera in x and y; the Vector2 cast drops z, so the overlay's
        // z becomes 0.
        overlay.transform.position = (Vector2)canvas.worldCamera.transform.position;
        
        // The whole prefab is cloned, its parts are moved out below, and the emptied clone root is
        // destroyed afterwards.
        Transform content = Instantiate(window.Content);
        WindowContent currentContent = WindowContent.Create(content);

        currentWindow = new OpenedWindow(components, currentContent);

        // In grayscale mode a fixed layer number replaces the manager's own layer.
        int layer = gameObject.layer;
        if (GlobalVar.isGrayscale)
            layer = 32;


        if (!string.IsNullOrEmpty(window.TitleKey))
        {
            components.TitleText.transform.parent.gameObject.SetActive(true);
            components.TitleText.text = LocalisationController.getStringForCurrentLanguage(window.TitleKey);
        }
        else
        {
            components.TitleText.transform.parent.gameObject.SetActive(false);
        }


        // Inline sits in window_bn at unit scale, while Outline and Controller sit on the frame
        // root at scale 30. Each part takes the chosen layer and adds its AnimationGroupItems to
        // the list.
        if (currentContent.Inline != null)
        {
            currentContent.Inline.parent = components.InlineContentContainer;
            currentContent.Inline.localPosition = Vector3.zero;
            currentContent.Inline.localScale = new Vector3(1f, 1f, 1f);
            currentContent.Inline.name = "Inline";

            UpdateLayer(currentContent.Inline, layer);
            currentWindow.AnimationGroupItems.AddRange(currentContent.Inline.GetComponentsInChildren<AnimationGroupItem>());
        }

        if (currentContent.Outline != null)
        {
            currentContent.Outline.parent = components.OutlineContentContainer;
            currentContent.Outline.localPosition = Vector3.zero;
            currentContent.Outline.localScale = new Vector3(30f, 30f, 30f);
            currentContent.Outline.name = "Outline";

            UpdateLayer(currentContent.Outline, layer);
            currentWindow.AnimationGroupItems.AddRange(currentContent.Outline.GetComponentsInChildren<AnimationGroupItem>());
        }

        if (currentContent.Controller != null)
        {
            currentContent.Controller.parent = components.OutlineContentContainer;
            currentContent.Controller.localPosition = Vector3.zero;
            currentContent.Controller.localScale = new Vector3(30f, 30f, 30f);
            currentContent.Controller.name = "Controller";

            UpdateLayer(currentContent.Controller, layer);
            currentWindow.AnimationGroupItems.AddRange(currentContent.Controller.GetComponentsInChildren<AnimationGroupItem>());

            // If instantiated content contains component of type WindowWithTabs, we need to execute WindowWithTabs.SetActiveTab() for it.
            WindowWithTabs opened = currentContent.Controller.GetComponent<WindowWithTabs>();
            if (opened != null)
            {
                opened.SetActiveTab(type);
            }
        }

        Destroy(content.gameObject);

        // Items join the frame's AnimationGroup before Intro plays so they animate with it;
        // _CloseWindow unregisters this same list.
        currentWindow.AnimationGroupItems.ForEach(x => x.InjectAnimationGroup(components.Animations));
        components.Animations.PlayAnimation("Intro", false, false, true, (p1, p2) => 
        {
            // Interaction becomes possible only once Intro has finished.
            isInteractible = true;

            if (OnWindowOpened != null)
                OnWindowOpened();
            OnWindowOpened = null;
        });

        ToggleActiveAttachedObject.SetEnableAttachedObjects(false);

        // WindowAutoSet is initialised one frame later, after Unity's deferred Destroy of the
        // clone root has run.
        StartCoroutine(UpdateWindowAutoSet(components));
    }
    #endregion

    #region Action methods
    /// <summary>
    /// With nothing open, only the callback runs. Otherwise the order is fixed: the listener goes,
    /// WindowAutoSet is suspended, and items are unregistered before the content is destroyed.
    /// State is then reset, the callback runs and may open the next window, and only after that do
    /// the WindowClosed handlers fire.
    /// </summary>
    private void _CloseWindow(bool callWindowsClosedHandlers = true, Action callback = null)
    {
        if (currentWindow == null)
        {
            if (callback != null)
                callback();

            return;
        }

        GlobalVar.backKeyPressHandler.RemoveListener();
        OnEscapePressed = null;

        WindowAutoSet auto = currentWindow.Components.WindowRenderer.GetComponent<WindowAutoSet>();
        if (auto != null)
            auto.suspend();

        currentWindow.AnimationGroupItems.ForEach(x => currentWindow.Components.Animations.UnregisterAnimationGroupItem(x));
        currentWindow.Content.Destroy();
        currentWindow = null;

        overlay.SetActive(false);
        ReleaseButtonActions();

        if (callback != null)
            callback();

        if (WindowClosed != null && callWindowsClosedHandlers)
        {
            // Invoke all current events. Current event that is killing current window, should be removed from WindowClosed.
            var events = GetOnWindowClosedEvents();
            // Cleared before invoking so that a handler which attaches new handlers only adds them
            // for the next close and does not rerun this batch.
            WindowClosed = null;
            foreach (var e in events)
                e.DynamicInvoke();
        }
    }

    private void _PlayAnimation(string animationKey, Spine.AnimationState.StartEndDelegate callback, List<string> callbackObjectsNames = null)
    {
        if (currentWindow != null)
        {
            // The loop flag is false only for Intro. With no window open, the callback gets a null
            // state and track 0 at once, so close paths still finish.
            bool loop = animationKey.Equals("Intro") ? false : true;
            Debug.Log("Plays animation " + animationKey);
            currentWindow.Components.Animations.PlayAnimation(animationKey, false, loop, false, callback, callbackObjectsNames, false);
        }
        else if (callback != null)
            callback(null, 0);
    }
    #endregion

    #region Private methods
    /// <summary>
    /// The first caller gets true and blocks later callers until ReleaseButtonActions runs, which
    /// every real _CloseWindow does.
    /// </summary>
    public bool AquireWindowButtonAction()
    {
        if (buttonActionsEnabled) {
            buttonActionsEnabled = false;
            return true;
        }

        return false;
    }

    public void ReleaseButtonActions() { buttonActionsEnabled = true; }

    bool buttonActionsEnabled = true;

    /// <summary>
    /// Aspect above 1 is landscape: 1920/1080 ≈ 1.78 matches height (1), while portrait 0.56
    /// matches width (0). Falls back to the main camera when none is set.
    /// </summary>
    private void UpdateScreenRotation()
    {
        if (currentWindow != null)
        {
            if (canvas.worldCamera == null)
                canvas.worldCamera = Camera.main;

            isLandscape = canvas.worldCamera.aspect > 1f;
            canvasScaler.matchWidthOrHeight = isLandscape ? 1f : 0f;
        }
    }

    /// <summary>
    /// Recursive, so every descendant receives the layer.
    /// </summary>
    private static void UpdateLayer(Transform t, int layerNumber)
    {
        t.gameObject.layer = layerNumber;

        foreach (Transform child in t)
            UpdateLayer(child, layerNumber);
    }

    private IEnumerator UpdateWindowAutoSet(WindowComponents components)
    {
        yield return null;

        WindowAutoSet auto = components.WindowRenderer.GetComponent<WindowAutoSet>();
        if (auto != null)
            auto.initialize();
    }
    #endregion
}
