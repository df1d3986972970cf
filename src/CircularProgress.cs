using System;
using UnityEngine;

[Serializable]
public class CircularProgress : MonoBehaviour
{
	public bool run;
	public bool stop;
	public float seconds = 45f;

	public virtual void Update()
	{
		UISprite sprite = (UISprite)this.GetComponent(typeof(UISprite));
		// stop ends the turn's timer and fills it again for the next turn.
		if (this.stop) {
			this.stop = false;
			sprite.fillAmount = 1f;
		}
		if (this.run) {
			sprite.fillAmount = Math.Max(0f, sprite.fillAmount - Time.deltaTime / this.seconds);
		}
	}
}
