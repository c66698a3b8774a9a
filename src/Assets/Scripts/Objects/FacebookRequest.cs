using UnityEngine;
#if !UNITY_WEBGL
using Facebook.Unity;
#endif

[System.Serializable]
public class FacebookRequest
{
	public FacebookRequestType RequestType;
	public string RequestID;
	public string FriendID;
	public object Value;

	public FacebookRequest(string requestID, FacebookRequestType requestType, string friendID, object value)
	{
		RequestID = requestID;
		RequestType = requestType;
		FriendID = friendID;
		Value = value;
	}

	public FacebookRequest(FacebookRequestType requestType, string friendID, object value = null) : this(friendID + "-" + System.DateTime.UtcNow, requestType, friendID, value)
	{
	}
}
