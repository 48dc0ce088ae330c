// Stands in for the Twitter OAuth plug-in (sign-in and posting). No such service is reachable here:
// every request reports failure to its callback, and no page is opened.
using System.Collections;

public class RequestTokenResponse
{
	public string Token;
}

public class AccessTokenResponse
{
	public string Token;
	public string TokenSecret;
	public string UserId;
	public string ScreenName;
}

public delegate void RequestTokenCallback(bool success, RequestTokenResponse response);
public delegate void AccessTokenCallback(bool success, AccessTokenResponse response);
public delegate void PostTweetCallback(bool success);

public static class Twitter
{
	public static IEnumerator GetRequestToken(string consumerKey, string consumerSecret, RequestTokenCallback callback)
	{
		callback(false, null);
		yield break;
	}

	public static void OpenAuthorizationPage(string requestToken)
	{
	}

	public static IEnumerator GetAccessToken(string consumerKey, string consumerSecret, string requestToken, string pin, AccessTokenCallback callback)
	{
		callback(false, null);
		yield break;
	}

	public static IEnumerator PostTweet(string text, string consumerKey, string consumerSecret, AccessTokenResponse response, PostTweetCallback callback)
	{
		callback(false);
		yield break;
	}
}
