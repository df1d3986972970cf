/*
 * Runs the Poker level against the test game server. Each test seats the player through Join,
 * moves the table on by rewriting table.json, taps buttons, then checks sprites, labels, alphas,
 * logged sounds or the moves the level sent. Moves holds one move per line, such as "4 call 10",
 * "6 join" or "-1 start". The tests that check polling pass sockets: false. Several tests set
 * PlayerPrefs before Join to check how saved toggles are read.
 */
using System;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using Xunit;

// The Poker level (scenePoker with the socket component) as the program joins it, against the game
// server stand-in: the table is moved on by writing table.json, the player taps.
public class PokerTests : Game
{
	// Me at seat 4 with another player at seat 2; my turn in the hand's first betting round.
	const string Seated = "names4=player1;pots4=1000;iam=4;names2=ann;pots2=800;dealertxt=Dealing";
	const string MyTurn = Seated + ";hand=6;tomove=4;shifttomove=player1;mypot=1000;bb=10;dealertxt=Your move";

	/// <summary>
	/// The component is looked up on every use, so it is found again after the level reloads.
	/// </summary>
	static scenePoker Scene { get { return (scenePoker)GameObject.Find("Poker").GetComponent("scenePoker"); } }

	/// <summary>
	/// Alpha is how these tests tell shown (1) from hidden (0) for panels, seats, markers and card
	/// highlights.
	/// </summary>
	static float Alpha(string name) { return GameObject.Find(name).GetComponent<UIRect>().alpha; }

	static string Sprite(string name) { return Get<UISprite>(name).spriteName; }

	// The table state as "key=value;key=value" (a later value wins); the stand-in overlays its defaults with it.
	void Table(string pairs)
	{
		var table = new System.Collections.Generic.Dictionary<string, string>();
		// Splitting at the first '=' only lets a value itself hold '=', and an empty value such as
		// "avat7=" is kept as an empty string.
		foreach (string[] kv in pairs.Split(';').Select(p => p.Split('=', 2))) {
			table[kv[0]] = kv[1];
		}
		Write("table.json", System.Text.Json.JsonSerializer.Serialize(table));
	}

	// What the Hilo and Home levels leave in PlayerPrefs before Home's play loads the table.
	void Join(string table = null, bool sockets = true, string seats = "9")
	{
		SignedIn();
		PlayerPrefs.SetString("seats", seats);
		PlayerPrefs.SetString("storeId", "eng1");
		PlayerPrefs.SetFloat("socketSpeed", 1f);
		if (table != null) {
			Table(table);
		}
		Load("Poker");
		// This is set after Load, once the level's component exists.
		Scene.useSockets = sockets;
	}

	static void Shown(string name, float alpha = 1f) { Until(() => Alpha(name) == alpha); }

	// ---- Awake and the table state ----

	[Fact]
	public void AwakeBuildsNineSeatsClosesFourOnAFiveSeatTableAndRestoresTheToggles()
	{
		// Vibrate saved as 1 shows its toggle off, and Voice, not set here, shows on. With seats
		// "5", only the even seats 0, 2, 4, 6 and 8 take a tap. All nine panels are still built
		// under their own sit buttons and start hidden.
		PlayerPrefs.SetInt("Vibrate", 1);
		Join(seats: "5");
		Assert.Equal(Enumerable.Range(0, 9).Select(i => "pnlPlayer" + i + "@btnSit" + i), Scene.playerPanel.Select(p => p.name + "@" + p.transform.parent.name));
		Assert.Equal(new[] { true, false, true, false, true, false, true, false, true },
			Enumerable.Range(0, 9).Select(i => UICamera.Tap(GameObject.Find("btnSit" + i))));
		Assert.False(Get<UIToggle>("chkVibrate").value);
		Assert.True(Get<UIToggle>("chkVoice").value);
		Assert.Equal(0f, Alpha("pnlPlayer0"));
	}

