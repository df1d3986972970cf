/*
 * Account recovery screen: Recover sends the email field to the forgot endpoint through Poker and
 * shows the reply's response.error text in the notify label; Cancel returns to Login.
 */
using Boo.Lang.Runtime;
using LitJson;
using UnityEngine;

[System.Serializable]
public class sceneForgot : MonoBehaviour
{
	public Poker poker;

	public sceneForgot() {
	}

	public virtual void Start()
	{
		UIEventListener.Get(GameObject.Find("btnRecover")).onClick = new UIEventListener.VoidDelegate(go => this.btnRecover());
		UIEventListener.Get(GameObject.Find("btnCancel")).onClick = new UIEventListener.VoidDelegate(go => this.btnCancel());
	}

	public virtual void Update()
	{
	}

	public virtual void btnRecover()
	{
		base.StartCoroutine_Auto(this.GetAccount());
	}

	public virtual System.Collections.IEnumerator GetAccount()
	{
		// The field is read at click time, and EscapeURL keeps characters such as & or spaces from
		// breaking the query string.
		string email = ((UIInput)GameObject.Find("txtCreateEmail").GetComponent(typeof(UIInput))).value;
		Debug.Log(email);
		// Each click makes a new Poker, and its data is read only after the awaited api coroutine
		// ends.
		this.poker = new Poker();
		// An empty field still sends a request.
		yield return base.StartCoroutine_Auto(this.poker.api("forgot.php?email=" + WWW.EscapeURL(email)));
		this.OnRequestFinished(this.poker.data);
	}

	public virtual void btnCancel()
	{
		Application.LoadLevel("Login");
	}

	public virtual void OnRequestFinished(object response)
	{
		Debug.Log("Response: " + response.ToString());
		// Parsing runs only when the reply converts to true under Boo's rules.
		if (RuntimeServices.ToBool(response)) {
			// A reply that is not JSON or has no response.error throws, which is swallowed so the
			// label stays unchanged.
			try {
				JsonData jsondata = JsonMapper.ToObject(response.ToString());
				Debug.Log("Login Response Try");
				((UILabel)GameObject.Find("lblNotify").GetComponent(typeof(UILabel))).text = jsondata["response"]["error"].ToString();
			}
			catch (System.Exception) {
			}
		}
	}

	public virtual void Main()
	{
	}
}
