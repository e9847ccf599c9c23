/*
 * Boolean game options that persist in PlayerPrefs and run an enable or disable action when
 * applied. Each static field builds a BoolGameParameter whose constructor loads its stored BOOL3
 * state, writes the default when none is stored, and adds itself to a shared list.
 * GameSettings.Awake later calls applyAll, which runs the matching action for every registered
 * parameter. The in-memory value and the stored property are kept in step by enable, disable and
 * switchValue.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class GameParameter {

	private static readonly bool trace = false;

	/// <summary>
	/// Created on the first registration, so it stays null until some parameter field has been
	/// initialised; applyAll relies on that having happened.
	/// </summary>
	private static List<GameParameter> _all;

	public abstract void apply();

    public static readonly BoolGameParameter INPUT_LOCK_YAXIS = new BoolGameParameter("__INPUT_LOCK_YAXIS", UnityControl.setYLock, false);

	/// <summary>
	/// Builds its own enable and disable actions: when on, the deferred ratio is 3, and when off,
	/// it is 1.
	/// </summary>
	public static readonly BoolGameParameter INTERACT_LATCH = new BoolGameParameter("__INTERACT_LATCH", () => { Controller.setDeferredRatio(3); }, () => { Controller.setDeferredRatio(1); }, true);

	public static readonly BoolGameParameter INTERACT_LATELOCK = new BoolGameParameter ("__INTERACT_LATELOCK", InteractiveObject.setLateLock, false);

	public static readonly BoolGameParameter INTERACT_USE_FLICK = new BoolGameParameter ("__INTERACT_USE_FLICK", InteractiveObject.setUseFlick, false);

	public static readonly BoolGameParameter INPUT_USE_FLICK = new BoolGameParameter ("__INPUT_USE_FLICK", AxisProcessor.setDetectflick, true);

	public static readonly BoolGameParameter INPUT_SHOWHUD = new BoolGameParameter ("__INPUT_SHOWHUD", Control.setShowhud, true);

	public static readonly BoolGameParameter SOUND_MENU_SFX_LOUD = new BoolGameParameter ("__SOUND_MENU_SFX_LOUD", () => { GameSettings.setMenuSfxLevel(0.6f);}, () => { GameSettings.setMenuSfxLevel(0.12f);}, true);

	protected static void _register(GameParameter gp) {
		if (_all == null)
			_all = new List<GameParameter> ();
		_all.Add (gp);
	}

	public static void applyAll() {
		foreach (GameParameter gp in _all)
			gp.apply ();
	}

	public class BoolGameParameter : GameParameter {

		protected string id;
		protected Action e, d;

		protected BOOL3 value;

		internal BoolGameParameter(string id, Action enable, Action disable, bool _default) {
			this.id = id;
			this.e = enable;
			this.d = disable;
			value = GameSettings.getProperty(id);
			// When nothing is stored, the default is written back to PlayerPrefs without running
			// either action; the action runs later, in apply.
			if (value == BOOL3.UNSET)
				if (_default) {
					this.value = BOOL3.YES;
					setEnabled();
				} else {
					this.value = BOOL3.NO;
					setDisabled();
				}
			_register (this);
			if (trace)
				Debug.LogFormat ("BoolGameParameter {0}={1}", id, value);
		}

		/// <summary>
		/// The chained constructor runs first with null actions, so registration and default
		/// persistence happen before these lambdas wrap the single bool callback.
		/// </summary>
		internal BoolGameParameter(string id, Action<bool> a, bool _default) : this(id, null, null, _default) {
			this.e = () => {
				a(true);
			};

			this.d = () => {
				a(false);
			};
		}

		[Obsolete]
		internal BoolGameParameter(string id, bool _default) : this(id, null, null,_default) { }

		public override void apply() {
			if (trace)
				Debug.LogFormat ("BoolGameParameter {0}.apply() {1}", id, isEnabled());
			if (isEnabled())
				enable();
			else
				disable();
		}

		/// <summary>
		/// Any value other than YES, including UNSET, counts as disabled.
		/// </summary>
		public bool isEnabled() { //default: disabled
            return value.Equals(BOOL3.YES);
		}

		/// <summary>
		/// Unlike enable and disable, this persists before running the action, and it skips a
		/// missing action without a warning.
		/// </summary>
		public void switchValue() {
			if (value.Equals (BOOL3.YES)) {
				this.value = BOOL3.NO;
				setDisabled ();
				if (d != null)
					d ();
			} else {
				this.value = BOOL3.YES;
				setEnabled ();
				if (e != null)
					e ();
			}
		}

		/** Enable the "e" action, if set, and update persistent state */
		public void enable() {
			this.value = BOOL3.YES;
			if (e != null)
				e ();
			else
				Debug.LogWarning ("param:" + id + ": no enable() action defined");
			setEnabled ();
		}

		/** Disable the "d" action (maybe empty) and update persistent state */
		public void disable() {
			this.value = BOOL3.NO;
			if (d != null)
				d ();
			else Debug.LogWarning ("param:" + id + ": no disable() action defined");
			setDisabled ();
		}

		public void setEnabled() {
			if (trace)
				Debug.LogFormat ("BoolGameParameter {0}.setEnabled()", id);
			GameSettings.setProperty (id, BOOL3.YES);
		}

		public void setDisabled() {
			if (trace)
				Debug.LogFormat ("BoolGameParameter {0}.setDisabled()", id);
			GameSettings.setProperty (id, BOOL3.NO);
		}
	}
}