	[Fact]
	public void PolledTableShowsNameColourLevelSeatsAndDealer()
	{
		// The colour names the table sprite (blue gives tableblue), pots2=1500 shows as $1,500,
		// and dealer=2 lights the marker on seat 2 but not seat 3. Seat 3, absent from the table,
		// stays hidden and reads Loading.
		Join("tablename=High Rollers;tableColour=blue;level=Pro;levelPrg=0.4;dealer=2;dealertxt=Shuffling;names2=ann;pots2=1500;p2country=fr;level2=Shark", sockets: false);
		Until(() => Text("pnlPlayer2/lblLevel") == "Shark");
		Assert.Equal("High Rollers", Text("lblTableName"));
		Assert.Equal("tableblue", Sprite("pnlTable/imgTable"));
		Assert.Equal("Pro", Text("pnlInfo/lblLevel"));
		Assert.Equal(0.4f, Get<UISlider>("pnlInfo/prgLevel").value);
		Assert.Equal(new[] { "ann", "$1,500", "fr" }, new[] { Text("pnlPlayer2/lblName"), Text("pnlPlayer2/lblBank"), Sprite("pnlPlayer2/imgFlag") });
		Assert.Equal(1f, Alpha("pnlPlayer2"));
		Assert.Equal(1f, Alpha("pnlPlayer2/imgDealer"));
		Assert.Equal("Loading", Text("pnlPlayer3/lblName"));
		Assert.Equal(0f, Alpha("pnlPlayer3"));
		Assert.Equal(0f, Alpha("pnlPlayer3/imgDealer"));
	}

	[Fact]
	public void EachSeatShowsItsOwnPicture()
	{
		Join("names2=ann;avat2=avatar2.jpg;dealertxt=Dealing");
		Until(() => Get<UITexture>("pnlPlayer2/imgAvatar").mainTexture?.name.EndsWith("avatars/avatar2.jpg") == true);
		// The empty avat7 makes seat 7 fall back to fail_pic, and loading the other pictures
		// leaves seat 2's own texture in place.
		Table("names2=ann;avat2=avatar2.jpg;names5=bob;avat5=avatar5.jpg;names7=cy;avat7=;dealertxt=Dealing");
		Until(() => Get<UITexture>("pnlPlayer5/imgAvatar").mainTexture?.name.EndsWith("avatars/avatar5.jpg") == true);
		Until(() => Get<UITexture>("pnlPlayer7/imgAvatar").material != null);
		Assert.Equal("fail_pic", Get<UITexture>("pnlPlayer7/imgAvatar").mainTexture.name);
		Assert.EndsWith("avatars/avatar2.jpg", Get<UITexture>("pnlPlayer2/imgAvatar").mainTexture.name);
		Assert.EndsWith("avatars/avatar5.jpg", Get<UITexture>("pnlPlayer5/imgAvatar").material.mainTexture.name);
	}

	[Fact]
	public void CommunityCardsShowByHandStageAndGoAtTheNextHand()
	{
		// tablecardsN fills imgCard(N+1). Hand 6 shows the three flop cards, hand 8 adds the
		// fourth and hand 10 the fifth, each later card hidden until its stage; hand 2 hides them
		// all again.
		Join("hand=6;dealertxt=Flop;tablecards0=Ah;tablecards1=Kd;tablecards2=Qs");
		Shown("pnlTable/imgCard3");
		Assert.Equal(new[] { "Ah", "Kd", "Qs" }, new[] { Sprite("pnlTable/imgCard1"), Sprite("pnlTable/imgCard2"), Sprite("pnlTable/imgCard3") });
		Assert.Equal(0f, Alpha("pnlTable/imgCard4"));
		Table("hand=8;dealertxt=Turn;tablecards0=Ah;tablecards1=Kd;tablecards2=Qs;tablecards3=2c");
		Shown("pnlTable/imgCard4");
		Assert.Equal("2c", Sprite("pnlTable/imgCard4"));
		Assert.Equal(0f, Alpha("pnlTable/imgCard5"));
		Table("hand=10;dealertxt=River;tablecards0=Ah;tablecards1=Kd;tablecards2=Qs;tablecards3=2c;tablecards4=7h");
		Shown("pnlTable/imgCard5");
		Assert.Equal("7h", Sprite("pnlTable/imgCard5"));
		Table("hand=2;dealertxt=Next hand");
		Shown("pnlTable/imgCard1", 0f);
	}

