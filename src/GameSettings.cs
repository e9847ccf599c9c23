/*
 * Keeps the game's settings in PlayerPrefs and pushes them to the VR SDK and to Unity at scene
 * load. Awake records whether the level differs from the last one loaded, wipes and seeds
 * preferences on a first run, hands the stored flags to APIGateway, sets hardware AA, applies
 * every GameParameter and initialises the dialog and logic readers. The static getters and setters
 * are shared with GameParameter and GameState. Set methods only persist, while enable, disable and
 * switch methods persist and also call the SDK.
 */
using UnityEngine;
using System;

public class GameSettings : MonoBehaviour {

	public static event SettingsEventHandler Handlers;

	/// <summary>
	/// Logs and raises the event only when a handler is subscribed.
	/// </summary>
	protected static void OnChanged(SETTING_EVENT e) {
		if (Handlers != null) {
			Debug.Log ("EVENT::" + e);
			Handlers (e);
		}
	}

	public bool boot_SDK = true;

	private static readonly bool trace = false;
	private static bool android = true;

    private static readonly string WEINIT_KEY = "WE_CONFIG_KEY__20160221";
	private static readonly string LAST_SCENE_KEY = "_GAMESAVE_SCENE_";

	/// <summary>
	/// Static, so it keeps its value across scene loads; Awake updates it only for scene indexes
	/// above 1, and GameState.retr reads it to decide whether saved scene values are restored.
	/// </summary>
	private static bool _scene_changed = false;

	void Awake() {
		if (APIGateway.UnityLoadedScene () > 1) {
			// Example: reloading the same level name leaves the flag false, so the load is treated
			// as a restore; a different name sets it true.
			_scene_changed = !APIGateway.UnityLevelName().Equals(getStringProperty(LAST_SCENE_KEY));
			setProperty (LAST_SCENE_KEY, APIGateway.UnityLevelName());
		}
		Debug.LogFormat ("Awakening{0} level {1}",_scene_changed ? string.Empty : "(restore)", APIGateway.UnityLevelName ());
        // The marker key is missing on a fresh install or after prefs are cleared; everything is
        // then deleted and the defaults below are written, including the marker, so this block
        // runs only once.
        if (!PlayerPrefs.HasKey(WEINIT_KEY)) {
            Debug.LogWarning("Prefs reset");
            PlayerPrefs.DeleteAll();
            setStereorender(false);
            setDistCorrection(true);
            setFixDrift(false);
            setProperty(WEINIT_KEY, true);
			setnativeCorrection (false);
			setHighRes (false);
			setAA (false);
			setGfxEE (false);
        }
        // The SDK flags are pushed only when boot_SDK is ticked on this component; native
        // correction is passed into the init call.
        if (boot_SDK) {
			APIGateway.CardboardInit(isNativeCorrection());
            APIGateway.CardboardVREnabled(isStereoRender());
            APIGateway.CardboardFixtDrift(isFixDrift());
            APIGateway.CardboardDistCorrection(isDistCorrection());
			APIGateway.CardboardHighres (isHighRes ());
			APIGateway.CardboardEE (isGfxEE ());
		}
		if (isAA ()) enableAA();
		else disableAA();
		// Runs each registered parameter's enable or disable action according to its current
		// value.
		GameParameter.applyAll ();
		DialogReader.INIT (SystemLanguage.English);
		LogicFileReader.INIT ();
	}

	void Start() {
		if (trace)
			Debug.Log ("Starting level " + APIGateway.UnityLevelName ());
		// Stored as a string of milliseconds so that getLastStart can measure the time since this
		// Start.
		PlayerPrefs.SetString ("laststart", UTILS.getRealWorldTimeMS ().ToString());
		setBGMusic (isBGMusicEnabled());
	}
	
	void Update() {
		// Escape requests the boot screen first, then quits through APIGateway.
		if (Input.GetKeyDown (KeyCode.Escape)) {
            SceneBoot.requestBootScreen();
			APIGateway.UnityExit ();
		}
	}

	public static bool hasSceneChanged() {
		return _scene_changed;
	}

	public static void setMenuSfxLevel(float f) {
        menusfxlevel = f;
	}

	public static float getMenuSfxVolume() {
        return menusfxlevel;
	}

	[Obsolete]
	public static float getSfxVolume() {
		return 0.6f;
	}

	public static bool hasProperty(string name) {
		return PlayerPrefs.HasKey(name);
	}

	/// <summary>
	/// BOOL3 is stored as its integer value and read back by casting in getProperty.
	/// </summary>
	public static void setProperty(string name, BOOL3 b) {
		if (trace)
			Debug.LogFormat ("GameSettings.setProperty({0}) " + b, name);
		PlayerPrefs.SetInt(name, (int)b);
        PlayerPrefs.Save();
	}

