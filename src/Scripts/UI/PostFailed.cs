/*
 * Drives the window shown when a level is failed. Initialize fills in its texts and, if the player
 * is logged in to Facebook, requests top friends' pictures. The retry and X buttons each play an
 * animation chain whose end handlers do the follow-up work. Retry reloads the game when lives
 * remain and otherwise opens a no-more-lives window that leads back to the map; both branches
 * raise WindowClosed.
 */
using Activities;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PostFailed : MonoBehaviour
{
    public event GlobalVar.WindowClosedHandler WindowClosed;
    public GameObject NoMoreLivesPrefab;
    public Transform DisconnectedFromFBPrefab;

    /// <summary>
    /// Set by Initialize and read by the retry path, so Initialize must run before RetryButton.
    /// </summary>
    int level;

    void Start()
    {
        GetComponent<AnimationGroup>().PlayAnimation("Intro", false, true, true, null, null, false);
    }

    public void Initialize(int level, string levelText, string taskText, string scoreText)
    {
        this.level = level;

        GlobalVar.GetChild(this.transform, "LevelText").GetComponent<TextMesh>().text = levelText;
        GlobalVar.GetChild(this.transform, "TaskText").GetComponent<TextMesh>().text = taskText;
        GlobalVar.GetChild(this.transform, "ScoreText").GetComponent<TextMesh>().text = scoreText;

        ObtainHighScoreImages(level);
    }



    public void RetryButton()
    {
        GetComponent<AnimationGroup>().PlayAnimation("RetryButtonPressed", false, true, true, RetryPressEnd, null, false);
    }

    private void RetryPressEnd(Spine.AnimationState state, int trackIndex)
    {
        // Each end handler removes itself from state.End, so it runs only once per press.
        state.End -= RetryPressEnd;
        GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, RetryWindowOutroEnd, new List<string> { "Window_Small" }, false);
    }

    private void RetryWindowOutroEnd(Spine.AnimationState state, int trackIndex)
    {
        state.End -= RetryWindowOutroEnd;
        GlobalVar.isRetryKeyPressed = true;

        // Passes the stored level minus one, so level 5 passes 4.
        GlobalVar.levelInit(level - 1);

        if (GameStateSaver.current.savedProperties.lives != 0)
        {

            LoadingScreenManager.Activate();

            Application.LoadLevel("TransferToGame");
        }
        else
        {
            GameObject win = (GameObject)Instantiate(NoMoreLivesPrefab);

            win.name = "NoMoreLives";
            // Assigning transform.parent keeps the world transform, which would change localScale,
            // so the prefab's own scale is saved and then restored.
            var traseform = win.transform.localScale;
            win.transform.parent = this.transform.parent;
            win.transform.localScale = traseform;
            NoMoreLivesUI noMoreLives = win.GetComponent<NoMoreLivesUI>();
            noMoreLives.WindowClosed += () =>
            {
                LoadingScreenManager.Activate();

                Application.LoadLevel("TransferToMap");
            };
            noMoreLives.FacebookNotLoggedInHandler = OpenDisconnectedFromFBWindow;

            GlobalVar.clearAllVectors();
        }

        // Raised on both branches before the Interface and PostGame objects are destroyed.
        if(WindowClosed != null)
            WindowClosed();

        Destroy(GameObject.Find("Interface"));
        Destroy(GameObject.Find("PostGame"));
    }
    public void XButton()
    {
        GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, XWindowOutroEnd, new List<string> { "Window_Small" }, false);
    }

    public void XWindowOutroEnd(Spine.AnimationState state, int trackIndex)
    {
		// Unlike retry, closing with X destroys nothing here; it only clears state and raises
		// WindowClosed.
		GlobalVar.clearAllVectors();

        if (WindowClosed != null)
            WindowClosed();
    }

    public void OnNoMoreGoldHandler(Action callback)
    {
		WindowsManager.OpenWindow (WindowType.Store, true, true);
        // Once the store window closes, the loading screen shows and the map scene loads.
        WindowsManager.AttachOnWindowClosedEvent (delegate {
            LoadingScreenManager.Activate ();
            Application.LoadLevel ("TransferToMap");
        });
    }

    void OpenDisconnectedFromFBWindow()
    {
        Transform win = (Transform)Instantiate(DisconnectedFromFBPrefab);
        win.GetComponent<InfoWindow>().WindowClosed += delegate
        {
            LoadingScreenManager.Activate();
            Application.LoadLevel("TransferToMap");
        };

        // Attached objects are disabled while this window is open; closing it loads the map.
        ToggleActiveAttachedObject.SetEnableAttachedObjects(false);
    }

    void ObtainHighScoreImages(int level)
    {
        // No picture request is made without a Facebook login.
        if (FBControl.Instance.IsLoggedIn())
        {
            SocialActivities.Instance.FB_GetTopFriendsPictures(level, 3, 165, 161, SetHighScoreImages);
        }
    }

    void SetHighScoreImages(string requestID, TopFriendsPicturesResult topFriendsPictures, JobTerminationCode jobTerminationCode)
    {
        if (topFriendsPictures == null)
            return;
    }
}
