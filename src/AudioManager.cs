using UnityEngine;

/// <summary>
/// Plays the music and the sound effects; clips come from Resources by name. It sits in the first
/// scene and stays across scene loads.
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager> {
	private AudioSource bgmSource;
	private AudioSource seSource;

	void Awake () {
		DontDestroyOnLoad(gameObject);
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		seSource = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Plays the named music looped, stopping the one before.
	/// </summary>
	public void PlayBGM(string name) {
		bgmSource.Stop();
		bgmSource.clip = Resources.Load<AudioClip>(name);
		bgmSource.Play();
	}

	/// <summary>
	/// Plays the named effect once.
	/// </summary>
	public void PlaySE(string name) {
		seSource.PlayOneShot(Resources.Load<AudioClip>(name));
	}

	public void StopBGM() {
		bgmSource.Stop();
	}
}
