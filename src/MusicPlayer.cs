using UnityEngine;

/// <summary>
/// Plays one music at a time on its own AudioSource, kept across scenes. The object is created on
/// first use.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
	static MusicPlayer instance;

	AudioSource source;
	MusicClip current;
	bool paused;
	float fadeSpeed;

	static MusicPlayer Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject playerObject = new GameObject("MusicPlayer");
				DontDestroyOnLoad(playerObject);
				instance = playerObject.AddComponent<MusicPlayer>();
				instance.source = playerObject.AddComponent<AudioSource>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Playing the music already playing changes nothing; a paused one resumes. The volume rises
	/// from 0 over fade seconds (real time).
	/// </summary>
	public static void Play(MusicClip music, float fade = 0f)
	{
		MusicPlayer player = Instance;
		AudioSource source = player.source;

		if (player.current == music)
		{
			if (!player.paused)
				return;
			source.UnPause();
		}
		else
		{
			player.current = music;
			source.clip = music.clip;
			source.loop = music.loop;
			source.Play();
		}
		player.paused = false;

		source.volume = fade > 0f ? 0f : music.volume;
		player.fadeSpeed = fade > 0f ? music.volume / fade : 0f;
	}

	public static void Pause()
	{
		if (instance == null)
			return;
		instance.paused = true;
		instance.source.Pause();
	}

	void Update()
	{
		if (current == null || source.volume >= current.volume)
			return;

		source.volume = Mathf.MoveTowards(source.volume, current.volume, fadeSpeed * Time.unscaledDeltaTime);
	}
}
