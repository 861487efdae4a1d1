/*
 * Keeps one audio object alive across scene loads, gives each Sound its own configured AudioSource
 * at start, then plays sounds by name.
 */
using UnityEngine;
using System;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public Sound[] sounds;

	private void Start()
	{
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    public void Play(string sound)
    {
        // Takes the first Sound with exactly this name; if none matches, Find returns null and the
        // Play call throws.
        Sound s = Array.Find(sounds, item => item.name == sound);
        s.source.Play();
    }
}
