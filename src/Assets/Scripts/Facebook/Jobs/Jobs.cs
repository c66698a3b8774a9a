/*
 * Concrete Facebook jobs, each of which starts a Facebook SDK call or helper request in Start,
 * keeps partial state in fields, and finishes by calling FacebookCallback. FacebookCallback then
 * asks GenerateResult for the result and success flag and notifies the result listeners. Some jobs
 * are built from others: TopFriendsPicturesJob gets IDs from ParseBridge and then runs a
 * FriendsForCustomIDsJob, and DeleteAllRequestsJob lists requests and then runs a
 * DeleteRequestsJob. Each clone is rebuilt from the constructor arguments with null callbacks,
 * because the inherited SubClone copies the result listeners onto it. Jobs that wait on several
 * responses count them under a lock and complete on the last one.
 */
using System;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Friend = FBControl.Friend;

#region TopFriendsPicturesJob
/// <summary>
/// Gets the best friends on a level from ParseBridge, then turns those IDs into friend records so
/// their profile images and first names can be collected into one result.
/// </summary>
public class TopFriendsPicturesJob : FacebookJob<TopFriendsPicturesResult>
{

    /// <summary>
    /// Filled in two stages: IDs, Scores and myScore from ParseBridge, then Images and names from
    /// the friends lookup. GenerateResult returns this same instance.
    /// </summary>
    TopFriendsPicturesResult tempResult;
    int friendCount;
    int level;
    int pictureWidth, pictureHeight;
    List<Friend> obtainedFriends;
    /// <summary>
    /// Set from the termination code of the last step. GenerateResult reports success as its
    /// negation.
    /// </summary>
    bool failure =false;

    public TopFriendsPicturesJob(string requestID, int friendCount, int level, int pictureWidth, int pictureHeight, List<Friend> obtainedFriends, float timeout, CallbackDelegate jobTerminationCallback, CallbackWithResultDelegate jobTerminationWithResultCallback) : base(requestID, timeout, jobTerminationCallback, jobTerminationWithResultCallback)
    {
        tempResult = new TopFriendsPicturesResult();
        this.friendCount = friendCount;
        this.level = level;
        this.pictureWidth = pictureWidth;
        this.pictureHeight = pictureHeight;
        this.obtainedFriends = obtainedFriends;
    }

    public override void Start()
    {
        //try to get friends from parse

        ParseBridge.Instance.getBestFriendsOnLevel(level, friendCount, TopFriendIDsObtained);
    }

    /// <summary>
    /// fbResult is ignored because the result is already built in fields, and every path here
    /// passes null.
    /// </summary>
    protected override TopFriendsPicturesResult GenerateResult(IResult fbResult, out bool success)
    {
        success = !failure;
        return tempResult;
    }

    /// <summary>
    /// The callbacks are null because SubClone copies the result listeners onto the clone.
    /// </summary>
    protected override FacebookJob<TopFriendsPicturesResult> CloneWithJobSpecificFields()
    {
        return new TopFriendsPicturesJob(RequestID, friendCount, level, pictureWidth, pictureHeight, obtainedFriends,
                                                timeout, null, null);
    }

    void TopFriendIDsObtained(List<string> friendIDs, List<int> scores, ParseBridge.FriendIdAndScore myScore)
    {
        // Appends the user's own ID to the list returned by ParseBridge, so the lookup also yields
        // the user's entry. Scores is not extended, so 3 IDs with 3 scores become 4 IDs and 3
        // scores.
        friendIDs.Add(myScore.id);
        tempResult.IDs = friendIDs;
        tempResult.Scores = scores;
        tempResult.myScore = myScore;
        // The nested job uses Time.time as its request ID and a timeout of 60. It requests only
        // the first friend type, and its result goes to FriendsObtained.
        FriendsForCustomIDsJob friendsForCustomIDsJob = new FriendsForCustomIDsJob(
                Time.time.ToString(), friendIDs, new HashSet<FriendsRequestType> { FriendsRequestType.CloverFriends }, 60f, null, this.FriendsObtained);
        // It is started directly and has no termination callback of its own.
        friendsForCustomIDsJob.Start();
    }

    void PicturesObtained(string requestID, Dictionary<string, Texture2D> images, JobTerminationCode terminationCode)
    {
        failure = terminationCode == JobTerminationCode.Failure;
        tempResult.Images = images;
        FacebookCallback(null);
    }

