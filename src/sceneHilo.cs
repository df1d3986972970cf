/*
 * Startup connection screen: Start stores the server, panel, key and lastlevel prefs, then Connect
 * calls the login endpoint through Poker. OnRequestFinished advances a progress bar and either
 * sends an unknown player to Login or saves the player's fields and loads Home; a missing or
 * unparsable reply resets the bar and re-enables Retry, which runs Connect again.
 */
using Boo.Lang.Runtime;
using LitJson;
using UnityEngine;

[System.Serializable]
public class sceneHilo : MonoBehaviour
{
	public Poker poker;
	[System.NonSerializedAttribute()]
	public static object uid;

	public sceneHilo() {
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		UIEventListener.Get(GameObject.Find("btnBack")).onClick = new UIEventListener.VoidDelegate(go => this.btnBack());
		UIEventListener.Get(GameObject.Find("btnRetry")).onClick = new UIEventListener.VoidDelegate(go => base.StartCoroutine_Auto(this.Connect()));
		// These are written on every start, overwriting stored values; sceneAvatar builds
		// thumbnail URLs from "server".
		PlayerPrefs.SetString("server", "https://gameserver.example/api2.5/");
		PlayerPrefs.SetString("panel", "https://gameserver.example/panel/");
		PlayerPrefs.SetString("key", "YOUR_API_KEY");
		// btnBack loads the scene named here, so Back from this screen goes to Home.
		PlayerPrefs.SetString("lastlevel", "Home");
		if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable) {
			Debug.Log("No internet");
		}
		base.StartCoroutine_Auto(this.Connect());
	}

	/// <summary>
	/// Retry stays disabled while a request runs, so repeated clicks cannot start overlapping
	/// Connects; OnRequestFinished re-enables it only on failure, since success leaves the scene.
	/// </summary>
	public virtual System.Collections.IEnumerator Connect()
	{
		((UIButton)GameObject.Find("btnRetry").GetComponent(typeof(UIButton))).isEnabled = false;
		this.poker = new Poker();
		yield return base.StartCoroutine_Auto(this.poker.api("login.php?action=process"));
		this.OnRequestFinished(this.poker.data);
	}

	public virtual void btnBack()
	{
		Application.LoadLevel(PlayerPrefs.GetString("lastlevel"));
	}

	public virtual void OnRequestFinished(object response)
	{
		((UIProgressBar)GameObject.Find("prgBar").GetComponent(typeof(UIProgressBar))).value = 0.7f;
		if (RuntimeServices.ToBool(response)) {
			((UIProgressBar)GameObject.Find("prgBar").GetComponent(typeof(UIProgressBar))).value = 0.8f;
			Debug.Log(response.ToString());
			try {
				JsonData jsondata = JsonMapper.ToObject(response.ToString());
				((UIProgressBar)GameObject.Find("prgBar").GetComponent(typeof(UIProgressBar))).value = 0.9f;
				((UIProgressBar)GameObject.Find("prgBar").GetComponent(typeof(UIProgressBar))).value = 1f;
				// A reply that fails to parse or to index throws into the catch below. "NOUSER"
				// means there is no account, so the stored name is cleared before Login loads.
				if (jsondata["response"]["playerName"].ToString() == "NOUSER") {
					PlayerPrefs.SetString("playerName", string.Empty);
					Application.LoadLevel("Login");
				}
				else {
					// playerName and loadVocab are read later by sceneAvatar for the profile
					// request and its notice text.
					PlayerPrefs.SetString("playerName", jsondata["response"]["playerName"].ToString());
					PlayerPrefs.SetString("playerBank", jsondata["response"]["playerBank"].ToString());
					PlayerPrefs.SetString("playerBankAmount", jsondata["response"]["playerBankAmount"].ToString());
					PlayerPrefs.SetString("playerRank", jsondata["response"]["playerRank"].ToString());
					PlayerPrefs.SetString("playerAvatar", jsondata["response"]["playerAvatar"].ToString());
					PlayerPrefs.SetString("loadVocab", jsondata["response"]["loadVocab"].ToString());
					Debug.Log("Response: " + jsondata["response"]["playerAvatar"].ToString());
					Application.LoadLevel("Home");
				}
			}
			catch (System.Exception exception) {
				((UIProgressBar)GameObject.Find("prgBar").GetComponent(typeof(UIProgressBar))).value = 0f;
				((UIButton)GameObject.Find("btnRetry").GetComponent(typeof(UIButton))).isEnabled = true;
				Debug.Log("Err " + exception.Message);
				Debug.Log(response.ToString());
			}
		}
		else {
			((UIButton)GameObject.Find("btnRetry").GetComponent(typeof(UIButton))).isEnabled = true;
			((UIProgressBar)GameObject.Find("prgBar").GetComponent(typeof(UIProgressBar))).value = 0f;
			Debug.Log("No data");
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
