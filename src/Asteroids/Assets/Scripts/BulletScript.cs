using UnityEngine;

// This script is attatched to the Bullet Prefab
public class BulletScript : MonoBehaviour
{	
	// Player GameObject to match bullets angle at spawn
	private GameObject player;

	// This is assigned to the game manager so we can update
	// the score points.
	private GameManager gameManager;

	void Start()
	{
		// Needs AudioManager.instance already set and a Sound named "Bullet".
		AudioManager.instance.Play("Bullet");

		// Assigns local variables
		player = GameObject.FindGameObjectWithTag("Player");
		// Requires an object tagged GameController that carries a GameManager.
		gameManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();

		// Bullet's angle is the same as the player's angle on spawn
		transform.rotation = player.transform.rotation;
		
		// Destroy the bullet after 5 seconds, other wise the bullet will
		// go forever into space
		Destroy(gameObject, 5f);
	}
	
	void Update()
	{
		// Move the bullet forward
		transform.Translate(new Vector2(1, 1) * Time.deltaTime * 5f);
	}

	// IF there is a collision with the asteroid, destroy them both and increase the
	// score
	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("Enemy"))
		{
			Destroy(collision.gameObject);
			gameManager.ScoreUpdate();
			Destroy(gameObject);
		}
	}
}
