/*
 * Exercises the Hilo sign-in level, the `api` request coroutine and the Forgot level against the
 * test game server. Each test checks what the code leaves in PlayerPrefs, which level loads next,
 * or what the UI shows. Failures are produced by stopping the server or by serving an HTML page.
 * Recovery is produced by restarting the server before a tap.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class HiloForgotTests : Game
{
	/// <summary>
	/// Hilo stores the server, panel and key settings first. Once Home has loaded, the profile
	/// fields are in PlayerPrefs too, and the bank is kept twice: formatted with a thousands
	/// separator (10,000) and as the raw amount (10000).
	/// </summary>
	[Fact]
	public void HiloSignsInAndLoadsHome()
	{
		Load("Hilo");
		Assert.Equal("https://gameserver.example/api2.5/", PlayerPrefs.GetString("server"));
		Assert.Equal("https://gameserver.example/panel/", PlayerPrefs.GetString("panel"));
		Assert.Equal("YOUR_API_KEY", PlayerPrefs.GetString("key"));
		Until(() => Loaded("Home"));
		Assert.Equal("player1", PlayerPrefs.GetString("playerName"));
		Assert.Equal("10,000", PlayerPrefs.GetString("playerBank"));
		Assert.Equal("10000", PlayerPrefs.GetString("playerBankAmount"));
		Assert.Equal("Rookie", PlayerPrefs.GetString("playerRank"));
		Assert.Equal("avatar1.jpg", PlayerPrefs.GetString("playerAvatar"));
		Assert.StartsWith("Shuffling the deck...,", PlayerPrefs.GetString("loadVocab"));
	}

	[Fact]
	public void HiloWithoutAccountClearsTheNameAndLoadsLogin()
	{
		// Setting a name beforehand shows that Hilo clears it when account.json is missing from
		// the state folder.
		PlayerPrefs.SetString("playerName", "someone");
		File.Delete(Path.Combine(state, "account.json"));
		Load("Hilo");
		Until(() => Loaded("Login"));
		Assert.Equal(string.Empty, PlayerPrefs.GetString("playerName"));
	}

	[Fact]
	public void HiloWithTheServerDownOffersRetry()
	{
		StopServer();
		Load("Hilo");
		Until(() => Get<UIButton>("btnRetry").isEnabled && Log.Contains("No data"));
		Assert.Equal(0f, Get<UIProgressBar>("prgBar").value);
		StartServer();
		Tap("btnRetry");
		// This is checked straight after the tap, with no wait, so the retry button must be
		// disabled before the retried request completes.
		Assert.False(Get<UIButton>("btnRetry").isEnabled);
		Until(() => Loaded("Home"));
	}

	[Fact]
	public void HiloOffersRetryWhenTheReplyIsNotJson()
	{
		ServePage("<html><body>Down for maintenance</body></html>");
		Load("Hilo");
		Until(() => Get<UIButton>("btnRetry").isEnabled);
		Assert.Equal(0f, Get<UIProgressBar>("prgBar").value);
	}

	[Fact]
	public void HiloBackLoadsTheLastLevel()
	{
		StopServer();
		Load("Hilo");
		Tap("btnBack");
		Until(() => Loaded("Home"));
	}

	[Fact]
	public void ApiSendsTheArgumentsAfterTheServerWithASavedUid()
	{
		PlayerPrefs.SetString("server", "https://gameserver.example/api2.5/");
		PlayerPrefs.SetString("key", "K");
		Load("Welcome");
		MonoBehaviour scene = GameObject.Find("Welcome").AddComponent<sceneHelp>();
		Poker poker = new Poker();
		scene.StartCoroutine(poker.api("login.php?action=process"));
		Until(() => poker.data != null);
		string uid = PlayerPrefs.GetString("uid");
		Assert.Matches("^[0-9a-f-]{36}$", uid);
		// The request already holds a '?', so the saved uid and the dealer key are appended with
		// '&'. The uid is 36 characters of hex digits and dashes.
		Assert.Contains("GET /api2.5/login.php?action=process&uid=" + uid + "&dealerKey=K", Log);
		Assert.Contains("\"playerName\":\"player1\"", (string)poker.data);
		StopServer();
		// Resetting data lets the wait below see the second reply rather than the first. The
		// failed request sets data to false and leaves the saved uid unchanged.
		poker.data = null;
		scene.StartCoroutine(poker.api("profile.php?username=x"));
		Until(() => poker.data != null);
		Assert.Equal(false, poker.data);
		Assert.Equal(uid, PlayerPrefs.GetString("uid"));
	}

	[Fact]
	public void ForgotShowsTheServersMessage()
	{
		SignedIn();
		Load("Forgot");
		Run(0.1);
		Tap("btnRecover");
		Until(() => Text("lblNotify") == "Please enter the e-mail address of your account.");
		Get<UIInput>("txtCreateEmail").value = "nobody@example.com";
		Tap("btnRecover");
		Until(() => Text("lblNotify") == "No account uses nobody@example.com.");
		Get<UIInput>("txtCreateEmail").value = "player1@example.com";
		Tap("btnRecover");
		Until(() => Text("lblNotify") == "A new password was sent to player1@example.com.");
		Tap("btnCancel");
		Until(() => Loaded("Login"));
	}
}
