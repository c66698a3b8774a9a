/*
 * Runs one mini-game session on top of the current scene. StartGame remembers the main camera and
 * switches to the game camera, hides unrelated canvases, and starts the Grid after two frames.
 * When the Grid signals its end, EndGame adds the earned gold to the save and restores the hidden
 * canvases. About 2.5 seconds later it switches the cameras back and passes the results to the
 * stored callback. StartGame must run before EndGame, because mainCamera, gridScript and canvases
 * are first set on the start path.
 */
using System;
using System.Collections;
using UnityEngine;
using TOT.Animations;

namespace TOT{

    public class Manager : MonoBehaviour
    {
        public Camera totCamera;
        public bool startGame;
        public GameObject TOT;
        Grid gridScript;
        private Camera mainCamera;
        /// <summary>
        /// Holds the canvases hidden by DisableCanvases so EnableCanvases reactivates that same
        /// set; it stays null until DisableCanvases has run.
        /// </summary>
        IEnumerable canvases;
        TOTAnimCtrlUI totAnimCtrl;
        private bool started;
        public UnityEngine.UI.Button pauseButton;
        public UnityEngine.UI.Button rulesButton;
        /// <summary>
        /// Invoked once with the earned gold and the card-opened flag, then cleared so a later end
        /// does not report again.
        /// </summary>
        Action<int , bool> endGameCallback;
        void Awake()
        {
            totAnimCtrl = transform.FindChild("root").FindChild("HUD").FindChild("Score").
                GetComponent<TOTAnimCtrlUI>();
        }
        void Start()
        {
            
            // Passing the component keeps its whole GameObject alive across scene loads.
            DontDestroyOnLoad(this);
        }
        void disableButtons()
        {
            pauseButton.enabled = rulesButton.enabled = false;
            // Turning off blocksRaycasts on the grid's CanvasGroup stops input reaching the board
            // while an overlay is open.
            transform.FindChild("root/HUD/Viewport/Grid").GetComponent<CanvasGroup>().blocksRaycasts = false;
        }

        void enableButtons()
        {
            pauseButton.enabled = rulesButton.enabled = true;
            transform.FindChild("root/HUD/Viewport/Grid").GetComponent<CanvasGroup>().blocksRaycasts = true;
            transform.FindChild("root/Background").GetComponent<BackgroundController>().activateTrail();
        }
        public void SettingsPressed()
        {
            totAnimCtrl.playPauseButtonAnim();
            transform.FindChild("root").FindChild("Background").GetComponent<BackgroundController>().deactivateTrail();
            WindowsManager.UpdateLayer(LayerMask.NameToLayer("TOTPuzzle"));
            // The layer reset is attached before the window opens, and enableButtons after, so
            // both handlers are queued for the close of this settings window.
            WindowsManager.AttachOnWindowClosedEvent(() =>
            {
            
                WindowsManager.UpdateLayer(-1);
            });
            SettingsUI.GameIsActive = SettingsType.ActiveTOT;
            WindowsManager.OpenWindow(WindowType.Settings, true, true);
            WindowsManager.AttachOnWindowClosedEvent(enableButtons);
            disableButtons();
        }

        public void StartGame(Action<int , bool> endGameCalback)
        {
            // The pause button stays disabled until 0.2 s after the grid starts, and ShowRules
            // checks this flag, so rules cannot open during that start-up gap.
            pauseButton.enabled = false;
            endGameCallback = endGameCalback;
            started = true;
            this.GetComponent<AudioListener>().enabled = true;

            TOT.SetActive(true);

            // Stored so lateDisableTOT can make this camera current again.
            mainCamera = Camera.main;
            Camera.SetupCurrent(totCamera);
            mainCamera.gameObject.SetActive(false);
            totCamera.gameObject.SetActive(true);

            StartCoroutine(OnGameStart());
            SettingsUI.GameIsActive = SettingsType.ActiveTOT;
            WindowsManager.UpdateCamera(totCamera);
           
        }

        public void ShowRules()
        {
            // pauseButton.enabled serves as the "no overlay open" test, so rules do not open over
            // settings or over themselves.
            if(pauseButton.enabled)
            {
                totAnimCtrl.playRulesButtonAnim();
                BackgroundController.instance.showRulesWindow();
                disableButtons();
            }
        }
        public void HideRules()
        {
            BackgroundController.instance.hideRulesWindow();
            enableButtons();
        }

        public void EndGame(GameObject go)
        {
            started = false;
            // The camera switch and callback wait 2.5 s in the coroutine, while the gold save in
            // OnGameEnd below happens at once.
            StartCoroutine(lateDisableTOT());
            // Each cleanup is wrapped so that an exception is only logged and OnGameEnd still
            // runs.
            try
            {
                Destroy(go);
            }
            catch { Debug.Log("No settings opened"); }
            try
            {
                transform.FindChild("root").FindChild("Background").
                    FindChild("SmokeScreen").GetComponent<Effects.SmokeScreen>().cancelTween();
            }
            catch { Debug.Log("Can't cancel Tween"); }
           
            OnGameEnd(null);
        }
        public IEnumerator OnGameStart()
        {
            this.DisableCanvases();

            gridScript = this.TOT.GetComponentInChildren<Grid>();
            // The grid's end argument is ignored; EndGame runs with no window to destroy.
            gridScript.OnGameEnded += (cb) => { this.EndGame(null); };

            yield return new WaitForEndOfFrame();
            // The grid starts only after two frames have completed since TOT was activated.
            yield return new WaitForEndOfFrame();

            gridScript.StartGame();
            yield return new WaitForSeconds(0.2f);
            pauseButton.enabled = true;
            
        }

        IEnumerator lateDisableTOT()
        {
            yield return new WaitForSeconds(2.5f); 
            this.TOT.SetActive(false);

            totCamera.gameObject.SetActive(false);
            mainCamera.gameObject.SetActive(true);

            this.GetComponent<AudioListener>().enabled = false;
            Camera.SetupCurrent(mainCamera);
            SettingsUI.GameIsActive = SettingsType.InactiveGame;
            if (endGameCallback != null)
            {
                // gridScript still holds this session's totals after the delay, so they are read
                // here.
                endGameCallback(gridScript.EarnedGold, gridScript.swineyCardOpened);
                endGameCallback = null;
            }

            WindowsManager.UpdateLayer(-1);
            WindowsManager.UpdateCamera(mainCamera);
        }

        void OnGameEnd(Action clb)
        {
            // EarnedGold is added to the saved total, for example 120 saved plus 30 earned gives
            // 150, and then the save is written.
            GameStateSaver.current.savedProperties.cloverGold += gridScript.EarnedGold;
            SaveLoad.Save();
            this.EnableCanvases();
        }

        void DisableCanvases()
        {
            canvases = GameObject.FindObjectsOfType<Canvas>();
            foreach (Canvas c in canvases)
            {
                // Canvases inside this object, or directly under a parent named WindowsManager,
                // stay visible. All others, including root canvases, are turned off.
                if (!c.transform.IsChildOf(this.transform) && (c.transform.parent == null || !c.transform.parent.name.Equals("WindowsManager")))
                    c.gameObject.SetActive(false);
            }
        }

        void EnableCanvases()
        {
            foreach (Canvas c in canvases)
            {
                // Skips canvases destroyed during the game, since Unity's null comparison treats
                // destroyed objects as null.
                if (c != null)
                {
                    if (!c.transform.IsChildOf(this.transform) && (c.transform.parent == null || !c.transform.parent.name.Equals("WindowsManager")))
                        c.gameObject.SetActive(true);
                }
            }
        }
    
    }

}
