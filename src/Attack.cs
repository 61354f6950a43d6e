/*
 * Aims a turret at a point and fires projectiles that step forward each frame, line-casting ahead
 * and spawning an explosion on the first hit. Fire shoots along the direction Aim last stored, so
 * Aim must run first. The shared flag blocks further shots until the cooldown coroutine clears it.
 */
using UnityEngine;
using System.Collections;

public class Attack : MonoBehaviour
{
	public GameObject turretPivot;
	public GameObject attackSpawn;
	public GameObject projectile;
	public GameObject explosion;

	public float projectileSpeed = 2.0f;
	public float attackCooldown = 0.5f;

	private Vector3 _attackAngle = Vector3.zero;
	private Vector3 _aimPoint = Vector3.zero;
	private bool _canAttack = true;

	public void Aim(Vector3 targetPoint)
	{
		_aimPoint = targetPoint;
		// Flattening the point to the pivot's height keeps the stored direction horizontal.
		_aimPoint.y = turretPivot.transform.position.y;
		turretPivot.transform.LookAt(_aimPoint);
		_attackAngle = turretPivot.transform.forward;

		turretPivot.transform.eulerAngles = new Vector3(0.0f, turretPivot.transform.eulerAngles.y, 0.0f);
	}

	public void Fire()
	{
		if (_canAttack)
		{
			_canAttack = false;
			StartCoroutine(FireProjectile(attackSpawn.transform.position, _attackAngle, projectileSpeed));
			StartCoroutine(Cooldown(attackCooldown));
		}
	}

	/// <summary>
	/// Moves speed units per frame, not per second: a speed of 2.0 covers 2 units each frame, and
	/// the projectile expires after 3 seconds.
	/// </summary>
	IEnumerator FireProjectile(Vector3 start, Vector3 vector, float speed)
	{
		yield return null;

		float timeout = 3.0f;
		GameObject proj = Instantiate(projectile, start, Quaternion.LookRotation(vector, Vector3.up)) as GameObject;
		Vector3 nextPos = start;
		bool impact = false;

		while (timeout > 0.0f && !impact)
		{
			timeout -= Time.deltaTime;

			nextPos += vector * speed;

			RaycastHit hit;
			if (Physics.Linecast(proj.transform.position, nextPos, out hit))
			{
				Instantiate(explosion, hit.point, Quaternion.identity);
				impact = true;
			}

			proj.transform.position = nextPos;

			yield return null;
		}

		Destroy(proj);
	}

	IEnumerator Cooldown(float cooldown)
	{
		float timer = 0.0f;

		while (timer < cooldown)
		{
			timer += Time.deltaTime;
			yield return null;
		}

		_canAttack = true;
	}
}
