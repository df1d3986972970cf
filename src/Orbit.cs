using System;
using UnityEngine;

[Serializable]
public class Orbit : MonoBehaviour
{
	public bool run;
	// One round of the seat's timer takes the turn's time.
	public float radius = 48f;
	public float seconds = 45f;
	private float angle;

	public virtual void Update()
	{
		if (this.run) {
			this.angle += 360f * Time.deltaTime / this.seconds;
			this.place();
		}
	}

	// Stops the tracker at the top of the timer.
	public virtual void resetNow()
	{
		this.run = false;
		this.angle = 0f;
		this.place();
	}

	public virtual void place()
	{
		double rad = this.angle * Math.PI / 180.0;
		this.transform.localPosition = new Vector3((float)(this.radius * Math.Sin(rad)), (float)(this.radius * Math.Cos(rad)), 0f);
	}
}