	[Fact]
	public void BlindsActionsFoldsStreaksPotAndSoundsShow()
	{
		// Hand 3 marks seat 0 as small blind and hand 4 marks seat 1 as big blind. At hand 6 the
		// raise shows actraise with p2lbet, and p3bet=F shows a fold with the word fold and the
		// fold marker. A streak of 3 plays seat 1's fire, and a streak of 2 does not play seat
		// 0's.
		const string players = "names0=ann;names1=bob;names2=cat;names3=dan;p1streak=3;p0streak=2";
		Join(players + ";hand=3;dealertxt=Blinds;p0lbet=$5");
		Until(() => Sprite("pnlAction0/imgAction") == "smallblind");
		Assert.Equal("$5", Text("pnlAction0/widget/lblAmount"));
		Table(players + ";hand=4;dealertxt=Blinds;p0lbet=$5;p1lbet=$10");
		Until(() => Sprite("pnlAction1/imgAction") == "bigblind");
		Assert.Equal("$10", Text("pnlAction1/widget/lblAmount"));
		Assert.Equal("smallblind", Sprite("pnlAction0/imgAction"));
		Table(players + ";hand=6;dealertxt=cat raises;sfx=raise;tablepot=$55;p2action=raise;p2lbet=$40;p3action=fold;p3bet=F");
		Until(() => Sprite("pnlAction2/imgAction") == "actraise");
		Assert.Equal("$40", Text("pnlAction2/widget/lblAmount"));
		Assert.Equal(new[] { "actfold", "fold" }, new[] { Sprite("pnlAction3/imgAction"), Text("pnlAction3/widget/lblAmount") });
		Assert.Equal(1f, Alpha("pnlPlayer3/imgFold"));
		Assert.Equal(0f, Alpha("pnlPlayer2/imgFold"));
		Assert.True(GameObject.Find("pnlPlayer1/fire").particleSystem.isPlaying);
		Assert.False(GameObject.Find("pnlPlayer0/fire").particleSystem.isPlaying);
		Assert.Equal("$55", Text("pnlWinPot/lblPot"));
		Shown("pnlWinPot");
		Assert.Contains("PlaySound Sounds/raise", Log);
		Assert.Contains("PlaySound Sounds/shock2", Log);
	}

	[Fact]
	public void WinnerAtHand14IsMarkedPaidAndClearedAtTheNextHand()
	{
		const string players = "names2=ann;names5=bob;cards2a=Ah;cards2b=3c;cards5a=9s;cards5b=9d;tablecards0=Kd;tablecards1=4h";
		// At hand 14, winner1=ann marks seat 2 and p2potwin pays it as a $120 chip action.
		// win1=Ah,Kd highlights her card A and table card 1 (tablecards0=Kd), not her 3c or table
		// card 2. Hand 2 then clears the winner panel and marker.
		Join(players + ";hand=14;dealertxt=ann wins $120;winner1=ann;win1=Ah,Kd;p2potwin=$120;rake=$6");
		Shown("pnlPlayer2/imgWinner");
		Assert.Equal(new[] { "chip", "$120" }, new[] { Sprite("pnlAction2/imgAction"), Text("pnlAction2/widget/lblAmount") });
		Assert.Equal(0f, Alpha("pnlPlayer5/imgWinner"));
		Assert.Equal(1f, Alpha("pnlTable/pnlWinner"));
		Assert.Equal("ann wins $120", Text("pnlTable/pnlWinner/Label"));
		Assert.Equal("$6", Text("pnlTable/lblRake"));
		Shown("pnlPlayer2/pnlCards/cardA/win");
		Shown("pnlTable/imgCard1/win");
		Assert.Equal(0f, Alpha("pnlPlayer2/pnlCards/cardB/win"));
		Assert.Equal(0f, Alpha("pnlTable/imgCard2/win"));
		Assert.Contains("PlaySound Sounds/collectchips", Log);
		Table("names2=ann;names5=bob;hand=2;dealertxt=Next hand");
		Until(() => Alpha("pnlTable/pnlWinner") == 0f);
		Assert.Equal(0f, Alpha("pnlPlayer2/imgWinner"));
	}

	[Fact]
	public void NewPointsAnimateAndANewLevelOpensTheLevelUpPanelWhichItsButtonCloses()
	{
		Join("points=100;level=Rookie;dealertxt=Dealing");
		Until(() => Text("pnlInfo/lblLevel") == "Rookie");
		// Points going from 100 to 150 show +50 points, and the level changing from Rookie to Pro
		// opens the level-up panel showing the new level.
		Table("points=150;level=Pro;dealertxt=You won");
		Until(() => Text("pnlPoints/lblPoints") == "+50 points");
		Assert.Contains("PlaySound Sounds/thunder", Log);
		Shown("pnlLevelUp");
		Assert.Equal("Pro", Text("pnlLevelUp/lblDetails"));
		Assert.Contains("PlaySound Sounds/applause2", Log);
		Tap("btnLevelUp");
		Shown("pnlLevelUp", 0f);
		Assert.False(GameObject.Find("pnlLevelUp/LevelUpEffect1").particleSystem.isPlaying);
	}

