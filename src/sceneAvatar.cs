/*
 * Lets the player pick a profile picture: ten preset thumbnails are downloaded and masked at
 * start, and a pick is sent to the server through Poker, then the Profile scene loads. The first
 * button means the Facebook picture; without a login it starts one through engineFB and resumes
 * from the static OnLoggedIn callback, which supplies the id sent along. A notify panel, hidden in
 * Awake, fades in during requests.
 */
using Engine.Poker;
using UnityEngine;

[System.Serializable]
public class sceneAvatar : MonoBehaviour
{
	private engineFB csEngineFB;
	public Poker poker;
	public string fbId;
	public string fbToken;
	public string fbUsername;
	public string fbUsernameFull;

	public sceneAvatar() {
		this.fbId = string.Empty;
		this.fbToken = string.Empty;
		this.fbUsername = string.Empty;
		this.fbUsernameFull = string.Empty;
	}

	/// <summary>
	/// Runs before Start, so poker and csEngineFB exist before any click. A zero-duration tween
	/// snaps the notify panel into place at once, and alpha 0 hides it until btnAvatar fades it in.
	/// </summary>
	public virtual void Awake()
	{
		this.poker = new Poker();
		this.csEngineFB = new engineFB();
		this.csEngineFB.init();
		// This is a single static delegate, so the assignment replaces any earlier handler;
		// OnDestroy clears it.
		engineFB.OnLoggedIn = new System.Action<string, string>(this.fbLoggedIn);
		((UIPanel)GameObject.Find("pnlNotify").GetComponent(typeof(UIPanel))).alpha = 0f;
		TweenPosition.Begin(GameObject.Find("pnlNotify"), 0f, new Vector3(-582.9998f, 285.9998f, 0f));
	}

	public virtual void Start()
	{
		UIEventListener.Get(GameObject.Find("btnBack")).onClick = new UIEventListener.VoidDelegate(go => this.btnBack());
		UIEventListener.Get(GameObject.Find("btnAvatar0")).onClick = new UIEventListener.VoidDelegate(go => this.btnAvatar0());
		UIEventListener.Get(GameObject.Find("btnAvatar1")).onClick = new UIEventListener.VoidDelegate(go => this.btnAvatar1());
		UIEventListener.Get(GameObject.Find("btnAvatar2")).onClick = new UIEventListener.VoidDelegate(go => this.btnAvatar2());
		UIEventListener.Get(GameObject.Find("btnAvatar3")).onClick = new UIEventListener.VoidDelegate(go => this.btnAvatar3());
		UIEventListener.Get(GameObject.Find("btnAvatar4")).onClick = new UIEventListener.VoidDelegate(go => this.btnAvatar4());
		UIEventListener.Get(GameObject.Find("btnAvatar5")).onClick = new UIEventListener.VoidDelegate(go => this.btnAvatar5());
		UIEventListener.Get(GameObject.Find("btnAvatar6")).onClick = new UIEventListener.VoidDelegate(go => this.btnAvatar6());
		UIEventListener.Get(GameObject.Find("btnAvatar7")).onClick = new UIEventListener.VoidDelegate(go => this.btnAvatar7());
		UIEventListener.Get(GameObject.Find("btnAvatar8")).onClick = new UIEventListener.VoidDelegate(go => this.btnAvatar8());
		UIEventListener.Get(GameObject.Find("btnAvatar9")).onClick = new UIEventListener.VoidDelegate(go => this.btnAvatar9());
		UIEventListener.Get(GameObject.Find("btnPicture")).onClick = new UIEventListener.VoidDelegate(go => this.btnPicture());
		// These are ten independent coroutines, so the downloads finish in any order; each writes
		// only to its own imgAvatar child.
		base.StartCoroutine_Auto(this.loadAvatar("btnAvatar0/imgAvatar", "avatar0.jpg"));
		base.StartCoroutine_Auto(this.loadAvatar("btnAvatar1/imgAvatar", "avatar1.jpg"));
		base.StartCoroutine_Auto(this.loadAvatar("btnAvatar2/imgAvatar", "avatar2.jpg"));
		base.StartCoroutine_Auto(this.loadAvatar("btnAvatar3/imgAvatar", "avatar3.jpg"));
		base.StartCoroutine_Auto(this.loadAvatar("btnAvatar4/imgAvatar", "avatar4.jpg"));
		base.StartCoroutine_Auto(this.loadAvatar("btnAvatar5/imgAvatar", "avatar5.jpg"));
		base.StartCoroutine_Auto(this.loadAvatar("btnAvatar6/imgAvatar", "avatar6.jpg"));
		base.StartCoroutine_Auto(this.loadAvatar("btnAvatar7/imgAvatar", "avatar7.jpg"));
		base.StartCoroutine_Auto(this.loadAvatar("btnAvatar8/imgAvatar", "avatar8.jpg"));
		base.StartCoroutine_Auto(this.loadAvatar("btnAvatar9/imgAvatar", "avatar9.jpg"));
	}

	public virtual void Update()
	{
	}

	public virtual void OnDestroy()
	{
		// Once this screen is gone, a later login callback has no screen to reach.
		engineFB.OnLoggedIn = null;
	}

	/// <summary>
	/// The marker "0", rather than a file name, selects the Facebook picture and is sent as
	/// avatar=0.
	/// </summary>
	public virtual void btnAvatar0()
	{
		base.StartCoroutine_Auto(this.btnAvatar("0"));
	}