    /// <summary>
    /// Builds an image map keyed by friend id and a list of first names in the order of the
    /// returned friends. A null list, as on failure, gives an empty map and an empty list. A
    /// repeated id overwrites its image but adds its name twice.
    /// </summary>
    void FriendsObtained(string requestID, List<Friend> friends, JobTerminationCode terminationCode)
    {
        Dictionary<string, Texture2D> images = new Dictionary<string, Texture2D>();
        List<string> names = new List<string>();
        (friends ?? new List<Friend>()).ForEach(x =>
        {
            images[x.id] = x.profileImage;
            names.Add(x.firstName);
        });
        failure = terminationCode == JobTerminationCode.Failure;
        tempResult.Images = images;
        tempResult.names = names;
        // This completes the whole job; GenerateResult reads failure and tempResult.
        FacebookCallback(null);
    }
}
#endregion

#region FriendPictureJob
/// <summary>
/// Uses RequestID as the friend's ID. It asks the Graph API for that ID's picture field and hands
/// the response to the supplied delegate, which produces the texture.
/// </summary>
public class FriendPictureJob : FacebookJob<Texture2D>
{
    int pictureWidth, pictureHeight;
    /// <summary>
    /// Receives the graph result, the width, the height and a continuation. The job completes only
    /// when that continuation, TextureObtained, runs.
    /// </summary>
    Action<IResult, int, int, Action<Texture2D>> obtainPicture;

    public FriendPictureJob(string friendID, int pictureWidth, int pictureHeight, float timeout, Action<IResult,int,int,Action<Texture2D>> obtainTexture, CallbackDelegate jobTerminationCallback, CallbackWithResultDelegate jobTerminationWithResultCallback) : base(friendID, timeout, jobTerminationCallback, jobTerminationWithResultCallback)
    {
        this.pictureWidth = pictureWidth;
        this.pictureHeight = pictureHeight;
        this.obtainPicture = obtainTexture;
    }

    public override void Start()
    {
        // For a RequestID of 123, the query is "123?fields=picture".
        FB.API(string.Format("{0}?fields=picture", RequestID),
               HttpMethod.GET,
               GetTexture);
    }

    protected override Texture2D GenerateResult(IResult fbResult, out bool success)
    {
        // TextureObtained sets Result before FacebookCallback runs, so this only reports whether a
        // texture arrived. A null texture counts as failure.
        success = Result != null;
        return Result;
    }

    protected override FacebookJob<Texture2D> CloneWithJobSpecificFields()
    {
        return new FriendPictureJob(RequestID, pictureWidth, pictureHeight, timeout, this.obtainPicture, null, null);
    }

    void GetTexture(IResult fbResult)
    {
        // If there is an error, it is only logged and the job is not completed here.
        if (fbResult.Error == null)
        {
            obtainPicture(fbResult, pictureWidth, pictureHeight, TextureObtained);
        }
        else
        {
            Debug.LogError("Probably no internet connection so FB picture can not be obtained\n\nFbResult error: " + fbResult.Error);
        }
    }

    void TextureObtained(Texture2D texture)
    {
        Result = texture;
        FacebookCallback(null);
    }
}
#endregion

#region FriendsJob
/// <summary>
/// Loads either the user's app friends or invitable friends through the Graph API. It follows
/// paging links and adds each page to friendsList until no next page remains.
/// </summary>
public class FriendsJob : FacebookJob<List<Friend>>
{
    public bool ImagesObtained = false;

    FriendsRequestType requestType;
    List<Friend> friendsList;

    public FriendsJob(string requestID, FriendsRequestType friendRequestType, float timeout, CallbackDelegate jobTerminationCallback, CallbackWithResultDelegate jobTerminationWithResultCallback) : base(requestID, timeout, jobTerminationCallback, jobTerminationWithResultCallback)
    {
        requestType = friendRequestType;
    }

    /// <summary>
    /// A separate set of listeners, raised only by InvokeOnImagesLoaded. Unlike the result
    /// listeners, it is not cleared after firing.
    /// </summary>
    public event CallbackWithResultDelegate OnImagesLoaded;