	// ---- Seats ----

	[Fact]
	public void WaitingForPlayersStartsTheGameAndAnEmptySeatJoinsIt()
	{
		// With no table set, the level sends a start move for seat -1. Tapping empty seat 6 then
		// sends a join for that seat, which fills with the player's name.
		Join();
		Until(() => Moves.Contains("-1 start"));
		Assert.Equal("Loading", Text("pnlPlayer6/lblName"));
		Tap("btnSit6");
		Until(() => Moves.Contains("6 join"));
		Until(() => Text("pnlPlayer6/lblName") == "player1");
		Assert.True(GameObject.Find("btnSit6/ButtonPress").particleSystem.isPlaying);
	}

	[Fact]
	public void WhileSeatedAnEmptySeatInvitesFriendsThroughTheSocialLogin()
	{
		FB.Logout();
		// Once seated at 4, tapping an empty seat goes to the social login instead of joining. The
		// first tap logs in because the session was logged out, the second sends the invitation,
		// and no join follows.
		Join(Seated);
		Until(() => Scene.myPos == 4 && Text("pnlPlayer6/lblName") == "Loading");
		Tap("btnSit6");
		Assert.Contains("FB.Login", Log);
		Assert.DoesNotContain("FB.AppRequest", Log);
		Tap("btnSit6");
		Assert.Contains("FB.AppRequest", Log);
		Run(0.5);
		Assert.DoesNotContain("join", Moves);
	}

	[Fact]
	public void ATakenSeatTogglesItsPictureAndProfileButtonWhichLoadsTheProfile()
	{
		Join(Seated);
		Until(() => Text("pnlPlayer2/lblName") == "ann");
		// Each tap on a taken seat swaps the picture for an enabled profile button and back, and
		// the hidden button takes no tap. The profile level keeps Poker as the level to return to
		// and the seat's player.
		Tap("btnSit2");
		Assert.Equal(0f, Get<UITexture>("pnlPlayer2/imgAvatar").alpha);
		Assert.True(Get<UIButton>("pnlPlayer2/btnProfile").isEnabled);
		Tap("btnSit2");
		Assert.Equal(1f, Get<UITexture>("pnlPlayer2/imgAvatar").alpha);
		Assert.False(UICamera.Tap(GameObject.Find("pnlPlayer2/btnProfile")));
		Tap("btnSit2");
		Tap("pnlPlayer2/btnProfile");
		Until(() => Loaded("Profile"));
		Assert.Equal("Poker", PlayerPrefs.GetString("lastlevel"));
		Assert.Equal("ann", PlayerPrefs.GetString("playerProfile"));
	}

	// ---- My turn ----

	[Fact]
	public void MyTurnVibratesNotifiesRunsMyTimerAndShowsThePanel()
	{
		// Joining at hand 4 first means the change to tomove=4, the player's own seat, is what
		// starts the timer, tracker, vibration and sound. With no tablebet, the check panel shows.
		Join(Seated + ";hand=4");
		Until(() => Text("pnlPlayer4/lblName") == "player1");
		Table(MyTurn + ";winpot=15");
		Until(() => Get<CircularProgress>("pnlPlayer4/timer").run && Get<TweenColor>("pnlPlayer4/timer").enabled && Get<Orbit>("pnlPlayer4/tracker").run);
		Shown("pnlCheckAction");
		Until(() => Get<UISprite>("pnlPlayer4/timer").alpha == 1f);
		Assert.Contains("Handheld.Vibrate", Log);
		Assert.Contains("PlaySound Sounds/notify", Log);
		Assert.False(Get<CircularProgress>("pnlPlayer2/timer").run);
		Assert.Equal(new[] { 0f, 0f }, new[] { Alpha("pnlCallAction"), Alpha("pnlAllinAction") });
		Assert.True(Get<UIButton>("btnBet").isEnabled);
		Assert.True(Get<UIButton>("btnRaise").isEnabled);
	}

