/*
 * Checks the game through the stub engine. The constructor sends console output to a buffer,
 * builds scene 0 and plays an idle frame and then a Space frame. Tests then play more frames,
 * place asteroids from the controller's template and match regular expressions against the logged
 * lines.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each job of the game, played in the scene that Program builds.
public class GameTests
{
	System.IO.StringWriter output = new();

	public GameTests()
	{
		System.Console.SetOut(output);
		Program.Setup();
		SceneManager.LoadScene(0);
		// Input state is static and may still hold keys from an earlier test, so the idle frame
		// clears it and the next Space counts as a fresh press for GetKeyDown.
		Play(1);
		Play(1, KeyCode.Space);
	}

	static void Play(int frames, params KeyCode[] keys)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame(0.02f, keys);
	}

	static GameObject Find(string tag) => GameObject.FindGameObjectWithTag(tag);

	/// <summary>
	/// The pattern is searched anywhere in all output so far, not only in output since the last
	/// check.
	/// </summary>
	void Saw(string lines) => Assert.Matches(lines, output.ToString());

	static GameObject Asteroid(float at, int frames)
	{
		GameObject asteroid = GameObject.Instantiate(Find("GameController").GetComponent<GameManager>().asteroidPrefab, new Vector3(at, at, 0), Quaternion.identity);
		Play(frames);
		return asteroid;
	}

	[Fact]
	public void SpaceStartsOneGame()
	{
		Assert.Equal(Vector3.zero, Find("Player").transform.position);
		Saw("StartPanel hidden");
		Play(1);
		Play(1, KeyCode.Space);
		Assert.Single(Engine.scene, g => g.tag == "Player");
	}

	[Fact]
	public void AsteroidsFlyFromTheRingToTheCentre()
	{
		for (int i = 0; i < 1000 && Find("Enemy") == null; i++)
			Play(1);
		Transform asteroid = Find("Enemy").transform;
		Vector2 start = asteroid.position;
		Play(1);
		// The asteroid starts at distance 10 from the origin (squared 100, within two decimals).
		// After one frame, its projection on the start direction is below 100, so it moved inward.
		Assert.Equal(100, start.x * start.x + start.y * start.y, 2);
		Assert.True(asteroid.position.x * start.x + asteroid.position.y * start.y < 100);
	}

	[Fact]
	public void ArrowsTurnAndMoveTheShipAndSpaceFires()
	{
		Play(50, KeyCode.LeftArrow, KeyCode.UpArrow);
		Vector3 ship = Find("Player").transform.position;
		Assert.True(ship.x > 0 && ship.y > ship.x);
		Saw("sound Bullet");
	}

	[Fact]
	public void ABulletRemovesAnAsteroidAndScores()
	{
		Assert.DoesNotContain(Asteroid(3, 30), Engine.scene);
		Assert.DoesNotContain(Engine.scene, g => g.GetComponent<BulletScript>() != null);
		Saw("sound Asteroid\n.* Score: 1\n");
	}

	[Fact]
	public void AnAsteroidOnTheShipEndsTheGameAndTheSceneRestarts()
	{
		PlayerPrefs.SetInt("Highscore", 7);
		Assert.DoesNotContain(Asteroid(-0.6f, 1), Engine.scene);
		Assert.Null(Find("Player"));
		Assert.Equal(7, PlayerPrefs.GetInt("Highscore", 0));
		Saw("sound Death\n.* Highscore: 7\n.* EndPanel shown");
		output.GetStringBuilder().Clear();
		// At 0.02 seconds a frame, this plays 5.2 seconds of game time.
		Play(260);
		Saw("StartPanel shown");
		PlayerPrefs.SetInt("Highscore", -1);
		Play(1, KeyCode.Space);
		Asteroid(-0.6f, 1);
		Assert.Equal(0, PlayerPrefs.GetInt("Highscore", 0));
		Saw("sound Death\n.* Highscore: 0");
		Assert.Same(AudioManager.instance.gameObject, Assert.Single(Engine.scene, g => g.GetComponent<AudioManager>() != null));
	}
}
