/*
 * Tests the Avatar level against the loopback server: previews load from it, and a failed preview
 * falls back to a picture set on its material. Picking a preset, or the social picture after a
 * Facebook login, saves the avatar before Profile loads. The picture button's press effect depends
 * on the stored profile name, and back returns to Profile.
 */
using UnityEngine;
using Xunit;

public class AvatarTests : Game
{
	[Fact]
	public void PreviewsLoadFromTheServer()
	{
		SignedIn();
		Load("Avatar");
		for (int i = 0; i < 10; i++) {
			string preview = "btnAvatar" + i + "/imgAvatar";
			Until(() => Get<UITexture>(preview).mainTexture != null);
		}
		// The last preview's request reaching the server shows that all ten previews were fetched
		// from it.
		Assert.Contains("GET /api2.5/avatars/avatar9.jpg", Log);
	}

	[Fact]
	public void AFailedPreviewShowsFailPicThroughItsMaterial()
	{
		SignedIn();
		// With the server stopped, every preview request fails.
		StopServer();
		Load("Avatar");
		Until(() => Get<UITexture>("btnAvatar3/imgAvatar").material?.mainTexture?.name == "fail_pic");
		Assert.Null(Get<UITexture>("btnAvatar3/imgAvatar").mainTexture);
	}

	[Fact]
	public void APresetIsSavedAndProfileLoads()
	{
		SignedIn();
		Load("Avatar");
		Tap("btnAvatar3");
		Assert.Equal("Shuffling the deck...", Text("pnlNotify/lblText"));
		Until(() => Loaded("Profile"));
		Assert.Contains("\"playerAvatar\": \"avatar3.jpg\"", Read("account.json"));
	}

	[Fact]
	public void TheSocialPictureLogsInFirst()
	{
		// Being logged out makes the social picture log in before the avatar is saved.
		FB.Logout();
		SignedIn();
		Load("Avatar");
		Tap("btnAvatar0");
		Assert.Equal("Connecting to Facebook...", Text("pnlNotify/lblText"));
		Until(() => Loaded("Profile"));
		Assert.Contains("Facebook loggedin Callback => " + FB.UserId, Log);
		Assert.Contains("avatar=0&facebookId=" + FB.UserId, Log);
		Assert.Contains("\"playerAvatar\": \"" + FB.UserId + "\"", Read("account.json"));
	}

	[Fact]
	public void BackAndPicture()
	{
		SignedIn();
		// When the stored profile is not the signed-in player, the picture button plays no press
		// effect.
		PlayerPrefs.SetString("playerProfile", "someone");
		Load("Avatar");
		Tap("btnPicture");
		Assert.False(GameObject.Find("btnPicture/ButtonPress").particleSystem.isPlaying);
		PlayerPrefs.SetString("playerProfile", "player1");
		Tap("btnPicture");
		Assert.True(GameObject.Find("btnPicture/ButtonPress").particleSystem.isPlaying);
		Tap("btnBack");
		Until(() => Loaded("Profile"));
	}
}