	[Fact]
	public void FoldCheckCallAndAllInSendTheirMovesAndStopMyTimer()
	{
		// tablebet=20 against playerbet=10 leaves $10 to call, and all-in sends the whole mypot of
		// 1000. The last line checks that seat 4's moves arrived in tap order.
		Join(MyTurn + ";tablebet=20;playerbet=10;mraise=20");
		Shown("pnlCallAction");
		Assert.Equal("$10", Text("pnlCallAction/btnCall/Label"));
		Tap("btnCallFold");
		Until(() => Moves.Contains("4 fold 0"));
		Assert.False(Get<CircularProgress>("pnlPlayer4/timer").run);
		Tap("btnCheck");
		Until(() => Moves.Contains("4 check 0"));
		Tap("btnCall");
		Until(() => Moves.Contains("4 call 10"));
		Tap("btnAllin");
		Until(() => Moves.Contains("4 allin 1000"));
		Until(() => !Get<Orbit>("pnlPlayer4/tracker").run);
		Assert.Equal(new[] { "4 fold 0", "4 check 0", "4 call 10", "4 allin 1000" }, Moves.Split('\n').Where(m => m.StartsWith("4 ")));
	}

	[Fact]
	public void BetAndRaiseOpenTheSliderCancelReturnsAndConfirmSendsTheBet()
	{
		Join(MyTurn + ";winpot=15");
		Shown("pnlCheckAction");
		// With mypot=1000 and bb=10 the slider runs from $10 to $1,000, and 0.5 gives 10 + 990 ×
		// 0.25 = 257.5, shown as $258. Cancel returns to the check panel after Bet but to the call
		// panel after Raise, and Raise starts the slider at 0.
		Tap("btnBet");
		Assert.Equal(1f, Alpha("pnlBetAction"));
		Assert.Equal("$10", Text("sldBetAmount/Label"));
		Get<UISlider>("sldBetAmount").value = 0.5f;
		Assert.Equal("$258", Text("sldBetAmount/Label"));
		Tap("btnBetCancel");
		Assert.Equal(0f, Alpha("pnlBetAction"));
		Shown("pnlCheckAction");
		Tap("btnRaise");
		Assert.Equal(1f, Alpha("pnlBetAction"));
		Assert.Equal(0f, Get<UISlider>("sldBetAmount").value);
		Tap("btnBetCancel");
		Shown("pnlCallAction");
		Tap("btnBet");
		Get<UISlider>("sldBetAmount").value = 0.5f;
		Tap("btnBetConfirm");
		Until(() => Moves.Contains("4 bet 258"));
		Shown("pnlBetAction", 0f);
	}

	// ---- Standing up, leaving, the menu ----

	[Fact]
	public void StandUpFoldsThenLeavesTheSeat()
	{
		Join(Seated, sockets: false);
		Until(() => Scene.myPos == 4);
		// The fold is sent before the leave. Once seat 4 reads Loading again, the notice is
		// cleared and Poker stays loaded.
		Tap("btnStandUp");
		Assert.Equal("Standing up...", Text("pnlNotify/lblText"));
		Until(() => Moves.Contains("4 leave"));
		Assert.InRange(Moves.IndexOf("4 fold"), 0, Moves.IndexOf("4 leave"));
		Until(() => Text("pnlPlayer4/lblName") == "Loading");
		Assert.Equal("", Text("pnlNotify/lblText"));
		Assert.True(Loaded("Poker"));
	}

	[Fact]
	public void LeavingTheTableFoldsLeavesAndLoadsTheLastLevel()
	{
		Join(Seated, sockets: false);
		Until(() => Scene.myPos == 4);
		Tap("btnBack");
		Until(() => Get<UIWidget>("wdgMenu").height == 822 && Alpha("wdgMenu/pnlMenu") == 1f);
		// Leaving also sends a fold before the leave, as the index check below shows, and then
		// Home loads.
		Tap("btnBackNow");
		Assert.Equal("Leaving table...", Text("pnlNotify/lblText"));
		Until(() => Loaded("Home"));
		Assert.InRange(Moves.IndexOf("4 fold"), 0, Moves.IndexOf("4 leave"));
	}

	[Fact]
	public void TheMenuOpensAndCancelClosesIt()
	{
		Join();
		Tap("btnBack");
		Until(() => Get<UIWidget>("wdgMenu").height == 822 && Alpha("wdgMenu/pnlMenu") == 1f);
		Tap("btnCancel");
		Until(() => Get<UIWidget>("wdgMenu").height == 0 && Alpha("wdgMenu/pnlMenu") == 0f);
	}

	// ---- Sync ----

