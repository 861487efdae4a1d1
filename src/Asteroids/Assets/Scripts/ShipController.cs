using UnityEngine;

public class ShipController : MonoBehaviour 
{
	// Visible variables in editor
	public float turnSpeed = 3f;
	public float moveSpeed = 3f;

	// Assign bullet GameObect in editor
	public GameObject bullet;

	void Update()
	{
		// Turn and Move the ship
		transform.Rotate(Vector3.forward * -Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime);
		// Moves along the local diagonal, the same axis BulletScript fires along.
		transform.Translate(new Vector2(1, 1) * Input.GetAxis("Vertical") * moveSpeed * Time.deltaTime);

		// When the player finishes pressing the shoot button, instantiate a bullet
		// at the ships position and rotation in the forward position of the ship
		if (Input.GetKeyUp(KeyCode.Space))
		{
			// Vector3.forward only shifts z; the bullet's heading comes from BulletScript copying
			// the player's rotation.
			Instantiate(bullet, transform.position + Vector3.forward, Quaternion.identity);
		}
	}

	void OnTriggerEnter2D(Collider2D c)
	{
		// If the collision is an Enemt, the player dies
		if (c.tag == "Enemy")
		{
			EndGame();
			Destroy(c.gameObject);
			Destroy(gameObject);
		}
	}

	// Triggers the GameOver fucntion of the Game Manager
	private void EndGame()
	{
		GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
		GameManager gameManager = gameController.GetComponent<GameManager>();
		gameManager.GameOver();
	}
}
