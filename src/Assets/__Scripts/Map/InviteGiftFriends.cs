/*
 * Drives the social window's three tabs: inviting Facebook friends, sending the daily gift, and
 * showing pending messages. SetActiveTab must run before Start, which opens the chosen tab; after
 * that the tab buttons call the show methods. Each show method toggles panels and tab textures and
 * rebinds the single shared action button to the handler for that tab. Friend lists load on the
 * first visit to a tab while logged in, or in Awake if already logged in. Sending a gift is
 * finished only after both the Parse request callback and the window-close event have arrived,
 * which the two flags record.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Spine;
using System.Linq;
using System.ComponentModel;
using Facebook.Unity;
using GameAnalyticsSDK;
using Parse;

public class InviteGiftFriends : WindowContent, WindowWithTabs
{
    // Public elements
    public GameObject inviteFriendsPanel, sendGiftPanel, messagesPanel;
    public GameObject invFriendsLoggedIn, invFriendsLoggedOut;
    public GameObject sendGiftLoggedIn, sendGiftLoggedOut;
    public RawImage inviteFriendsImg, sendGiftImg, messagesImg;
    public Button inviteFriendsBtn, sendGiftBtn, messagesBtn;

    public TextMesh messagesCountText;
    public GameObject MsgsController;
    /// <summary>
    /// Texture pairs for the tab images: index 0 is the inactive look and index 1 the selected
    /// look.
    /// </summary>
    public Texture[] inviteFriendsOnOff, sendGiftOnOff, messagesOnOff;

    public Checkbox selectAllCheckbox;

    [Header("Buttons")]
    public GameObject actionButtonVisible;
    public Button actionButton;
    public GameObject connectButton;

    public List<DailyGiftData> GiftData;
    public Text giftDescriptionText;

    // Private elements
    FriendsList currentFriendsList;
    FriendsList inviteFriendsList;
    FriendsList sendGiftFriendsList;

    TextMesh giftsCount;
    UnityEngine.Animation zeroGiftsAnim;
    int giftID;
    /// <summary>
    /// Parent of the gift icon and name; hidden until InitializeGift has a gift id.
    /// </summary>
    Transform giftInfoTransform;
    /// <summary>
    /// These four flags coordinate the gift-sending flow. The first two must both be true before
    /// FinalizeSendGiftAction does anything; the last two pick the follow-up window.
    /// </summary>
    bool giftWindowClosed;
    bool giftParseCallback;
    bool giftLimitReached;
    bool giftNoInternet;

    /// <summary>
    /// Tab requested from outside through SetActiveTab, while currentTab records what is on screen
    /// and is used by refreshCurrentPanel.
    /// </summary>
    WindowType tab;
    Tab currentTab;
    bool invFriendsLoaded = false;
    bool sendGiftLoaded = false;

    public void SetActiveTab(WindowType type)
    {
        this.tab = type;
    }

    void ActivateTab()
    {
        // Only these two window types open a tab; any other value leaves the panels unchanged.
        switch (this.tab)
        {
            case WindowType.InviteOrGiftFriends:
                this.showInviteFriendsPanel();
                break;
            case WindowType.Messages:
                this.showMessagesPanel();
                break;
        }
    }

    void Awake()
    {
        inviteFriendsList = this.inviteFriendsPanel.transform.GetChild("FriendsList").GetComponent<FriendsList>();

        sendGiftFriendsList = this.sendGiftPanel.transform.GetChild("FriendsList").GetComponent<FriendsList>();
        this.giftInfoTransform = this.sendGiftPanel.transform.GetChild("GiftInfo");
        this.giftInfoTransform.gameObject.SetActive(false);
        this.giftsCount = this.sendGiftPanel.transform.GetChild("GiftsLeftText").GetComponent<TextMesh>();
        this.zeroGiftsAnim = this.giftsCount.transform.parent.GetComponent<UnityEngine.Animation>();

        // If already logged in, both lists count as loaded here, so the show methods skip
        // ObtainFriends on their first visit.
        if (FBControl.Instance.IsLoggedIn())
        {
            this.initializeSocialFriendData();
            invFriendsLoaded = true;
            sendGiftLoaded = true;
        }
    }

    void initializeSocialFriendData()
    {
        inviteFriendsList.SelectAllCheckbox = selectAllCheckbox;
        // Starts the gift list with nothing checked, so the gifts-left count equals the saved
        // giftCount.
        sendGiftFriendsList.SelectAll(false);

        sendGiftFriendsList.CheckboxValueChanged += this.updateGiftsCount;
        sendGiftFriendsList.SetOnForbiddenClickHandler(() =>
        {
            this.zeroGiftsAnim.Play("ZeroGifts");
        });
        // Recomputes the gifts-left label whenever the saved gift count changes; it is
        // unsubscribed in OnDestroy.
        GameStateSaver.current.savedProperties.PropertyChanged += this.OnSavedPropertiesChanged;

        // The gift id comes back through a callback, so it is queued to the main thread before
        // InitializeGift touches UI objects.
        ParseBridge.Instance.GetDailyGiftID((int id) =>
        {
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                this.InitializeGift(id);
            });
        });
    }

    void Start()
    {
        this.ActivateTab();
        if (MapUI.instance != null)
        {
            MapUI.instance.OnInterfaceUpdate += this.UpdateMessagesCount;
            this.messagesCountText.text = MapUI.instance.MessagesCount;
        }
    }

    void OnDestroy()
    {
        GameStateSaver.current.savedProperties.PropertyChanged -= this.OnSavedPropertiesChanged;
        if (MapUI.instance != null) {
            MapUI.instance.OnInterfaceUpdate -= this.UpdateMessagesCount;
        }
    }

    #region Public API
    public void connectToFacebook()
    {
        // Without a connection, the window is replaced by the disconnected window instead of
        // trying to log in.
        ConnectionChecker.instance.InvokeCheckInternetConnection(() =>
        {
            // Subscribes just before the login call; FBloginCallback removes itself, so each
            // connect attempt gets exactly one callback.
            FBControl.Instance.OnFacebookLogInOut += this.FBloginCallback;
            FBControl.Instance.FBLogin();
        },
        () =>
        {
            WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet);
        });
    }

    void FBloginCallback(bool loggedIn)
    {
        FBControl.Instance.OnFacebookLogInOut -= this.FBloginCallback;
        if (loggedIn)
        {
            // Calling the current show method again swaps the logged-out view for the logged-in
            // one and loads that tab's friends.
            this.refreshCurrentPanel();
            this.initializeSocialFriendData();
        }
        else
        {
            Debug.LogError("Can't connect to Facebook");
            WindowsManager.CloseThanOpenWindow(WindowType.SynchronizationError);
        }
    }

    void refreshCurrentPanel()
    {
        switch (this.currentTab)
        {
            case Tab.InviteFriends:
                this.showInviteFriendsPanel();
                break;
            case Tab.SendGift:
                this.showSendGiftPanel();
                break;
            case Tab.Messages:
                Debug.LogError("Ovo nikad ne bi trebalo da se desi!");
                this.showMessagesPanel();
                break;
            default:
                Debug.LogError("No tab selected");
                break;
        }
    }

    enum Tab
    {
        InviteFriends,
        SendGift,
        Messages
    }

    public void showInviteFriendsPanel()
    {
        this.inviteFriendsPanel.SetActive(true);
        this.sendGiftPanel.SetActive(false);
        this.messagesPanel.SetActive(false);
        this.MsgsController.SetActive(false);

        this.inviteFriendsImg.texture = this.inviteFriendsOnOff[1];
        this.sendGiftImg.texture = this.sendGiftOnOff[0];
        this.messagesImg.texture = this.messagesOnOff[0];

        // The button of the active tab is disabled so the tab cannot be selected a second time.
        this.inviteFriendsBtn.enabled = false;
        this.sendGiftBtn.enabled = true;
        this.messagesBtn.enabled = true;

        if (FBControl.Instance.IsLoggedIn())
        {
            invFriendsLoggedIn.SetActive(true);
            invFriendsLoggedOut.SetActive(false);
            connectButton.SetActive(false);

            if (!invFriendsLoaded)
            {
                invFriendsLoggedIn.GetComponentInChildren<FriendsList>().ObtainFriends();
                invFriendsLoaded = true;
            }

            this.updateButton(inviteFriendsList, this.sendInviteButton);
        }
        else
        {
            invFriendsLoggedIn.SetActive(false);
            invFriendsLoggedOut.SetActive(true);
            connectButton.SetActive(true);
            actionButtonVisible.SetActive(false);
        }

        this.currentTab = Tab.InviteFriends;
    }

    public void showSendGiftPanel()
    {
        this.inviteFriendsPanel.SetActive(false);
        this.sendGiftPanel.SetActive(true);
        this.messagesPanel.SetActive(false);
        this.MsgsController.SetActive(false);

		// Clears the gift selection each time the tab opens, which also resets the gifts-left
		// count.
		this.sendGiftFriendsList.SelectAll(false);

        this.inviteFriendsImg.texture = this.inviteFriendsOnOff[0];
        this.sendGiftImg.texture = this.sendGiftOnOff[1];
        this.messagesImg.texture = this.messagesOnOff[0];

        this.inviteFriendsBtn.enabled = true;
        this.sendGiftBtn.enabled = false;
        this.messagesBtn.enabled = true;

        if (FBControl.Instance.IsLoggedIn())
        {
            sendGiftLoggedIn.SetActive(true);
            sendGiftLoggedOut.SetActive(false);
            connectButton.SetActive(false);
            if (!sendGiftLoaded)
            {
                var tempList = sendGiftLoggedIn.GetComponentInChildren<FriendsList>();
                // Once the list has finished loading, it is deselected again, because entries may
                // arrive after the SelectAll call above.
                tempList.OnListLoaded += fl_OnListLoaded;
                tempList.ObtainFriends();
                sendGiftLoaded = true;
            }

            this.updateButton(sendGiftFriendsList, this.sendGiftButton);
        }
        else
        {
            sendGiftLoggedIn.SetActive(false);
            sendGiftLoggedOut.SetActive(true);
            connectButton.SetActive(true);
            actionButtonVisible.SetActive(false);
        }

        this.currentTab = Tab.SendGift;
    }

    void fl_OnListLoaded()
    {
        sendGiftLoggedIn.GetComponentInChildren<FriendsList>().OnListLoaded -= fl_OnListLoaded;
        sendGiftFriendsList.SelectAll(false);
    }

    public void showMessagesPanel()
    {
        this.connectButton.SetActive(false);
        this.inviteFriendsPanel.SetActive(false);
        this.sendGiftPanel.SetActive(false);
        this.messagesPanel.SetActive(true);
        MsgsController.SetActive(true);

        this.messagesImg.texture = this.messagesOnOff[1];
        this.inviteFriendsImg.texture = this.inviteFriendsOnOff[0];
        this.sendGiftImg.texture = this.sendGiftOnOff[0];

        this.inviteFriendsBtn.enabled = true;
        this.sendGiftBtn.enabled = true;
        this.messagesBtn.enabled = false;

        // Messages has no friend list, so updateButton leaves the action button's visibility as it
        // was and binds Accept All.
        this.updateButton(flist: null, onClick: this.GetComponentInChildren<MessagesUI>().AcceptAllButton);

        this.currentTab = Tab.Messages;
    }

    /// <summary>
    /// Rebinds the shared action button. RemoveAllListeners keeps only one tab's handler attached,
    /// and a non-null list also shows the button with the localized Send label.
    /// </summary>
    void updateButton(FriendsList flist, UnityEngine.Events.UnityAction onClick)
    {
        if (flist != null)
        {
            this.actionButtonVisible.SetActive(true);
            this.actionButtonVisible.GetComponentInChildren<TextMesh>().text = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Send.ToString());
        }

        this.actionButton.onClick.RemoveAllListeners();
        this.actionButton.onClick.AddListener(onClick);
        this.currentFriendsList = flist;
    }

    public void sendInviteButton()
    {
        if (!WindowsManager.Instance.AquireWindowButtonAction())
            return;

        ConnectionChecker.instance.InvokeCheckInternetConnection(() =>
        {
            // The selection is read only after the connection check succeeds.
            string[] ids = this.currentFriendsList.GetIDsOfSelectedFriends().ToArray();
            if (this.isInviteFriendsSelected())
            {
                SocialActivities.Instance.FB_Invite(ids, null);

                GameAnalytics.NewDesignEvent("InviteFriends", (float)ids.Length);

                WindowsManager.PlayAnimation("SendPressed", (Spine.AnimationState p1, int p2) =>
                {
                    WindowsManager.CloseWindow(true, true);
                });
            }
        },
        () =>
        {
            WindowsManager.PlayAnimation("SendPressed", (Spine.AnimationState p1, int p2) =>
            {
                WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet, false);
            });
        });
    }

    public void sendGiftButton()
    {
        if (!this.AquireButtonAction())
            return;

        // For every selected friend, any gift sent less than one day ago is skipped and marks the
        // limit as reached. For example, a gift sent 20 hours earlier gives TotalDays of about
        // 0.83, so it is skipped. Otherwise a request is built and the send time stored at once,
        // before Parse replies.
        string[] ids = this.sendGiftFriendsList.GetIDsOfSelectedFriends().ToArray();

        Dictionary<string, FacebookRequest> fbReqs = new Dictionary<string, FacebookRequest>();

        if (GameStateSaver.current.savedProperties.giftsSent == null)
            GameStateSaver.current.savedProperties.giftsSent = new Dictionary<string, DateTime>();

        foreach (var item in ids)
        {
            if (GameStateSaver.current.savedProperties.giftsSent.ContainsKey(item))
            {
                if (DateTime.UtcNow.Subtract(GameStateSaver.current.savedProperties.giftsSent[item]).TotalDays < 1)
                {
                    this.giftLimitReached = true;
                    continue;
                }
            }
            fbReqs[item] = new FacebookRequest(FacebookRequestType.DailyGift, AccessToken.CurrentAccessToken.UserId, giftID);
            GameStateSaver.current.savedProperties.giftsSent[item] = DateTime.UtcNow;
        }
        try
        {
            if (fbReqs.Count > 0)
            {
                ParseBridge.Instance.sendFBRequests(fbReqs, this.sendFBRequestCallback);
            }
            else
            {
                // With no requests to send there is no Parse callback to wait for, so that half of
                // the finalize condition is set here.
                this.giftParseCallback = true;
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex);
        }

        WindowsManager.PlayAnimation("SendPressed", this.SendButtonPressedAnimationEnd);
    }

    void sendFBRequestCallback(string[] friendIDs, GameObject go)
    {
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
        {
            this.sendFBRequestMainThreadCallback(friendIDs);
            GameAnalytics.NewDesignEvent("GiftsSent", (float)friendIDs.Length);
        });
    }

    void sendFBRequestMainThreadCallback(string[] friendIDs)
    {
        this.giftParseCallback = true;
        if (friendIDs.Length > 0)
        {
            // Subtracts the friends Parse confirmed and floors the result at zero. For example, a
            // count of 2 with 3 confirmed gives -1, which becomes 0, and the result is saved.
            GameStateSaver.current.savedProperties.giftCount -= friendIDs.Length;
            if (GameStateSaver.current.savedProperties.giftCount < 0)
            {
                GameStateSaver.current.savedProperties.giftCount = 0;
            }
            SaveLoad.Save();

            SocialActivities.Instance.FB_SendGift(friendIDs, null);
        }
        else
        {
            // An empty confirmed list is treated as a connection failure, which makes the finalize
            // step open the disconnected window.
            this.giftNoInternet = true;
        }
        this.FinalizeSendGiftAction();
    }

    void SendButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        // The closed handler is attached before CloseWindow so that the close is caught. It sets
        // the second flag and retries the finalize step.
        WindowsManager.AttachOnWindowClosedEvent(() =>
        {
            this.giftWindowClosed = true;
            this.FinalizeSendGiftAction();
        });
        WindowsManager.CloseWindow(true, true);
    }

    /// <summary>
    /// Called from the Parse callback and from the window-closed event in either order; only the
    /// later of the two gets past the guard. No-internet takes priority over the daily limit, and
    /// each follow-up window opens only if MapUI grants the opening.
    /// </summary>
    void FinalizeSendGiftAction()
    {
        if (!this.giftParseCallback || !this.giftWindowClosed)
            return;

        if (this.giftNoInternet)
        {
            if (MapUI.instance != null && MapUI.instance.AquireWindowOpening())
            {
                WindowsManager.OpenWindow(WindowType.DisconnectedFromInternet, true);
                WindowsManager.AttachOnWindowClosedEvent(MapUI.instance.WindowClosed);
            }
        }
        else if (this.giftLimitReached)
        {
            if (MapUI.instance != null && MapUI.instance.AquireWindowOpening())
            {
                WindowsManager.OpenWindow(WindowType.SendGiftsLimit, true);
                WindowsManager.AttachOnWindowClosedEvent(MapUI.instance.WindowClosed);
            }
        }
    }

    void InitializeGift(int giftID)
    {
        // The id is stored even if the UI is missing, because sendGiftButton puts it in each
        // request.
        this.giftID = giftID;
        if (this.giftInfoTransform == null)
            return;

        this.giftInfoTransform.gameObject.SetActive(true);
        // Removes the loading placeholder, which sits next to the gift info, now that a gift can
        // be shown.
        Destroy(this.giftInfoTransform.parent.GetChild("Loading").gameObject);

        RawImage giftImage = this.sendGiftPanel.transform.GetChild("GiftIcon").GetComponent<RawImage>();
        Text giftName = this.sendGiftPanel.transform.GetChild("GiftName").GetComponent<Text>();
        Text giftDesc = this.sendGiftPanel.transform.GetChild("GiftDescription").GetComponent<Text>();

        // An id outside 0 to Count-1 falls back to 0. For example, with 5 entries an id of 7
        // becomes 0. The entry is then looked up by its ID field, and localisation keys are the
        // enum name followed by the id.
        if (giftID >= this.GiftData.Count || giftID < 0)
            this.giftID = giftID = 0;

        giftImage.texture = this.GiftData.Find(x => x.ID == giftID).Image;
        giftName.text = LocalisationController.getStringForCurrentLanguage(DailyGiftKeys.DailyGift_GiftTitle.ToString() + giftID);
        giftDesc.text = LocalisationController.getStringForCurrentLanguage(DailyGiftKeys.DailyGift_GiftDescription.ToString() + giftID);
    }

    #endregion

    #region Messages
    void UpdateMessagesCount(List<FBControl.Friend> friends, bool isInternetConnectionAvailable)
    {
        // Counts only requests whose type has a message string; when offline, only types that
        // MessageUI marks as offline-capable are counted.
        var messages = GlobalVar.GetFacebookRequests().FindAll(x => GlobalVar.MessagesStrings.ContainsKey(x.RequestType)).ToList<FacebookRequest>();
        if (!isInternetConnectionAvailable)
            messages = messages.FindAll(x => MessageUI.IsOfflineType(x.RequestType));

        this.messagesCountText.text = messages.Count.ToString();
    }
    #endregion

    #region Others

    bool isInviteFriendsSelected()
    {
        // Compares by reference with the invite list that Awake looked up.
        return this.currentFriendsList == this.inviteFriendsList;
    }

    void OnSavedPropertiesChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "giftCount")
        {
            // Queued onto the main thread because the label and list are Unity objects.
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                this.updateGiftsCount();
            });
        }
    }

    void updateGiftsCount()
    {
        // Remaining gifts are the saved count minus the current selection. For example, 3 gifts
        // with 2 friends checked shows 1.
        var giftCount = GameStateSaver.current.savedProperties.giftCount - this.sendGiftFriendsList.GetIDsOfSelectedFriends().Count();
        this.giftsCount.text = giftCount.ToString();
        this.giftsCount.GetComponent<FontSizeScaler>().Recalculate();

        // At zero remaining, further checking is blocked; it is unblocked once the count is above
        // zero again.
        if (giftCount == 0 && !this.sendGiftFriendsList.CheckingDisabled)
        {
            this.sendGiftFriendsList.CheckingDisabled = true;
        }
        else if (giftCount > 0 && this.sendGiftFriendsList.CheckingDisabled)
        {
            this.sendGiftFriendsList.CheckingDisabled = false;
        }
    }
    #endregion
}