	[Fact]
	public void PolledSyncShowsTheSitoutNotice()
	{
		Join("sitout=sitout;message=You were sat out;dealertxt=Dealing", sockets: false);
		Until(() => Text("pnlNotify/lblText") == "You were sat out");
		Shown("pnlNotify");
	}

	[Fact]
	public void PollingGoesOnThroughRepliesThatAreNotJsonAndShowsTheTableOnceTheServerIsBack()
	{
		Join(sockets: false);
		ServePage("<html><body>Down for maintenance</body></html>");
		// Split giving more than two parts means the JSON error was logged at least twice, so
		// polling went on after the first bad reply.
		Until(() => Log.Split("ERROR: LitJson.JsonException").Length > 2);
		Table("tablename=Back again");
		StartServer();
		Until(() => Text("lblTableName") == "Back again");
	}

	[Fact]
	public void WithoutASyncTheSignalFadesAndTheErrorLevelLoadsAfterTenSeconds()
	{
		Join();
		Until(() => Text("lblTableName") == "Table 1");
		Assert.Equal("signalExcellent", Sprite("pnlTable/imgLatency"));
		// seen gains a name only when the sprite changes, so it records the order of states. The
		// Error level must load between 9 and 13 seconds after the server stops.
		StopServer();
		Stopwatch clock = Stopwatch.StartNew();
		string seen = "";
		Until(() => {
			if (!Loaded("Poker")) return true;
			string s = Sprite("pnlTable/imgLatency");
			if (!seen.EndsWith(s)) seen += " " + s;
			return false;
		}, 14);
		Assert.True(Loaded("Error"));
		Assert.InRange(clock.Elapsed.TotalSeconds, 9, 13);
		Assert.Equal(" signalExcellent signalGood signalPoor signalConnecting", seen);
	}

	// ---- Store, toggles, voice ----

	[Fact]
	public void StoreBuysTheTablesPackWhichGoesUnpaid()
	{
		Join();
		// The store button buys the item in storeId, eng1 as set by Join. Because it goes unpaid,
		// the cancelled notice shows and then hides.
		Tap("btnStore");
		Assert.Contains("Store: purchase of eng1 not paid", Log);
		Assert.Equal("Purchase cancelled...", Text("pnlNotify/lblText"));
		Shown("pnlNotify", 0f);
	}

