using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs actions once after a delay of game time. The scene's one instance is made on first use,
/// so a static caller never meets null.
/// </summary>
public class SceneUtils : MonoBehaviour {

	private static SceneUtils _this;

	private readonly List<KeyValuePair<float, System.Action>> pending = new List<KeyValuePair<float, System.Action>>();

	public static SceneUtils instance {
		get {
			if (_this == null) {
				SceneUtils[] found = FindObjectsOfType<SceneUtils>();
				_this = found.Length > 0 ? found[0] : new GameObject("SceneUtils").AddComponent<SceneUtils>();
			}
			return _this;
		}
	}

	public void runIn(float seconds, System.Action action) {
		pending.Add(new KeyValuePair<float, System.Action>(Time.time + seconds, action));
	}

	/// <summary>
	/// Due actions run in the order they were asked for; those they ask for wait at least a frame.
	/// </summary>
	void Update() {
		List<KeyValuePair<float, System.Action>> due = pending.FindAll(p => p.Key <= Time.time);
		pending.RemoveAll(p => p.Key <= Time.time);
		foreach (KeyValuePair<float, System.Action> p in due)
			p.Value();
	}
}