    public override void Start()
    {
        if (requestType == FriendsRequestType.CloverFriends)
        {
            // Both queries ask for name fields, id and a picture 60 wide; only the friends edge
            // differs.
            FB.API("/me?fields=id,first_name,friends.fields(name,first_name,last_name,id,picture.width(60))",
               HttpMethod.GET,
               FriendsObtained);
        }
        else if (requestType == FriendsRequestType.InvitableFriends)
        {
            FB.API("/me?fields=id,first_name,invitable_friends.fields(name,first_name,last_name,id,picture.width(60))",
               HttpMethod.GET,
               FriendsObtained);
        }
        else
        {
            // Any other request type completes at once as a failure, because friendsList is still
            // null.
            FacebookCallback(null);
        }
    }

    public void InvokeOnImagesLoaded()
    {
        // Always reports Success with the current Result, which is null if this is called before
        // the list has finished.
        if (OnImagesLoaded != null)
            OnImagesLoaded(RequestID, Result, JobTerminationCode.Success);
    }

    protected override List<Friend> GenerateResult(IResult fbResult, out bool success)
    {
        // Any handled page creates the list, so an empty page with zero friends still counts as
        // success.
        success = friendsList != null;
        return friendsList;
    }

    protected override FacebookJob<List<Friend>> CloneWithJobSpecificFields()
    {
        // OnImagesLoaded is copied here because SubClone copies only the result listeners.
        FriendsJob jobClone = new FriendsJob(RequestID, requestType, timeout, null, null);
        if (OnImagesLoaded != null)
        {
            foreach (var j in OnImagesLoaded.GetInvocationList())
            {
                jobClone.OnImagesLoaded += j as CallbackWithResultDelegate;
            }
        }
        return jobClone;
    }

    // OnFriendsRequestCallback
    void FriendsObtained(IGraphResult fbResult)
    {
        // An error ends the job without clearing friendsList. If the first page added 20 friends
        // and the second page fails, the job reports success with 20.
        if (fbResult != null && !string.IsNullOrEmpty(fbResult.Error))
        {
            FacebookCallback(null);
            return;
        }

        if (friendsList == null)
            friendsList = new List<Friend>();

        // Required paging property is sometimes not listed, so let it here not-required
        string pagingURLString;
        // pagingURLString returns the next page URL, or an empty value when there are no more
        // pages.
        List<object> friends = Util.DeserializeJSONFriends(fbResult.ResultDictionary, out pagingURLString);

        foreach (object currentFriend in friends)
        {
            Dictionary<string, object> friendDictionary = currentFriend as Dictionary<string, object>;
            // Every entry must have picture.data.url, name, first_name, last_name and id. A WWW is
            // created for the picture URL and passed to Friend.
            Dictionary<string, object> pictureDictionary = (friendDictionary["picture"] as Dictionary<string, object>)["data"] as Dictionary<string, object>;
            WWW imageURL = new WWW(pictureDictionary["url"].ToString());

            Friend friend = new Friend(friendDictionary["name"].ToString(), friendDictionary["first_name"].ToString(), friendDictionary["last_name"].ToString(), friendDictionary["id"].ToString(),
                                       imageURL);
            friendsList.Add(friend);
        }

        // Did we get everything? If not, do paging until we have all.
        if (!string.IsNullOrEmpty(pagingURLString))
        {
            // The next page is fetched by a coroutine on FBControl.Instance, and the job completes
            // only after the last page.
            FBControl.Instance.StartCoroutine(DoPaging(pagingURLString));
        }
        else
        {
            FacebookCallback(null);
        }
    }

    /// <summary>
    /// Fetches the next page as a plain WWW request, wraps it in a GraphResult and feeds it back
    /// into FriendsObtained. This repeats until a page has no paging URL.
    /// </summary>
    IEnumerator DoPaging(string urlString)
    {
        WWW url = new WWW(urlString);
        yield return url;
        GraphResult fbResult = new GraphResult(url);
        FriendsObtained(fbResult);
    }
}
#endregion

#region FriendsForCustomIDsJob
/// <summary>
/// Loads the full friend list for each requested type through FBControl and merges them. It then
/// picks out the entries whose ids are in friendsIDs, in that order.
/// </summary>
public class FriendsForCustomIDsJob : FacebookJob<List<Friend>>
{
    /// <summary>
    /// The merged friends from every type that has answered so far.
    /// </summary>
    List<Friend> friendsList;

    HashSet<FriendsRequestType> friendTypes;
    List<string> friendsIDs;
    /// <summary>
    /// The ordered output. It stays null until every type has answered, so GenerateResult reports
    /// failure before that.
    /// </summary>
    List<Friend> result;

    /// <summary>
    /// Counts successful answers; the job is done when this equals friendTypes.Count.
    /// </summary>
    int friendObtainedCount = 0;
    bool failure = false;

