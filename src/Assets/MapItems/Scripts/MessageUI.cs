/*
 * Shows one social request message (a gift, an ask for help, a prompt to like or subscribe) and
 * carries out its effect when the player acts on it. Initialize stores the request data and sets
 * up the card's texts, image and action button. A click either hands off to an external callback
 * or goes straight to Process. Process may send a reply request, then CloseMessage drops the
 * request from the saved game state, and DestroySelf grants any reward. DestroySelf then notifies
 * the callback and the closed event and removes the GameObject, so every handled message ends with
 * the object destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class MessageUI : MonoBehaviour
{
    /// <summary>
    /// Raised once, just before the GameObject is destroyed, with the closing instance.
    /// </summary>
    public delegate void MessageClosed(MessageUI message);

    public event MessageClosed MessageClosedEvent;

    /// <summary>
    /// Used for the optional click handler and for the optional callback given to Process, which
    /// fires after the message has been handled.
    /// </summary>
    public delegate void MessageActionCallback(MessageUI message);

    public Text actionButtonText;
    public Texture likeUsButtonTexture;
    public GameObject xButton;
    /// <summary>
    /// Passed to SocialActivities.FB_Like when a LikeUs message is acted on.
    /// </summary>
    public Transform likeUsPrizeInitializer;

    String id;
    String friendID;

    public string FriendID { get { return friendID; } }

    /// <summary>
    /// Chooses the button label, whether a reply is sent, and which reward DestroySelf grants.
    /// </summary>
    FacebookRequestType type;
    /// <summary>
    /// Left untyped. It is unboxed as an int for RampKeyGift and the daily gift types, and
    /// forwarded unchanged as the payload of RampKeyAquired and DailyGift replies.
    /// </summary>
    object requestValue;
    /// <summary>
    /// Set only by Process; DestroySelf grants rewards only while it is true.
    /// </summary>
    bool processing;
    /// <summary>
    /// When set, ButtonClicked gives control to this callback instead of calling Process.
    /// </summary>
    MessageActionCallback buttonClickedCallback;
    MessageActionCallback messageProcessedCallback;

    /// <summary>
    /// Types the player can accept. IsAcceptable reads this set. It also selects the Accept label,
    /// but the two Aquired types are tested first and get Send instead.
    /// </summary>
    private static readonly HashSet<FacebookRequestType> acceptableMessages = new HashSet<FacebookRequestType>
    {
        FacebookRequestType.LifeGift,
        FacebookRequestType.SetOfLivesGift,
        FacebookRequestType.ClashModeDefuserGift,
        FacebookRequestType.LifeAquired,
        FacebookRequestType.RampKeyAquired,
        FacebookRequestType.RampKeyGift,
        FacebookRequestType.DailyGift,
        FacebookRequestType.DailyGiftReturned
    };

    /// <summary>
    /// Types that IsOfflineType reports; the static overload lets callers classify a type without
    /// an instance.
    /// </summary>
    private static readonly HashSet<FacebookRequestType> offlineMessages = new HashSet<FacebookRequestType>
    {
        FacebookRequestType.LifeGift,
        FacebookRequestType.SetOfLivesGift,
        FacebookRequestType.RampKeyGift,
        FacebookRequestType.ScratchCardGift,
        FacebookRequestType.DailyGift,
        FacebookRequestType.DailyGiftReturned,
        FacebookRequestType.LikeUs,
        FacebookRequestType.SubscribeToCP
    };

    /// <summary>
    /// Needs child objects named Title, Description, Image and ActionButton, and non-null title and
    /// description, because both are upper-cased. When buttonEnabled is false the action button is
    /// hidden and only the X button can dismiss the card.
    /// </summary>
    public void Initialize(String id, String friendID, string title, string description, FacebookRequestType type, Texture image, MessageActionCallback buttonClickedCallback, object requestValue, bool buttonEnabled)
    {
        this.id = id;
        this.friendID = friendID;
        this.type = type;
        this.buttonClickedCallback = buttonClickedCallback;
        this.requestValue = requestValue;

        transform.FindChild("Title").GetComponent<Text>().text = title.ToUpper();
        transform.FindChild("Description").GetComponent<Text>().text = description.ToUpper();
        transform.FindChild("Image").GetComponent<RawImage>().texture = image;

        // Like and subscribe prompts cannot be dismissed with X, so the action button is the only
        // way out.
        if(type == FacebookRequestType.LikeUs || type == FacebookRequestType.SubscribeToCP)
        {
            xButton.SetActive(false);
        }

        Transform button = transform.FindChild("ActionButton");

        if (buttonEnabled)
        {
            RectTransform rt = button.GetComponent<RectTransform>();
            RawImage bi = rt.GetComponent<RawImage>();

            // This branch order matters: LifeAquired and RampKeyAquired are also in
            // acceptableMessages and would otherwise get the Accept label.
            if (type == FacebookRequestType.LifeAquired || type == FacebookRequestType.RampKeyAquired)
            {
                actionButtonText.text = LocalisationController.getStringForCurrentLanguage(MessagesKeys.Messages_SendButton.ToString());
            }
            else if (acceptableMessages.Contains(type) || type == FacebookRequestType.ScratchCardGift)
            {
                actionButtonText.text = LocalisationController.getStringForCurrentLanguage(MessagesKeys.Messages_AcceptButton.ToString());
            }
            else if(type == FacebookRequestType.LikeUs)
            {
                actionButtonText.text = LocalisationController.getStringForCurrentLanguage(MessagesKeys.Messages_LikeButton.ToString());
                bi.texture = likeUsButtonTexture;
            }
            else if (type == FacebookRequestType.SubscribeToCP)
            {
                actionButtonText.text = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Yes.ToString());
                bi.texture = likeUsButtonTexture;
            }
            else if (type == FacebookRequestType.ClashModeMissionSuccessfull)
            {
                actionButtonText.text = "choose reward";
                actionButtonText.transform.localScale = new Vector3(0.0043f, 0.0043f);
                actionButtonText.transform.localPosition = new Vector3(-1.23f, 0.18f);
            }
            else if (type == FacebookRequestType.ClashModeMissionFailed)
            {
                actionButtonText.text = "view message";
                actionButtonText.transform.localScale = new Vector3(0.0043f, 0.0043f);
                actionButtonText.transform.localPosition = new Vector3(-1.23f, 0.18f);
            }
            else
            {
                actionButtonText.text = LocalisationController.getStringForCurrentLanguage(MessagesKeys.Messages_SendButton.ToString());
            }
        }
        else
        {
            button.gameObject.SetActive(false);
        }
    }

    public String GetID()
    {
        return id;
    }

    public bool IsAcceptable()
    {
        return acceptableMessages.Contains(type);
    }

    public bool IsOfflineType()
    {
        return IsOfflineType(type);
    }

    public static bool IsOfflineType(FacebookRequestType type)
    {
        return offlineMessages.Contains(type);
    }

    public void ButtonClicked()
    {
        // Disables the button before acting so a second click cannot process the message twice.
        transform.FindChild("ActionButton").GetComponent<Button>().enabled = false;

        if (buttonClickedCallback != null)
        {
            buttonClickedCallback.Invoke(this);
        }
        else
        {
            Process();
        }
    }

    public void Process()
    {
        Process(null);
    }

    /// <summary>
    /// The callback is stored and invoked at the end of DestroySelf. The three reply types build a
    /// one-entry request to the friend, sent from the current Facebook user. Any exception while
    /// building or sending the request is logged, and the message is still closed, because
    /// CloseMessage runs after every branch.
    /// </summary>
    public void Process(MessageActionCallback callback)
    {
        processing = true;
        messageProcessedCallback = callback;

        // Someone asked for a life: reply with a LifeGift.
        if (type == FacebookRequestType.LifeAquired)
        {
            try
            {
                Dictionary<String, FacebookRequest> requests = new Dictionary<String, FacebookRequest>();
                requests.Add(friendID, new FacebookRequest(FacebookRequestType.LifeGift, Facebook.Unity.AccessToken.CurrentAccessToken.UserId, null));

                ParseBridge.Instance.sendFBRequests(requests, sendLifeRequestCallback);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        else if (type == FacebookRequestType.RampKeyAquired)
        {
            try
            {
                Dictionary<String, FacebookRequest> requests = new Dictionary<String, FacebookRequest>();
                requests.Add(friendID, new FacebookRequest(FacebookRequestType.RampKeyGift, Facebook.Unity.AccessToken.CurrentAccessToken.UserId, requestValue));

                ParseBridge.Instance.sendFBRequests(requests, sendRampKeyRequestCallback);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        else if (type == FacebookRequestType.DailyGift)
        {
            try
            {
                Dictionary<string, FacebookRequest> requests = new Dictionary<string, FacebookRequest>();
                requests.Add(friendID, new FacebookRequest(FacebookRequestType.DailyGiftReturned, Facebook.Unity.AccessToken.CurrentAccessToken.UserId, requestValue));

                ParseBridge.Instance.sendFBRequests(requests, sendGiftRequestCallback);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // Runs before the network reply returns, so the card is gone before any result arrives.
        CloseMessage();
    }

    /// <summary>
    /// Called when the send finishes, possibly off Unity's main thread. The work is queued onto the
    /// main thread because it touches UI and game objects.
    /// </summary>
    public void sendLifeRequestCallback(String[] friendIDs, GameObject go)
    {
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
        {
            sendLifeRequestMainThreadCallback(friendIDs);
        }
        );
    }

    void sendLifeRequestMainThreadCallback(String[] friendIDs)
    {
        // An empty result means the request was not sent, so the disconnected-from-internet window
        // is shown instead.
        if (friendIDs.Length > 0)
            SocialActivities.Instance.FB_SendLife(friendIDs[0],null);
        else
            WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet, true, true);
    }

    public void sendRampKeyRequestCallback(String[] friendIDs, GameObject go)
    {
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
        {
            sendRampKeyRequestMainThreadCallback(friendIDs);
        }
        );
    }

    void sendRampKeyRequestMainThreadCallback(String[] friendIDs)
    {
        if (friendIDs.Length > 0)
            SocialActivities.Instance.FB_SendRampKey(friendIDs[0],null);
        else
            WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet, true, true);
    }

    void sendGiftRequestCallback(String[] friendIDs, GameObject go)
    {
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
        {
            sendGiftRequestMainThreadCallback(friendIDs);
        }
        );
    }

    void sendGiftRequestMainThreadCallback(String[] friendIDs)
    {
        // Unlike the life and ramp key replies, this passes the whole ID array rather than only
        // the first entry.
        if (friendIDs.Length > 0)
            SocialActivities.Instance.FB_SendGift(friendIDs,null);
        else
            WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet, true, true);
    }

    /// <summary>
    /// Requests created locally are removed from localFacebookRequests. Any other request is
    /// recorded in deletedFacebookRequestIDs and removed from facebookRequests, so it is tracked as
    /// deleted. The list is created on first use.
    /// </summary>
    void CloseMessage()
    {
        if (GameStateSaver.current.savedProperties.deletedFacebookRequestIDs == null)
        {
            GameStateSaver.current.savedProperties.deletedFacebookRequestIDs = new List<string>();
        }

        FacebookRequest request = GameStateSaver.current.savedProperties.localFacebookRequests.Find(x => x.RequestID == id);

        if (request == null)
        {
            GameStateSaver.current.savedProperties.deletedFacebookRequestIDs.Add(id);
            GameStateSaver.current.savedProperties.facebookRequests.Remove(id);
        }
        else
        {
            GameStateSaver.current.savedProperties.localFacebookRequests.Remove(request);
        }

        // Saving here persists the removal before DestroySelf changes any reward counters; each
        // reward branch then saves again.
        SaveLoad.Save();
        DestroySelf();
    }

    void DestroySelf()
    {
        if (processing)
        {
            if (type == FacebookRequestType.LifeGift)
            {
                // A single life is added only when the count is not exactly 5; for example, at 4
                // it becomes 5 and at 5 nothing is added.
                if (GameStateSaver.current.savedProperties.lives != 5)
                {
                    GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "lives", "LifeGift");
                    GameStateSaver.current.savedProperties.lives++;
                    SaveLoad.Save();
                }
            }
            else if (type == FacebookRequestType.SetOfLivesGift)
            {
                GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 5, "lives", "SetOfLivesGift");
                // Sets lives to 5 rather than adding 5, so a player at 3 ends at 5.
                GameStateSaver.current.savedProperties.lives = 5;
                SaveLoad.Save();
            }
            else if (type == FacebookRequestType.ScratchCardGift)
            {
                // Closes the current window before starting the scratch card.
                WindowsManager.CloseWindow(false, true);
                ScratchCardController.StartScratchCard();
            }
            else if (type == FacebookRequestType.ClashModeDefuserGift)
            {
                GameStateSaver.current.savedProperties.clashModeDefuseKitCount++;
                SaveLoad.Save();
            }
            else if (type == FacebookRequestType.RampKeyGift)
            {
                try
                {
                    // The key counts only when its value matches the active ramp's identifier. It
                    // is stored under the sender's ID, so a second key from the same friend
                    // overwrites the first. A bad cast or missing data is caught and only its
                    // message is logged.
                    if ((int)requestValue == GameStateSaver.current.savedProperties.rampInfo.identifier)
                    {
                        if (GameStateSaver.current.savedProperties.rampInfo.isActive)
                        {
                            GameStateSaver.current.savedProperties.rampInfo.unlockKeys[friendID] = (int)requestValue;
                            SaveLoad.Save();
                            Debug.Log("Ramp key accepted");
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug.Log(e.Message);
                }
            }
            else if (type == FacebookRequestType.LikeUs)
            {
                // The handler is attached before the window closes, so FB_Like runs once the
                // window has closed.
                WindowsManager.AttachOnWindowClosedEvent(() => 
                {
                    SocialActivities.Instance.FB_Like(likeUsPrizeInitializer);
                });

                WindowsManager.CloseWindow(true, true);
            }
            else if (type == FacebookRequestType.SubscribeToCP)
            {
                // Subscribes only if the connection check succeeds; otherwise the disconnected
                // window is shown.
                ConnectionChecker.instance.InvokeCheckInternetConnection(() =>
                {
                    SocialActivities.Instance.FB_SubscribeToCP();
                },() => 
                {
                    WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet,true, true);
                });
            }
            else if ((type == FacebookRequestType.DailyGift) || (type == FacebookRequestType.DailyGiftReturned))
            {
                // requestValue picks the item: 0 fills lives to 5, and 1 to 8 each add one to a
                // booster counter. Any other value grants nothing. This cast has no try block, so
                // a value that is not a boxed int throws out of DestroySelf before the callbacks
                // and Destroy.
                int np = (int)requestValue;
                switch (np)
                {
                    case 0:
                        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 5, "lives", "SetOfLivesGift");
                        GameStateSaver.current.savedProperties.lives = 5;
                        SaveLoad.Save();
                        break;
                    case 1:
                        GameStateSaver.current.savedProperties.shuffleCount++;
                        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "shuffleCount", "ShufflerGift");
                        SaveLoad.Save();
                        break;
                    case 2:
                        GameStateSaver.current.savedProperties.changeCloversCount++;
                        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "changeCloversCount", "SwapperGift");
                        SaveLoad.Save();
                        break;
                    case 3:
                        GameStateSaver.current.savedProperties.removeOneCloverCount++;
                        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "removeOneCloverCount", "ShowelGift");
                        SaveLoad.Save();
                        break;
                    case 4:
                        GameStateSaver.current.savedProperties.removeColorCount++;
                        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "removeColorCount", "TrimmerGift");
                        SaveLoad.Save();
                        break;
                    case 5:
                        GameStateSaver.current.savedProperties.removeObstaclesCount++;
                        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "removeObstaclesCount", "BarrowGift");
                        SaveLoad.Save();
                        break;
                    case 6:
                        GameStateSaver.current.savedProperties.fiveMoreCount++;
                        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "fiveMoreCount", "PlusFiveGift");
                        SaveLoad.Save();
                        break;
                    case 7:
                        GameStateSaver.current.savedProperties.fivePowerCount++;
                        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "fivePowerCount", "PowerFiveGift");
                        SaveLoad.Save();
                        break;
                    case 8:
                        GameStateSaver.current.savedProperties.clowneyCount++;
                        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "clowneyCount", "ClowneyGift");
                        SaveLoad.Save();
                        break;
                }
            }
        }

        // The processed callback runs before the closed event. Both receive this instance while it
        // is still alive, because Unity's Destroy takes effect only after the current frame's
        // update.
        if (messageProcessedCallback != null)
        {
            messageProcessedCallback.Invoke(this);
        }

        if (MessageClosedEvent != null)
        {
            MessageClosedEvent.Invoke(this);
        }

        Destroy(gameObject);
    }
}
