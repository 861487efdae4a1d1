using UnityEngine;

public class AsteroidBehavior : MonoBehaviour
{
	private Vector2 moveDirection;

	void Start()
	{
		// Calculate the direction of the asteroid
		Vector2 pos = transform.position;
		// Heads toward the origin, where the player ship spawns.
		moveDirection = (Vector2.zero - pos).normalized;
		// Example: from (0, 10) the direction is (0, -1), giving -90 degrees.
		float angle = Mathf.Atan2(moveDirection.y, moveDirection.x) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle));

		// Destroy the asteroid after 10 seconds. This is a backup way
		// to make sure that the asteroids never make it off the screen
		// withour getting destroyed.
		Destroy(gameObject, 10f);
	}

	void Update()
	{
		// Move the asteroid isn it's direction
		transform.position += (Vector3)moveDirection * Random.Range(3f, 8f) * Time.deltaTime;
	}
}