    public FriendsForCustomIDsJob(string requestID, List<string> friendsIDs, HashSet<FriendsRequestType> friendTypes, float timeout, CallbackDelegate jobTerminationCallback, CallbackWithResultDelegate jobTerminationWithResultCallback) : base(requestID, timeout, jobTerminationCallback, jobTerminationWithResultCallback)
    {
        this.friendsIDs = friendsIDs;
        this.friendTypes = friendTypes;
    }

    public override void Start()
    {
        // Each requested type makes one FBControl call, and both calls report to FriendsObtained.
        if (friendTypes.Contains(FriendsRequestType.CloverFriends))
            FBControl.Instance.GetFriends(FriendsObtained);

        if (friendTypes.Contains(FriendsRequestType.InvitableFriends))
            FBControl.Instance.GetInvitableFriends(FriendsObtained);

    }

    protected override List<Friend> GenerateResult(IResult fbResult, out bool success)
    {
        success = result != null;
        return result;
    }

    protected override FacebookJob<List<Friend>> CloneWithJobSpecificFields()
    {
        return new FriendsForCustomIDsJob(RequestID, friendsIDs, friendTypes, timeout, null, null);
    }

    void FriendsObtained(string requestID, List<Friend> obtainedFriends, JobTerminationCode terminationCode)
    {
        // Serializes the answers so the flag, list and counter change together and completion runs
        // once.
        lock (this)
        {
            // After a failure, later answers are ignored, so FacebookCallback is not called a
            // second time.
            if (failure) return;
            if (terminationCode == JobTerminationCode.Failure)
            {
                // result stays null, so GenerateResult reports failure.
                failure = true;
                FacebookCallback(null);
                return;
            }

            if (friendsList == null)
                friendsList = new List<Friend>();
            friendsList.AddRange(obtainedFriends);

            friendObtainedCount++;

            // With both types requested, the job completes on the second successful answer; with
            // one type, on the first.
            if (friendObtainedCount == friendTypes.Count)
            {
                // We have all friends in friendList
                result = new List<Friend>();
                // The output follows the order of friendsIDs. Find returns the first match, and an
                // ID that is neither found nor the user's own is dropped.
                foreach (string friendID in friendsIDs)
                {
                    Friend friend = friendsList.Find(x => x.id.Equals(friendID));
                    if (friend != null)
                    {
                        result.Add(friend);
                    }
                    else if (friendID.Equals(AccessToken.CurrentAccessToken.UserId))
                    {
                        // The friends list never contains the user, so the user's own entry is added separately.
                        result.Add(new Friend("Me", "Me", "", friendID, null));
                        // Calls GetUserProfileImage at 50 by 50 with an empty callback. The Me
                        // entry itself is built with a null image argument.
                        FBControl.Instance.GetUserProfileImage(50, 50, delegate(string rID, Texture2D image, JobTerminationCode jobTerminationCode) { });
                    }

                }

                FacebookCallback(null);
            }
        }
    }
}
#endregion

#region SendLifeJob

/// <summary>
/// Sends an app request with action SEND to the given friend IDs. The result and the success flag
/// are both true only when a response came back without an error.
/// </summary>
public class SendLifeJob : FacebookJob<bool>
{
    string[] friendIDs;

    public SendLifeJob(string requestID, string[] friendIDs, float timeout, CallbackDelegate jobTerminationCallback, CallbackWithResultDelegate jobTerminationWithResultCallback) : base(requestID, timeout, jobTerminationCallback, jobTerminationWithResultCallback)
    {
        this.friendIDs = friendIDs;
    }

    public override void Start()
    {
        // The arguments are the message, action type, object ID, recipients, the data string
        // "ExtraLifeSent", the title and the callback.
        FB.AppRequest("Sending a life",
                      OGActionType.SEND,
                      "YOUR_LIFE_OBJECT_ID",
                      friendIDs,
                      "ExtraLifeSent",
                      "Sending an extra life",
                      FacebookCallback);
    }

    protected override bool GenerateResult(IResult fbResult, out bool success)
    {
        success = fbResult != null && string.IsNullOrEmpty(fbResult.Error);
        // Returning success as the value makes a failed send end as false with Failure.
        return success;
    }

    protected override FacebookJob<bool> CloneWithJobSpecificFields()
    {
        return new SendLifeJob(RequestID, friendIDs, timeout, null, null);
    }
}

