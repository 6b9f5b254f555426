using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene behind a fade to black and back in. It sits in the first scene and stays across
/// scene loads. While a fade runs, further calls change nothing.
/// </summary>
public class FadeManager : SingletonMonoBehaviour<FadeManager> {
	/// <summary>
	/// 0 is clear, 1 is black.
	/// </summary>
	public float fadeAlpha = 0;
	private bool isFading = false;
	private bool fadeOut = false;
	private string nextScene;
	private float fadeOutTime;
	private float fadeInTime;

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Fades to black over fadeOutTime seconds, loads the scene, and fades back in over fadeInTime.
	/// </summary>
	public void LoadLevel(string scene, float fadeOutTime, float fadeInTime) {
		if (isFading) {
			return;
		}
		isFading = true;
		fadeOut = true;
		nextScene = scene;
		this.fadeOutTime = fadeOutTime;
		this.fadeInTime = fadeInTime;
	}

	void Update () {
		if (!isFading) {
			return;
		}
		if (fadeOut) {
			// A time of 0 divides to infinity, so the step is done at once.
			fadeAlpha = Mathf.Min(1f, fadeAlpha + Time.deltaTime / fadeOutTime);
			if (fadeAlpha >= 1f) {
				SceneManager.LoadScene(nextScene);
				fadeOut = false;
			}
		} else {
			fadeAlpha = Mathf.Max(0f, fadeAlpha - Time.deltaTime / fadeInTime);
			if (fadeAlpha <= 0f) {
				isFading = false;
			}
		}
	}
}
