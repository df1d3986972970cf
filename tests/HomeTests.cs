/*
 * Checks the Home level from several sides. It covers what Home shows from PlayerPrefs before and
 * after the profile refresh, and how budget sliders and seat toggles are restored and saved. It
 * also covers the play requests that lead to the Poker level, chip purchases completed through the
 * store events, and the buttons that switch views or load other levels.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

public class HomeTests : Game
{
	[Fact]
	public void ShowsThePlayerAndRefreshesTheProfile()
	{
		SignedIn();
		// The cached bank of 5 is shown first, and the refreshed profile then replaces it with
		// 10,000.
		PlayerPrefs.SetString("playerBank", "5");
		Load("Home");
		Assert.Equal("player1", Text("lblPlayerName"));
		Assert.Equal("Rookie", Text("lblPlayerRank"));
		Assert.Equal("5 chips", Text("lblBuyChips"));
		Until(() => Text("lblBuyChips") == "10,000 chips");
		Until(() => Get<UITexture>("imgPlayerAvatar").mainTexture != null);
		Assert.Contains("GET /api2.5/avatars/avatar1.jpg", Log);
	}

	[Fact]
	public void BudgetsAndSeatsAreRestoredShownAndSaved()
	{
		SignedIn();
		// The expected figures fit budget = bank amount × slider² with a bank of 10,000: 0.5² ×
		// 10,000 = 2,500 and 0.1² × 10,000 = 100.
		PlayerPrefs.SetFloat("CashGameAmount", 0.5f);
		PlayerPrefs.SetInt("SitNGoSeats", 1);
		Load("Home");
		Assert.Equal("$2,500", Text("sldCashGameAmount/Label"));
		Assert.Equal("$2,500", Text("lblCashGame"));
		Assert.Equal("$900", Text("lblSitNGo"));
		Assert.False(Get<UIToggle>("chkSitNGoSeats").value);
		Get<UISlider>("sldSitNGoAmount").value = 0.1f;
		Assert.Equal("$100", Text("sldSitNGoAmount/Label"));
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("SitNGoAmount"));
		// The stored seats value is the inverse of the toggle: unchecking saves 1 and checking
		// saves 0, which is why a saved 1 showed the toggle unchecked.
		Get<UIToggle>("chkCashGameSeats").value = false;
		Assert.Equal(1, PlayerPrefs.GetInt("CashGameSeats"));
		Get<UIToggle>("chkSitNGoSeats").value = true;
		Assert.Equal(0, PlayerPrefs.GetInt("SitNGoSeats"));
	}

	[Fact]
	public void CashGamePlayStoresTheGameAndLoadsPoker()
	{
		SignedIn();
		Load("Home");
		Tap("btnCashGamePlay");
		Until(() => Loaded("Poker"));
		// The default cash budget of 6400 and 9 players go into the play request. Afterwards the
		// game id, table type, seats, store item and socket speed are saved for the Poker level to
		// read.
		Assert.Contains("play.php?action=process&type=s&budget=6400&players=9&uid=", Log);
		Assert.Equal("1", PlayerPrefs.GetString("gameID"));
		Assert.Equal("s", PlayerPrefs.GetString("tabletype"));
		Assert.Equal("9", PlayerPrefs.GetString("seats"));
		Assert.Equal("eng1", PlayerPrefs.GetString("storeId"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("socketSpeed"));
	}

	[Fact]
	public void SitNGoPlayOnFiveSeats()
	{
		SignedIn();
		// A SitNGoSeats value of 1 turns the table into a 5-player table of type t, with the
		// default budget of 900.
		PlayerPrefs.SetInt("SitNGoSeats", 1);
		Load("Home");
		Tap("btnSitNGoPlay");
		Until(() => Loaded("Poker"));
		Assert.Contains("play.php?action=process&type=t&budget=900&players=5&uid=", Log);
		Assert.Equal("5", PlayerPrefs.GetString("seats"));
	}

	[Fact]
	public void ARefusedBudgetShowsTheMessageThenTheStore()
	{
		SignedIn();
		// With a bank of 100,000 the default cash budget becomes 64,000 and is refused. Tapping
		// btnCashGame first shows the buy-chips view is closed beforehand; after the refusal the
		// message comes first, the view opens within the five-second limit, and Home stays loaded.
		PlayerPrefs.SetString("playerBankAmount", "100000");
		Load("Home");
		Tap("btnCashGame");
		Assert.False(GameObject.Find("viewBuyChips").activeInHierarchy);
		Tap("btnCashGamePlay");
		Until(() => Text("pnlNotify/lblText").StartsWith("Your budget of 64,000"));
		Until(() => GameObject.Find("viewBuyChips").activeInHierarchy, 5);
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void ChipsArePricedAndAPurchaseIsUnpaidUnlessPaid()
	{
		SignedIn();
		Load("Home");
		Assert.Equal("$99.99", Text("btnBuyChips1/Label"));
		Assert.Equal("$0.99", Text("btnBuyChips6/Label"));
		// Button 4 maps to item eng3. The purchase first goes unpaid; raising the market-purchase
		// event then completes it and lifts the bank from 10,000 to 22,000.
		Tap("btnBuyChips4");
		Assert.Contains("Store: purchase of eng3 not paid", Log);
		Assert.Equal("Purchase cancelled...", Text("pnlNotify/lblText"));
		StoreEvents.OnMarketPurchase(StoreInfo.GetItemByItemId("eng3"), "payload", null);
		Assert.Equal("Purchase complete!", Text("pnlNotify/lblText"));
		Until(() => Text("lblBuyChips") == "22,000 chips");
		Assert.Equal("22000", PlayerPrefs.GetString("playerBankAmount"));
	}

	[Fact]
	public void SpecialOpensTheOffersWithEscapedValues()
	{
		SignedIn();
		PlayerPrefs.SetString("playerName", "a b&c");
		Load("Home");
		Tap("btnSpecial");
		// The player name is form-encoded in the link: the space becomes + and & becomes %26.
		Assert.Contains("OpenURL https://poker-offers.example/?&pl=a+b%26c&ref=Console+stand-in&op=", Log);
	}

	[Fact]
	public void LogoutLeavesTheSocialLoginAndLoadsLogin()
	{
		SignedIn();
		new Engine.Poker.engineFB().login();
		Load("Home");
		Assert.True(FB.IsLoggedIn);
		Tap("btnLogout");
		Assert.False(FB.IsLoggedIn);
		Until(() => Loaded("Login"));
		// Logging out clears the social session at once and sends the logout request with the
		// player's name before Login loads.
		Assert.Contains("login.php?&usr=player1&action=logout", Log);
	}

	[Fact]
	public void ButtonsLoadTheirLevelsAndSwitchViews()
	{
		SignedIn();
		Load("Home");
		Tap("btnSitNGo");
		Assert.True(GameObject.Find("viewSitNGo").activeInHierarchy);
		Assert.False(GameObject.Find("viewCashGame").activeInHierarchy);
		Assert.Equal("9 seats", Text("chkSitNGoSeats/Label"));
		Tap("btnCashGameSettings");
		Assert.True(GameObject.Find("viewCashGame").activeInHierarchy);
		Tap("btnSitNGoSettings");
		Assert.True(GameObject.Find("viewSitNGo").activeInHierarchy);
		Tap("btnBuyChips");
		Assert.True(GameObject.Find("viewBuyChips").activeInHierarchy);
		Assert.True(GameObject.Find("btnBuyChips/ButtonPress").particleSystem.isPlaying);
		Tap("btnProfile");
		Until(() => Loaded("Profile"));
		Assert.Equal("player1", PlayerPrefs.GetString("playerProfile"));
		Load("Home");
		Tap("btnHelp");
		Until(() => Loaded("Help"));
		Load("Home");
		Tap("btnHilo");
		Until(() => Loaded("Hilo"));
	}
}
