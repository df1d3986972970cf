/*
 * Moves the object along its local z axis every frame; any trigger contact destroys it and leaves
 * an explosion for 1.2 seconds.
 */
using UnityEngine;

[System.Serializable]
public class fireball : MonoBehaviour
{
	public float fireballSpeed;
	public Transform explosion;
	private Transform particleTransform;

	public fireball() {
		this.fireballSpeed = -6f;
	}

	public virtual void Update()
	{
		this.transform.Translate(new Vector3(0f, 0f, this.fireballSpeed * Time.deltaTime));
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Destruction is deferred to the end of the frame, so the position read below is still
		// valid.
		UnityEngine.Object.Destroy(this.gameObject);
		this.particleTransform = (Transform)UnityEngine.Object.Instantiate(this.explosion, this.transform.position, Quaternion.identity);
		UnityEngine.Object.Destroy(this.particleTransform.gameObject, 1.2f);
	}

	public virtual void Main()
	{
	}
}
