/*
 * Error screen whose two buttons leave it: Retry loads the Poker scene and Cancel loads the
 * Welcome scene, both wired by click listeners set up in Start.
 */
using UnityEngine;

[System.Serializable]
public class sceneError : MonoBehaviour
{
	public sceneError() {
	}

	public virtual void Start()
	{
		UIEventListener.Get(GameObject.Find("btnRetry")).onClick = new UIEventListener.VoidDelegate(go => this.btnRetry());
		UIEventListener.Get(GameObject.Find("btnCancel")).onClick = new UIEventListener.VoidDelegate(go => this.btnCancel());
	}

	public virtual void Update()
	{
	}

	public virtual void btnRetry()
	{
		Application.LoadLevel("Poker");
	}

	public virtual void btnCancel()
	{
		Application.LoadLevel("Welcome");
	}

	public virtual void Main()
	{
	}
}
