using System.Collections.Generic;

public static class Util
{
    // Reads the friends of a Graph answer: either "/me?fields=...friends..." (the list under "friends" or
    // "invitable_friends") or a next page of that list (the list itself). pagingURL is the next page or null.
    public static List<object> DeserializeJSONFriends(IDictionary<string, object> result, out string pagingURL)
    {
        pagingURL = null;
        List<object> friends = new List<object>();
        if (result == null)
            return friends;

        IDictionary<string, object> list = result;
        if (result.ContainsKey("friends"))
            list = result["friends"] as IDictionary<string, object>;
        else if (result.ContainsKey("invitable_friends"))
            list = result["invitable_friends"] as IDictionary<string, object>;
        if (list == null)
            return friends;

        object data;
        if (list.TryGetValue("data", out data) && data is List<object>)
            friends = (List<object>)data;

        object paging;
        if (list.TryGetValue("paging", out paging) && paging is IDictionary<string, object>)
        {
            object next;
            if (((IDictionary<string, object>)paging).TryGetValue("next", out next) && next != null)
                pagingURL = next.ToString();
        }
        return friends;
    }
}
