/*
 * Runs the client side of a nine-seat poker table: it builds the seat widgets, polls the server
 * for table state, draws that state, and sends the player's moves. Awake clones one player panel,
 * one action-chip panel and two dealt-card panels per seat from template objects and hides the
 * table widgets. Start wires the buttons and store events, then after one second begins a loop
 * that never stops on its own: pollServer leads to pollServerResponse, which starts syncServer,
 * whose HTTP reply goes to syncServerResponse, which starts pollServer again. When useSockets is
 * on, requests go out through BroadcastMessage and poll data comes back through SocketUpdate. The
 * shared fields hand, dealtCards, displayedWinners and the serialNumber pair decide what each poll
 * animates and which sounds play.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using LitJson;
using Soomla.Store;
using Engine.Poker;


[Serializable]
public class scenePoker : MonoBehaviour
{
	/// <summary>
	/// Selects the transport: when true, pollServer, syncServer, sendAction and btnSit send
	/// BroadcastMessage calls to components on this object or its children; when false they call
	/// the HTTP helper on poker and read poker.data. sendAction always uses HTTP for "leave", and
	/// btnStartGame always uses HTTP.
	/// </summary>
	public bool useSockets = true;
	/// <summary>
	/// Helper for the social login and friend-invite calls used by btnSit when the player is
	/// already seated and clicks an empty seat.
	/// </summary>
	private engineFB csEngineFB;
	/// <summary>
	/// Store helper created in Start; buyChips calls BuyItem on it, so Start must run before any
	/// purchase button works.
	/// </summary>
	private Soomla.Store.Engine.InitStore csInitStore;
	private StoreEvents csStoreEvents;
	/// <summary>
	/// Shared HTTP helper; after each api coroutine finishes, the reply is read from poker.data, so
	/// two overlapping requests on this instance can overwrite each other's data. ValidatePurchase
	/// uses its own instance and leaves this one untouched.
	/// </summary>
	public Poker poker;
	/// <summary>
	/// Holds the nine cloned seat panels, indexed by seat 0 to 8. Most code finds their children
	/// through GameObject.Find with the panel's name, so the unique names set in Awake are
	/// required.
	/// </summary>
	public GameObject[] playerPanel;
	/// <summary>
	/// Holds one action-chip panel per seat, named pnlAction0 to pnlAction8. ResetActionTween
	/// parses the seat number back out of that name.
	/// </summary>
	public GameObject[] playerAction;
	/// <summary>
	/// Holds the first face-down dealt card per seat; DealCards moves it into place while
	/// dealtCards is 0.
	/// </summary>
	public GameObject[] playerDealCard1;
	/// <summary>
	/// Holds the second dealt card per seat; DealCards uses it while dealtCards is 1.
	/// </summary>
	public GameObject[] playerDealCard2;
	/// <summary>
	/// Player name read from prefs; startTimer compares it with activePlayerName to decide whether
	/// to show this client's betting controls.
	/// </summary>
	public string myUsername = string.Empty;
	public int gameID;
	/// <summary>
	/// Seat index taken from the server's "tomove" value. startTimer does nothing while it is -1.
	/// </summary>
	public int activePlayer;
	/// <summary>
	/// Name of the seat panel whose lblName equals activePlayerName, filled in during the seat loop
	/// of pollServerResponse. startTimer exits early while it is empty.
	/// </summary>
	public string activePlayerPanel = string.Empty;
	/// <summary>
	/// Name of the player to move, from "shifttomove"; an empty value stops the previous active
	/// seat's timer.
	/// </summary>
	public string activePlayerName = string.Empty;
	/// <summary>
	/// Last seat whose timer startTimer started. It blocks a restart on every poll and is reset to
	/// -1 when hand changes.
	/// </summary>
	public int playerActive;
	public string tableType = string.Empty;
	/// <summary>
	/// The value -1 means this client is not seated: btnSit sends a join request only in that
	/// state. Otherwise it holds the server's "iam" value.
	/// </summary>
	public int myPos = -1;
	public int shift;
	/// <summary>
	/// Server stage counter for the current deal. The code uses thresholds on it: below 3 resets
	/// dealing, 3 and 4 label blinds, 5 to 12 run timers, 6, 8 and 10 reveal board cards, 14 shows
	/// winners, 15 fades the board.
	/// </summary>
	public int hand;
	public int lasthand;
	/// <summary>
	/// Amount still needed to match the table, computed in startTimer as tablebet minus playerbet.
	/// showControls writes it onto the call button.
	/// </summary>
	public float callamount;
	public float tablebet;
	public float playerbet;
	public float mypot;
	public float mraise;
	public float winpot;
	public float smallBlind;
	public float bigBlind;
	public string myCard1 = string.Empty;
	public string myCard2 = string.Empty;
	/// <summary>
	/// Amount sent by btnBetConfirm and btnAllin. showBetAmount sets it from the slider; btnAllin
	/// sets it to the whole stack.
	/// </summary>
	public float myBetAmount;
	public string action = string.Empty;
	public int dealer;
	public int lastPoints;
	public int points;
	public bool levelUp;
	public string betAction = string.Empty;
	/// <summary>
	/// Five winner names read only when hand is 14. markWinner and unmarkWinner iterate over it.
	/// </summary>
	public object winners;
	/// <summary>
	/// Five comma-separated card lists read when hand is 14. Their entries are matched against
	/// sprite names to light the winning cards.
	/// </summary>
	public object winCards;
	/// <summary>
	/// Ten payout strings, p0potwin to p9potwin, indexed by seat. PayoutAction shows entry i, and
	/// markWinner skips the payout animation when the entry is "0".
	/// </summary>
	public UnityScript.Lang.Array winPots = new UnityScript.Lang.Array();
	/// <summary>
	/// Set once winners have been marked. It stops markWinner from running again, stops ResetAction
	/// from pulling payout chips back, and stops per-seat action updates until unmarkWinner clears
	/// it.
	/// </summary>
	public bool displayedWinners;
	/// <summary>
	/// Counts dealt hole cards from 0 to 2. It rises by one per poll while hand is at least 3,
	/// which makes DealCards run once for card one and once for card two.
	/// </summary>
	public int dealtCards;
	public bool dealtFlop;
	public bool dealtTurn;
	public bool dealtRiver;
	public int waitTime;
	public int resetWaitTime;
	/// <summary>
	/// Holds the dealer text of the current poll, while lastSerialNumber holds the previous poll's.
	/// PlaySoundFile plays nothing while the two are equal, so sounds fire only on the poll where
	/// the dealer text changed.
	/// </summary>
	public string serialNumber = string.Empty;
	public string lastSerialNumber = string.Empty;
	/// <summary>
	/// Tick count of the last sync. checkLatency measures elapsed time from it every frame, and
	/// syncServer resets it.
	/// </summary>
	public long timeNow;
	/// <summary>
	/// Whole seconds since the last sync once checkLatency has run. The integer division drops
	/// fractions: 2.9 seconds becomes 2.
	/// </summary>
	public long latency;
	public bool standUp;
	public bool leaveGame;
	/// <summary>
	/// Last sentence passed to TextToSpeech and the tick time of the last spoken one. Together they
	/// block repeats and limit speech to one request every three seconds.
	/// </summary>
	public string lastStatus = string.Empty;
	public long timeLastStatus;
	public scenePoker()
	{
	}
	/// <summary>
	/// Builds the table UI once per scene load, before Start wires the events. Every seat panel
	/// must exist here because later lookups find the cloned children by name.
	/// </summary>
	public virtual void Awake()
	{
		csEngineFB = new engineFB();
		// The social helper is created and initialised here so btnSit can check IsLoggedIn later.
		csEngineFB.init();
		// Stores the scene that sendAction loads after leaving the table. btnProfile overwrites
		// this key with "Poker" just before it switches scenes.
		PlayerPrefs.SetString("lastlevel", "Home");
		myUsername = PlayerPrefs.GetString("playerName");
		((UIPanel) GameObject.Find("wdgMenu/pnlMenu").GetComponent(typeof(UIPanel))).alpha = 0f;
		// Collapses the menu widget to height 0 over 0.3 seconds; btnBack expands it again to 822.
		TweenHeight.Begin((UIWidget) GameObject.Find("wdgMenu").GetComponent(typeof(UIWidget)), 0.3f, 0);
		// Both tick fields start at load time, so checkLatency, which runs every frame from
		// Update, measures from here until the first syncServer.
		timeNow = DateTime.Now.Ticks;
		latency = DateTime.Now.Ticks;
		((UIPanel) GameObject.Find("pnlDebug").GetComponent(typeof(UIPanel))).alpha = 0f;
		((UIPanel) GameObject.Find("pnlWinPot").GetComponent(typeof(UIPanel))).alpha = 0f;
		((UIPanel) GameObject.Find("pnlPlayer").GetComponent(typeof(UIPanel))).alpha = 0f;
		((UIPanel) GameObject.Find("pnlCheckAction").GetComponent(typeof(UIPanel))).alpha = 0f;
		((UIPanel) GameObject.Find("pnlCallAction").GetComponent(typeof(UIPanel))).alpha = 0f;
		((UIPanel) GameObject.Find("pnlBetAction").GetComponent(typeof(UIPanel))).alpha = 0f;
		((UIPanel) GameObject.Find("pnlAllinAction").GetComponent(typeof(UIPanel))).alpha = 0f;
		// Creates the shared HTTP helper before Start begins polling through it.
		poker = new Poker();
		// These three objects act as templates: NGUITools.AddChild clones each one under a parent,
		// and the originals stay hidden through alpha 0.
		GameObject pnlPlayer = GameObject.Find("pnlPlayer");
		GameObject pnlAction = GameObject.Find("pnlAction");
		GameObject pnlDealCard = GameObject.Find("pnlDealCard");
		((UIPanel) pnlAction.GetComponent(typeof(UIPanel))).alpha = 0f;
		((UIPanel) pnlDealCard.GetComponent(typeof(UIPanel))).alpha = 0f;
		// Each per-seat array has nine entries, matching btnSit0 to btnSit8 and the nine-step
		// loops used throughout.
		playerPanel = new GameObject[9];
		playerAction = new GameObject[9];
		playerDealCard1 = new GameObject[9];
		playerDealCard2 = new GameObject[9];
		// Each seat panel is cloned as a child of its sit button, so the panel moves with that
		// button.
		playerPanel[0] = NGUITools.AddChild(GameObject.Find("btnSit0"), pnlPlayer);
		playerPanel[1] = NGUITools.AddChild(GameObject.Find("btnSit1"), pnlPlayer);
		playerPanel[2] = NGUITools.AddChild(GameObject.Find("btnSit2"), pnlPlayer);
		playerPanel[3] = NGUITools.AddChild(GameObject.Find("btnSit3"), pnlPlayer);
		playerPanel[4] = NGUITools.AddChild(GameObject.Find("btnSit4"), pnlPlayer);
		playerPanel[5] = NGUITools.AddChild(GameObject.Find("btnSit5"), pnlPlayer);
		playerPanel[6] = NGUITools.AddChild(GameObject.Find("btnSit6"), pnlPlayer);
		playerPanel[7] = NGUITools.AddChild(GameObject.Find("btnSit7"), pnlPlayer);
		playerPanel[8] = NGUITools.AddChild(GameObject.Find("btnSit8"), pnlPlayer);
		// The clones are renamed so that GameObject.Find with the seat number reaches one unique
		// object. Without this, every lookup would match the first "pnlPlayer(Clone)".
		playerPanel[0].name = "pnlPlayer0";
		playerPanel[1].name = "pnlPlayer1";
		playerPanel[2].name = "pnlPlayer2";
		playerPanel[3].name = "pnlPlayer3";
		playerPanel[4].name = "pnlPlayer4";
		playerPanel[5].name = "pnlPlayer5";
		playerPanel[6].name = "pnlPlayer6";
		playerPanel[7].name = "pnlPlayer7";
		playerPanel[8].name = "pnlPlayer8";
		// The action-chip panels are parented to pnlTable rather than to the seat. ResetAction
		// places each one by copying its seat panel's world position plus a per-seat offset.
		playerAction[0] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlAction);
		playerAction[1] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlAction);
		playerAction[2] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlAction);
		playerAction[3] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlAction);
		playerAction[4] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlAction);
		playerAction[5] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlAction);
		playerAction[6] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlAction);
		playerAction[7] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlAction);
		playerAction[8] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlAction);
		playerAction[0].name = "pnlAction0";
		playerAction[1].name = "pnlAction1";
		playerAction[2].name = "pnlAction2";
		playerAction[3].name = "pnlAction3";
		playerAction[4].name = "pnlAction4";
		playerAction[5].name = "pnlAction5";
		playerAction[6].name = "pnlAction6";
		playerAction[7].name = "pnlAction7";
		playerAction[8].name = "pnlAction8";
		// Dealt-card clones also sit under pnlTable; DealCards tweens them from (12, 200) toward a
		// point beside each seat.
		playerDealCard1[0] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard1[1] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard1[2] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard1[3] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard1[4] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard1[5] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard1[6] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard1[7] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard1[8] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard1[0].name = "playerDealCard10";
		playerDealCard1[1].name = "playerDealCard11";
		playerDealCard1[2].name = "playerDealCard12";
		playerDealCard1[3].name = "playerDealCard13";
		playerDealCard1[4].name = "playerDealCard14";
		playerDealCard1[5].name = "playerDealCard15";
		playerDealCard1[6].name = "playerDealCard16";
		playerDealCard1[7].name = "playerDealCard17";
		playerDealCard1[8].name = "playerDealCard18";
		playerDealCard2[0] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard2[1] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard2[2] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard2[3] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard2[4] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard2[5] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard2[6] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard2[7] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard2[8] = NGUITools.AddChild(GameObject.Find("pnlTable"), pnlDealCard);
		playerDealCard2[0].name = "playerDealCard20";
		playerDealCard2[1].name = "playerDealCard21";
		playerDealCard2[2].name = "playerDealCard22";
		playerDealCard2[3].name = "playerDealCard23";
		playerDealCard2[4].name = "playerDealCard24";
		playerDealCard2[5].name = "playerDealCard25";
		playerDealCard2[6].name = "playerDealCard26";
		playerDealCard2[7].name = "playerDealCard27";
		playerDealCard2[8].name = "playerDealCard28";
		((UISprite) GameObject.Find("pnlTable/imgCard1").GetComponent(typeof(UISprite))).alpha = 0f;
		((UISprite) GameObject.Find("pnlTable/imgCard2").GetComponent(typeof(UISprite))).alpha = 0f;
		((UISprite) GameObject.Find("pnlTable/imgCard3").GetComponent(typeof(UISprite))).alpha = 0f;
		((UISprite) GameObject.Find("pnlTable/imgCard4").GetComponent(typeof(UISprite))).alpha = 0f;
		((UISprite) GameObject.Find("pnlTable/imgCard5").GetComponent(typeof(UISprite))).alpha = 0f;
		((UISprite) GameObject.Find("pnlTable/imgCard1/win").GetComponent(typeof(UISprite))).alpha = 0f;
		((UISprite) GameObject.Find("pnlTable/imgCard2/win").GetComponent(typeof(UISprite))).alpha = 0f;
		((UISprite) GameObject.Find("pnlTable/imgCard3/win").GetComponent(typeof(UISprite))).alpha = 0f;
		((UISprite) GameObject.Find("pnlTable/imgCard4/win").GetComponent(typeof(UISprite))).alpha = 0f;
		((UISprite) GameObject.Find("pnlTable/imgCard5/win").GetComponent(typeof(UISprite))).alpha = 0f;
		((UIPanel) GameObject.Find("pnlLevelUp").GetComponent(typeof(UIPanel))).alpha = 0f;
		((UIPanel) GameObject.Find("pnlTable/pnlWinner").GetComponent(typeof(UIPanel))).alpha = 0f;
		// A duration of 0 places these panels at the given local positions at once.
		TweenPosition.Begin(GameObject.Find("pnlLevelUp"), 0f, new Vector3(-180f, 73, 0f));
		TweenPosition.Begin(GameObject.Find("pnlNotify"), 0f, new Vector3(-582.9998f, 285.9998f, 0f));
		// The pref holds a comma-separated list, and one entry is picked at random for the notify
		// label. Random.Range with ints excludes its upper bound, so the index stays within 0 to
		// Length - 1, and an empty pref gives a single empty entry.
		string vocab = PlayerPrefs.GetString("loadVocab");
		string[] vocArray = vocab.Split(new char[] {',' });
		((UILabel) GameObject.Find("pnlNotify/lblText").GetComponent(typeof(UILabel))).text = vocArray[UnityEngine.Random.Range(0, vocArray.Length)];
		((UIPanel) GameObject.Find("pnlTable/pnlWinablePot").GetComponent(typeof(UIPanel))).alpha = 0f;
		// Hides and places each seat. The shifts are in world units, so a panel at (1.0, 2.0) ends
		// at (1.2, 1.9).
		for (int i = 0; i < 9; i++)
		{
			((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).alpha = 0f;
			// Halos are stopped here so no leftover particles show before the first winner is
			// marked.
			GameObject.Find(playerPanel[i].name + "/WinnerEffectHalo").particleSystem.Stop();
			float px = ((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).transform.position.x + 0.2f;
			Vector3 p = ((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).transform.position;
			p.x = px;
			((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).transform.position = p;
			float py = ((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).transform.position.y - 0.1f;
			p = ((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).transform.position;
			p.y = py;
			((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).transform.position = p;
			((UISprite) GameObject.Find(playerPanel[i].name + "/imgDealer").GetComponent(typeof(UISprite))).alpha = 0f;
			((UIButton) GameObject.Find(playerPanel[i].name + "/btnProfile").GetComponent(typeof(UIButton))).isEnabled = false;
			((UIPanel) GameObject.Find(playerPanel[i].name + "/pnlCards").GetComponent(typeof(UIPanel))).alpha = 0f;
			((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardA/win").GetComponent(typeof(UISprite))).alpha = 0f;
			((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardB/win").GetComponent(typeof(UISprite))).alpha = 0f;
			((UISprite) GameObject.Find(playerPanel[i].name + "/imgWinner").GetComponent(typeof(UISprite))).alpha = 0f;
			// Every profile button opens the Profile scene; the seat is not passed, because btnSit
			// stores the chosen name in prefs first.
			UIEventListener.Get(GameObject.Find(playerPanel[i].name + "/btnProfile")).onClick = go => btnProfile();
			// This runs after the panel shift above because ResetAction reads the panel's new
			// world position.
			ResetAction(i);
			// Seat 4 is the panel the rest of the class treats as the local player's: sendAction
			// stops its timer, and hands from stage 5 on reveal its own cards. Here it is enlarged
			// 1.5 times and its children are moved to match.
			if (i == 4)
			{
				((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				// The offsets for seat 4 are added on top of the general +0.2 / -0.1 shift made
				// just before.
				float px2 = ((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).transform.position.x + 0.1f;
				Vector3 p2 = ((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).transform.position;
				p2.x = px2;
				((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).transform.position = p2;
				float py2 = ((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).transform.position.y + 0.06f;
				p2 = ((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).transform.position;
				p2.y = py2;
				((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).transform.position = p2;
				((UISprite) GameObject.Find(playerPanel[i].name + "/imgWinner").GetComponent(typeof(UISprite))).transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				float py3 = ((UISprite) GameObject.Find(playerPanel[i].name + "/imgWinner").GetComponent(typeof(UISprite))).transform.position.y + 0.18f;
				p2 = ((UISprite) GameObject.Find(playerPanel[i].name + "/imgWinner").GetComponent(typeof(UISprite))).transform.position;
				p2.y = py3;
				((UISprite) GameObject.Find(playerPanel[i].name + "/imgWinner").GetComponent(typeof(UISprite))).transform.position = p2;
				float py4 = ((UILabel) GameObject.Find(playerPanel[i].name + "/lblBank").GetComponent(typeof(UILabel))).transform.position.y - 0.1f;
				p2 = ((UILabel) GameObject.Find(playerPanel[i].name + "/lblBank").GetComponent(typeof(UILabel))).transform.position;
				p2.y = py4;
				((UILabel) GameObject.Find(playerPanel[i].name + "/lblBank").GetComponent(typeof(UILabel))).transform.position = p2;
				// The larger particle sizes keep the effects in proportion with the 1.5 scale set
				// above.
				GameObject.Find(playerPanel[i].name + "/WinnerEffectHalo").particleSystem.startSize = 0.8f;
				GameObject.Find(playerPanel[i].name + "/AllInEffectHalo").particleSystem.startSize = 1f;
				GameObject.Find(playerPanel[i].name + "/fire").particleSystem.startSize = 1f;
				((UIPanel) GameObject.Find(playerPanel[i].name + "/pnlCards").GetComponent(typeof(UIPanel))).alpha = 0f;
				// Both hole-card sprites of seat 4 drop by 0.3 world units and are then scaled to
				// 1.5.
				float py5 = ((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardA").GetComponent(typeof(UISprite))).transform.position.y - 0.3f;
				p2 = ((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardA").GetComponent(typeof(UISprite))).transform.position;
				p2.y = py5;
				((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardA").GetComponent(typeof(UISprite))).transform.position = p2;
				float py6 = ((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardB").GetComponent(typeof(UISprite))).transform.position.y - 0.3f;
				p2 = ((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardB").GetComponent(typeof(UISprite))).transform.position;
				p2.y = py6;
				((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardB").GetComponent(typeof(UISprite))).transform.position = p2;
				((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardA").GetComponent(typeof(UISprite))).transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardB").GetComponent(typeof(UISprite))).transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			}
		}
		// A five-seat table disables the odd sit buttons, leaving seats 0, 2, 4, 6 and 8
		// selectable.
		if (PlayerPrefs.GetString("seats") == "5")
		{
			((UIButton) GameObject.Find("btnSit1").GetComponent(typeof(UIButton))).isEnabled = false;
			((UIButton) GameObject.Find("btnSit3").GetComponent(typeof(UIButton))).isEnabled = false;
			((UIButton) GameObject.Find("btnSit5").GetComponent(typeof(UIButton))).isEnabled = false;
			((UIButton) GameObject.Find("btnSit7").GetComponent(typeof(UIButton))).isEnabled = false;
		}
		// A stored 1 means off. Any other value, including 0 for a missing key, turns the toggle
		// on, matching setVibrate, which writes 0 for on and 1 for off.
		if (PlayerPrefs.GetInt("Vibrate") != 1)
		{
			((UIToggle) GameObject.Find("chkVibrate").GetComponent(typeof(UIToggle))).value = true;
		}
		else
		{
			((UIToggle) GameObject.Find("chkVibrate").GetComponent(typeof(UIToggle))).value = false;
		}
		// Uses the same inverted encoding as Vibrate; setVoice writes it back.
		if (PlayerPrefs.GetInt("Voice") != 1)
		{
			((UIToggle) GameObject.Find("chkVoice").GetComponent(typeof(UIToggle))).value = true;
		}
		else
		{
			((UIToggle) GameObject.Find("chkVoice").GetComponent(typeof(UIToggle))).value = false;
		}
	}
	/// <summary>
	/// Runs as the finish callback that FadeAction adds, so UITweener.current is the fading action
	/// panel. A name like "pnlAction3" becomes "3", then the int 3, which ResetAction uses to move
	/// that chip back beside seat 3.
	/// </summary>
	public virtual void ResetActionTween()
	{
		string name = UITweener.current.name;
		int pos = UnityBuiltins.parseInt(name.Replace("pnlAction", string.Empty));
		ResetAction(pos);
	}
	/// <summary>
	/// Places a seat's action-chip panel beside its player panel. It starts from the player panel's
	/// world x and y and adds a fixed offset per seat; only x and y change, and z is kept. Seats 0
	/// and 8 use the same offset.
	/// </summary>
	public virtual void ResetAction(object i)
	{
		// While winners are on display, payout chips must stay where PayoutAction left them, so
		// repositioning is skipped.
		if (displayedWinners)
		{
			return;
		}
		// The argument arrives as object and is unboxed for indexing, so it must hold an int from
		// 0 to 8.
		float px = ((UIPanel) GameObject.Find(playerPanel[RuntimeServices.UnboxInt32(i)].name).GetComponent(typeof(UIPanel))).transform.position.x;
		float py = ((UIPanel) GameObject.Find(playerPanel[RuntimeServices.UnboxInt32(i)].name).GetComponent(typeof(UIPanel))).transform.position.y;
		if (RuntimeServices.EqualityOperator(i, 0))
		{
			// Worked example: a seat 0 panel at (1.00, -2.00) gives a chip position of (1.12,
			// -2.45).
			px += 0.12f;
			py += -0.45f;
		}
		else
		{
			if (RuntimeServices.EqualityOperator(i, 1))
			{
				px += -0.15f;
				py += -0.35f;
			}
			else
			{
				if (RuntimeServices.EqualityOperator(i, 2))
				{
					px += -0.2f;
					py += -0.2f;
				}
				else
				{
					if (RuntimeServices.EqualityOperator(i, 3))
					{
						px += -0.2f;
						py += -0.05f;
					}
					else
					{
						if (RuntimeServices.EqualityOperator(i, 4))
						{
							px += 0.36f;
							py += 0.06f;
						}
						else
						{
							if (RuntimeServices.EqualityOperator(i, 5))
							{
								px += 0.4f;
								py += 0f;
							}
							else
							{
								if (RuntimeServices.EqualityOperator(i, 6))
								{
									px += 0.45f;
									py += -0.2f;
								}
								else
								{
									if (RuntimeServices.EqualityOperator(i, 7))
									{
										px += 0.4f;
										py += -0.35f;
									}
									else
									{
										if (RuntimeServices.EqualityOperator(i, 8))
										{
											px += 0.12f;
											py += -0.45f;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// The position is written in two steps, x then y, each on a fresh read of the current
		// position, so z is never changed.
		Vector3 p = ((UIPanel) GameObject.Find(playerAction[RuntimeServices.UnboxInt32(i)].name).GetComponent(typeof(UIPanel))).transform.position;
		p.x = px;
		((UIPanel) GameObject.Find(playerAction[RuntimeServices.UnboxInt32(i)].name).GetComponent(typeof(UIPanel))).transform.position = p;
		p = ((UIPanel) GameObject.Find(playerAction[RuntimeServices.UnboxInt32(i)].name).GetComponent(typeof(UIPanel))).transform.position;
		p.y = py;
		((UIPanel) GameObject.Find(playerAction[RuntimeServices.UnboxInt32(i)].name).GetComponent(typeof(UIPanel))).transform.position = p;
	}
	/// <summary>
	/// Animates a winner's payout chip between the table centre and a point beside seat i, labelled
	/// with winPots[i]. The chip is first snapped to world (100, 74); then the tween target is
	/// built from the sit button's local position, the per-seat offset and the fixed +100 / -100
	/// adjust.
	/// </summary>
	public virtual void PayoutAction(int i)
	{
		Vector3 p = ((UIPanel) GameObject.Find(playerAction[i].name).GetComponent(typeof(UIPanel))).transform.position;
		p.x = 100;
		((UIPanel) GameObject.Find(playerAction[i].name).GetComponent(typeof(UIPanel))).transform.position = p;
		p = ((UIPanel) GameObject.Find(playerAction[i].name).GetComponent(typeof(UIPanel))).transform.position;
		p.y = 74;
		((UIPanel) GameObject.Find(playerAction[i].name).GetComponent(typeof(UIPanel))).transform.position = p;
		// The sit button's local position is read because TweenPosition works in local
		// coordinates.
		float x = ((UIButton) GameObject.Find("btnSit" + i).GetComponent(typeof(UIButton))).transform.localPosition.x;
		float y = ((UIButton) GameObject.Find("btnSit" + i).GetComponent(typeof(UIButton))).transform.localPosition.y;
		int xAdjust = 100;
		int yAdjust = -100;
		if (i == 0)
		{
			// Example for seat 0: a button at local (-200, -150) gives x = -260 and y = -240, and
			// with the adjust the target is (-160, -340).
			x += -60;
			y += -90;
		}
		else
		{
			if (i == 1)
			{
				x += -110;
				y -= 30;
			}
			else
			{
				if (i == 2)
				{
					x += -95;
					y += 30;
				}
				else
				{
					if (i == 3)
					{
						x += -50;
						y += 80;
					}
					else
					{
						if (i == 4)
						{
							x += -70;
							y += 110;
						}
						else
						{
							if (i == 5)
							{
								x += 50;
								y += 60;
							}
							else
							{
								if (i == 6)
								{
									x += 90;
									y += 10;
								}
								else
								{
									if (i == 7)
									{
										x += 90;
										y += -50;
									}
									else
									{
										if (i == 8)
										{
											x += 50;
											y += -100;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		((UISprite) GameObject.Find(playerAction[i].name + "/imgAction").GetComponent(typeof(UISprite))).spriteName = "chip";
		((UILabel) GameObject.Find(playerAction[i].name + "/widget/lblAmount").GetComponent(typeof(UILabel))).text = (string) winPots[i];
		((UIPanel) GameObject.Find(playerAction[i].name).GetComponent(typeof(UIPanel))).alpha = 1f;
		// The pot label fades while the chips leave it.
		TweenAlpha.Begin(GameObject.Find("pnlTable/pnlWinPot"), 0.3f, 0f);
		Vector3 _from = new Vector3(x + xAdjust, y + yAdjust, 0f);
		Vector3 _to = new Vector3(100, 74, 0f);
		// Begin sets _from as the target, but from and to are then overwritten, so the played
		// tween runs from (100, 74) to the point beside the seat over 2 seconds.
		TweenPosition o = TweenPosition.Begin(GameObject.Find(playerAction[i].name), 2f, _from);
		o.delay = 0;
		o.duration = 2f;
		o.from = _to;
		o.to = _from;
		o.Play(true);
	}
	/// <summary>
	/// Runs after every Awake in the scene, so all the objects cloned and renamed there can be
	/// found when handlers are attached. As a coroutine it also starts the polling loop after a
	/// delay.
	/// </summary>
	public virtual IEnumerator Start()
	{
		csStoreEvents = new StoreEvents();
		// The purchase callbacks are set before InitStore.Start, so a result raised during store
		// start-up still reaches this scene.
		StoreEvents.OnMarketPurchase = (pvi, payload, extra) => onMarketPurchase(pvi, payload, extra);
		StoreEvents.OnMarketPurchaseCancelled = this.onMarketPurchaseCancelled;
		csInitStore = new Soomla.Store.Engine.InitStore();
		csInitStore.Start();
		// On an iPad model name or in the web player, the table clip rectangle changes and the
		// table is scaled to 0.8 at once.
		if (SystemInfo.deviceModel.IndexOf("iPad") > -1 || Application.isWebPlayer)
		{
			((UIPanel) GameObject.Find("pnlTable").GetComponent(typeof(UIPanel))).SetRect(-612f, -250f, 1224f, 650f);
			TweenScale.Begin(GameObject.Find("pnlTable"), 0f, new Vector3(0.8f, 0.8f, 0.8f));
		}
		// onPress fires on both press and release; the state check makes each button act only on
		// press down.
		UIEventListener.Get(GameObject.Find("btnCancel")).onPress = (go, state) => { if (state) btnCancelBack(); };
		UIEventListener.Get(GameObject.Find("btnCancelBack")).onPress = (go, state) => { if (state) btnCancelBack(); };
		UIEventListener.Get(GameObject.Find("btnBack")).onPress = (go, state) => { if (state) btnBack(); };
		UIEventListener.Get(GameObject.Find("btnBackNow")).onPress = (go, state) => { if (state) btnBackNow(); };
		UIEventListener.Get(GameObject.Find("btnStandUp")).onPress = (go, state) => { if (state) btnStandUp(); };
		UIEventListener.Get(GameObject.Find("btnAllinFold")).onPress = (go, state) => { if (state) btnFold(); };
		UIEventListener.Get(GameObject.Find("btnCheckFold")).onPress = (go, state) => { if (state) btnFold(); };
		UIEventListener.Get(GameObject.Find("btnCallFold")).onPress = (go, state) => { if (state) btnFold(); };
		UIEventListener.Get(GameObject.Find("btnCheck")).onPress = (go, state) => { if (state) btnCheck(); };
		UIEventListener.Get(GameObject.Find("btnAllin")).onPress = (go, state) => { if (state) btnAllin(); };
		UIEventListener.Get(GameObject.Find("btnCallAllin")).onPress = (go, state) => { if (state) btnAllin(); };
		UIEventListener.Get(GameObject.Find("btnBet")).onPress = (go, state) => { if (state) btnBet(); };
		UIEventListener.Get(GameObject.Find("btnCheckAllin")).onPress = (go, state) => { if (state) btnAllin(); };
		UIEventListener.Get(GameObject.Find("btnCall")).onPress = (go, state) => { if (state) btnCall(); };
		UIEventListener.Get(GameObject.Find("btnRaise")).onPress = (go, state) => { if (state) btnRaise(); };
		UIEventListener.Get(GameObject.Find("btnBetCancel")).onPress = (go, state) => { if (state) btnBetCancel(); };
		UIEventListener.Get(GameObject.Find("btnBetConfirm")).onPress = (go, state) => { if (state) btnBetConfirm(); };
		UIEventListener.Get(GameObject.Find("btnSit0")).onClick = go => btnSit0();
		UIEventListener.Get(GameObject.Find("btnSit1")).onClick = go => btnSit1();
		UIEventListener.Get(GameObject.Find("btnSit2")).onClick = go => btnSit2();
		UIEventListener.Get(GameObject.Find("btnSit3")).onClick = go => btnSit3();
		UIEventListener.Get(GameObject.Find("btnSit4")).onClick = go => btnSit4();
		UIEventListener.Get(GameObject.Find("btnSit5")).onClick = go => btnSit5();
		UIEventListener.Get(GameObject.Find("btnSit6")).onClick = go => btnSit6();
		UIEventListener.Get(GameObject.Find("btnSit7")).onClick = go => btnSit7();
		UIEventListener.Get(GameObject.Find("btnSit8")).onClick = go => btnSit8();
		UIEventListener.Get(GameObject.Find("btnStore")).onClick = go => btnBuyChips();
		UIEventListener.Get(GameObject.Find("btnLevelUp")).onClick = go => btnLevelUp();
		// Slider and toggle changes go through EventDelegate. The handlers read
		// UIProgressBar.current or the toggle itself to get the new value.
		EventDelegate.Add(((UIToggle) GameObject.Find("chkVibrate").GetComponent(typeof(UIToggle))).onChange, setVibrate);
		EventDelegate.Add(((UIToggle) GameObject.Find("chkVoice").GetComponent(typeof(UIToggle))).onChange, setVoice);
		EventDelegate.Add(((UISlider) GameObject.Find("sldBetAmount").GetComponent(typeof(UISlider))).onChange, setBetAmount);
		((UIPanel) GameObject.Find("pnlBetAction").GetComponent(typeof(UIPanel))).alpha = 0f;
		// Polling starts one second after Start. From then on pollServer and syncServer keep each
		// other going through their response handlers.
		yield return new WaitForSeconds(1);
		StartCoroutine(pollServer());
		yield break;
	}
	/// <summary>
	/// Runs every frame, so the signal icon and the error-scene check follow the time since the
	/// last sync without delay.
	/// </summary>
	public virtual void Update()
	{
		checkLatency();
	}
	public virtual void btnBack()
	{
		// Expands the menu to height 822 and fades its panel in; btnCancelBack reverses both.
		TweenHeight.Begin((UIWidget) GameObject.Find("wdgMenu").GetComponent(typeof(UIWidget)), 0.3f, 822);
		TweenAlpha.Begin(GameObject.Find("wdgMenu/pnlMenu"), 0.5f, 1f);
	}
	/// <summary>
	/// Sets both flags before folding. sendAction then sees standUp, starts a "leave" request, and
	/// because leaveGame is set that request ends by loading the scene named in "lastlevel".
	/// </summary>
	public virtual void btnBackNow()
	{
		((UILabel) GameObject.Find("pnlNotify/lblText").GetComponent(typeof(UILabel))).text = "Leaving table...";
		TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.3f, 1f);
		standUp = true;
		leaveGame = true;
		StartCoroutine(sendAction("fold", 0f));
	}
	public virtual void btnCancelBack()
	{
		TweenHeight.Begin((UIWidget) GameObject.Find("wdgMenu").GetComponent(typeof(UIWidget)), 0.5f, 0);
		TweenAlpha.Begin(GameObject.Find("wdgMenu/pnlMenu"), 0.3f, 0f);
	}
	public virtual void btnBuyChips()
	{
		// The item id comes from prefs set outside this scene. The result arrives later through
		// onMarketPurchase or onMarketPurchaseCancelled.
		buyChips(PlayerPrefs.GetString("storeId"));
	}
	public virtual void buyChips(string item)
	{
		((UILabel) GameObject.Find("pnlNotify/lblText").GetComponent(typeof(UILabel))).text = "Contacting store..";
		TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.3f, 1f);
		// Requires csInitStore, which Start creates.
		csInitStore.BuyItem(item);
	}
	public virtual void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
	{
		((UILabel) GameObject.Find("pnlNotify/lblText").GetComponent(typeof(UILabel))).text = "Purchase cancelled...";
		// The cancel text is written while the notify panel fades out over 0.5 seconds.
		TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.5f, 0f);
	}
	public virtual void onMarketPurchase(PurchasableVirtualItem pvi, string payload, object extra)
	{
		Debug.Log("Store Purchase Complete");
		Debug.Log(payload);
		Debug.Log("Store Purchase End Debug");
		Debug.Log(pvi.ItemId);
		Debug.Log("Store Purchase End PVI");
		// Only the item id is forwarded, together with the literal "receipt" as the receipt value.
		StartCoroutine(ValidatePurchase(pvi.ItemId, "receipt"));
	}
	/// <summary>
	/// Shows the completion notice, then reports the purchase to purchase.php using a separate
	/// Poker instance, so the shared poker.data used by polling is not replaced.
	/// </summary>
	public virtual IEnumerator ValidatePurchase(string itemId, string receipt)
	{
		((UILabel) GameObject.Find("pnlNotify/lblText").GetComponent(typeof(UILabel))).text = "Purchase complete!";
		TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.3f, 1f);
		Debug.Log("Validating Purchase");
		Poker poker = new Poker();
		yield return StartCoroutine(poker.api("purchase.php?itemNo=" + itemId + "&receipt=" + receipt));
		OnPurchaseComplete(poker.data);
		yield break;
	}
	/// <summary>
	/// A reply equal to "NO" leaves the stored bank unchanged. Any other reply is cast to string
	/// and saved as "playerBank", and the notice is then hidden in both cases.
	/// </summary>
	public virtual void OnPurchaseComplete(object response)
	{
		if (RuntimeServices.EqualityOperator(response, "NO"))
		{
		}
		else
		{
			PlayerPrefs.SetString("playerBank", (string) response);
		}
		TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.3f, 0f);
		Debug.Log(response);
	}
	/// <summary>
	/// Folds with standUp set but leaveGame clear, so sendAction follows with a sitout request and
	/// the player stays in this scene.
	/// </summary>
	public virtual void btnStandUp()
	{
		((UILabel) GameObject.Find("pnlNotify/lblText").GetComponent(typeof(UILabel))).text = "Standing up...";
		TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.3f, 1f);
		standUp = true;
		StartCoroutine(sendAction("fold", 0f));
	}
	public virtual void btnFold()
	{
		StartCoroutine(sendAction("fold", 0f));
	}
	public virtual void btnCheck()
	{
		StartCoroutine(sendAction("check", 0f));
	}
	public virtual void btnCall()
	{
		StartCoroutine(sendAction("call", 0f));
	}
	/// <summary>
	/// Opens the bet slider in "Bet" mode. The slider is reset to 0 and showBetAmount(0) runs so
	/// the label starts at the minimum bet.
	/// </summary>
	public virtual void btnBet()
	{
		((UISlider) GameObject.Find("sldBetAmount").GetComponent(typeof(UISlider))).value = 0f;
		betAction = "Bet";
		showControls("pnlBetAction");
		showBetAmount(0f);
	}
	/// <summary>
	/// An all-in is sent as a bet of the whole stack.
	/// </summary>
	public virtual void btnAllin()
	{
		myBetAmount = mypot;
		StartCoroutine(sendAction("bet", myBetAmount));
	}
	/// <summary>
	/// Same as btnBet, but betAction "Raise" goes into the request's type field and makes
	/// btnBetCancel return to the call panel.
	/// </summary>
	public virtual void btnRaise()
	{
		((UISlider) GameObject.Find("sldBetAmount").GetComponent(typeof(UISlider))).value = 0f;
		betAction = "Raise";
		showControls("pnlBetAction");
		showBetAmount(0f);
	}
	/// <summary>
	/// The bet panel's alpha is cleared before showControls runs, because showControls returns
	/// early while that panel is fully visible.
	/// </summary>
	public virtual void btnBetCancel()
	{
		((UIPanel) GameObject.Find("pnlBetAction").GetComponent(typeof(UIPanel))).alpha = 0f;
		if (betAction == "Bet")
		{
			showControls("pnlCheckAction");
		}
		else
		{
			showControls("pnlCallAction");
		}
	}
	public virtual void btnBetConfirm()
	{
		StartCoroutine(sendAction("bet", myBetAmount));
	}
	/// <summary>
	/// Sends one move and handles the stand-up and leave chain. Controls hide and the local seat's
	/// timer stops at once, so no second move is possible while the request is pending.
	/// </summary>
	public virtual IEnumerator sendAction(string action, float amount)
	{
		hideControls();
		StartCoroutine(stopTimer(GameObject.Find("pnlPlayer4")));
		waitTime = 0;
		string append = string.Empty;
		if (action == "bet")
		{
			// Example: a Raise of 400 with tablebet 200 and playerbet 50 builds
			// "action=bet&betamount=400&type=Raise&c=150".
			append = "action=bet&betamount=" + amount.ToString() + "&type=" + betAction + "&c=" + (tablebet - playerbet);
		}
		else
		{
			append = "action=" + action;
		}
		string url = "player_move.php?" + append;
		if (action == "leave")
		{
			// Leaving uses sitout.php, and leaveGame is appended as the bool's text, "True" or
			// "False".
			url = "sitout.php?" + append + "&leaveGame=" + leaveGame;
		}
		// Over sockets, the query string is broadcast with a leading "&" and the coroutine does
		// not wait for a reply; HTTP waits for poker.api to finish.
		if (useSockets && action != "leave")
		{
			BroadcastMessage("getPlayerMove", "&" + append);
		}
		else
		{
			yield return StartCoroutine(poker.api(url));
		}
		// The flag is cleared before leaveNow so the nested "leave" call does not start another
		// leave.
		if (standUp)
		{
			standUp = false;
			leaveNow();
			((UILabel) GameObject.Find("pnlNotify/lblText").GetComponent(typeof(UILabel))).text = "Please wait...";
		}
		if (action == "leave")
		{
			((UILabel) GameObject.Find("pnlNotify/lblText").GetComponent(typeof(UILabel))).text = string.Empty;
			TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.3f, 0f);
		}
		// A scene change happens only after a leave request that had leaveGame set, which only
		// btnBackNow does.
		if (leaveGame && action == "leave")
		{
			Application.LoadLevel(PlayerPrefs.GetString("lastlevel"));
		}
		Debug.Log(poker.data);
		yield break;
	}
	public virtual void leaveNow()
	{
		StartCoroutine(sendAction("leave", 0f));
	}
	/// <summary>
	/// Turns the time since the last sync into a signal icon, and loads the Error scene when it
	/// grows too large. Because latency holds whole seconds, the thresholds act as 0–1 s excellent,
	/// 2 s good, 3 s poor and 4 s or more connecting.
	/// </summary>
	public virtual void checkLatency()
	{
		latency = (DateTime.Now.Ticks - timeNow);
		latency = latency / TimeSpan.TicksPerSecond;
		if (latency <= 1.5f)
		{
			((UISprite) GameObject.Find("pnlTable/imgLatency").GetComponent(typeof(UISprite))).spriteName = "signalExcellent";
		}
		else
		{
			if (latency <= 2.5f)
			{
				((UISprite) GameObject.Find("pnlTable/imgLatency").GetComponent(typeof(UISprite))).spriteName = "signalGood";
			}
			else
			{
				if (latency <= 3L)
				{
					((UISprite) GameObject.Find("pnlTable/imgLatency").GetComponent(typeof(UISprite))).spriteName = "signalPoor";
				}
				else
				{
					((UISprite) GameObject.Find("pnlTable/imgLatency").GetComponent(typeof(UISprite))).spriteName = "signalConnecting";
				}
			}
		}
		// 10.9 seconds truncates to 10 and does not trigger this; the Error scene loads from 11
		// whole seconds on.
		if (latency > 10L)
		{
			Application.LoadLevel("Error");
		}
	}
	/// <summary>
	/// The latency check runs before timeNow is reset so the gap since the previous sync is
	/// measured one last time. Without sockets the reply is passed to syncServerResponse, which
	/// continues the loop.
	/// </summary>
	public virtual IEnumerator syncServer()
	{
		checkLatency();
		timeNow = DateTime.Now.Ticks;
		if (useSockets)
		{
			BroadcastMessage("getSync");
		}
		else
		{
			yield return StartCoroutine(poker.api("synchronize.php?"));
			syncServerResponse(poker.data);
		}
		yield break;
	}
	/// <summary>
	/// Shows a sit-out message, or starts the turn timer when the server reports a turn time from 1
	/// to 45. It then always restarts polling.
	/// </summary>
	public virtual void syncServerResponse(object response)
	{
		if (RuntimeServices.ToBool(response))
		{
			try
			{
				JsonData itemData = JsonMapper.ToObject(response.ToString());
				// Each lookup throws if the key is missing; the catch below swallows that so
				// polling continues.
				if (itemData["response"]["sitout"].ToString() == "sitout")
				{
					((UILabel) GameObject.Find("pnlNotify/lblText").GetComponent(typeof(UILabel))).text = itemData["response"]["message"].ToString();
					TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.3f, 1f);
				}
				if (activePlayerPanel == string.Empty)
				{
					((UILabel) GameObject.Find("lblDebug").GetComponent(typeof(UILabel))).text = "No active " + itemData["response"]["xtplayer"].ToString();
				}
				else
				{
					// startTimer is safe to start repeatedly here, because it exits when the same
					// seat is already timed.
					int _xtTime = strToInt(itemData["response"]["xttime"].ToString());
					if (_xtTime <= 45 && _xtTime > 0)
					{
						StartCoroutine(startTimer());
					}
				}
			}
			catch (Exception)
			{
			}
		}
		// This runs outside the try, so a malformed reply still restarts the poll loop.
		waitTime = resetWaitTime;
		StartCoroutine(pollServer());
	}
	public virtual IEnumerator pollServer()
	{
		if (useSockets)
		{
			BroadcastMessage("getPoker");
		}
		else
		{
			yield return StartCoroutine(poker.api("get_poker.php?f=1"));
			pollServerResponse(poker.data);
		}
		yield break;
	}
	/// <summary>
	/// Entry point for socket data. It takes the same path as an HTTP poll reply.
	/// </summary>
	public virtual void SocketUpdate(string data)
	{
		pollServerResponse(data);
	}
	/// <summary>
	/// Turns one table-state JSON reply into UI changes for the board, all nine seats, controls,
	/// timers and winners, then starts syncServer. Every key is read as a string, and any missing
	/// key throws into the catch, which aborts the rest of that update.
	/// </summary>
	public virtual void pollServerResponse(object response)
	{
		// A null reply, or one the runtime treats as false, skips parsing, but the hand
		// bookkeeping and syncServer below still run.
		if (RuntimeServices.ToBool(response))
		{
			try
			{
				JsonData itemData = JsonMapper.ToObject(response.ToString());
				// gameID still holds the previous poll's value here, so the notify panel fades
				// while no game has been seen yet.
				if (gameID == 0)
				{
					TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.3f, 0f);
				}
				// A gameID of "0" means no table state is applied at all.
				if (itemData["response"]["gameID"].ToString() != "0")
				{
					((UILabel) GameObject.Find("lblTableName").GetComponent(typeof(UILabel))).text = itemData["response"]["tablename"].ToString();
					shift = strToInt(itemData["response"]["shift"].ToString());
					myPos = strToInt(itemData["response"]["iam"].ToString());
					activePlayer = strToInt(itemData["response"]["tomove"].ToString());
					gameID = strToInt(itemData["response"]["gameID"].ToString());
					hand = strToInt(itemData["response"]["hand"].ToString());
					dealer = strToInt(itemData["response"]["dealer"].ToString());
					points = strToInt(itemData["response"]["points"].ToString());
					tableType = "table" + itemData["response"]["tableColour"].ToString();
					if (tableType != ((UISprite) GameObject.Find("pnlTable/imgTable").GetComponent(typeof(UISprite))).spriteName)
					{
						((UISprite) GameObject.Find("pnlTable/imgTable").GetComponent(typeof(UISprite))).spriteName = tableType;
					}
					// lastPoints is 0 only before the first points value arrives, so no animation
					// plays on load. The level label still shows the old level here because it is
					// updated further down, which lets a change in level be detected.
					if (points != lastPoints && lastPoints != 0)
					{
						if (((UILabel) GameObject.Find("pnlInfo/lblLevel").GetComponent(typeof(UILabel))).text != itemData["response"]["level"].ToString() && ((UILabel) GameObject.Find("pnlInfo/lblLevel").GetComponent(typeof(UILabel))).text != string.Empty)
						{
							levelUp = true;
						}
						// AnimatePoints runs synchronously until its first yield, so its "+N
						// points" label uses lastPoints before the assignment below: 120 then 150
						// shows "+30 points".
						StartCoroutine(AnimatePoints());
					}
					lastPoints = points;
					// Early stages reset the hole-card counter so the next deal can run DealCards
					// again.
					if (hand < 3)
					{
						dealtCards = 0;
					}
					// The pot panel is visible only for stages 3 to 13.
					if (hand <= 2 || hand >= 14)
					{
						TweenAlpha.Begin(GameObject.Find("pnlWinPot"), 0.5f, 0f);
					}
					else
					{
						TweenAlpha.Begin(GameObject.Find("pnlWinPot"), 0.5f, 1f);
					}
					// The previous dealer text moves into lastSerialNumber before the new text is
					// stored; PlaySoundFile compares the two.
					lastSerialNumber = serialNumber;
					serialNumber = itemData["response"]["dealertxt"].ToString();
					// When no one is to move, the timer of the previous active panel stops before
					// activePlayerName is replaced.
					if (itemData["response"]["shifttomove"].ToString() == string.Empty && activePlayerPanel != string.Empty)
					{
						StartCoroutine(stopTimer(GameObject.Find(activePlayerPanel)));
					}
					activePlayerName = itemData["response"]["shifttomove"].ToString();
					((UILabel) GameObject.Find("lblDebug").GetComponent(typeof(UILabel))).text = itemData["response"]["debug"].ToString();
					((UILabel) GameObject.Find("pnlInfo/lblLevel").GetComponent(typeof(UILabel))).text = itemData["response"]["level"].ToString();
					((UISlider) GameObject.Find("pnlInfo/prgLevel").GetComponent(typeof(UISlider))).value = strToFloat(itemData["response"]["levelPrg"].ToString());
					tablebet = strToFloat(itemData["response"]["tablebet"].ToString());
					playerbet = strToFloat(itemData["response"]["playerbet"].ToString());
					mypot = strToFloat(itemData["response"]["mypot"].ToString());
					winpot = strToFloat(itemData["response"]["winpot"].ToString());
					mraise = strToFloat(itemData["response"]["mraise"].ToString());
					smallBlind = UnityBuiltins.parseFloat(itemData["response"]["sb"].ToString());
					bigBlind = UnityBuiltins.parseFloat(itemData["response"]["bb"].ToString());
					myCard1 = itemData["response"]["cards4a"].ToString();
					myCard2 = itemData["response"]["cards4b"].ToString();
					// Winner data is read only at stage 14. The old arrays stay in place on other
					// stages, which the stage-below-5 branch uses to unmark them.
					if (hand == 14)
					{
						winners = new UnityScript.Lang.Array(new object[]{itemData["response"]["winner1"].ToString(), itemData["response"]["winner2"].ToString(), itemData["response"]["winner3"].ToString(), itemData["response"]["winner4"].ToString(), itemData["response"]["winner5"].ToString()});
						winCards = new UnityScript.Lang.Array(new object[]{itemData["response"]["win1"].ToString(), itemData["response"]["win2"].ToString(), itemData["response"]["win3"].ToString(), itemData["response"]["win4"].ToString(), itemData["response"]["win5"].ToString()});
						winPots = new UnityScript.Lang.Array(new object[]{itemData["response"]["p0potwin"].ToString(), itemData["response"]["p1potwin"].ToString(), itemData["response"]["p2potwin"].ToString(), itemData["response"]["p3potwin"].ToString(), itemData["response"]["p4potwin"].ToString(), itemData["response"]["p5potwin"].ToString(), itemData["response"]["p6potwin"].ToString(), itemData["response"]["p7potwin"].ToString(), itemData["response"]["p8potwin"].ToString(), itemData["response"]["p9potwin"].ToString()});
					}
					((UILabel) GameObject.Find("lblNotify").GetComponent(typeof(UILabel))).text = itemData["response"]["notify"].ToString();
					((UILabel) GameObject.Find("lblStatus").GetComponent(typeof(UILabel))).text = itemData["response"]["dealertxt"].ToString();
					// TextToSpeech filters repeats and rate-limits by itself, so it is safe to
					// call on every poll.
					StartCoroutine(TextToSpeech(itemData["response"]["dealertxt"].ToString()));
					if (itemData["response"]["dealertxt"].ToString() == "Waiting for players...")
					{
						// The "Waiting for players..." dealer text triggers an HTTP start request
						// on each poll that shows it.
						StartCoroutine(btnStartGame());
					}
					// "na" leaves the previous sprite in place; the card's visibility is handled
					// by the showFlop, showTurn and showRiver steps.
					if (itemData["response"]["tablecards0"].ToString() != "na")
					{
						((UISprite) GameObject.Find("imgCard1").GetComponent(typeof(UISprite))).spriteName = itemData["response"]["tablecards0"].ToString();
					}
					if (itemData["response"]["tablecards1"].ToString() != "na")
					{
						((UISprite) GameObject.Find("imgCard2").GetComponent(typeof(UISprite))).spriteName = itemData["response"]["tablecards1"].ToString();
					}
					if (itemData["response"]["tablecards2"].ToString() != "na")
					{
						((UISprite) GameObject.Find("imgCard3").GetComponent(typeof(UISprite))).spriteName = itemData["response"]["tablecards2"].ToString();
					}
					if (itemData["response"]["tablecards3"].ToString() != "na")
					{
						((UISprite) GameObject.Find("imgCard4").GetComponent(typeof(UISprite))).spriteName = itemData["response"]["tablecards3"].ToString();
					}
					if (itemData["response"]["tablecards4"].ToString() != "na")
					{
						((UISprite) GameObject.Find("imgCard5").GetComponent(typeof(UISprite))).spriteName = itemData["response"]["tablecards4"].ToString();
					}
					// This plays only if the dealer text changed on this poll.
					PlaySoundFile(itemData["response"]["sfx"].ToString());
					// The per-seat keys follow one pattern: names{i}, cards{i}a and cards{i}b,
					// pots{i}, avat{i}, p{i}country, level{i}, p{i}action, p{i}lbet, p{i}bet and
					// p{i}streak.
					for (int i = 0; i < 9; i++)
					{
						string _sname = "names" + i;
						string _scard1 = itemData["response"]["cards" + i + "a"].ToString();
						string _scard2 = itemData["response"]["cards" + i + "b"].ToString();
						((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardA").GetComponent(typeof(UISprite))).spriteName = _scard1;
						((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardB").GetComponent(typeof(UISprite))).spriteName = _scard2;
						// An empty first card means no cards are shown, so the win highlights on
						// both cards are cleared.
						if (_scard1 == string.Empty)
						{
							((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardA/win").GetComponent(typeof(UISprite))).alpha = 0f;
							((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardB/win").GetComponent(typeof(UISprite))).alpha = 0f;
						}
						// An empty name marks the seat as free. The "Loading" label is what btnSit
						// checks to decide between joining and showing a profile.
						if (string.IsNullOrEmpty(itemData["response"][_sname].ToString()))
						{
							((UILabel) GameObject.Find(playerPanel[i].name + "/lblName").GetComponent(typeof(UILabel))).text = "Loading";
							((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).alpha = 0f;
							ClearPlayer(i);
						}
						else if (((UILabel) GameObject.Find(playerPanel[i].name + "/lblName").GetComponent(typeof(UILabel))).text == "Loading" || ((UILabel) GameObject.Find(playerPanel[i].name + "/lblName").GetComponent(typeof(UILabel))).text != itemData["response"][_sname].ToString())
						{
							// This resets the shared counter, so any seat change lets DealCards
							// run again for every seat on the next polls.
							dealtCards = 0;
							ClearPlayer(i);
							((UIPanel) GameObject.Find(playerPanel[i].name).GetComponent(typeof(UIPanel))).alpha = 1f;
							((UILabel) GameObject.Find(playerPanel[i].name + "/lblName").GetComponent(typeof(UILabel))).text = itemData["response"][_sname].ToString();
							_sname = "pots" + i;
							((UILabel) GameObject.Find(playerPanel[i].name + "/lblBank").GetComponent(typeof(UILabel))).text = CurrencyFormat(strToFloat(itemData["response"][_sname].ToString()));
							_sname = "avat" + i;
							StartCoroutine(loadAvatar(playerPanel[i], itemData["response"][_sname].ToString()));
							_sname = "p" + i + "country";
							((UISprite) GameObject.Find(playerPanel[i].name + "/imgFlag").GetComponent(typeof(UISprite))).spriteName = itemData["response"][_sname].ToString();
							((UISprite) GameObject.Find(playerPanel[i].name + "/imgFold").GetComponent(typeof(UISprite))).alpha = 0f;
						}
						else
						{
							// Finds the active seat by comparing display names, so two seats with
							// the same name resolve to the later one.
							if (activePlayerName == ((UILabel) GameObject.Find(playerPanel[i].name + "/lblName").GetComponent(typeof(UILabel))).text)
							{
								activePlayerPanel = playerPanel[i].name;
							}
							// A bet value containing "F" marks a folded seat, which gets no cards.
							// Example: dealtCards 0 deals card one this poll, the counter becomes
							// 1 after the loop, and the next poll deals card two.
							if (dealtCards <= 1 && hand >= 3 && hand <= 13)
							{
								_sname = "p" + i + "bet";
								if (itemData["response"][_sname].ToString().IndexOf("F") == -1)
								{
									DealCards(i);
								}
							}
							_sname = "pots" + i;
							((UILabel) GameObject.Find(playerPanel[i].name + "/lblBank").GetComponent(typeof(UILabel))).text = CurrencyFormat(strToFloat(itemData["response"][_sname].ToString()));
							_sname = "level" + i;
							((UILabel) GameObject.Find(playerPanel[i].name + "/lblLevel").GetComponent(typeof(UILabel))).text = itemData["response"][_sname].ToString();
							// Per-seat action chips update only before winners are shown and from
							// stage 3 on.
							if (!displayedWinners && hand >= 3)
							{
								_sname = "p" + i + "action";
								action = itemData["response"][_sname].ToString();
								if (action == "fold")
								{
									((UISprite) GameObject.Find(playerPanel[i].name + "/imgFold").GetComponent(typeof(UISprite))).alpha = 1f;
								}
								// The chip label is compared with the action word. For call, bet
								// and raise the label holds an amount instead, so this check
								// passes and the inner check compares the amount.
								if (action != string.Empty && ((UILabel) GameObject.Find(playerAction[i].name + "/widget/lblAmount").GetComponent(typeof(UILabel))).text != itemData["response"][_sname].ToString())
								{
									((UISprite) GameObject.Find(playerAction[i].name + "/imgAction").GetComponent(typeof(UISprite))).spriteName = "act" + action;
									_sname = "p" + i + "lbet";
									// Money actions show the last bet amount on the chip; all
									// other actions show the action word itself.
									if (action == "call" || action == "bet" || action == "raise")
									{
										if (((UILabel) GameObject.Find(playerAction[i].name + "/widget/lblAmount").GetComponent(typeof(UILabel))).text != itemData["response"][_sname].ToString())
										{
											((UILabel) GameObject.Find(playerAction[i].name + "/widget/lblAmount").GetComponent(typeof(UILabel))).text = itemData["response"][_sname].ToString();
											ShowAction(i);
										}
									}
									else
									{
										if (((UILabel) GameObject.Find(playerAction[i].name + "/widget/lblAmount").GetComponent(typeof(UILabel))).text != action)
										{
											((UILabel) GameObject.Find(playerAction[i].name + "/widget/lblAmount").GetComponent(typeof(UILabel))).text = action;
											ShowAction(i);
											if (action == "fold")
											{
												// Both dealt cards fly back to the deal origin and
												// fade out.
												AnimateFoldCards(playerDealCard1[i].name);
												AnimateFoldCards(playerDealCard2[i].name);
											}
											if (action == "allin")
											{
												GameObject.Find(playerPanel[i].name + "/AllInEffectHalo").particleSystem.Play(true);
											}
										}
									}
								}
								else
								{
									// With no action yet, a non-zero last bet is a forced bet:
									// stage 3 labels it small blind, stage 4 big blind, and the
									// sprite is kept on a seat already marked small blind.
									_sname = "p" + i + "lbet";
									if (itemData["response"][_sname].ToString() != "$0")
									{
										if (hand == 3)
										{
											((UISprite) GameObject.Find(playerAction[i].name + "/imgAction").GetComponent(typeof(UISprite))).spriteName = "smallblind";
										}
										else
										{
											if (hand == 4 && ((UISprite) GameObject.Find(playerAction[i].name + "/imgAction").GetComponent(typeof(UISprite))).spriteName != "smallblind")
											{
												((UISprite) GameObject.Find(playerAction[i].name + "/imgAction").GetComponent(typeof(UISprite))).spriteName = "bigblind";
											}
										}
										if (((UILabel) GameObject.Find(playerAction[i].name + "/widget/lblAmount").GetComponent(typeof(UILabel))).text != itemData["response"][_sname].ToString())
										{
											((UILabel) GameObject.Find(playerAction[i].name + "/widget/lblAmount").GetComponent(typeof(UILabel))).text = itemData["response"][_sname].ToString();
											ShowAction(i);
										}
									}
								}
								// When the last bet equals the server's blank value, or at stages
								// below 2, the chip slides to (100, 74). AnimateAction then chains
								// FadeAction and ResetActionTween, which moves it back beside the
								// seat, hidden.
								_sname = "p" + i + "lbet";
								if (itemData["response"][_sname].ToString() == itemData["response"]["blankBet"].ToString() || hand < 2)
								{
									AnimateAction(GameObject.Find(playerAction[i].name), 0.5f, new Vector3(100, 74, 0f));
								}
							}
							_sname = "p" + i + "streak";
							// A streak of 3 or more runs the fire effect; anything lower,
							// including an empty value parsed as 0, stops it.
							if (strToInt(itemData["response"][_sname].ToString()) >= 3)
							{
								GameObject.Find(playerPanel[i].name + "/fire").particleSystem.Play();
							}
							else
							{
								GameObject.Find(playerPanel[i].name + "/fire").particleSystem.Stop();
							}
							if (hand < 5)
							{
								((UISprite) GameObject.Find(playerPanel[i].name + "/imgFold").GetComponent(typeof(UISprite))).alpha = 0f;
							}
							// Effects and dealt cards clear at showdown (stage 14) and before
							// dealing (below 3).
							if (hand == 14 || hand < 3)
							{
								GameObject.Find(playerPanel[i].name + "/AllInEffectHalo").particleSystem.Stop();
								((UIPanel) GameObject.Find(playerDealCard1[i].name).GetComponent(typeof(UIPanel))).alpha = 0f;
								((UIPanel) GameObject.Find(playerDealCard2[i].name).GetComponent(typeof(UIPanel))).alpha = 0f;
							}
							_sname = "p" + i + "bet";
							if (itemData["response"][_sname].ToString().IndexOf("F") != -1)
							{
								((UISprite) GameObject.Find(playerPanel[i].name + "/imgFold").GetComponent(typeof(UISprite))).alpha = 1f;
							}
						}
						// Exactly one seat shows the dealer icon, the one that matches the dealer
						// index.
						if (dealer == i)
						{
							((UISprite) GameObject.Find(playerPanel[i].name + "/imgDealer").GetComponent(typeof(UISprite))).alpha = 1f;
						}
						else
						{
							((UISprite) GameObject.Find(playerPanel[i].name + "/imgDealer").GetComponent(typeof(UISprite))).alpha = 0f;
						}
						// Outside stages 5 to 12, every seat's timer is stopped on each poll.
						if (hand < 5 || hand >= 13)
						{
							StartCoroutine(stopTimer(playerPanel[i]));
						}
						if (hand == 14)
						{
							TweenAlpha.Begin(GameObject.Find(playerPanel[i].name + "/pnlCards"), 0.3f, 1f);
						}
						else
						{
							// Before stage 5 the previous hand's winners are unmarked and the
							// board is hidden. unmarkWinner clears all seats whatever name it
							// gets, so the loop mainly serves to reset displayedWinners.
							if (hand < 5)
							{
								IEnumerator winnerIterator = UnityRuntimeServices.GetEnumerator(winners);
								while (winnerIterator.MoveNext())
								{
									object winner = winnerIterator.Current;
									if (winner != null && !(winner is string))
									{
										winner = RuntimeServices.Coerce(winner, typeof(string));
									}
									string _winner = (string) winner;
									unmarkWinner(_winner);
									UnityRuntimeServices.Update(winnerIterator, _winner);
								}
								((UISprite) GameObject.Find("pnlTable/imgCard1").GetComponent(typeof(UISprite))).alpha = 0f;
								((UISprite) GameObject.Find("pnlTable/imgCard2").GetComponent(typeof(UISprite))).alpha = 0f;
								((UISprite) GameObject.Find("pnlTable/imgCard3").GetComponent(typeof(UISprite))).alpha = 0f;
								((UISprite) GameObject.Find("pnlTable/imgCard4").GetComponent(typeof(UISprite))).alpha = 0f;
								((UISprite) GameObject.Find("pnlTable/imgCard5").GetComponent(typeof(UISprite))).alpha = 0f;
								((UISprite) GameObject.Find("pnlTable/imgCard1/win").GetComponent(typeof(UISprite))).alpha = 0f;
								((UISprite) GameObject.Find("pnlTable/imgCard2/win").GetComponent(typeof(UISprite))).alpha = 0f;
								((UISprite) GameObject.Find("pnlTable/imgCard3/win").GetComponent(typeof(UISprite))).alpha = 0f;
								((UISprite) GameObject.Find("pnlTable/imgCard4/win").GetComponent(typeof(UISprite))).alpha = 0f;
								((UISprite) GameObject.Find("pnlTable/imgCard5/win").GetComponent(typeof(UISprite))).alpha = 0f;
								// Hole cards hide early in the hand and reveal at stage 14.
								TweenAlpha.Begin(GameObject.Find(playerPanel[i].name + "/pnlCards"), 0.3f, 0f);
							}
						}
					}
					// The counter rises once per poll, not once per seat, and stops at 2, which is
					// the DealCards guard.
					if (hand >= 3 && dealtCards != 2)
					{
						dealtCards++;
					}
					// Early stages reset the board flags so flop, turn and river each animate once
					// per hand, and put the rake label back at (24, 162).
					if (hand < 5)
					{
						dealtFlop = false;
						dealtTurn = false;
						dealtRiver = false;
						((UILabel) GameObject.Find("pnlTable/lblRake").GetComponent(typeof(UILabel))).text = string.Empty;
						GameObject.Find("pnlTable/lblRake").GetComponent(typeof(UILabel)).transform.position = new Vector3(24f, 162f, 0f);
						((UILabel) GameObject.Find("pnlTable/lblRake").GetComponent(typeof(UILabel))).alpha = 1f;
					}
					// From stage 5 on, seat 4 hides its face-down dealt cards and shows its own
					// card panel instead.
					if (hand >= 5)
					{
						((UIPanel) GameObject.Find(playerDealCard1[4].name).GetComponent(typeof(UIPanel))).alpha = 0f;
						((UIPanel) GameObject.Find(playerDealCard2[4].name).GetComponent(typeof(UIPanel))).alpha = 0f;
						TweenAlpha.Begin(GameObject.Find("pnlPlayer4/pnlCards"), 0.3f, 1f);
					}
					// Stage 6 reveals three board cards, stage 8 the fourth and stage 10 the
					// fifth. Each flag stops a replay on later polls.
					if (hand >= 6 && !dealtFlop)
					{
						StartCoroutine(showFlop());
					}
					if (hand >= 8 && !dealtTurn)
					{
						showTurn();
					}
					if (hand >= 10 && !dealtRiver)
					{
						showRiver();
					}
					if (hand <= 1 || hand >= 13)
					{
						hideControls();
					}
					// The timer is started on every poll in stages 5 to 12, and startTimer filters
					// out repeats.
					if (hand >= 5 && hand <= 12)
					{
						StartCoroutine(startTimer());
					}
					// A non-empty first winner triggers the winner display. The rake label
					// animates only when its text changes, rising from y 162 to 220 over 2 seconds
					// and fading after 1.7.
					if (itemData["response"]["winner1"].ToString() != string.Empty)
					{
						((UILabel) GameObject.Find("pnlTable/pnlWinner/Label").GetComponent(typeof(UILabel))).text = itemData["response"]["dealertxt"].ToString();
						if (((UILabel) GameObject.Find("pnlTable/lblRake").GetComponent(typeof(UILabel))).text != itemData["response"]["rake"].ToString())
						{
							TweenPosition r = TweenPosition.Begin(GameObject.Find("pnlTable/lblRake"), 0.5f, new Vector3(0f, 0f, 0f));
							r.delay = 0;
							r.duration = 2f;
							r.from = new Vector3(24f, 162f, 0f);
							r.to = new Vector3(24f, 220f, 0f);
							r.Play(true);
							((UILabel) GameObject.Find("pnlTable/lblRake").GetComponent(typeof(UILabel))).text = itemData["response"]["rake"].ToString();
							TweenAlpha w = TweenAlpha.Begin(GameObject.Find("pnlTable/lblRake"), 0.3f, 0f);
							w.delay = 1.7f;
							w.duration = 0.3f;
							w.Play(true);
						}
						// The flag is set after the loop on purpose: markWinner returns early once
						// it is true, so every winner in the list is marked on this poll and none
						// on later ones.
						IEnumerator winnerIterator = UnityRuntimeServices.GetEnumerator(winners);
						while (winnerIterator.MoveNext())
						{
							object winner = winnerIterator.Current;
							if (winner != null && !(winner is string))
							{
								winner = RuntimeServices.Coerce(winner, typeof(string));
							}
							string _winner = (string) winner;
							markWinner(_winner);
							UnityRuntimeServices.Update(winnerIterator, _winner);
						}
						displayedWinners = true;
					}
					// Stage 15 fades the board cards, the winner banner and every seat's winner
					// effects over one second.
					if (hand == 15)
					{
						TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard1"), 1f, 0f);
						TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard2"), 1f, 0f);
						TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard3"), 1f, 0f);
						TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard4"), 1f, 0f);
						TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard5"), 1f, 0f);
						TweenAlpha.Begin(GameObject.Find("pnlTable/pnlWinner"), 1f, 0f);
						for (int i = 0; i < 9; i++)
						{
							GameObject.Find(playerPanel[i].name + "/WinnerEffectHalo").particleSystem.Stop();
							GameObject.Find(playerPanel[i].name + "/WinnerEffectChips").particleSystem.Stop();
							TweenAlpha.Begin(GameObject.Find(playerPanel[i].name + "/imgWinner"), 1f, 0f);
						}
					}
					((UILabel) GameObject.Find("pnlWinPot/lblPot").GetComponent(typeof(UILabel))).text = itemData["response"]["tablepot"].ToString();
				}
			}
			catch (Exception e)
			{
				Debug.Log("ERROR: " + e);
			}
		}
		// This runs even when parsing failed. A new stage resets playerActive so startTimer can
		// time a seat again, even one timed in the previous stage.
		if (hand != lasthand)
		{
			lasthand = hand;
			playerActive = -1;
		}
		// Continues the loop: syncServer, then syncServerResponse, then pollServer again.
		StartCoroutine(syncServer());
	}
	/// <summary>
	/// Returns seat i to a bare state: timer, all particle effects, action chip, dealt cards and
	/// fold icon are hidden or stopped.
	/// </summary>
	public virtual void ClearPlayer(int i)
	{
		StartCoroutine(stopTimer(playerPanel[i]));
		GameObject.Find(playerPanel[i].name + "/WinnerEffectHalo").particleSystem.Stop();
		GameObject.Find(playerPanel[i].name + "/AllInEffectHalo").particleSystem.Stop();
		GameObject.Find(playerPanel[i].name + "/fire").particleSystem.Stop();
		((UIPanel) GameObject.Find(playerAction[i].name).GetComponent(typeof(UIPanel))).alpha = 0f;
		((UIPanel) GameObject.Find(playerDealCard1[i].name).GetComponent(typeof(UIPanel))).alpha = 0f;
		((UIPanel) GameObject.Find(playerDealCard2[i].name).GetComponent(typeof(UIPanel))).alpha = 0f;
		((UISprite) GameObject.Find(playerPanel[i].name + "/imgFold").GetComponent(typeof(UISprite))).alpha = 0f;
		((UISprite) GameObject.Find(playerPanel[i].name + "/timer").GetComponent(typeof(UISprite))).alpha = 0f;
		GameObject.Find(playerPanel[i].name + "/tracker").particleSystem.Stop();
	}
	/// <summary>
	/// Flies the next face-down card to seat i. dealtCards picks both the card object and a 10-unit
	/// x offset, so card two lands 10 units right of card one.
	/// </summary>
	public virtual void DealCards(int i)
	{
		// Two cards is the limit; further calls in the same hand do nothing.
		if (dealtCards >= 2)
		{
			return;
		}
		float x = ((UIButton) GameObject.Find("btnSit" + i).GetComponent(typeof(UIButton))).transform.localPosition.x;
		float y = ((UIButton) GameObject.Find("btnSit" + i).GetComponent(typeof(UIButton))).transform.localPosition.y;
		if (i == 0)
		{
			// Example: seat 5 with its button at local (300, -100) and dealtCards 1 gives x = 300
			// + 50 + 10 = 360 and y = -40.
			x += -60 + (dealtCards * 10);
			y += -90;
		}
		else
		{
			if (i == 1)
			{
				x += -110 + (dealtCards * 10);
				y += -30;
			}
			else
			{
				if (i == 2)
				{
					x += -95 + (dealtCards * 10);
					y += 30;
				}
				else
				{
					if (i == 3)
					{
						x += -50 + (dealtCards * 10);
						y += 80;
					}
					else
					{
						if (i == 4)
						{
							x += -70 + (dealtCards * 10);
							y += 110;
						}
						else
						{
							if (i == 5)
							{
								x += 50 + (dealtCards * 10);
								y += 60;
							}
							else
							{
								if (i == 6)
								{
									x += 90 + (dealtCards * 10);
									y += 10;
								}
								else
								{
									if (i == 7)
									{
										x += 90 + (dealtCards * 10);
										y += -50;
									}
									else
									{
										if (i == 8)
										{
											x += 50 + (dealtCards * 10);
											y += -100;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		string cname = playerDealCard1[i].name;
		if (dealtCards == 1)
		{
			cname = playerDealCard2[i].name;
		}
		TweenPosition t = TweenPosition.Begin(GameObject.Find(cname), 0.5f, new Vector3(x, y, 0f));
		// From stage 5 on, a player who joins mid-hand sees the cards placed at once. Earlier,
		// each seat waits i × 0.3 seconds, so seat 8 starts after 2.4 seconds and the deal goes
		// round the table.
		if (hand >= 5)
		{
			t.delay = 0;
			t.duration = 0f;
		}
		else
		{
			t.delay = i * 0.3f;
			t.duration = 0.5f;
		}
		// Every card starts at (12, 200), the same point AnimateFoldCards sends it back to.
		t.from = new Vector3(12f, 200, 0f);
		t.to = new Vector3(x, y, 0f);
		t.Play(true);
		// Each seat's card turns i × 33 degrees about the back axis, so seat 3 turns 99 degrees.
		TweenRotation d = TweenRotation.Begin(GameObject.Find(cname), 0.5f, Quaternion.AngleAxis(i * 33, Vector3.back));
		if (hand >= 5)
		{
			d.delay = 0;
			d.duration = 0f;
		}
		else
		{
			d.delay = i * 0.3f;
			d.duration = 0.5f;
		}
		d.Play(true);
		TweenAlpha a = TweenAlpha.Begin(GameObject.Find(cname), 0.3f, 1f);
		if (hand >= 5)
		{
			a.delay = 0;
			a.duration = 0f;
		}
		else
		{
			a.delay = i * 0.3f;
			a.duration = 0.3f;
		}
		a.Play(true);
	}
	/// <summary>
	/// Sends a dealt card back to (12, 200) and fades it out, both after a 0.3 second delay.
	/// </summary>
	public virtual void AnimateFoldCards(string card)
	{
		TweenPosition t = TweenPosition.Begin(GameObject.Find(card), 0.5f, new Vector3(12f, 200, 0f));
		t.delay = 0.3f;
		t.duration = 0.5f;
		t.to = new Vector3(12f, 200, 0f);
		t.Play(true);
		TweenAlpha a = TweenAlpha.Begin(GameObject.Find(card), 0.3f, 0f);
		a.delay = 0.3f;
		a.duration = 0.3f;
		a.Play(true);
	}
	/// <summary>
	/// Collapses the chip's widget to width 0, then fades the panel in. When the fade ends,
	/// OpenAction widens the widget to 80 so the label seems to unfold.
	/// </summary>
	public virtual void ShowAction(object i)
	{
		TweenWidth.Begin((UIWidget) GameObject.Find(playerAction[RuntimeServices.UnboxInt32(i)].name + "/widget").GetComponent(typeof(UIWidget)), 0.3f, 0);
		TweenAlpha o = TweenAlpha.Begin(GameObject.Find(playerAction[RuntimeServices.UnboxInt32(i)].name), 0.5f, 1f);
		o.AddOnFinished(OpenAction);
	}
	/// <summary>
	/// UITweener.current is the fade tween on the action panel, so its name leads to that panel's
	/// child widget.
	/// </summary>
	public virtual void OpenAction()
	{
		TweenWidth.Begin((UIWidget) GameObject.Find(UITweener.current.name + "/widget").GetComponent(typeof(UIWidget)), 0.3f, 80);
	}
	/// <summary>
	/// Moves a chip panel and then chains FadeAction. FadeAction in turn chains ResetActionTween,
	/// which repositions the chip beside its seat once it is invisible.
	/// </summary>
	public virtual void AnimateAction(GameObject pnlAction, float speed, Vector3 pos)
	{
		TweenPosition o = TweenPosition.Begin(pnlAction, speed, pos);
		o.AddOnFinished(FadeAction);
	}
	public virtual void FadeAction()
	{
		TweenAlpha o = TweenAlpha.Begin(GameObject.Find(UITweener.current.name), 0.5f, 0f);
		o.AddOnFinished(ResetActionTween);
	}
	/// <summary>
	/// Shows a points gain at seat 4's position, waits 1.6 seconds, then slides the panel to (-350,
	/// 200) and hands over to FinishPoints. The label is built before the first yield, so it uses
	/// the lastPoints value from before the caller updates it.
	/// </summary>
	public virtual IEnumerator AnimatePoints()
	{
		Debug.Log("Animate Points");
		PlaySoundFile("thunder");
		Debug.Log("Tween pnlPoints");
		TweenAlpha.Begin(GameObject.Find("pnlPoints"), 1f, 1f);
		Debug.Log("A");
		((UIPanel) GameObject.Find("pnlPoints").GetComponent(typeof(UIPanel))).transform.position = ((UIPanel) GameObject.Find("pnlPlayer4").GetComponent(typeof(UIPanel))).transform.position;
		Debug.Log("B");
		((UILabel) GameObject.Find("pnlPoints/lblPoints").GetComponent(typeof(UILabel))).text = "+" + (points - lastPoints) + " points";
		Debug.Log("C");
		GameObject.Find("pnlPoints/EffectStreaks").particleSystem.Play(true);
		Debug.Log("D");
		yield return new WaitForSeconds(1.6f);
		Debug.Log("E");
		GameObject.Find("pnlPoints/EffectBurn").particleSystem.Play(true);
		Debug.Log("F");
		TweenPosition o = TweenPosition.Begin(GameObject.Find("pnlPoints"), 2f, new Vector3(-350f, 200f, 0f));
		Debug.Log("G");
		o.AddOnFinished(FinishPoints);
		Debug.Log("Animate Points END");
		yield break;
	}
	/// <summary>
	/// Fades the points panel. On a level change it shows the level-up panel with the new level
	/// text and plays two sounds.
	/// </summary>
	public virtual void FinishPoints()
	{
		TweenAlpha.Begin(GameObject.Find(UITweener.current.name), 0.3f, 0f);
		if (levelUp)
		{
			TweenAlpha.Begin(GameObject.Find("pnlLevelUp"), 0.3f, 1f);
			// serialNumber is set to each sound name so it no longer equals lastSerialNumber,
			// which lets PlaySoundFile play. The next poll moves that value into lastSerialNumber,
			// so that poll's sound still plays.
			serialNumber = "buychips";
			PlaySoundFile(serialNumber);
			serialNumber = "applause2";
			PlaySoundFile(serialNumber);
			((UILabel) GameObject.Find("pnlLevelUp/lblDetails").GetComponent(typeof(UILabel))).text = ((UILabel) GameObject.Find("pnlInfo/lblLevel").GetComponent(typeof(UILabel))).text;
			GameObject.Find("pnlLevelUp/LevelUpEffect1").particleSystem.Play(true);
			GameObject.Find("pnlLevelUp/LevelUpEffect2").particleSystem.Play(true);
			GameObject.Find("pnlLevelUp/LevelUpEffect3").particleSystem.Play(true);
			GameObject.Find("pnlLevelUp/LevelUpEffect4").particleSystem.Play(true);
		}
		// The flag is cleared whether or not it was set, so one level change shows the panel once.
		levelUp = false;
	}
	public virtual void btnLevelUp()
	{
		TweenAlpha.Begin(GameObject.Find("pnlLevelUp"), 0.3f, 0f);
		GameObject.Find("pnlLevelUp/LevelUpEffect1").particleSystem.Stop();
		GameObject.Find("pnlLevelUp/LevelUpEffect2").particleSystem.Stop();
		GameObject.Find("pnlLevelUp/LevelUpEffect3").particleSystem.Stop();
		GameObject.Find("pnlLevelUp/LevelUpEffect4").particleSystem.Stop();
	}
	public virtual void btnSit0()
	{
		StartCoroutine(btnSit(0));
	}
	public virtual void btnSit1()
	{
		StartCoroutine(btnSit(1));
	}
	public virtual void btnSit2()
	{
		StartCoroutine(btnSit(2));
	}
	public virtual void btnSit3()
	{
		StartCoroutine(btnSit(3));
	}
	public virtual void btnSit4()
	{
		StartCoroutine(btnSit(4));
	}
	public virtual void btnSit5()
	{
		StartCoroutine(btnSit(5));
	}
	public virtual void btnSit6()
	{
		StartCoroutine(btnSit(6));
	}
	public virtual void btnSit7()
	{
		StartCoroutine(btnSit(7));
	}
	public virtual void btnSit8()
	{
		StartCoroutine(btnSit(8));
	}
	/// <summary>
	/// Handles a click on a seat. A "Loading" name marks an empty seat: an unseated player joins
	/// it, and a seated player gets the invite or login flow. An occupied seat stores its name for
	/// the Profile scene and swaps the avatar for the profile button.
	/// </summary>
	public virtual IEnumerator btnSit(object pos)
	{
		Debug.Log(playerPanel[RuntimeServices.UnboxInt32(pos)].name);
		if (((UILabel) GameObject.Find(playerPanel[RuntimeServices.UnboxInt32(pos)].name + "/lblName").GetComponent(typeof(UILabel))).text == "Loading")
		{
			if (myPos == -1)
			{
				btnSitPlayEffect(pos);
				if (useSockets)
				{
					BroadcastMessage("getJoinGame", "&action=" + pos.ToString());
				}
				else
				{
					// The join goes out over HTTP only when sockets are off; the next poll's "iam"
					// value then fills myPos.
					yield return StartCoroutine(poker.api("join.php?action=" + pos));
				}
			}
			else
			{
				if (csEngineFB.IsLoggedIn)
				{
					csEngineFB.CallAppRequestAsFriendSelector();
				}
				else
				{
					csEngineFB.login();
				}
			}
		}
		else
		{
			PlayerPrefs.SetString("playerProfile", ((UILabel) GameObject.Find(playerPanel[RuntimeServices.UnboxInt32(pos)].name + "/lblName").GetComponent(typeof(UILabel))).text);
			// Each click on an occupied seat swaps avatar and profile button: a visible avatar
			// hides and enables the button, and a hidden one shows again and disables it.
			if (((UITexture) GameObject.Find(playerPanel[RuntimeServices.UnboxInt32(pos)].name + "/imgAvatar").GetComponent(typeof(UITexture))).alpha == 1)
			{
				((UITexture) GameObject.Find(playerPanel[RuntimeServices.UnboxInt32(pos)].name + "/imgAvatar").GetComponent(typeof(UITexture))).alpha = 0f;
				((UIButton) GameObject.Find(playerPanel[RuntimeServices.UnboxInt32(pos)].name + "/btnProfile").GetComponent(typeof(UIButton))).isEnabled = true;
			}
			else
			{
				((UITexture) GameObject.Find(playerPanel[RuntimeServices.UnboxInt32(pos)].name + "/imgAvatar").GetComponent(typeof(UITexture))).alpha = 1f;
				((UIButton) GameObject.Find(playerPanel[RuntimeServices.UnboxInt32(pos)].name + "/btnProfile").GetComponent(typeof(UIButton))).isEnabled = false;
			}
		}
		yield break;
	}
	public virtual void btnProfile()
	{
		// Overwrites the return scene so a later leave from the Profile scene's flow points back
		// to this one.
		PlayerPrefs.SetString("lastlevel", "Poker");
		Application.LoadLevel("Profile");
	}
	public virtual void btnSitPlayEffect(object pos)
	{
		string name = "btnSit" + pos;
		GameObject.Find(name + "/ButtonPress").particleSystem.Play(true);
	}
	/// <summary>
	/// Always sent over HTTP, whatever useSockets says.
	/// </summary>
	public virtual IEnumerator btnStartGame()
	{
		yield return StartCoroutine(poker.api("player_move.php?action=start"));
		yield break;
	}
	/// <summary>
	/// Returns 0 so it can be used in a yield; Unity treats a yielded int as "wait one frame".
	/// </summary>
	public virtual int stopAllPlayers()
	{
		for (int i = 0; i < 9; i++)
		{
			StartCoroutine(stopTimer(playerPanel[i]));
		}
		return 0;
	}
	/// <summary>
	/// startTimer yields this result, so the other seats' timers stop and the coroutine goes on one
	/// frame later.
	/// </summary>
	public virtual int stopAllNotActivePlayers()
	{
		for (int i = 0; i < 9; i++)
		{
			if (activePlayerPanel != playerPanel[i].name)
			{
				StartCoroutine(stopTimer(playerPanel[i]));
			}
		}
		return 0;
	}
	/// <summary>
	/// Starts the turn timer on the active seat once per change of active seat, then picks which
	/// betting panel to show if that seat is this player's.
	/// </summary>
	public virtual IEnumerator startTimer()
	{
		if (activePlayer == -1)
		{
			yield break;
		}
		// Repeated calls for the same seat end here, which keeps the poll-driven calls from
		// restarting the timer.
		if (activePlayer != playerActive)
		{
			playerActive = activePlayer;
		}
		else
		{
			yield break;
		}
		// If the active panel is not known yet, this exits after playerActive has already been
		// updated, so no retry happens until activePlayer or hand changes.
		if (activePlayerPanel != string.Empty)
		{
			// The pulse scales to 1.6 and back to 1.5 for seat 4, and to 1.1 and back to 1.0 for
			// the others, matching the scale set in Awake.
			if (activePlayerPanel == "pnlPlayer4")
			{
				Debug.Log("SUPER HUGE");
				TweenScale.Begin(GameObject.Find(activePlayerPanel), 0.05f, new Vector3(1.6f, 1.6f, 1.6f));
				yield return new WaitForSeconds(0.05f);
				TweenScale.Begin(GameObject.Find(activePlayerPanel), 0.05f, new Vector3(1.5f, 1.5f, 1.5f));
			}
			else
			{
				TweenScale.Begin(GameObject.Find(activePlayerPanel), 0.05f, new Vector3(1.1f, 1.1f, 1.1f));
				yield return new WaitForSeconds(0.05f);
				TweenScale.Begin(GameObject.Find(activePlayerPanel), 0.05f, new Vector3(1f, 1f, 1f));
			}
		}
		else
		{
			yield break;
		}
		TweenColor tweenColor = (TweenColor) GameObject.Find(activePlayerPanel + "/timer").GetComponent("TweenColor");
		// An enabled TweenColor means this panel's timer is already running, so it is not
		// restarted.
		if (tweenColor.enabled)
		{
			yield break;
		}
		tweenColor.ResetToBeginning();
		tweenColor.enabled = true;
		Orbit tracker = (Orbit) GameObject.Find(activePlayerPanel + "/tracker").GetComponent("Orbit");
		tracker.resetNow();
		tracker.run = true;
		GameObject.Find(activePlayerPanel + "/tracker").particleSystem.Play(true);
		CircularProgress timer = (CircularProgress) GameObject.Find(activePlayerPanel + "/timer").GetComponent("CircularProgress");
		timer.run = true;
		TweenAlpha.Begin(GameObject.Find(activePlayerPanel + "/timer"), 0.5f, 1f);
		Debug.Log("Waiting for player => " + activePlayerName + " => " + activePlayerPanel + " myPos => " + myPos + " => " + activePlayer + " => " + myUsername + " => mypot " + mypot);
		// Every other seat's timer stops here, so only the active seat shows a countdown.
		yield return stopAllNotActivePlayers();
		if (activePlayerName == myUsername)
		{
			// This reads the menu copy of the vibrate toggle by its full path, not the pref.
			if (((UIToggle) GameObject.Find("wdgMenu/pnlMenu/chkVibrate").GetComponent(typeof(UIToggle))).value)
			{
				Handheld.Vibrate();
			}
			PlaySoundFile("notify");
			// Example: tablebet 200, playerbet 50 and mypot 1000 give callamount 150.
			callamount = tablebet - playerbet;
			if (mypot <= 0)
			{
				hideControls();
			}
			else
			{
				// A stack that cannot cover the call, such as mypot 100 against 150, gets only the
				// all-in panel.
				if (mypot <= callamount || mypot <= 0)
				{
					showControls("pnlAllinAction");
				}
				else
				{
					// A bet to match combined with a non-zero minimum raise shows the call panel;
					// with the numbers above that is the result.
					if (tablebet > playerbet && mraise != 0)
					{
						showControls("pnlCallAction");
					}
					else
					{
						if (winpot >= tablebet - playerbet)
						{
							if (mraise != 0)
							{
								// When nothing is owed, the check panel shows, except at stage 5,
								// which gets the call panel.
								if (tablebet == playerbet && hand != 5)
								{
									showControls("pnlCheckAction");
								}
								else
								{
									showControls("pnlCallAction");
								}
							}
							else
							{
								showControls("pnlCheckAction");
							}
						}
						else
						{
							showControls("pnlCallAction");
						}
					}
				}
			}
		}
		else
		{
			hideControls();
		}
		yield break;
	}
	/// <summary>
	/// Stops one seat's countdown. The tracker's orbit is reset one second later, after its
	/// particles have stopped.
	/// </summary>
	public virtual IEnumerator stopTimer(GameObject pnlPlayer)
	{
		CircularProgress timer = (CircularProgress) GameObject.Find(pnlPlayer.name + "/timer").GetComponent("CircularProgress");
		timer.stop = true;
		timer.run = false;
		TweenAlpha.Begin(GameObject.Find(pnlPlayer.name + "/timer"), 0.3f, 0f);
		TweenColor tweenColor = (TweenColor) GameObject.Find(pnlPlayer.name + "/timer").GetComponent("TweenColor");
		if (tweenColor.enabled)
		{
			tweenColor.enabled = false;
			tweenColor.ResetToBeginning();
		}
		GameObject.Find(pnlPlayer.name + "/tracker").particleSystem.Stop();
		yield return new WaitForSeconds(1);
		Orbit tracker = (Orbit) GameObject.Find(pnlPlayer.name + "/tracker").GetComponent("Orbit");
		tracker.resetNow();
		yield break;
	}
	/// <summary>
	/// Marks every seat whose displayed name equals the given winner. It starts its payout chip,
	/// lights its hole cards found in winCards, and fades the panel in; when the fade ends,
	/// AnimateWin runs the winner effects.
	/// </summary>
	public virtual void markWinner(string winner)
	{
		Debug.Log("Winners" + winner);
		// Nothing happens once winners are displayed or for an empty slot in the five-name list.
		if (displayedWinners || winner == string.Empty)
		{
			return;
		}
		int index = 0;
		for (int i = 0; i < 9; i++)
		{
			if (winner == ((UILabel) GameObject.Find(playerPanel[i].name + "/lblName").GetComponent(typeof(UILabel))).text)
			{
				index++;
				// A payout of "0" for the seat skips the chip animation but still highlights the
				// seat.
				if (RuntimeServices.NotEqualityOperator(winPots[i], "0"))
				{
					PayoutAction(i);
				}
				IEnumerator cardIterator = UnityRuntimeServices.GetEnumerator(winCards);
				while (cardIterator.MoveNext())
				{
					object c = cardIterator.Current;
					if (c != null && !(c is string))
					{
						c = RuntimeServices.Coerce(c, typeof(string));
					}
					string _c = (string) c;
					// Each winCards entry is a comma-separated list, and a hole-card sprite lights
					// when its name matches any item.
					string[] cArray = _c.Split(new char[] {',' });
					UnityRuntimeServices.Update(cardIterator, _c);
					for (int j = 0; j < cArray.Length; j++)
					{
						if (((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardA").GetComponent(typeof(UISprite))).spriteName == cArray[j] && cArray[j] != string.Empty)
						{
							TweenAlpha.Begin(GameObject.Find(playerPanel[i].name + "/pnlCards/cardA"), 0.3f, 1f);
							TweenAlpha.Begin(GameObject.Find(playerPanel[i].name + "/pnlCards/cardA/win"), 0.3f, 1f);
						}
						if (((UISprite) GameObject.Find(playerPanel[i].name + "/pnlCards/cardB").GetComponent(typeof(UISprite))).spriteName == cArray[j] && cArray[j] != string.Empty)
						{
							TweenAlpha.Begin(GameObject.Find(playerPanel[i].name + "/pnlCards/cardB"), 0.3f, 1f);
							TweenAlpha.Begin(GameObject.Find(playerPanel[i].name + "/pnlCards/cardB/win"), 0.3f, 1f);
						}
					}
				}
				TweenAlpha t = TweenAlpha.Begin(GameObject.Find(playerPanel[i].name), 0.3f, 1f);
				// index counts matching seats in this call. The first fades after 0.3 seconds and
				// a second one after 6 seconds (2 × 3), so both are not highlighted at once.
				if (index == 1)
				{
					t.delay = 0.3f;
				}
				else
				{
					t.delay = index * 3;
				}
				t.duration = 0.3f;
				t.Play(true);
				t.AddOnFinished(AnimateWin);
			}
		}
	}
	/// <summary>
	/// Runs as the finish callback of a winner panel's fade, so UITweener.current names that panel.
	/// It shows the banner, dims the board to 0.8, and brings matching board cards back to full
	/// alpha with their win overlay.
	/// </summary>
	public virtual void AnimateWin()
	{
		PlaySoundFile("collectchips");
		((UIPanel) GameObject.Find("pnlTable/pnlWinner").GetComponent(typeof(UIPanel))).alpha = 1f;
		GameObject.Find("pnlTable/pnlWinner/EffectSparksLeft").particleSystem.Play(true);
		GameObject.Find("pnlTable/pnlWinner/EffectSparksRight").particleSystem.Play(true);
		TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard1"), 0.3f, 0.8f);
		TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard2"), 0.3f, 0.8f);
		TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard3"), 0.3f, 0.8f);
		TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard4"), 0.3f, 0.8f);
		TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard5"), 0.3f, 0.8f);
		((UISprite) GameObject.Find(UITweener.current.name + "/imgWinner").GetComponent(typeof(UISprite))).alpha = 1f;
		GameObject.Find(UITweener.current.name + "/WinnerEffectHalo").particleSystem.Play(true);
		GameObject.Find(UITweener.current.name + "/WinnerEffectChips").particleSystem.Play(true);
		IEnumerator cardIterator = UnityRuntimeServices.GetEnumerator(winCards);
		while (cardIterator.MoveNext())
		{
			object c = cardIterator.Current;
			if (c != null && !(c is string))
			{
				c = RuntimeServices.Coerce(c, typeof(string));
			}
			string _c = (string) c;
			string[] cArray = _c.Split(new char[] {',' });
			UnityRuntimeServices.Update(cardIterator, _c);
			for (int j = 0; j < cArray.Length; j++)
			{
				if (((UISprite) GameObject.Find("pnlTable/imgCard1").GetComponent(typeof(UISprite))).spriteName == cArray[j])
				{
					TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard1"), 0.3f, 1f);
					TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard1/win"), 0.3f, 1f);
				}
				if (((UISprite) GameObject.Find("pnlTable/imgCard2").GetComponent(typeof(UISprite))).spriteName == cArray[j])
				{
					TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard2"), 0.3f, 1f);
					TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard2/win"), 0.3f, 1f);
				}
				if (((UISprite) GameObject.Find("pnlTable/imgCard3").GetComponent(typeof(UISprite))).spriteName == cArray[j])
				{
					TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard3"), 0.3f, 1f);
					TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard3/win"), 0.3f, 1f);
				}
				if (((UISprite) GameObject.Find("pnlTable/imgCard4").GetComponent(typeof(UISprite))).spriteName == cArray[j])
				{
					TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard4"), 0.3f, 1f);
					TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard4/win"), 0.3f, 1f);
				}
				if (((UISprite) GameObject.Find("pnlTable/imgCard5").GetComponent(typeof(UISprite))).spriteName == cArray[j])
				{
					TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard5"), 0.3f, 1f);
					TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard5/win"), 0.3f, 1f);
				}
			}
		}
	}
	/// <summary>
	/// Clears the winner display for every seat and sets displayedWinners back to false, so the
	/// next winners can be marked and ResetAction can move chips again.
	/// </summary>
	public virtual void unmarkWinner(string winner)
	{
		displayedWinners = false;
		((UIPanel) GameObject.Find("pnlTable/pnlWinner").GetComponent(typeof(UIPanel))).alpha = 0f;
		GameObject.Find("pnlTable/pnlWinner/EffectSparksLeft").particleSystem.Stop();
		GameObject.Find("pnlTable/pnlWinner/EffectSparksRight").particleSystem.Stop();
		((UIPanel) GameObject.Find("pnlTable/pnlWinablePot").GetComponent(typeof(UIPanel))).alpha = 0f;
		for (int i = 0; i < 9; i++)
		{
			((UISprite) GameObject.Find(playerPanel[i].name + "/imgWinner").GetComponent(typeof(UISprite))).alpha = 0f;
			GameObject.Find(playerPanel[i].name + "/WinnerEffectHalo").particleSystem.Stop();
		}
	}
	/// <summary>
	/// Enables the buttons that fit the stack, then shows one action panel. Example: mypot 80 with
	/// a big blind of 100 disables bet and raise and enables check-all-in.
	/// </summary>
	public virtual void showControls(string panel)
	{
		if (mypot < bigBlind)
		{
			((UIButton) GameObject.Find("btnBet").GetComponent(typeof(UIButton))).isEnabled = false;
			((UIButton) GameObject.Find("btnRaise").GetComponent(typeof(UIButton))).isEnabled = false;
			((UIButton) GameObject.Find("btnCheckAllin").GetComponent(typeof(UIButton))).isEnabled = true;
		}
		else
		{
			((UIButton) GameObject.Find("btnBet").GetComponent(typeof(UIButton))).isEnabled = true;
			((UIButton) GameObject.Find("btnRaise").GetComponent(typeof(UIButton))).isEnabled = true;
			((UIButton) GameObject.Find("btnCheckAllin").GetComponent(typeof(UIButton))).isEnabled = false;
			// With the stack at least the big blind but below the minimum raise, raise is disabled
			// and call-all-in offered instead.
			if (mypot < mraise)
			{
				((UIButton) GameObject.Find("btnRaise").GetComponent(typeof(UIButton))).isEnabled = false;
				((UIButton) GameObject.Find("btnCallAllin").GetComponent(typeof(UIButton))).isEnabled = true;
			}
			else
			{
				((UIButton) GameObject.Find("btnRaise").GetComponent(typeof(UIButton))).isEnabled = true;
				((UIButton) GameObject.Find("btnCallAllin").GetComponent(typeof(UIButton))).isEnabled = false;
			}
		}
		Debug.Log("I want to show => " + panel);
		// An open bet slider is never replaced: the buttons above are updated, but the panels are
		// left alone.
		if (((UIPanel) GameObject.Find("pnlBetAction").GetComponent(typeof(UIPanel))).alpha == 1f)
		{
			return;
		}
		((UIPanel) GameObject.Find("pnlCheckAction").GetComponent(typeof(UIPanel))).alpha = 0f;
		((UIPanel) GameObject.Find("pnlCallAction").GetComponent(typeof(UIPanel))).alpha = 0f;
		((UIPanel) GameObject.Find("pnlBetAction").GetComponent(typeof(UIPanel))).alpha = 0f;
		// Call and all-in labels are refreshed only when something is owed; otherwise they keep
		// their last text.
		if (callamount > 0)
		{
			Debug.Log("Setting call amount => " + callamount);
			((UILabel) GameObject.Find("pnlCallAction/btnCall/Label").GetComponent(typeof(UILabel))).text = CurrencyFormat(callamount);
			((UILabel) GameObject.Find("pnlAllinAction/btnAllin/Label").GetComponent(typeof(UILabel))).text = CurrencyFormat(mypot);
			((UILabel) GameObject.Find("pnlCallAction/btnCallAllin/Label").GetComponent(typeof(UILabel))).text = CurrencyFormat(mypot);
			((UILabel) GameObject.Find("pnlCheckAction/btnCheckAllin/Label").GetComponent(typeof(UILabel))).text = CurrencyFormat(mypot);
		}
		Debug.Log("Showing => " + panel);
		// The bet panel is shown at once, so its alpha is already 1 when the next showControls
		// checks it; the other panels fade in.
		if (panel == "pnlBetAction")
		{
			((UIPanel) GameObject.Find(panel).GetComponent(typeof(UIPanel))).alpha = 1f;
		}
		else
		{
			TweenAlpha.Begin(GameObject.Find(panel), 0.3f, 1f);
		}
	}
	public virtual void hideControls()
	{
		TweenAlpha.Begin(GameObject.Find("pnlCheckAction"), 0.3f, 0f);
		TweenAlpha.Begin(GameObject.Find("pnlCallAction"), 0.3f, 0f);
		TweenAlpha.Begin(GameObject.Find("pnlBetAction"), 0.3f, 0f);
		TweenAlpha.Begin(GameObject.Find("pnlAllinAction"), 0.3f, 0f);
	}
	/// <summary>
	/// Sets the flag before yielding so a poll arriving during the 0.1 second gaps does not start a
	/// second flop.
	/// </summary>
	public virtual IEnumerator showFlop()
	{
		dealtFlop = true;
		TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard1"), 0.3f, 1f);
		yield return new WaitForSeconds(0.1f);
		TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard2"), 0.3f, 1f);
		yield return new WaitForSeconds(0.1f);
		TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard3"), 0.3f, 1f);
		yield break;
	}
	public virtual void showTurn()
	{
		dealtTurn = true;
		TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard4"), 0.3f, 1f);
	}
	public virtual void showRiver()
	{
		dealtRiver = true;
		TweenAlpha.Begin(GameObject.Find("pnlTable/imgCard5"), 0.3f, 1f);
	}
	/// <summary>
	/// UIProgressBar.current is the slider that raised onChange, so its value is the new position
	/// from 0 to 1.
	/// </summary>
	public virtual void setBetAmount()
	{
		float currentValue = UIProgressBar.current.value;
		showBetAmount(currentValue);
	}
	/// <summary>
	/// Maps the slider position to a bet with a squared curve, which gives finer steps near the
	/// minimum. The minimum is mraise, or the big blind when mraise is 0. Example: value 0.5, mypot
	/// 1000 and mraise 200 give 0.25 × 800 = 200, so myBetAmount is 400.
	/// </summary>
	public virtual void showBetAmount(float currentValue)
	{
		int amount = 0;
		// When the minimum raise exceeds the stack, the only possible bet is the whole stack.
		if (mraise > mypot)
		{
			amount = (int) mypot;
			myBetAmount = mypot;
		}
		else
		{
			if (mraise > 0)
			{
				amount = (int) Mathf.Round(currentValue * currentValue * (mypot - mraise));
				myBetAmount = amount + mraise;
			}
			else
			{
				amount = (int) Mathf.Round(currentValue * currentValue * (mypot - bigBlind));
				myBetAmount = amount + bigBlind;
			}
		}
		Debug.Log("Set bet amount " + CurrencyFormat(myBetAmount));
		((UILabel) GameObject.Find("sldBetAmount/Label").GetComponent(typeof(UILabel))).text = CurrencyFormat(myBetAmount);
	}
	/// <summary>
	/// Empty strings become 0 rather than going to the parser; the many empty server fields rely on
	/// this.
	/// </summary>
	public virtual float strToFloat(string val)
	{
		float num = 0f;
		if (val != string.Empty)
		{
			num = UnityBuiltins.parseFloat(val);
		}
		return num;
	}
	public virtual int strToInt(string val)
	{
		int num = 0;
		if (val != string.Empty)
		{
			num = UnityBuiltins.parseInt(val);
		}
		return num;
	}
	/// <summary>
	/// Formats with "n0": no decimals and group separators from the current culture, so 1234.6
	/// gives "$1,235" in an English culture.
	/// </summary>
	public virtual string CurrencyFormat(float number)
	{
		return "$" + number.ToString("n0");
	}
	/// <summary>
	/// Puts a placeholder on the seat's avatar at once, downloads the real picture, then wraps it
	/// in a masked material. Values containing ".jpg" after position 0 come from the game server's
	/// avatars folder; anything else is treated as an id for an online profile-picture service.
	/// </summary>
	public virtual IEnumerator loadAvatar(GameObject pnlPlayer, string avatar)
	{
		Texture2D tex = null;
		((UITexture) GameObject.Find(pnlPlayer.name + "/imgAvatar").GetComponent(typeof(UITexture))).mainTexture = (Texture2D) Resources.Load("fail_pic", typeof(Texture2D));
		string url = string.Empty;
		if (avatar.IndexOf(".jpg") > 0)
		{
			url = PlayerPrefs.GetString("server") + "avatars/" + avatar;
		}
		else
		{
			url = "http://graph.facebook.com/" + avatar + "/picture?type=large";
		}
		WWW www = new WWW(url);
		yield return www;
		try
		{
			// A download error leaves tex null, and the placeholder is set again below.
			tex = www.error == null ? www.texture : null;
		}
		catch (Exception)
		{
			Debug.Log("Failed to load image");
		}
		((UITexture) GameObject.Find(pnlPlayer.name + "/imgAvatar").GetComponent(typeof(UITexture))).mainTexture = tex;
		Texture2D mask = Resources.Load<Texture2D>("avatar_mask");
		Shader shader = Shader.Find("MaskedTexture");
		// Without the mask shader the raw texture, possibly null, stays in place.
		if (shader != null)
		{
			Material material = new Material(shader);
			if (tex != null)
			{
				material.mainTexture = tex;
			}
			else
			{
				((UITexture) GameObject.Find(pnlPlayer.name + "/imgAvatar").GetComponent(typeof(UITexture))).mainTexture = (Texture2D) Resources.Load("fail_pic", typeof(Texture2D));
			}
			if (avatar == string.Empty)
			{
				((UITexture) GameObject.Find(pnlPlayer.name + "/imgAvatar").GetComponent(typeof(UITexture))).mainTexture = (Texture2D) Resources.Load("fail_pic", typeof(Texture2D));
			}
			material.SetTexture("_Mask", mask);
			// A new Material is created on every call, so the previous one on this avatar is
			// destroyed before it is replaced.
			if (((UITexture) GameObject.Find(pnlPlayer.name + "/imgAvatar").GetComponent(typeof(UITexture))).material != null)
			{
				Destroy(((UITexture) GameObject.Find(pnlPlayer.name + "/imgAvatar").GetComponent(typeof(UITexture))).material);
			}
			((UITexture) GameObject.Find(pnlPlayer.name + "/imgAvatar").GetComponent(typeof(UITexture))).material = material;
		}
		yield break;
	}
	/// <summary>
	/// Plays a named clip from Resources/Sounds, plus a follow-up sound for some names. Only the
	/// poll where the dealer text changed passes the gate, and the follow-up calls pass it for the
	/// same reason.
	/// </summary>
	public virtual void PlaySoundFile(string file)
	{
		if (lastSerialNumber == serialNumber)
		{
			return;
		}
		if (file == string.Empty)
		{
		}
		else
		{
			try
			{
				Debug.Log("Playing Sound " + file);
				AudioClip sfxClip = (AudioClip) Resources.Load("Sounds/" + file, typeof(AudioClip));
				NGUITools.PlaySound(sfxClip);
				// A fold adds a crowd sound only from stage 7 on; allin, raise and collectchips
				// each add one fixed second sound.
				if (file == "fold" && hand >= 7)
				{
					PlaySoundFile("crowd-groan");
				}
				if (file == "allin")
				{
					PlaySoundFile("shock1");
				}
				if (file == "raise")
				{
					PlaySoundFile("shock2");
				}
				if (file == "collectchips")
				{
					PlaySoundFile("applause1");
				}
			}
			catch (Exception e)
			{
				Debug.Log("Playing Sound Error: " + e);
			}
		}
	}
	/// <summary>
	/// Stores 0 when the toggle is on and 1 when it is off, the encoding Awake reads back.
	/// </summary>
	public virtual void setVibrate()
	{
		if (((UIToggle) GameObject.Find("chkVibrate").GetComponent(typeof(UIToggle))).value)
		{
			PlayerPrefs.SetInt("Vibrate", 0);
		}
		else
		{
			PlayerPrefs.SetInt("Vibrate", 1);
		}
	}
	public virtual void setVoice()
	{
		if (((UIToggle) GameObject.Find("chkVoice").GetComponent(typeof(UIToggle))).value)
		{
			PlayerPrefs.SetInt("Voice", 0);
		}
		else
		{
			PlayerPrefs.SetInt("Voice", 1);
		}
	}
	/// <summary>
	/// Speaks the dealer text through an online text-to-speech request when the voice toggle is on.
	/// Repeated sentences are skipped, and at most one request goes out every three seconds.
	/// </summary>
	public virtual IEnumerator TextToSpeech(object sentence)
	{
		if (!((UIToggle) GameObject.Find("chkVoice").GetComponent(typeof(UIToggle))).value)
		{
			yield break;
		}
		if (RuntimeServices.EqualityOperator(lastStatus, sentence))
		{
			yield break;
		}
		// lastStatus is updated before the rate check, so a sentence dropped by the three-second
		// limit is not retried on later polls that carry the same text.
		lastStatus = (string) sentence;
		// Three seconds is TicksPerSecond × 3, which is 30,000,000 ticks.
		if (DateTime.Now.Ticks - timeLastStatus < TimeSpan.TicksPerSecond * 3)
		{
			yield break;
		}
		timeLastStatus = DateTime.Now.Ticks;
		string url = "http://translate.google.com/translate_tts?ie=UTF-8&q=" + WWW.EscapeURL(sentence.ToString()) + "&tl=en-us&sound.mp3";
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null)
		{
			// A failed download is only logged, and nothing plays.
			AudioClip clip = www.GetAudioClip(false);
			NGUITools.PlaySound(clip);
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
		yield break;
	}
}