#endregion

#region SendGiftJob
/// <summary>
/// Same shape as SendLifeJob, with its own object ID, data string "DailyGiftSent" and texts.
/// </summary>
public class SendGiftJob : FacebookJob<bool>
{
    string[] friendIDs;

    public SendGiftJob(string requestID, string[] friendIDs, float timeout, CallbackDelegate jobTerminationCallback, CallbackWithResultDelegate jobTerminationWithResultCallback) : base(requestID, timeout, jobTerminationCallback, jobTerminationWithResultCallback)
    {
        this.friendIDs = friendIDs;
    }

    public override void Start()
    {
        FB.AppRequest("Sending a gift",
                      OGActionType.SEND,
                      "YOUR_GIFT_OBJECT_ID",
                      friendIDs,
                      "DailyGiftSent",
                      "Sending a gift",
                      FacebookCallback);
    }

    protected override bool GenerateResult(IResult fbResult, out bool success)
    {
        success = fbResult != null && string.IsNullOrEmpty(fbResult.Error);
        return success;
    }

    protected override FacebookJob<bool> CloneWithJobSpecificFields()
    {
        return new SendGiftJob(RequestID, friendIDs, timeout, null, null);
    }
}
#endregion

#region SendRampKeyJob
/// <summary>
/// Same shape as SendLifeJob, with its own object ID, data string "RampKeySent" and texts.
/// </summary>
public class SendRampKeyJob : FacebookJob<bool>
{
    string[] friendIDs;

    public SendRampKeyJob(string requestID, string[] friendIDs, float timeout, CallbackDelegate jobTerminationCallback, CallbackWithResultDelegate jobTerminationWithResultCallback) : base(requestID, timeout, jobTerminationCallback, jobTerminationWithResultCallback)
    {
        this.friendIDs = friendIDs;
    }

    public override void Start()
    {
        FB.AppRequest("Sending the Ramp Ticket",
                      OGActionType.SEND,
                      "YOUR_RAMP_TICKET_OBJECT_ID",
                      friendIDs,
                      "RampKeySent",
                      "Sending the Ramp Ticket",
                      FacebookCallback);
    }

    protected override bool GenerateResult(IResult fbResult, out bool success)
    {
        success = fbResult != null && string.IsNullOrEmpty(fbResult.Error);
        return success;
    }

    protected override FacebookJob<bool> CloneWithJobSpecificFields()
    {
        return new SendRampKeyJob(RequestID, friendIDs, timeout, null, null);
    }
}
#endregion

#region InviteFriendsJob
/// <summary>
/// Sends a plain invitation app request to friendIDs. Filters, excluded IDs and maximum recipients
/// are null, and the data string is "Invitation".
/// </summary>
public class InviteFriendsJob : FacebookJob<bool>
{
    string[] friendIDs;

    public InviteFriendsJob(string requestID, string[] friendIDs, float timeout, CallbackDelegate jobTerminationCallback, CallbackWithResultDelegate jobTerminationWithResultCallback) : base(requestID, timeout, jobTerminationCallback, jobTerminationWithResultCallback)
    {
        this.friendIDs = friendIDs;
    }

    public override void Start()
    {
        FB.AppRequest(
            "Play Clover Charms with me ", friendIDs, null, null, null, "Invitation", "Join in to play", FacebookCallback);
    }

    protected override bool GenerateResult(IResult fbResult, out bool success)
    {
        // As in the send jobs, a null response or any error text means false.
        success = fbResult != null && string.IsNullOrEmpty(fbResult.Error);
        return success;
    }

    protected override FacebookJob<bool> CloneWithJobSpecificFields()
    {
        return new InviteFriendsJob(RequestID, friendIDs, timeout, null, null);
    }
}
#endregion

#region DeleteRequestsJob
/// <summary>
/// Sends one Graph DELETE for each request ID at once and counts the answers. The result is how
/// many deletions succeeded.
/// </summary>
public class DeleteRequestsJob : FacebookJob<int>
{
    int requestsCountdown;
    List<string> requestsToBeDeleted;
    int deletedRequests;

    public DeleteRequestsJob(string requestID, List<string> requestsToBeDeleted, float timeout, CallbackDelegate jobTerminationCallback, CallbackWithResultDelegate jobTerminationWithResultCallback) : base(requestID, timeout, jobTerminationCallback, jobTerminationWithResultCallback)
    {
        // Copies the list, so later changes by the caller do not change the counts.
        this.requestsToBeDeleted = new List<string>(requestsToBeDeleted);
    }

