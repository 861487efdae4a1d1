using UnityEngine;
using System.Collections;
using TMPro;
using UnityEngine.SceneManagement;

// This script is on the GameController Prefab
public class GameManager : MonoBehaviour
{
	// Add gameobjects and text in the scene
	public GameObject asteroidPrefab;
	public GameObject playerPrefab;
	public TextMeshProUGUI scoreText;
	public GameObject startPannel;
	public GameObject endPannel;
	public TextMeshProUGUI highScoreText;

	private int scorePoints;
	private bool gameRunning;
	private Vector3 spawnPosition;

	void Start()
	{
		gameRunning = false;
		scorePoints = 0;
		startPannel.SetActive(true);
		endPannel.SetActive(false);
	}


	void Update()
	{
		// If the player presses the Space key, start the game
		if (Input.GetKeyDown(KeyCode.Space) && gameRunning == false) {
			// gameRunning keeps a second press from starting another spawner and ship. Releasing
			// this press also fires a bullet from the new ship.
			StartGame();
		}
	}

	// This is called in BulletScript is the is a collision with an asteroid.
	// Increases the score and updates the UI
	public void ScoreUpdate()
	{
		AudioManager.instance.Play("Asteroid");

		scorePoints ++;
		scoreText.text = "Score: " + scorePoints.ToString();
	}

	private void StartGame()
	{
		gameRunning = true;

		// Spawn the asteroids and the player
		StartCoroutine(spawnAsteroids());
		Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);

		// Changed the UI text
		startPannel.SetActive(false);
	}

	// This is called in the ShipController Script 
	public void GameOver()
	{
		AudioManager.instance.Play("Death");

		// Defaults to 0 before any highscore is saved.
		int currentHighscore = PlayerPrefs.GetInt("Highscore", 0);
		if (currentHighscore > scorePoints)
		{
			highScoreText.text = "Highscore: " + currentHighscore.ToString();
		}
		else
		{
			// Set new Highscore
			PlayerPrefs.SetInt("Highscore", scorePoints);
			highScoreText.text = "Highscore: " + scorePoints.ToString();
		}

		// Change the UI
		endPannel.SetActive(true);

		// Restart the game after 5 seconds
		Invoke("RestartGame", 5f);
	}

	// This coroutine is started in the StartGame function
	// Spawns 0-3 asteroids every so often on random sides of the game world
	IEnumerator spawnAsteroids()
	{
		// Border of asteroid spawn
		float spawnDistance = 10;
		// Runs until the scene reloads and this object is destroyed.
		while (true)
		{
			// Wait seconds
			yield return new WaitForSeconds(Random.Range(0.0f, 3.0f));

			// Spawn 0-3 asteroids
			for (int i = 0 ; i < Random.Range(0,3) ; i++)
			{
				// Direction and position of asteroid spawn
				float randomAngle = Random.Range(0f, 360f);
				// Rotates up by the angle: at 90 degrees it points to (-1, 0), so the spawn is
				// (-10, 0).
				Vector3 direction = Quaternion.Euler(0, 0, randomAngle) * Vector3.up;
				spawnPosition = direction * spawnDistance;

				// Spawn the asteroid
				Instantiate(asteroidPrefab, spawnPosition, Quaternion.identity);
			}
		}
	}

	/// <summary>
	/// Called by name through Invoke, so renaming it stops the restart. Loads build index 0, which
	/// resets score and gameRunning.
	/// </summary>
	void RestartGame()
	{
		// Restarts the current scene (this own)
		SceneManager.LoadScene(0);
	}
}
