/*
 * Drives the player from input: it moves and faces along the input axes, aims the turret at the
 * point under the mouse, and fires while Fire1 is held, with Attack's cooldown limiting the rate.
 * DealDamage lowers health and, at zero, stops control and shows the game-over panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class charControl : MonoBehaviour
{
	public float movementSpeed = 10;
	public GameObject gameOverPanel;
	public Text healthText;
	public int health = 100;

	private int currentHealth;
	private Vector3 characterVector;
	private CharacterController charController;
	private bool canMove = true;

	void Start()
	{
		charController = GetComponent<CharacterController>();
		currentHealth = health;
	}

	void Update()
	{
		//Moving Character
		characterVector.x = Input.GetAxis("Horizontal");
		characterVector.z = Input.GetAxis("Vertical");

		if (canMove)
		{
			// SimpleMove takes units per second and applies gravity itself.
			charController.SimpleMove(characterVector * movementSpeed);
			transform.LookAt(transform.position + characterVector);

			//Track the mouse (for turret aiming)
			Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast(mouseRay, out hit))
			{
				GetComponent<Attack>().Aim(hit.point);
			}

			//When the left mouse button is pressed, Fire!
			if (Input.GetAxis("Fire1") > 0.0f)
			{
				GetComponent<Attack>().Fire();
			}
		}
	}

	public void DealDamage(int damage)
	{
		currentHealth -= damage;
		// Clamps at zero so the displayed value never goes negative.
		if (currentHealth <= 0)
		{
			currentHealth = 0;
			canMove = false;
			gameOverPanel.SetActive(true);
		}

		healthText.text = "Health: " + currentHealth.ToString();
	}
}
