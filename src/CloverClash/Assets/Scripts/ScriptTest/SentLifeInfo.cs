using System;

/// <summary>
/// One entry of livesSent/giftsSent as it is stored online: the friend and the last time a life was sent to him.
/// </summary>
[Serializable]
public class SentLifeInfo
{
	public string friendId;
	public DateTime lastLifeSentDate;

	public SentLifeInfo(string friendId, DateTime lastLifeSentDate)
	{
		this.friendId = friendId;
		this.lastLifeSentDate = lastLifeSentDate;
	}
}
