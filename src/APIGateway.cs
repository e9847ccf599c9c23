using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's one door to the engine and to the headset: scenes, resources, quality, sound and
/// vibration on the Unity side, settings, pose and magnet on the Cardboard side.
/// </summary>
public class APIGateway {

	public static string UnityLevelName() {
		return SceneManager.GetActiveScene().name;
	}

	public static int UnityLoadedScene() {
		return SceneManager.GetActiveScene().buildIndex;
	}

	public static void UnityStartNextScene() {
		SceneManager.LoadScene(UnityLoadedScene() + 1);
	}

	public static void UnityExit() {
		Application.Quit();
	}

	/// <summary>
	/// The text asset of that name in Resources, or null.
	/// </summary>
	public static TextAsset UnityLoadTextAsset(string name) {
		return Resources.Load(name, typeof(TextAsset)) as TextAsset;
	}

	public static Object UnityGetObject(string name) {
		return Resources.Load(name);
	}

	/// <summary>
	/// A new instance of the Resources prefab of that name.
	/// </summary>
	public static GameObject UnityGetInstance(string name) {
		return Object.Instantiate(Resources.Load(name, typeof(GameObject))) as GameObject;
	}

	public static void UnitySetHardwareAA(int n) {
		QualitySettings.antiAliasing = n;
	}

	public static int UnityHardwareAA() {
		return QualitySettings.antiAliasing;
	}

	public static void UnityVibrate() {
		Handheld.Vibrate();
	}

	/// <summary>
	/// Menu sounds play at the camera, at the menu SFX volume.
	/// </summary>
	public static void menuplay(AudioClip clip) {
		Vector3 at = Controller.isInstanciated() ? Controller.getCameraTransform().position : Vector3.zero;
		AudioSource.PlayClipAtPoint(clip, at, GameSettings.getMenuSfxVolume());
	}

	public static void CardboardInit(bool nativeCorrection) {
		Cardboard.SDK.NativeDistortionCorrection = nativeCorrection;
	}

	public static void CardboardVREnabled(bool b) {
		Cardboard.SDK.VRModeEnabled = b;
	}

	public static bool isCardboardVREnabled() {
		return Cardboard.SDK.VRModeEnabled;
	}

	public static void CardboardFixtDrift(bool b) {
		Cardboard.SDK.FixDrift = b;
	}

	public static bool isCardboardFixDriftEnabled() {
		return Cardboard.SDK.FixDrift;
	}

	public static void CardboardDistCorrection(bool b) {
		Cardboard.SDK.DistortionCorrection = b;
	}

	public static bool isCardboardDistCorrectionEnabled() {
		return Cardboard.SDK.DistortionCorrection;
	}

	public static void UseNativeCardboardDistCorrection(bool b) {
		Cardboard.SDK.NativeDistortionCorrection = b;
	}

	public static void CardboardHighres(bool b) {
		Cardboard.SDK.HighRes = b;
	}

	public static void CardboardEE(bool b) {
		Cardboard.SDK.EE = b;
	}

	public static void CardboardUpdateState() {
		Cardboard.SDK.UpdateState();
	}

	public static Quaternion CardboardRotation() {
		return Cardboard.SDK.HeadRotation;
	}

	public static Vector3 CardboardPosition() {
		return Cardboard.SDK.HeadPosition;
	}

	/// <summary>
	/// The magnet, true for the frame it is pulled.
	/// </summary>
	public static bool CardboardTriggered() {
		return Cardboard.SDK.Triggered;
	}

	public static void CardboardRecenter() {
		Cardboard.SDK.Recenter();
	}
}