	[Fact]
	public void TheTogglesAreSaved()
	{
		Join();
		Run(0.1);
		// The saved value is the inverse of the toggle: off stores 1 and on stores 0.
		Get<UIToggle>("chkVibrate").value = false;
		Get<UIToggle>("chkVoice").value = false;
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("Vibrate"), PlayerPrefs.GetInt("Voice") });
		Get<UIToggle>("chkVibrate").value = true;
		Get<UIToggle>("chkVoice").value = true;
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("Vibrate"), PlayerPrefs.GetInt("Voice") });
	}

	[Fact]
	public void TheDealerTextIsSpokenOnlyWithVoiceOn()
	{
		// Voice saved as 1 starts with speech off, so dealer text is only shown. Switching the
		// toggle on speaks the current text, form-encoded into the speech request (ann raises
		// becomes ann+raises).
		PlayerPrefs.SetInt("Voice", 1);
		Join("dealertxt=Quiet please");
		Until(() => Text("lblStatus") == "Quiet please");
		Table("dealertxt=ann raises");
		Until(() => Text("lblStatus") == "ann raises");
		Assert.DoesNotContain("translate_tts", Log);
		Get<UIToggle>("chkVoice").value = true;
		Until(() => Log.Contains("PlaySound http://translate.google.com/translate_tts?ie=UTF-8&q=ann+raises"));
	}

	// ---- The rules ----

	[Theory]
	[InlineData("mypot=0", "", false, false)]
	[InlineData("mypot=100;tablebet=200", "pnlAllinAction", true, true)]
	[InlineData("mypot=30;tablebet=20;playerbet=10;mraise=40", "pnlCallAction", true, false)]
	[InlineData("tablebet=10;playerbet=10;mraise=20;winpot=30", "pnlCheckAction", true, true)]
	[InlineData("tablebet=10;playerbet=10;mraise=20;winpot=30;hand=5", "pnlCallAction", true, true)]
	[InlineData("tablebet=20;playerbet=10;winpot=5", "pnlCallAction", true, true)]
	[InlineData("mypot=5", "pnlCheckAction", false, false)]
	public void MyTurnPanelFollowsMyChipsTheBetToCallAndTheRaise(string state, string panel, bool bet, bool raise)
	{
		// The appended state overrides MyTurn's values, with bb=10 throughout. No chips shows no
		// panel, and a bet of 200 above mypot=100 shows all-in. Ten to call with 30 chips shows
		// call, with raise off against mraise=40. An even bet shows check, but with hand=5 it
		// shows call; 5 chips shows check with bet and raise off.
		Join(MyTurn + ";" + state, sockets: false);
		Until(() => Log.Contains("Waiting for player => player1"));
		Run(0.5);
		foreach (string p in new[] { "pnlAllinAction", "pnlCallAction", "pnlCheckAction", "pnlBetAction" }) {
			Assert.True(Alpha(p) == (p == panel ? 1f : 0f), p);
		}
		if (panel != "") {
			Assert.Equal(new[] { bet, raise }, new[] { Get<UIButton>("btnBet").isEnabled, Get<UIButton>("btnRaise").isEnabled });
		}
	}

	[Theory]
	[InlineData("mraise=0", 1f, "$1,000")]
	[InlineData("mraise=50", 0f, "$50")]
	[InlineData("mraise=50", 0.5f, "$288")]
	[InlineData("mraise=2000", 0.5f, "$1,000")]
	public void BetAmountRunsFromTheRaiseOrBigBlindToMyChipsAlongTheSquareOfTheSlider(string state, float slider, string amount)
	{
		// Amount = minimum + (mypot − minimum) × slider², rounded, where the minimum is mraise, or
		// bb=10 when mraise is 0, and is capped at mypot. For example 50 + 950 × 0.25 = 287.5
		// shows $288, and mraise=2000 gives $1,000.
		Join(Seated + ";mypot=1000;bb=10;" + state, sockets: false);
		Until(() => Text("pnlPlayer4/lblName") == "player1");
		Tap("btnRaise");
		Get<UISlider>("sldBetAmount").value = slider;
		Assert.Equal(amount, Text("sldBetAmount/Label"));
	}

	[Fact]
	public void WinnersAreMarkedByNameAndPaidOnlyWhenTheirSeatWonAPot()
	{
		// winner1 and winner2 mark ann and bob by name, while winner3=zed matches no seat and cat
		// is unnamed. Only seat 2, holding p2potwin, gets the chip action.
		Join("names2=ann;names5=bob;names7=cat;cards2a=Ah;cards5a=9s;cards7a=Qh;hand=14;dealertxt=Split;winner1=ann;winner2=bob;winner3=zed;win1=Ah;win2=9s;p2potwin=$80");
		Shown("pnlPlayer5/imgWinner");
		Assert.Equal(new[] { 1f, 1f, 0f }, new[] { Alpha("pnlPlayer2/imgWinner"), Alpha("pnlPlayer5/imgWinner"), Alpha("pnlPlayer7/imgWinner") });
		Assert.Equal(new[] { 1f, 1f, 0f }, new[] { Alpha("pnlPlayer2/pnlCards/cardA/win"), Alpha("pnlPlayer5/pnlCards/cardA/win"), Alpha("pnlPlayer7/pnlCards/cardA/win") });
		Assert.Equal("chip", Sprite("pnlAction2/imgAction"));
		Assert.NotEqual("chip", Sprite("pnlAction5/imgAction"));
	}

	[Theory]
	[InlineData(0, "signalExcellent")]
	[InlineData(1.8, "signalExcellent")]
	[InlineData(2, "signalGood")]
	[InlineData(2.8, "signalGood")]
	[InlineData(3, "signalPoor")]
	[InlineData(3.8, "signalPoor")]
	[InlineData(4, "signalConnecting")]
	[InlineData(10.8, "signalConnecting")]
	[InlineData(11, "Error")]
	public void LatencyCountsWholeSecondsSinceTheLastSync(double seconds, string signal)
	{
		Join();
		// Ticks are 100 ns each, so seconds × 10,000,000 moves the last sync back. Whole seconds
		// count: 1.8 plus the 0.05 run is still 1 and excellent, 2 is good, 3 is poor, 4 to 10 are
		// connecting, and 11 loads Error.
		Scene.timeNow = DateTime.Now.Ticks - (long)(seconds * 10000000);
		Run(0.05);
		Assert.Equal(signal, Loaded("Error") ? "Error" : Sprite("pnlTable/imgLatency"));
	}
}