	public virtual void btnAvatar1()
	{
		base.StartCoroutine_Auto(this.btnAvatar("avatar1.jpg"));
	}

	public virtual void btnAvatar2()
	{
		base.StartCoroutine_Auto(this.btnAvatar("avatar2.jpg"));
	}

	public virtual void btnAvatar3()
	{
		base.StartCoroutine_Auto(this.btnAvatar("avatar3.jpg"));
	}

	public virtual void btnAvatar4()
	{
		base.StartCoroutine_Auto(this.btnAvatar("avatar4.jpg"));
	}

	public virtual void btnAvatar5()
	{
		base.StartCoroutine_Auto(this.btnAvatar("avatar5.jpg"));
	}

	public virtual void btnAvatar6()
	{
		base.StartCoroutine_Auto(this.btnAvatar("avatar6.jpg"));
	}

	public virtual void btnAvatar7()
	{
		base.StartCoroutine_Auto(this.btnAvatar("avatar7.jpg"));
	}

	public virtual void btnAvatar8()
	{
		base.StartCoroutine_Auto(this.btnAvatar("avatar8.jpg"));
	}

	public virtual void btnAvatar9()
	{
		base.StartCoroutine_Auto(this.btnAvatar("avatar9.jpg"));
	}

	public virtual System.Collections.IEnumerator btnAvatar(string avatar)
	{
		// Without a login the coroutine only starts one and stops; fbLoggedIn restarts it with "0"
		// afterwards.
		if (avatar == "0" && !this.csEngineFB.IsLoggedIn) {
			((UILabel)GameObject.Find("pnlNotify/lblText").GetComponent(typeof(UILabel))).text = "Connecting to Facebook...";
			TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.3f, 1f);
			this.csEngineFB.login();
			yield break;
		}
		string vocab = PlayerPrefs.GetString("loadVocab");
		// loadVocab is a comma-separated list saved from the login reply; integer Random.Range
		// excludes its maximum, so three phrases give index 0, 1 or 2.
		string[] phrases = vocab.Split(new char[] { ',' });
		((UILabel)GameObject.Find("pnlNotify/lblText").GetComponent(typeof(UILabel))).text = phrases[Random.Range(0, phrases.Length)];
		TweenAlpha.Begin(GameObject.Find("pnlNotify"), 0.3f, 1f);
		// fbId stays empty unless a login callback has set it.
		yield return base.StartCoroutine_Auto(this.poker.api("profile.php?username=" + WWW.EscapeURL(PlayerPrefs.GetString("playerName")) + "&avatar=" + avatar + "&facebookId=" + this.fbId));
		// OnResponse does not inspect the reply, so every finished request returns to Profile.
		this.OnResponse(this.poker.data);
	}

	public virtual void OnResponse(object response)
	{
		this.btnBack();
	}

	public virtual void btnBack()
	{
		Application.LoadLevel("Profile");
	}

	public virtual void btnPicture()
	{
		// The press effect plays only when playerName equals playerProfile; otherwise clicking
		// does nothing.
		if (PlayerPrefs.GetString("playerName") == PlayerPrefs.GetString("playerProfile")) {
			GameObject.Find("btnPicture/ButtonPress").particleSystem.Play(true);
		}
	}

	/// <summary>
	/// Stores the id and token, then re-runs the "0" choice; if csEngineFB now reports a login, the
	/// request carries this id.
	/// </summary>
	public virtual void fbLoggedIn(string theFbId, string theFbToken)
	{
		Debug.Log("Facebook loggedin Callback => " + theFbId);
		this.fbId = theFbId;
		this.fbToken = theFbToken;
		base.StartCoroutine_Auto(this.btnAvatar("0"));
	}

	public virtual System.Collections.IEnumerator loadAvatar(string imgObject, string avatar)
	{
		Texture2D tex = null;
		string url = string.Empty;
		// A name with ".jpg" after its first character is a server file: "avatar3.jpg" gives index
		// 7, so the URL is the server pref plus avatars/avatar3.jpg. Anything else is treated as a
		// Facebook id.
		if (avatar.IndexOf(".jpg") > 0) {
			url = PlayerPrefs.GetString("server") + "avatars/" + avatar;
		}
		else {
			url = "http://graph.facebook.com/" + avatar + "/picture?type=large";
		}
		WWW www = new WWW(url);
		yield return www;
		try {
			// A download error or an exception while reading the texture leaves tex null.
			tex = www.error == null ? www.texture : null;
		}
		catch (System.Exception) {
			Debug.Log("Failed to load image");
		}
		((UITexture)GameObject.Find(imgObject).GetComponent(typeof(UITexture))).mainTexture = tex;
		Texture2D mask = Resources.Load<Texture2D>("avatar_mask");
		Shader shader = Shader.Find("MaskedTexture");
		// Without the MaskedTexture shader only the plain texture set above is shown; otherwise a
		// new material per call pairs the texture, or fail_pic when none loaded, with avatar_mask
		// as _Mask.
		if (shader != null) {
			Material material = new Material(shader);
			if (tex != null) {
				material.mainTexture = tex;
			}
			else {
				material.mainTexture = Resources.Load<Texture2D>("fail_pic");
			}
			material.SetTexture("_Mask", mask);
			((UITexture)GameObject.Find(imgObject).GetComponent(typeof(UITexture))).material = material;
		}
	}

	public virtual void Main()
	{
	}
}
