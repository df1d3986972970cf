// Stand-in for the Facebook SDK: sign-in is not rebuilt. Login signs in a stand-in user whose id and
// token it makes up, and answers at the next frame, as a login dialog would; an app request is printed.
using System;
using UnityEngine;

public static class FB
{
	public static bool IsLoggedIn;
	public static string UserId = string.Empty;
	public static string AccessToken = string.Empty;

	public static void Init(Action onInitComplete)
	{
		onInitComplete?.Invoke();
	}

	public static void Login(string scope, Action callback)
	{
		UserId = new System.Random().NextInt64(100000000000000L, 999999999999999L).ToString();
		AccessToken = Guid.NewGuid().ToString("N");
		IsLoggedIn = true;
		Debug.Log("FB.Login " + scope + " => " + UserId);
		Host.nextFrame.Add(() => callback?.Invoke());
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = string.Empty;
		AccessToken = string.Empty;
	}

	public static void AppRequest(string message, string title)
	{
		Debug.Log("FB.AppRequest " + title + ": " + message);
	}
}
