/*
 * Help screen with a single Cancel button, wired in Start, that returns to the Home scene.
 */
using UnityEngine;

[System.Serializable]
public class sceneHelp : MonoBehaviour
{
	public sceneHelp() {
	}

	public virtual void Start()
	{
		UIEventListener.Get(GameObject.Find("btnCancel")).onClick = new UIEventListener.VoidDelegate(go => this.btnCancel());
	}

	public virtual void Update()
	{
	}

	public virtual void btnCancel()
	{
		Application.LoadLevel("Home");
	}

	public virtual void Main()
	{
	}
}