    public override void Start()
    {
        // An empty list completes at once; GenerateResult then sees 0 deleted of 0 and reports
        // success with 0.
        if (requestsToBeDeleted == null || requestsToBeDeleted.Count == 0)
        {
            FacebookCallback(null);
            return;
        }

        // The countdown is set before any call is made, so no answer can bring it to zero early.
        requestsCountdown = requestsToBeDeleted.Count;

        foreach (string request in requestsToBeDeleted)
        {
            FB.API(request, HttpMethod.DELETE, RequestDeleted, new Dictionary<string, string> { });
        }
    }

    protected override int GenerateResult(IResult fbResult, out bool success)
    {
        // For 5 requests with 4 deleted, the result is 4 with Failure; only deleting every request
        // counts as success.
        success = deletedRequests == requestsToBeDeleted.Count;
        return deletedRequests;
    }

    protected override FacebookJob<int> CloneWithJobSpecificFields()
    {
        return new DeleteRequestsJob(RequestID, requestsToBeDeleted, timeout, null, null);
    }

    /// <summary>
    /// Each answer lowers the countdown and counts as deleted only if it has no error. The last
    /// answer completes the job.
    /// </summary>
    void RequestDeleted(IGraphResult fbResult)
    {
        /* From Facebook:
         * The Graph API DELETE operation is synchronous and will not return until the deletion has been completed.
         * */

        lock (this)
        {
            requestsCountdown--;
            if (string.IsNullOrEmpty(fbResult.Error))
                deletedRequests++;

            if (requestsCountdown == 0)
                FacebookCallback(null);
            
        }
    }
}
#endregion

#region DeleteAllRequestsJob

/// <summary>
/// Lists the current user's app requests, collects their ids and hands them to a DeleteRequestsJob.
/// The job ends when that inner job ends.
/// </summary>
public class DeleteAllRequestsJob : FacebookJob<bool>
{
    public DeleteAllRequestsJob(string requestID, float timeout, CallbackDelegate jobTerminationCallback, CallbackWithResultDelegate jobTerminationWithResultCallback) : base(requestID, timeout, jobTerminationCallback, jobTerminationWithResultCallback)
    {
    }

    public override void Start()
    {
        FB.API("/me/apprequests",
               HttpMethod.GET,
               ClearInvitesCallback);
    }

    protected override bool GenerateResult(IResult fbResult, out bool success)
    {
        // This job don't use this any way, so let's just set those
        success = true;
        // Because the result is always true, even a failed listing or a partial deletion ends with
        // Success.
        return true;
    }

    protected override FacebookJob<bool> CloneWithJobSpecificFields()
    {
        return new DeleteAllRequestsJob(RequestID, timeout, null, null);
    }

    void ClearInvitesCallback(IGraphResult result)
    {
        if (result == null || (result != null && !string.IsNullOrEmpty(result.Error)))
        {
            FacebookCallback(null);
            return;
        }

        // Copies the result dictionary before the checks for "data".
        Dictionary<string, object> dict = new Dictionary<string, object>(result.ResultDictionary);

        if (!dict.ContainsKey("data"))
        {
            FacebookCallback(null);
            return;
        }

        List<object> data = dict["data"] as List<object>;

        if (data == null)
        {
            FacebookCallback(null);
            return;
        }

        List<string> requestsToBeDeleted = new List<string>();

        foreach (object request in data)
        {
            Dictionary<string, object> requestDict = request as Dictionary<string, object>;

            // Entries without an id are skipped.
            if(!requestDict.ContainsKey("id"))
                continue;

            requestsToBeDeleted.Add(requestDict["id"].ToString());
        }

        // The inner job shares this job's RequestID, has a timeout of 0 and no termination
        // callback. RequestsDeleted receives its result.
        DeleteRequestsJob deleteJob = new DeleteRequestsJob(RequestID, requestsToBeDeleted, 0f, null, RequestsDeleted);
        // Copies this job's ExpirationTime onto the inner job.
        deleteJob.ExpirationTime = ExpirationTime;
        deleteJob.Start();
    }

    // Here we just forward the termination callback and ignore the result
    void RequestsDeleted(string requestID, int numberOfDeletedRequests, JobTerminationCode jobTerminationCode)
    {
        FacebookCallback(null);
    }
}
#endregion
