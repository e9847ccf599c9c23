/*
 * Script variables stored as strings, held in memory and mirrored to PlayerPrefs under a fixed
 * prefix. Keys starting with "_" stay in memory only, and keys starting with "#" are reloaded from
 * storage whenever they are not in memory. Other keys are reloaded only when the scene has not
 * changed. Numeric helpers parse values through atoi, so missing values read as 0.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameState {
	
	public static readonly bool trace = false;

	private static readonly string PREFIX = "_GAMESAVE0_";
	public static readonly string TRANSIENT = "_";
	public static readonly string STORE = "#";

	private static Dictionary<string, string> vars = new Dictionary<string, string> ();

	public static void store(string key, string val) {
		if (vars.ContainsKey (key)) {
			if (trace) Debug.LogFormat ("gamestate>override {0}={2} (prev={1})", key, vars[key], val);
			vars[key] = val;
		} else {
			if (trace) Debug.LogFormat ("gamestate>set {0}={1}", key, val);
			vars.Add (key, val);
		}
		// Transient keys are never written to PlayerPrefs, so they are lost when the process ends.
		if (!key.StartsWith (TRANSIENT)) {
			if (trace) Debug.LogFormat ("gamestate>Store {0}={1}", key, val);
			GameSettings.setProperty (PREFIX+key, val);
		}
	}

	public static void store(string key, int val) {
		store (key, val.ToString ());
	}

	public static string retr(String key) {
		if (trace)
			Debug.LogFormat ("retr ({0})", key);
		string val = null;
		if (vars.ContainsKey (key)) {
			val = vars [key];
			if (trace)
				Debug.LogFormat ("gamestate>Retr (mem) {0}={1}", key, val);
		} else if (key.StartsWith (STORE)) {
			val = GameSettings.getStringProperty (PREFIX+key);
			if (trace)
				Debug.LogFormat ("gamestate>Retr (game) {0}={1}", key, val);
		} else if (!key.StartsWith (TRANSIENT) && !GameSettings.hasSceneChanged ()) {
			val = GameSettings.getStringProperty(PREFIX+key);
			if (trace)
				Debug.LogFormat ("gamestate>Retr (scene) {0}={1}", key, val);
		} else {
			if (trace)
				Debug.LogFormat ("gamestate>Retr (init) {0}", key);
		}
		return val;
	}

	public static int retrn(String key) {
		return atoi (retr (key));
	}

	public static int incr(string key) {
		// A missing key reads as 0, so the first incr stores 1.
		int val = 1 + retrn (key);
		store (key, val);
		return val;
	}

	public static int decr(string key) {
		int val = -1 + retrn (key);
		store (key, val);
		return val;
	}

	public static bool retrb(string key) {
		// Null and "0" both give false; any other number gives true.
		return retr (key) != null && retrn (key) != 0;
	}

	public static bool equals(string key, string val) {
		if (val == null)
			return retr(key) == null;
		return val.Equals (retr (key));
	}

	public static bool greater(string key, string val) {
		if (val == null || retr(key) == null)
			return false;
		return retrn(key) > atoi(val);
	}

	public static void random(string key, string val) {
		// Example: val "30" gives 0.7 for dice, and the key then stores 1 or 0 depending on the
		// result.
		float rand = (100 - atoi(val))/ 100f;
		store (key, UTILS.dice (rand) ? 1 : 0);
	}

	public static void reset(string key) {
		vars.Remove (key);
		GameSettings.removeProperty (PREFIX+key);
	}

	private static int atoi(string s) {
		if (s == null || string.Empty.Equals (s))
			return 0;
		// Non-numeric text makes int.Parse throw.
		return int.Parse (s);
	}
}
