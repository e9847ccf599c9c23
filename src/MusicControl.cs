using UnityEngine;

/// <summary>
/// The scene's background music, an AudioSource on this object.
/// </summary>
public class MusicControl : MonoBehaviour {

	private static MusicControl _this;
	private AudioSource music;

	void Awake() {
		_this = this;
		music = GetComponent<AudioSource>();
	}

	public static void play() {
		if (_this != null)
			_this.music.Play();
	}

	public static void pause() {
		if (_this != null)
			_this.music.Pause();
	}
}
