/*
 * Eases toward the target after all updates; larger trackingSpeed closes the gap faster.
 */
using UnityEngine;

public class camController : MonoBehaviour
{
	public GameObject target;
	public float trackingSpeed;

	void LateUpdate()
	{
		transform.position = Vector3.Lerp(transform.position, target.transform.position, Time.deltaTime * trackingSpeed);
	}
}
