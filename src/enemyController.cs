/*
 * Chases and aims at the player, found by name, once it is within sight range. It fires only
 * within attack range and when the first thing on the line to the player is tagged Player.
 */
using UnityEngine;

public class enemyController : MonoBehaviour
{
	public float sightRadius = 5.0f;
	public float attackRadius = 3.0f;
	public int health = 100;
	public GameObject deathExplosion;
	public GameObject gameOverPanel;
	        
	private int currentHealth;
	private GameObject player;

	void Start()
	{
		player = GameObject.Find("playerCharacter");
		currentHealth = health;
	}

	void Update()
	{
		float range = Vector3.Distance(player.transform.position, transform.position);

		if (range < sightRadius)
		{
			GetComponent<NavMeshAgent>().SetDestination(player.transform.position);
			GetComponent<Attack>().Aim(player.transform.position);
		}
                
		RaycastHit hit;

		if (range < attackRadius && Physics.Linecast(transform.position, player.transform.position, out hit))
		{
			if (hit.collider.tag == "Player")
			{
				GetComponent<Attack>().Fire();
			}
		}
	}

	public void DealDamage(int damage)
	{
		currentHealth -= damage;
		if (currentHealth <= 0)
		{
			currentHealth = 0;
			Instantiate(deathExplosion, transform.position, Quaternion.identity);
			// Destroy takes effect at the end of the frame, so the panel activation below still
			// runs.
			Destroy(gameObject);
			gameOverPanel.SetActive(true);
		}
	}
}
