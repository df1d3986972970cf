/*
 * Runs the home scene of a poker client: it restores lobby settings from PlayerPrefs into sliders
 * and toggles, wires every button and store callback, and switches between three info panels (buy
 * chips, cash game, sit-n-go). Awake builds the shared Poker helper and UI defaults, and Start
 * registers store events, fills price labels, shows cached profile data and starts coroutines that
 * fetch the avatar and a fresh profile. Server calls run as coroutines that yield on Poker.api and
 * then hand poker.data to a response handler. Play, purchase and alert messages all share the
 * pnlNotify label and fade it in or out.
 */
using Boo.Lang.Runtime;
using LitJson;
using Soomla.Store;
using Soomla.Store.Engine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class sceneHome : MonoBehaviour
{
	private NGUITools csNGUITools;
	private InitStore csInitStore;
	private StoreEvents csStoreEvents;
	private StoreInfo csStoreInfo;
	private Engine.Poker.engineFB csEngineFB;
	public Poker poker;
	public GameObject vBuyChips;
	public GameObject vSitNGo;
	public GameObject vCashGame;
	public float budgetCashGameAmount;
	public float budgetSitNGoAmount;
	public bool chkCashGameSeats = true;
	public bool chkSitNGoSeats = true;
	/// <summary>
	/// Makes Update open the Buy Chips panel once, on the first frame after Start.
	/// </summary>
	public bool firstUpdate = true;
	public virtual void Awake()
	{
		poker = new Poker();
		csEngineFB = new Engine.Poker.engineFB();
		csEngineFB.init();
		// A stored slider fraction of 0 or a missing key both fall back to the default (0.8 here,
		// 0.3 for sit-n-go).
		if (PlayerPrefs.GetFloat("CashGameAmount") > 0)
		{
			GameObject.Find("sldCashGameAmount").GetComponent<UISlider>().value = PlayerPrefs.GetFloat("CashGameAmount");
		}
		else
		{
			GameObject.Find("sldCashGameAmount").GetComponent<UISlider>().value = 0.8f;
		}
		if (PlayerPrefs.GetFloat("SitNGoAmount") > 0)
		{
			GameObject.Find("sldSitNGoAmount").GetComponent<UISlider>().value = PlayerPrefs.GetFloat("SitNGoAmount");
		}
		else
		{
			GameObject.Find("sldSitNGoAmount").GetComponent<UISlider>().value = 0.3f;
		}
		// A stored 1 means the toggle is off; 0 or a missing key (read as 0) leaves it on,
		// matching how setCashGameSeats writes the value.
		if (PlayerPrefs.GetInt("CashGameSeats") != 1)
		{
			GameObject.Find("chkCashGameSeats").GetComponent<UIToggle>().value = true;
		}
		else
		{
			GameObject.Find("chkCashGameSeats").GetComponent<UIToggle>().value = false;
		}
		if (PlayerPrefs.GetInt("SitNGoSeats") != 1)
		{
			GameObject.Find("chkSitNGoSeats").GetComponent<UIToggle>().value = true;
		}
		else
		{
			GameObject.Find("chkSitNGoSeats").GetComponent<UIToggle>().value = false;
		}
		// These handlers are added after the initial values are set, so the restored values above
		// are applied before any handler is attached.
		EventDelegate.Add(GameObject.Find("sldCashGameAmount").GetComponent<UISlider>().onChange, delegate
		{
			setCashGameAmount();
		});
		EventDelegate.Add(GameObject.Find("sldSitNGoAmount").GetComponent<UISlider>().onChange, delegate
		{
			setSitNGoAmount();
		});
		EventDelegate.Add(GameObject.Find("chkCashGameSeats").GetComponent<UIToggle>().onChange, delegate
		{
			setCashGameSeats();
		});
		EventDelegate.Add(GameObject.Find("chkSitNGoSeats").GetComponent<UIToggle>().onChange, delegate
		{
			setSitNGoSeats();
		});
		vBuyChips = GameObject.Find("viewBuyChips");
		vSitNGo = GameObject.Find("viewSitNGo");
		vCashGame = GameObject.Find("viewCashGame");
		GameObject.Find("pnlSpecial").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("pnlNotify").GetComponent<UIPanel>().alpha = 0f;
		// A zero-length tween places the notify panel at this position at once.
		TweenPosition.Begin(GameObject.Find("pnlNotify"), 0f, new Vector3(-582.9998f, 285.9998f, 0f));
	}

	public virtual void Start()
	{
		csStoreEvents = new StoreEvents();
		// The store callbacks are assigned before InitStore.Start so events raised during store
		// start-up already reach this scene.
		StoreEvents.OnMarketPurchase = (pvi, payload, extra) =>
		{
			onMarketPurchase(pvi, payload, extra);
		};
		StoreEvents.OnMarketPurchaseCancelled = delegate(PurchasableVirtualItem pvi)
		{
			onMarketPurchaseCancelled(pvi);
		};
		StoreEvents.OnMarketItemsRefreshFinished = delegate
		{
			onMarketItemsRefreshFinished();
		};
		csInitStore = new InitStore();
		csInitStore.Start();
		// Button N shows the price of item eng(7-N), the same item its click handler below buys;
		// onMarketItemsRefreshFinished repeats this mapping once prices refresh.
		vBuyChips.transform.FindChild("Grid/btnBuyChips1/Label").GetComponent<UILabel>().text = csInitStore.GetPrice("eng6");
		vBuyChips.transform.FindChild("Grid/btnBuyChips2/Label").GetComponent<UILabel>().text = csInitStore.GetPrice("eng5");
		vBuyChips.transform.FindChild("Grid/btnBuyChips3/Label").GetComponent<UILabel>().text = csInitStore.GetPrice("eng4");
		vBuyChips.transform.FindChild("Grid/btnBuyChips4/Label").GetComponent<UILabel>().text = csInitStore.GetPrice("eng3");
		vBuyChips.transform.FindChild("Grid/btnBuyChips5/Label").GetComponent<UILabel>().text = csInitStore.GetPrice("eng2");
		vBuyChips.transform.FindChild("Grid/btnBuyChips6/Label").GetComponent<UILabel>().text = csInitStore.GetPrice("eng1");
		PlayerPrefs.SetString("lastlevel", "Home");
		// These labels first show cached prefs; getUser overwrites them once the profile request
		// returns.
		GameObject.Find("lblPlayerName").GetComponent<UILabel>().text = PlayerPrefs.GetString("playerName");
		GameObject.Find("lblPlayerRank").GetComponent<UILabel>().text = PlayerPrefs.GetString("playerRank");
		GameObject.Find("lblBuyChips").GetComponent<UILabel>().text = PlayerPrefs.GetString("playerBank") + " chips";
		// The avatar comes from the cached pref, so an avatar changed by getUser is shown only on
		// a later visit.
		StartCoroutine(loadAvatar(PlayerPrefs.GetString("playerAvatar")));
		StartCoroutine(getUser());
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("No internet");
		}
		UIEventListener.Get(GameObject.Find("btnCashGamePlay")).onClick = delegate(GameObject go)
		{
			btnCashGame();
		};
		UIEventListener.Get(GameObject.Find("btnSitNGoPlay")).onClick = delegate(GameObject go)
		{
			btnSitNGo();
		};
		UIEventListener.Get(GameObject.Find("btnCashGame")).onClick = delegate(GameObject go)
		{
			btnCashGameSettings();
		};
		UIEventListener.Get(GameObject.Find("btnSitNGo")).onClick = delegate(GameObject go)
		{
			btnSitNGoSettings();
		};
		UIEventListener.Get(GameObject.Find("btnBuyChips")).onClick = delegate(GameObject go)
		{
			btnBuyChips();
		};
		UIEventListener.Get(GameObject.Find("btnLogout")).onClick = delegate(GameObject go)
		{
			btnLogout();
		};
		UIEventListener.Get(GameObject.Find("btnHilo")).onClick = delegate(GameObject go)
		{
			btnHilo();
		};
		UIEventListener.Get(GameObject.Find("btnHelp")).onClick = delegate(GameObject go)
		{
			btnHelp();
		};
		UIEventListener.Get(GameObject.Find("btnCashGameSettings")).onClick = delegate(GameObject go)
		{
			btnCashGameSettings();
		};
		UIEventListener.Get(GameObject.Find("btnSitNGoSettings")).onClick = delegate(GameObject go)
		{
			btnSitNGoSettings();
		};
		// Clicks are reversed the same way as the price labels, e.g. btnBuyChips6 buys eng1.
		UIEventListener.Get(GameObject.Find("btnBuyChips6")).onClick = delegate(GameObject go)
		{
			btnBuyENG1();
		};
		UIEventListener.Get(GameObject.Find("btnBuyChips5")).onClick = delegate(GameObject go)
		{
			btnBuyENG2();
		};
		UIEventListener.Get(GameObject.Find("btnBuyChips4")).onClick = delegate(GameObject go)
		{
			btnBuyENG3();
		};
		UIEventListener.Get(GameObject.Find("btnBuyChips3")).onClick = delegate(GameObject go)
		{
			btnBuyENG4();
		};
		UIEventListener.Get(GameObject.Find("btnBuyChips2")).onClick = delegate(GameObject go)
		{
			btnBuyENG5();
		};
		UIEventListener.Get(GameObject.Find("btnBuyChips1")).onClick = delegate(GameObject go)
		{
			btnBuyENG6();
		};
		UIEventListener.Get(GameObject.Find("btnSpecial")).onClick = delegate(GameObject go)
		{
			btnSpecial();
		};
		UIEventListener.Get(GameObject.Find("btnProfile")).onClick = delegate(GameObject go)
		{
			btnProfile();
		};
	}

	public virtual void onMarketItemsRefreshFinished()
	{
		vBuyChips.transform.FindChild("Grid/btnBuyChips1/Label").GetComponent<UILabel>().text = csInitStore.GetPrice("eng6");
		vBuyChips.transform.FindChild("Grid/btnBuyChips2/Label").GetComponent<UILabel>().text = csInitStore.GetPrice("eng5");
		vBuyChips.transform.FindChild("Grid/btnBuyChips3/Label").GetComponent<UILabel>().text = csInitStore.GetPrice("eng4");
		vBuyChips.transform.FindChild("Grid/btnBuyChips4/Label").GetComponent<UILabel>().text = csInitStore.GetPrice("eng3");
		vBuyChips.transform.FindChild("Grid/btnBuyChips5/Label").GetComponent<UILabel>().text = csInitStore.GetPrice("eng2");
		vBuyChips.transform.FindChild("Grid/btnBuyChips6/Label").GetComponent<UILabel>().text = csInitStore.GetPrice("eng1");
	}

	public virtual void Update()
	{
		// The flag keeps this from running on later frames, so the player can switch panels freely
		// afterwards.
		if (firstUpdate)
		{
			firstUpdate = false;
			showInfoPanel(vBuyChips);
		}
	}

	public virtual IEnumerator loadAvatar(string avatar)
	{
		Texture2D tex = null;
		string url = string.Empty;
		// Names containing ".jpg" after the first character load from the configured server's
		// avatars folder; anything else, including an empty string, is treated as an id for the
		// external picture URL.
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
			// A download error leaves tex null, which drives the fallback image below.
			tex = www.error == null ? www.texture : null;
		}
		catch (Exception)
		{
			Debug.Log("Failed to load image");
		}
		GameObject.Find("imgPlayerAvatar").GetComponent<UITexture>().mainTexture = tex;
		Texture2D mask = Resources.Load<Texture2D>("avatar_mask");
		Shader shader = Shader.Find("MaskedTexture");
		// Without the MaskedTexture shader the avatar keeps whatever texture was set above,
		// possibly null, and no mask or fallback is applied.
		if (shader != null)
		{
			Material material = new Material(shader);
			// When tex is null the material gets no main texture; the fallback is put on the
			// UITexture itself instead.
			if (tex != null)
			{
				material.mainTexture = tex;
			}
			else
			{
				GameObject.Find("imgPlayerAvatar").GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("fail_pic");
			}
			if (avatar == string.Empty)
			{
				GameObject.Find("imgPlayerAvatar").GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("fail_pic");
			}
			// The mask always goes on the new material, whichever picture is shown.
			material.SetTexture("_Mask", mask);
			GameObject.Find("imgPlayerAvatar").GetComponent<UITexture>().material = material;
		}
	}

	public virtual void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
	{
		GameObject.Find("pnlNotify/lblText").GetComponent<UILabel>().text = "Purchase cancelled...";
		TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.5f, 0f);
	}

	public virtual void onMarketPurchase(PurchasableVirtualItem pvi, string payload, object extra)
	{
		Debug.Log("Store Purchase Complete");
		Debug.Log(payload);
		Debug.Log("Store Purchase End Debug");
		Debug.Log(pvi.ItemId);
		Debug.Log("Store Purchase End PVI");
		// Only the item id is sent for validation; the payload is logged and not forwarded.
		StartCoroutine(ValidatePurchase(pvi.ItemId, "receipt"));
	}

	public virtual IEnumerator ValidatePurchase(string itemId, string receipt)
	{
		GameObject.Find("pnlNotify/lblText").GetComponent<UILabel>().text = "Purchase complete!";
		TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.3f, 1f);
		Debug.Log("Validating Purchase");
		Poker poker = new Poker();
		// A fresh Poker instance is used here so this request's data does not share the field used
		// by getUser.
		yield return StartCoroutine(poker.api("purchase.php?itemNo=" + itemId + "&receipt=" + receipt));
		OnPurchaseComplete(poker.data);
	}

	public virtual void OnPurchaseComplete(object response)
	{
		// A reply of "no" leaves the stored bank untouched; any other reply must be JSON with
		// response.playerBank and response.playerBankAmount, or parsing throws.
		if (RuntimeServices.EqualityOperator(response, "no"))
		{
		}
		else
		{
			JsonData jsonData = JsonMapper.ToObject(response.ToString());
			PlayerPrefs.SetString("playerBank", jsonData["response"]["playerBank"].ToString());
			PlayerPrefs.SetString("playerBankAmount", jsonData["response"]["playerBankAmount"].ToString());
			GameObject.Find("lblBuyChips").GetComponent<UILabel>().text = PlayerPrefs.GetString("playerBank") + " chips";
		}
		// The notify panel fades out whether or not the bank was updated.
		TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.3f, 0f);
		Debug.Log(response);
	}

	public virtual void btnSpecial()
	{
		// Opens an external page whose query carries the escaped player name, device model and
		// operating system.
		Application.OpenURL(string.Concat(new string[]
		{
			"https://poker-offers.example/?&pl=",
			WWW.EscapeURL(PlayerPrefs.GetString("playerName")),
			"&ref=",
			WWW.EscapeURL(SystemInfo.deviceModel),
			"&op=",
			WWW.EscapeURL(SystemInfo.operatingSystem)
		}));
	}

	public virtual void btnBuyENG1()
	{
		buyChips("eng1");
	}

	public virtual void btnBuyENG2()
	{
		buyChips("eng2");
	}

	public virtual void btnBuyENG3()
	{
		buyChips("eng3");
	}

	public virtual void btnBuyENG4()
	{
		buyChips("eng4");
	}

	public virtual void btnBuyENG5()
	{
		buyChips("eng5");
	}

	public virtual void btnBuyENG6()
	{
		buyChips("eng6");
	}

	/// <summary>
	/// Shows "Contacting store.." before handing the item id to InitStore; the result comes back
	/// through onMarketPurchase or onMarketPurchaseCancelled.
	/// </summary>
	public virtual void buyChips(string item)
	{
		GameObject.Find("pnlNotify/lblText").GetComponent<UILabel>().text = "Contacting store..";
		TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.3f, 1f);
		csInitStore.BuyItem(item);
	}

	public virtual void btnProfile()
	{
		// The Profile scene reads playerProfile, so setting it to the own name opens the player's
		// own profile.
		PlayerPrefs.SetString("playerProfile", PlayerPrefs.GetString("playerName"));
		Application.LoadLevel("Profile");
	}

	public virtual void btnHelp()
	{
		Application.LoadLevel("Help");
	}

	public virtual void btnHilo()
	{
		Application.LoadLevel("Hilo");
	}

	public virtual void btnLogout()
	{
		StartCoroutine(Logout());
	}

	public virtual IEnumerator Logout()
	{
		// The social logout runs first; the Login scene then loads after the server request
		// finishes, whatever it returns.
		csEngineFB.logout();
		Poker poker = new Poker();
		yield return StartCoroutine(poker.api("login.php?&usr=" + WWW.EscapeURL(PlayerPrefs.GetString("playerName")) + "&action=logout"));
		Application.LoadLevel("Login");
	}

	public virtual void btnCashGame()
	{
		GameObject.Find("btnCashGame/ButtonPress").particleSystem.Play(true);
		StartCoroutine(PlayNow("s"));
	}

	public virtual void btnSitNGo()
	{
		GameObject.Find("btnSitNGo/ButtonPress").particleSystem.Play(true);
		StartCoroutine(PlayNow("t"));
	}

	/// <summary>
	/// Builds the play.php request from the settings chosen for the given game type ("s" cash game,
	/// "t" sit-n-go) and hands the reply to OnRequestFinished.
	/// </summary>
	public virtual IEnumerator PlayNow(object gameType)
	{
		string vocabText = PlayerPrefs.GetString("loadVocab");
		// An empty loadVocab pref splits into one empty element, so Random.Range(0, 1) picks index
		// 0 and the label goes blank.
		string[] vocab = vocabText.Split(new char[]
		{
			','
		});
		int budget = 0;
		// Seat count is 5 unless the matching seats toggle is on, then 9.
		int players = 5;
		if (RuntimeServices.EqualityOperator(gameType, "s"))
		{
			// The float budget is truncated to int; it stays 0 until the matching slider has fired
			// its change handler.
			budget = (int)this.budgetCashGameAmount;
			if (this.chkCashGameSeats)
			{
				players = 9;
			}
		}
		else
		{
			budget = (int)this.budgetSitNGoAmount;
			if (this.chkSitNGoSeats)
			{
				players = 9;
			}
		}
		GameObject.Find("pnlNotify/lblText").GetComponent<UILabel>().text = vocab[UnityEngine.Random.Range(0, vocab.Length)];
		TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.3f, 1f);
		// The short wait lets the notify fade-in show before the request starts.
		yield return new WaitForSeconds(0.5f);
		Poker poker = new Poker();
		// E.g. type "s", budget 2500 and seats on give
		// "play.php?action=process&type=s&budget=2500&players=9".
		yield return StartCoroutine(poker.api(string.Concat(new object[]
		{
			"play.php?action=process&type=",
			gameType,
			"&budget=",
			budget,
			"&players=",
			players
		})));
		Debug.Log(string.Concat(new object[]
		{
			"play.php?action=process&type=",
			gameType,
			"&budget=",
			budget,
			"&players=",
			players
		}));
		OnRequestFinished(poker.data);
	}

	public virtual void OnRequestFinished(object response)
	{
		// A falsy reply such as null skips parsing and fades the notify panel out with "hmm...".
		if (RuntimeServices.ToBool(response))
		{
			Debug.Log(response.ToString());
			try
			{
				JsonData jsonData = JsonMapper.ToObject(response.ToString());
				// A non-empty gameID means a table was found: its details are saved for the Poker
				// scene, which is then loaded.
				if (jsonData["response"]["gameID"].ToString() != string.Empty)
				{
					PlayerPrefs.SetString("gameID", jsonData["response"]["gameID"].ToString());
					PlayerPrefs.SetString("tabletype", jsonData["response"]["tabletype"].ToString());
					PlayerPrefs.SetString("seats", jsonData["response"]["seats"].ToString());
					PlayerPrefs.SetString("storeId", jsonData["response"]["storeId"].ToString());
					PlayerPrefs.SetFloat("socketSpeed", this.strToFloat(jsonData["response"]["socketSpeed"].ToString()));
					Application.LoadLevel("Poker");
				}
				else
				{
					// An empty gameID shows the server message; Alert then sends the player to the
					// Buy Chips panel.
					StartCoroutine(Alert(jsonData["response"]["message"].ToString()));
				}
			}
			catch (Exception ex)
			{
				GameObject.Find("pnlNotify/lblText").GetComponent<UILabel>().text = "hmm...";
				TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.5f, 0f);
				Debug.Log("Err " + ex.Message);
				Debug.Log(response.ToString());
			}
		}
		else
		{
			GameObject.Find("pnlNotify/lblText").GetComponent<UILabel>().text = "hmm...";
			TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.5f, 0f);
			Debug.Log("No data");
		}
	}

	/// <summary>
	/// Keeps the message up for three seconds, fades the panel and then opens Buy Chips.
	/// </summary>
	public virtual IEnumerator Alert(string msg)
	{
		GameObject.Find("pnlNotify/lblText").GetComponent<UILabel>().text = msg;
		yield return new WaitForSeconds(3f);
		TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.3f, 0f);
		btnBuyChips();
	}

	public virtual void btnBuyChips()
	{
		GameObject.Find("btnBuyChips/ButtonPress").particleSystem.Play(true);
		showInfoPanel(vBuyChips);
	}

	public virtual void btnCashGameSettings()
	{
		showInfoPanel(vCashGame);
	}

	public virtual void btnSitNGoSettings()
	{
		showInfoPanel(vSitNGo);
		GameObject.Find("chkSitNGoSeats/Label").GetComponent<UILabel>().text = "9 seats";
	}

	/// <summary>
	/// Hides all three panels before showing the one given, so exactly one of them stays active;
	/// the argument must be a GameObject or the cast throws.
	/// </summary>
	public virtual void showInfoPanel(object thePanelToShow)
	{
		NGUITools.SetActive(vBuyChips, false);
		NGUITools.SetActive(vCashGame, false);
		NGUITools.SetActive(vSitNGo, false);
		NGUITools.SetActive((GameObject)thePanelToShow, true);
	}

	public virtual IEnumerator getUser()
	{
		// Uses the poker field created in Awake, which runs before Start begins this coroutine.
		yield return StartCoroutine(poker.api("profile.php?username=" + WWW.EscapeURL(PlayerPrefs.GetString("playerName"))));
		OnResponse(poker.data);
	}

	public virtual void OnResponse(object response)
	{
		// Refreshes cached profile prefs and labels; any parse error is ignored, leaving the
		// cached values in place.
		if (RuntimeServices.ToBool(response))
		{
			Debug.Log(response.ToString());
			try
			{
				JsonData jsonData = JsonMapper.ToObject(response.ToString());
				PlayerPrefs.SetString("playerName", jsonData["response"]["playerName"].ToString());
				PlayerPrefs.SetString("playerBank", jsonData["response"]["playerBank"].ToString());
				PlayerPrefs.SetString("playerBankAmount", jsonData["response"]["playerBankAmount"].ToString());
				PlayerPrefs.SetString("playerRank", jsonData["response"]["playerRank"].ToString());
				PlayerPrefs.SetString("playerAvatar", jsonData["response"]["playerAvatar"].ToString());
				GameObject.Find("lblPlayerName").GetComponent<UILabel>().text = PlayerPrefs.GetString("playerName");
				GameObject.Find("lblPlayerRank").GetComponent<UILabel>().text = PlayerPrefs.GetString("playerRank");
				GameObject.Find("lblBuyChips").GetComponent<UILabel>().text = PlayerPrefs.GetString("playerBank") + " chips";
			}
			catch (Exception)
			{
			}
		}
	}

	public virtual float strToFloat(string val)
	{
		// An empty string gives 0 instead of being parsed.
		return (val != string.Empty) ? UnityBuiltins.parseFloat(val) : 0f;
	}

	public virtual string CurrencyFormat(float number)
	{
		// Whole-number format with group separators, e.g. 2500 becomes "$2,500".
		return "$" + number.ToString("n0");
	}

	public virtual void setCashGameAmount()
	{
		// The slider position is squared before scaling by the bank, e.g. slider 0.5 with bank
		// 10000 gives 0.25 × 10000 = 2500; UIProgressBar.current is the slider whose change is
		// being handled.
		this.budgetCashGameAmount = Mathf.Round(UIProgressBar.current.value * UIProgressBar.current.value * this.strToFloat(PlayerPrefs.GetString("playerBankAmount")));
		// The raw slider position, not the budget, is saved so Awake can restore the slider.
		PlayerPrefs.SetFloat("CashGameAmount", UIProgressBar.current.value);
		GameObject.Find("sldCashGameAmount/Label").GetComponent<UILabel>().text = this.CurrencyFormat(this.budgetCashGameAmount);
		GameObject.Find("lblCashGame").GetComponent<UILabel>().text = this.CurrencyFormat(this.budgetCashGameAmount);
	}

	public virtual void setSitNGoAmount()
	{
		this.budgetSitNGoAmount = Mathf.Round(UIProgressBar.current.value * UIProgressBar.current.value * this.strToFloat(PlayerPrefs.GetString("playerBankAmount")));
		PlayerPrefs.SetFloat("SitNGoAmount", UIProgressBar.current.value);
		GameObject.Find("sldSitNGoAmount/Label").GetComponent<UILabel>().text = this.CurrencyFormat(this.budgetSitNGoAmount);
		GameObject.Find("lblSitNGo").GetComponent<UILabel>().text = this.CurrencyFormat(this.budgetSitNGoAmount);
	}

	public virtual void setCashGameSeats()
	{
		// Saves the inverse flag (checked writes 0) that Awake reads back, and updates the field
		// PlayNow uses for the seat count.
		if (GameObject.Find("chkCashGameSeats").GetComponent<UIToggle>().value)
		{
			PlayerPrefs.SetInt("CashGameSeats", 0);
			this.chkCashGameSeats = true;
		}
		else
		{
			PlayerPrefs.SetInt("CashGameSeats", 1);
			this.chkCashGameSeats = false;
		}
	}

	public virtual void setSitNGoSeats()
	{
		// Same encoding as setCashGameSeats: checked writes 0, unchecked writes 1.
		if (GameObject.Find("chkSitNGoSeats").GetComponent<UIToggle>().value)
		{
			PlayerPrefs.SetInt("SitNGoSeats", 0);
			this.chkSitNGoSeats = true;
		}
		else
		{
			PlayerPrefs.SetInt("SitNGoSeats", 1);
			this.chkSitNGoSeats = false;
		}
	}

	public virtual void Main()
	{
	}
}