	public static BOOL3 getProperty(string name) {
		if (trace)
			Debug.LogFormat ("GameSettings.getProperty({0})={1}", name, PlayerPrefs.GetInt (name));
		// PlayerPrefs.GetInt returns 0 for a missing key, so an unknown key yields the BOOL3 whose
		// value is 0.
		return (BOOL3)PlayerPrefs.GetInt(name);
	}

	public static void setProperty(string name, bool b) {
		PlayerPrefs.SetInt(name, b ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public static bool getBoolProperty(string name) {
		// Only exactly 1 counts as true; 0, a missing key or any other number reads as false.
		return PlayerPrefs.GetInt (name) == 1;
	}

	public static void setProperty(string name, string val) {
		PlayerPrefs.SetString(name, val);
		PlayerPrefs.Save();
	}

	public static string getStringProperty(string name) {
		return PlayerPrefs.GetString (name);
	}

	public static void setProperty(string name, int val) {
		PlayerPrefs.SetInt(name, val);
        PlayerPrefs.Save();
	}

	public static int getIntProperty(string name) {
		return PlayerPrefs.GetInt (name);
	}

	/// <summary>
	/// Unlike the setters, this does not call PlayerPrefs.Save.
	/// </summary>
	public static void removeProperty(string name) {
		PlayerPrefs.DeleteKey (name);
	}

	public static void switchStereo(){

		bool stereo = !isStereoRender();
		setStereorender(stereo);
		APIGateway.CardboardVREnabled(stereo);

		// Recentres the view after the stereo mode flips.
		Controller.Recenter();
	}

	public static void switchFixDrift() {
		bool fixdrift = !isFixDrift();
		setFixDrift (fixdrift);
		APIGateway.CardboardFixtDrift (fixdrift);
	}

	public static void enableStereo() {
		setStereorender(true);
		APIGateway.CardboardVREnabled (true);
	}
	
	public static void disableStereo() {
		setStereorender(false);
		APIGateway.CardboardVREnabled (false);
	}

	public static bool isAndroid() {
		return android;
	}

	/// <summary>
	/// Only rewrites the stored flags; nothing reaches the SDK until the next Awake reads them.
	/// </summary>
	public static void safeMode() {
		Debug.LogWarning ("SAFE MODE");
		setFixDrift (false);
		setDistCorrection (false);
		setAA (false);
		setnativeCorrection (false);
		setGfxEE (false);
	}

	public static long getLastStart() {
		string last = PlayerPrefs.GetString("laststart");
		// An empty or missing value subtracts 0, so the result is the whole current time; with
		// 1000 stored and a current time of 16000, it returns 15000. long.Parse throws on
		// non-numeric text.
		return UTILS.getRealWorldTimeMS() - (last.Equals(string.Empty) ? 0 : long.Parse(last));
	}

	[Obsolete]
	public static bool isHighGfxQ() {
		return getBoolProperty ("highgfxquality");
	}

	public static bool isBGMusicEnabled() {
		// Keys prefixed with "no" are inverted: 1 means off, so a missing key, read as 0, means
		// on. Drift, stereo and distortion correction follow the same rule.
		return PlayerPrefs.GetInt("nobgmusic") == 0;
	}

	public static bool isFixDrift() {
		return PlayerPrefs.GetInt("nofixdrift") == 0;
	}

	private static void setFixDrift(bool b) {
		PlayerPrefs.SetInt("nofixdrift", b ? 0 : 1);
        PlayerPrefs.Save();
	}

	public static bool isStereoRender() {
		return PlayerPrefs.GetInt("nostereo") == 0;
	}

	public static void setStereorender(bool b) {
		PlayerPrefs.SetInt("nostereo", b ? 0 : 1);
        PlayerPrefs.Save();
	}

	public static bool isDistCorrection() {
		return PlayerPrefs.GetInt("nodistcorrection") == 0;
	}

	public static void setDistCorrection(bool b) {
		PlayerPrefs.SetInt("nodistcorrection", b ? 0 : 1);
        PlayerPrefs.Save();
	}

	public static void enableDistCorrection() {
		PlayerPrefs.SetInt("nodistcorrection", 0);
        PlayerPrefs.Save();
		APIGateway.CardboardDistCorrection(true);
	}

	public static void disableDistCorrection() {
		PlayerPrefs.SetInt("nodistcorrection", 1);
        PlayerPrefs.Save();
		APIGateway.CardboardDistCorrection(false);
	}

	public static bool isNativeCorrection() {
		// Native correction, high resolution, AA and the gfxeestab flag use the opposite rule:
		// only 1 means on, so they start off when the key is missing.
		return PlayerPrefs.GetInt("nativecorrection") == 1;
	}

	public static void setnativeCorrection(bool b) {
		PlayerPrefs.SetInt("nativecorrection", b ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static void enableNativeCorrection () {
		Debug.LogWarning("changing distortion correction method to native");
		PlayerPrefs.SetInt("nativecorrection", 1);
		PlayerPrefs.Save ();
		APIGateway.UseNativeCardboardDistCorrection (true);
	}

	public static void disableNativeCorrection() {
		PlayerPrefs.SetInt ("nativecorrection", 0);
		PlayerPrefs.Save ();
		APIGateway.UseNativeCardboardDistCorrection (false);
	}

	public static bool isHighRes() {
		return PlayerPrefs.GetInt ("HighRes") == 1;
	}

	public static void setHighRes(bool b) {
		PlayerPrefs.SetInt ("HighRes", b ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public static void enableHighRes() {
		PlayerPrefs.SetInt ("HighRes", 1);
		PlayerPrefs.Save ();
		APIGateway.CardboardHighres (true);
	}

	public static void disableHighRes() {
		PlayerPrefs.SetInt ("HighRes", 0);
		PlayerPrefs.Save ();
		APIGateway.CardboardHighres (false);
	}

	public static bool isAA() {
		return PlayerPrefs.GetInt ("gfxaa") == 1;
	}

	public static void setAA(bool b) {
		PlayerPrefs.SetInt ("gfxaa", b ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public static void enableAA() {
		PlayerPrefs.SetInt ("gfxaa", 1);
		PlayerPrefs.Save ();
		// Passes 2 as the hardware AA level; disableAA passes 0.
		APIGateway.UnitySetHardwareAA (2);
	}

	public static void disableAA() {
		PlayerPrefs.SetInt ("gfxaa", 0);
		PlayerPrefs.Save ();
		APIGateway.UnitySetHardwareAA (0);
	}

	public static bool isGfxEE() {
		return PlayerPrefs.GetInt ("gfxeestab") == 1;
	}

	public static void setGfxEE(bool b) {
		PlayerPrefs.SetInt ("gfxeestab", b ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public static void enableGfxEE() {
		PlayerPrefs.SetInt ("gfxeestab", 1);
		PlayerPrefs.Save ();
		APIGateway.CardboardEE (true);
	}

	public static void disablGfxEE() {
		PlayerPrefs.SetInt ("gfxeestab", 0);
		PlayerPrefs.Save ();
		APIGateway.CardboardEE (false);
	}

	/// <summary>
	/// Starts or pauses the music before persisting, and stores the inverted flag.
	/// </summary>
	public static void setBGMusic(bool enabled) {
		if (enabled)
			MusicControl.play ();
		else
			MusicControl.pause ();
		PlayerPrefs.SetInt("nobgmusic", enabled ? 0 : 1);
        PlayerPrefs.Save();
	}

	[Obsolete] public static void applyGfxQuality (int i) {
        PlayerPrefs.Save();
	}

	[Obsolete] private static void setGfxQuality(int i) {
		PlayerPrefs.SetInt("qualitysetting", i);
        PlayerPrefs.Save();
	}

	[Obsolete] public static int getGfxQuality() {
		int i = PlayerPrefs.GetInt("qualitysetting");
		// An index beyond the available Unity quality levels falls back to level 0.
		if (i >= QualitySettings.names.Length)
			return 0;
		return i;
	}

	[Obsolete] private static bool isReset() {
		// Counts quick starts on scene 0. A count of 0 becomes 1; a count of 1 is incremented if
		// the last start was at most 15000 ms ago and cleared otherwise; a count of 2 is cleared
		// and returns true. Any other scene clears the count.
		if (APIGateway.UnityLoadedScene () != 0) {
			PlayerPrefs.DeleteKey ("startcount");
			return false;
		}
		int i = PlayerPrefs.GetInt ("startcount");
		if (i == 2) {
			PlayerPrefs.DeleteKey("startcount");
			return true;
		} else if (i == 0) {
			PlayerPrefs.SetInt ("startcount", 1);
		} else if (getLastStart () > 15000) /*consider it is closed */ {
			PlayerPrefs.DeleteKey ("startcount");
		} else {
			PlayerPrefs.SetInt ("startcount", i + 1);
		}
		return false;
	}

	[Obsolete] public static bool mustRenderGfxEffects() {
		// True only when the hardware AA level is 0.
		return APIGateway.UnityHardwareAA () == 0;
	}



	[Obsolete]
	public static void enableHighQGfx(bool b) {
		OnChanged(b ? SETTING_EVENT.GFX_HIGHQ_ON : SETTING_EVENT.GFX_HIGHQ_OFF);
		setProperty("highgfxquality", b);
	}



        /// <summary>
        /// Defaults to 0.6 until the menu SFX parameter applies either 0.6 or 0.12.
        /// </summary>
        private static float menusfxlevel = 0.6f;
}
