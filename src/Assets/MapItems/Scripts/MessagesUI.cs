/*
 * Builds and maintains a scrolling list of message entries from the saved request list, and
 * handles accepting them one at a time or all together. Start subscribes UpdateMessages to MapUI's
 * interface update and asks for requests. UpdateMessages rebuilds the list only when the set of
 * request IDs changes, stacking entries downward from the top. Closing an entry slides the later
 * ones up and shrinks the content. Accept-all and clash-mode actions fill messagesToBeProcessed,
 * which a coroutine drains one entry at a time, chaining through each entry's completion callback
 * and closing the window once the queue is empty.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Spine;
using GameAnalyticsSDK;
using UnityEngine.UI;

#pragma warning disable 0162

public class MessagesUI : MonoBehaviour
{
    [SerializeField]
    public Transform Inline;

    [SerializeField]
    public Transform Outline;

    /// <summary>
    /// Each instance must carry a MessageUI component, because CreateMessage reads it with
    /// GetComponent right after instantiating.
    /// </summary>
    public Transform MessagePrefab;
    /// <summary>
    /// Added below every entry's height, both when stacking entries and when reclaiming space after
    /// one closes.
    /// </summary>
    public float VerticalMessagePadding;
    public Vector2 FriendPictureDimensions;
    public Transform ClashModeMissionSuccessfullPrefab;
    public Transform ClashModeMissionFailedPrefab;

    /// <summary>
    /// The Content child of the scroll view; entries are parented here and placed with
    /// anchoredPosition at zero or negative y.
    /// </summary>
    private RectTransform messagesContainer;
    /// <summary>
    /// Null until the first MessagesChanged call creates it. Its order is creation order, which
    /// matches layout order from top to bottom; MessageClosed depends on that.
    /// </summary>
    private List<MessageUI> messages;
    /// <summary>
    /// Consumed from the front by ProcessMessageEnumerator.
    /// </summary>
    private List<MessageUI> messagesToBeProcessed;

    private GameObject shadows;
    private GameObject noMessagesText;
    private GameObject acceptAllButton;
    private ScrollRect scrollRect;

    /// <summary>
    /// Runs after the Outro animation ends, just before the window is deactivated.
    /// </summary>
    private Action onWindowDeactivation;

    private WindowAutoSet orientationScript;
    /// <summary>
    /// Last value passed to SetMessagesContainerHeight, kept so it can be reapplied against a new
    /// viewport height.
    /// </summary>
    private float currentMessagesHeight;

    /// <summary>
    /// Caches child objects and starts with scrolling and shadows off, until setScrollable decides
    /// whether the content overflows.
    /// </summary>
    private void Awake()
    {
        scrollRect = GlobalVar.GetChild(Inline, "MessagesContainer").GetComponent<ScrollRect>();
        messagesContainer = GlobalVar.GetChild(Inline, "MessagesContainer").FindChild("Content").GetComponent<RectTransform>();
        shadows = GlobalVar.GetChild(Inline, "Shadows").gameObject;
        noMessagesText = GlobalVar.GetChild(Inline, "NoMessagesText").gameObject;
        acceptAllButton = GlobalVar.GetChild(Outline, "buttons").gameObject;
        scrollRect.vertical = false;
        shadows.SetActive(false);
        noMessagesText.SetActive(false);
    }

    private void OnEnable()
    {
        // A null list means UpdateMessages has not run yet, so the accept-all button is shown with
        // its localized text by default.
        if (messages != null)
        {
            UpdateComponents(messages.Count);
        }
        else
        {
            acceptAllButton.SetActive(true);
            acceptAllButton.GetComponentInChildren<TextMesh>().text = LocalisationController.getStringForCurrentLanguage(MessagesKeys.Messages_AcceptAll.ToString());
        }
        GameAnalytics.NewDesignEvent("MessagesAccessed");
    }

    void Start ()
    {
        // The list is built only when MapUI raises OnInterfaceUpdate, which is expected after
        // requests are obtained.
        MapUI.instance.OnInterfaceUpdate += new Action<List<FBControl.Friend>,bool>(UpdateMessages);
        MapUI.instance.ObtainFacebookRequests();
    }

    // KEEP in order to unsubscribe from events
    private void OnDestroy()
    {
        MapUI.instance.OnInterfaceUpdate -= new Action<List<FBControl.Friend>, bool>(UpdateMessages);
    }

    public void AcceptAllButton()
    {
        // Returns early when WindowsManager does not grant the button action.
        if (!WindowsManager.Instance.AquireWindowButtonAction()){
            return;
        }
        
        WindowsManager.PlayAnimation("AcceptAllPressed", null);
        ConnectionChecker.instance.InvokeCheckInternetConnection(
        () =>
        {
            // Online, every acceptable entry is queued; offline, only acceptable offline-type
            // entries. ProcessMessage(null) starts the chain that drains the queue.
            messagesToBeProcessed = messages.FindAll(x => x.IsAcceptable());
            ProcessMessage(null);
        },
        () =>
        {
            messagesToBeProcessed = messages.FindAll(x => x.IsAcceptable() && x.IsOfflineType());
            ProcessMessage(null);
        });
        

    }

    public void UpdateMessages(List<FBControl.Friend> friendsOfInterest, bool internetConectionAvailable)
    {
        // Keeps only requests that have display strings; with no connection, it further keeps only
        // offline types.
        List<FacebookRequest> messages = GlobalVar.GetFacebookRequests().FindAll(x => GlobalVar.MessagesStrings.ContainsKey(x.RequestType)).ToList();
        
        if (!internetConectionAvailable)
        {
            messages = messages.FindAll(x => MessageUI.IsOfflineType(x.RequestType));
        }

        // When the set of IDs is unchanged, the existing entries and their layout are left alone.
        if (!MessagesChanged(messages))
        {
            return;
        }
        

        this.messages.Clear();
        
        foreach (Transform child in messagesContainer.transform)
        {
            Destroy(child.gameObject);
        }
        
        UpdateComponents(messages.Count);

        // Each new entry goes at currentY, which then drops by its height plus padding. For
        // example, two entries 100 high with padding 10 leave currentY at -220.
        float currentY = 0;
        // LikeUs and then SubscribeToCP are pinned at the top. Only the first of each type is
        // pinned. Each pinned request is removed from the local list so the loop below does not
        // add it twice.
        int likeUsIndex = messages.FindIndex(x => x.RequestType == FacebookRequestType.LikeUs);

        if (likeUsIndex != -1)
        {
            var friend = friendsOfInterest == null ? null : friendsOfInterest.Find(x => x.id.Equals(messages[likeUsIndex].FriendID));

            createAndPositionNewMassage(messages[likeUsIndex], friend, ref currentY);
            messages.RemoveAt(likeUsIndex);
        }

        int subscribeIndex = messages.FindIndex(x => x.RequestType == FacebookRequestType.SubscribeToCP);

        if (subscribeIndex != -1)
        {
            var friend = friendsOfInterest == null ? null : friendsOfInterest.Find(x => x.id.Equals(messages[subscribeIndex].FriendID));

            createAndPositionNewMassage(messages[subscribeIndex], friend, ref currentY);
            messages.RemoveAt(subscribeIndex);
        }

        bool found = false;

        foreach (FacebookRequest message in messages)
        {
            // delete message after ramp key, that was already given to player.
            if (message.RequestType == FacebookRequestType.RampKeyGift && GameStateSaver.current.savedProperties.UnlockedRamps != null
                && GameStateSaver.current.savedProperties.UnlockedRamps.Contains((int)message.Value))
            {
                // The request ID is recorded as deleted and dropped from the saved requests, no
                // entry is created for it, and one save runs after the loop.
                found = true;
                if (GameStateSaver.current.savedProperties.deletedFacebookRequestIDs == null)
                    GameStateSaver.current.savedProperties.deletedFacebookRequestIDs = new List<string>();
                GameStateSaver.current.savedProperties.deletedFacebookRequestIDs.Add(message.RequestID);
                GameStateSaver.current.savedProperties.facebookRequests.Remove(message.RequestID);
                continue;
            }
            FBControl.Friend friend = friendsOfInterest == null ? null : friendsOfInterest.Find(x => x.id.Equals(message.FriendID));
            createAndPositionNewMassage(message, friend, ref currentY);
        }

        if (found)
            deleteMessageForOldRampKey();

        SetMessagesContainerHeight(currentY);
    }

    private void createAndPositionNewMassage(FacebookRequest message, FBControl.Friend friend, ref float crntY)
    {
        // A missing friend is replaced by a placeholder named "Someone" with empty fields, so the
        // name and picture lookups below still have values.
        var friendData = friend == null ? new FBControl.Friend("Someone", string.Empty, string.Empty, string.Empty, null, null) : friend;
        Transform obj = CreateMessage(message, friendData);
        obj.parent = messagesContainer.transform;
        RectTransform objRect = obj.GetComponent<RectTransform>();
        objRect.anchoredPosition = new Vector2(0, crntY);
        // The scale is reset because assigning parent keeps the world transform, which can change
        // the local scale.
        obj.localScale = new Vector3(1, 1, 1);
        crntY -= (objRect.rect.height + VerticalMessagePadding);
    }

    /// <summary>
    /// Check whether new array is different from the old one
    /// </summary>
    private bool MessagesChanged(List<FacebookRequest> messages)
    {
        // The first call creates the list and reports a change, so UpdateMessages can clear it
        // safely afterwards. Matched requests are removed from a copy so each one pairs with only
        // one entry. For example, old IDs {a,b} and new IDs {b,c} have equal counts, but a is not
        // found, so the result is true.
        if (this.messages == null)
        {
            this.messages = new List<MessageUI>();
            return true;
        }

        if (messages.Count != this.messages.Count)
        {
            return true;
        }

        List<FacebookRequest> messagesCopy = new List<FacebookRequest>(messages);

        foreach (MessageUI message in this.messages)
        {
            FacebookRequest request = messagesCopy.Find(x => x.RequestID.Equals(message.GetID()));

            if (request != null)
            {
                messagesCopy.Remove(request);
            }
            else
            {
                // return with true if there is at least one element that is alerady no in the list
                return true;
            }
        }

        return false;
    }

    private Transform CreateMessage(FacebookRequest message, FBControl.Friend friend)
    {
        Transform messageTransform = Instantiate(MessagePrefab);
        MessageStrings str;
        bool isAnimating = true;

        if (message.RequestType == FacebookRequestType.DailyGift || message.RequestType == FacebookRequestType.DailyGiftReturned)
        {
            // Daily gifts whose booster unlocks above the player's reached level get the
            // "unavailable" text with %level% filled in and no animation. AvailableAtLevel returns
            // 0 outside 1–8, so such gifts count as available whenever levelReached is 0 or more.
            int storeLevel = AvailableAtLevel((int)message.Value);
            
            if (storeLevel > GameStateSaver.current.savedProperties.levelReached)
            {
                str = new MessageStrings(LocalisationController.getStringForCurrentLanguage(MessagesKeys.Messages_DailyGiftUnavailable_Title.ToString()),
                                        LocalisationController.getStringForCurrentLanguage(MessagesKeys.Messages_DailyGiftUnavailable_Description.ToString()).Replace("%level%", storeLevel + string.Empty));
                isAnimating = false;
            }
            else
            {
                str = GlobalVar.MessagesStrings[message.RequestType];
            }
        }
        else
        {
            str = GlobalVar.MessagesStrings[message.RequestType];
        }

        // Only clash-mode types get an action callback. Daily gifts build their %value% text from
        // a key made by appending the integer value. All other types replace %value% with empty
        // text.
        MessageUI.MessageActionCallback action = null;
        string messageValue = string.Empty;

        switch (message.RequestType)
        {
            case FacebookRequestType.ClashModeMissionSuccessfull:
                action = new MessageUI.MessageActionCallback(MissionSuccessfullGetReward);
                break;
            case FacebookRequestType.ClashModeMissionFailed:
                action = new MessageUI.MessageActionCallback(MissionFailedMessage);
                break;
            case FacebookRequestType.DailyGift:
            case FacebookRequestType.DailyGiftReturned:
                messageValue = LocalisationController.getStringForCurrentLanguage(DailyGiftKeys.DailyGift_GiftTitle.ToString() + (int)message.Value);
                break;
        }
        

        MessageUI msg = messageTransform.GetComponent<MessageUI>();
        string description = str.Description.Replace("%name%", friend.name).Replace("%value%", messageValue);
        msg.Initialize(message.RequestID,message.FriendID, str.Title, description, message.RequestType, friend.profileImage, action, message.Value, isAnimating);
        // The new entry is appended to messages as well as hooked to MessageClosed, which keeps
        // the list's order in step with the layout.
        msg.MessageClosedEvent += new MessageUI.MessageClosed(MessageClosed);
        messages.Add(msg);
        
        return messageTransform;
    }

    private void MessageClosed(MessageUI closedMessage)
    {
        // After the closed entry is found, each later entry takes its predecessor's position,
        // shifting up one slot. With slots at 0, -110 and -220, closing the first moves the others
        // to 0 and -110.
        Vector2? pos = null;
        foreach (MessageUI message in messages)
        {
            if (pos != null)
            {
                RectTransform rect = message.GetComponent<RectTransform>();
                
                // remember current position of the message
                Vector2 tmpVector = rect.anchoredPosition;
                // set new position
                rect.anchoredPosition = (Vector2)pos;
                // update cached position
                pos = tmpVector;
            }

            if (message == closedMessage)
            {
                pos = message.GetComponent<RectTransform>().anchoredPosition;
            }
        }

        messages.Remove(closedMessage);

        float messageSpace = closedMessage.GetComponent<RectTransform>().rect.height + VerticalMessagePadding;

        // Heights are negative, so adding the freed space moves the content height toward zero,
        // shrinking it.
        SetMessagesContainerHeight(messagesContainer.sizeDelta.y + messageSpace);
        UpdateComponents(messages.Count);
    }

    private void OrientationChanged()
    {
        // Reapplies the saved height against the current viewport height and then re-evaluates
        // scrolling.
        SetMessagesContainerHeight(currentMessagesHeight);
        StartCoroutine(setScrollable());
    }

    private void UpdateComponents(int messagesCount)
    {
        // The empty-state text is set even when inactive. The button and the coroutine are touched
        // only while active, because a coroutine cannot start on an inactive GameObject.
        noMessagesText.SetActive(messagesCount == 0);
        if (gameObject.activeSelf)
        {
            acceptAllButton.SetActive(messagesCount > 0);
            if (acceptAllButton.activeSelf)
            {
                acceptAllButton.GetComponentInChildren<TextMesh>().text = LocalisationController.getStringForCurrentLanguage(MessagesKeys.Messages_AcceptAll.ToString());
            }
            StartCoroutine(setScrollable());

        }
    }

    private IEnumerator setScrollable()
    {
        // The wait lets layout changes settle before the comparison. Scrolling and shadows turn on
        // only when the content is taller than the viewport.
        yield return new WaitForSeconds(0.6f);
        bool scrollable = Math.Abs(scrollRect.GetComponent<RectTransform>().sizeDelta.y) < Math.Abs(messagesContainer.sizeDelta.y);

        shadows.SetActive(scrollable);
        scrollRect.vertical = scrollable;
    }

    private void SetMessagesContainerHeight(float height)
    {
        currentMessagesHeight = height;

        float scrollMaxHeight = messagesContainer.transform.parent.GetComponent<RectTransform>().sizeDelta.y;

        // Heights here are negative, so Min keeps the content at least as tall as the viewport.
        // With a viewport of 800, -300 becomes -800, while -1000 stays -1000.
        messagesContainer.sizeDelta = new Vector2(messagesContainer.sizeDelta.x, Mathf.Min(-scrollMaxHeight, height));
    }
    
    private void DeactivateWindow()
    {
        // When the Outro animation finishes, DeactivationWindowOutroAnimationEnd runs
        // onWindowDeactivation and then hides the window.
        GetComponent<AnimationGroup>().PlayAnimation("Outro", 
                                                    false, 
                                                    true, 
                                                    true, 
                                                    new Spine.AnimationState.StartEndDelegate(DeactivationWindowOutroAnimationEnd), 
                                                    new List<string> { "Window_Tall" },
                                                    false);
    }

    private void DeactivationWindowOutroAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        if (onWindowDeactivation != null){
            onWindowDeactivation.Invoke();
        }
        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// The parameter is ignored. The signature matches MessageActionCallback, so this method can
    /// serve as each entry's completion callback.
    /// </summary>
    private void ProcessMessage(MessageUI message)
    {
        StartCoroutine(ProcessMessageEnumerator());
    }

    private IEnumerator ProcessMessageEnumerator()
    {
        // The short wait moves each step to a later frame. Processing the front entry with
        // ProcessMessage as its callback starts the next one when it finishes. A null or empty
        // queue closes the window.
        yield return new WaitForSeconds(0.001f);
        lock(this)
        {
            if (messagesToBeProcessed !=null && messagesToBeProcessed.Count != 0)
            {
                MessageUI message = messagesToBeProcessed[0];
                message.Process(new MessageUI.MessageActionCallback(ProcessMessage));
                messagesToBeProcessed.RemoveAt(0);
            }else{
                WindowsManager.CloseWindow(true, true);
            }
        }
    }

    private void MissionSuccessfullGetReward(MessageUI message)
    {
        // Queuing just this entry lets OpenClashModeSuccessfullWindow find it. Its processing
        // waits for the window's OnActionApplied.
        onWindowDeactivation = () => {OpenClashModeSuccessfullWindow(message);};
        messagesToBeProcessed = new List<MessageUI>{message};
        DeactivateWindow();
    }

    private void MissionFailedMessage(MessageUI message)
    {
        // A failed mission is processed at once, before the result window opens.
        message.Process();
        onWindowDeactivation = () => {OpenClashModeFailedWindow(message);};
        DeactivateWindow();
    }

    private void OpenClashModeSuccessfullWindow(MessageUI message)
    {
        // Detaching MessageClosed means processing from the result window does not run this list's
        // relayout. The friend's name is filled into the description, uppercased, only when the
        // asynchronous lookup returns a match.
        if (messagesToBeProcessed.Count == 0)
        {
            return;
        }
        ClashModeWindow window = Instantiate(ClashModeMissionSuccessfullPrefab).GetComponent<ClashModeWindow>();
        messagesToBeProcessed[0].MessageClosedEvent -= MessageClosed;
        window.OnActionApplied += messagesToBeProcessed[0].Process;
        FBControl.Instance.GetFriendsForCustomIDs(new List<string> { message.FriendID }, new HashSet<FriendsRequestType> { FriendsRequestType.CloverFriends },
            (requestID, friends, jobTerminationCode) =>
            {
                var friend = friends.Find(x => x.id.Equals(message.FriendID));
                if (friend != null)
                {
                    window.UpdateTokenInDescription("%name%", friend.name.ToUpper());
                }
            });
    }

    private void OpenClashModeFailedWindow(MessageUI message)
    {
        // The friend ID is passed on to the window, and the name token is filled in the same way
        // as on success.
        ClashModeWindow window = Instantiate(ClashModeMissionFailedPrefab).GetComponent<ClashModeWindow>();
        window.fbID = message.FriendID;
        FBControl.Instance.GetFriendsForCustomIDs(new List<string> { message.FriendID }, new HashSet<FriendsRequestType> { FriendsRequestType.CloverFriends },
        (requestID, friends, jobTerminationCode) =>
        {
            var friend = friends.Find(x => x.id.Equals(message.FriendID));
            if (friend != null)
            {
                window.UpdateTokenInDescription("%name%", friend.name.ToUpper());
            }
        });
    }

    private void deleteMessageForOldRampKey()
    {
        // Saves progress, which persists the ramp-key request removals made in UpdateMessages.
        SaveLoad.Save();
    }

    private int AvailableAtLevel(int dailyGift)
    {
        int availableAtLevel = 0;
        // Values 1–5 index BOOSTER_UNLOCK_LEVELS from 0, and values 6–8 index
        // PRESTART_BOOSTER_UNLOCK_LEVELS from 0. For example, 7 reads index 1 of the second table.
        if (dailyGift >= 1 && dailyGift <= 5)
        {
            availableAtLevel = GlobalVar.BOOSTER_UNLOCK_LEVELS[dailyGift - 1];
        }
        else if (dailyGift >= 6 && dailyGift <= 8)
        {
            availableAtLevel = GlobalVar.PRESTART_BOOSTER_UNLOCK_LEVELS[(dailyGift - 6)];
        }
        return availableAtLevel;
    }
}
