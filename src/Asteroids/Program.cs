/*
 * Builds the game from code and feeds it key input. Setup makes asteroid, player and bullet
 * templates, each a tagged object with a circle collider and one behaviour. It then registers
 * scene 0, which creates an audio manager with three sounds and a game controller wired to the
 * templates, two score texts and two panels.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: builds the scene, then plays frames: a line "N KEY..." holds keys for N frames.
public static class Program
{
	// Makes the prefabs, then registers scene 0.
	public static void Setup()
	{
		GameObject asteroid = Prefab<AsteroidBehavior>("Asteroid", "Enemy", 0.5f), player = Prefab<ShipController>("Player", "Player", 0.5f);
		player.GetComponent<ShipController>().bullet = Prefab<BulletScript>("Bullet", "", 0.1f);
		SceneManager.scenes = [() =>
		{
			new GameObject("AudioManager").AddComponent<AudioManager>().sounds = new[] { "Bullet", "Asteroid", "Death" }
				.Select(name => new Sound { name = name, clip = new() { name = name }, volume = 1, pitch = 1 }).ToArray();
			GameManager manager = new GameObject("GameController") { tag = "GameController" }.AddComponent<GameManager>();
			manager.asteroidPrefab = asteroid;
			manager.playerPrefab = player;
			manager.scoreText = new GameObject("ScoreText").AddComponent<TextMeshProUGUI>();
			manager.highScoreText = new GameObject("HighScoreText").AddComponent<TextMeshProUGUI>();
			manager.startPannel = new GameObject("StartPanel");
			manager.endPannel = new GameObject("EndPanel");
		}];
	}

	static GameObject Prefab<T>(string name, string tag, float radius) where T : Component, new()
	{
		GameObject prefab = new(name) { tag = tag };
		prefab.AddComponent<Collider2D>().radius = radius;
		prefab.AddComponent<T>();
		return prefab;
	}

	static void Main()
	{
		Setup();
		// LoadScene first drops every object not kept, which takes the three templates Setup made
		// out of the scene, so they neither update nor collide.
		SceneManager.LoadScene(0);
		for (string line; (line = Console.ReadLine()) != null;)
		{
			string[] words = line.Split();
			// For example, "3 LeftArrow Space" runs three 0.02-second frames with both keys held,
			// and a bare count runs idle frames.
			for (int i = int.Parse(words[0]); i > 0; i--)
				Engine.Frame(0.02f, words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray());
		}
	}
}
