/*
 * On spawn, pushes and damages everything within its radius once, then removes itself after its
 * duration.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour
{
	public float _duration;
	public int _damage = 10;
	public float _radius = 3.0f;
	public float _force = 5.0f;

	void Start()
	{
		// Scales the visual to the blast diameter: radius 3 gives scale 6.
		transform.localScale = Vector3.one * _radius * 2.0f;

		Collider[] colliders = Physics.OverlapSphere(transform.position, _radius);
		foreach (Collider col in colliders)
		{
			Rigidbody rig = col.GetComponent<Rigidbody>();
			if (rig != null)
			{
				rig.AddExplosionForce(_force, transform.position, _radius);
			}

			// Sent once per collider to any receiver with a DealDamage method; objects without one
			// are ignored.
			col.gameObject.SendMessage("DealDamage", _damage, SendMessageOptions.DontRequireReceiver);
		}

		StartCoroutine(Duration());
	}

	IEnumerator Duration()
	{
		float timer = 0.0f;

		while (timer < _duration)
		{
			timer += Time.deltaTime;
			yield return null;
		}

		Destroy(gameObject);
	}
}
