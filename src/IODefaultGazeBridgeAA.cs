/*
 * Gaze bridge with no id. It becomes ready when the player stares at the horizon with the head
 * tilted left or right in stereo VR, and takes over from the default interactive object until the
 * head comes back level. Tilts then forward to the primary or secondary player action.
 */
using UnityEngine;

public class IODefaultGazeBridgeAA : InteractiveObject {

		/// <summary>
		/// pending is set on unready and cleared on ready. dirtygaze blocks readiness after a tilt
		/// action until the head returns level.
		/// </summary>
		private bool pending = false;
		private bool dirtygaze = false;

		public override void ioStart() {
				setStareTime(InteractiveObject.STARE_TIME.FAST);
		}

		public override void onLook(long ms) {
				// Nothing
		}
		public override void ioUpdate() {
				// While the tutorial index is 0, a left head tilt forces this object unready.
				if(isReady() && Controller.isLHead() && Tutorial.tutoi==0) {
						setReady(false);
						return;
				}
				if(InteractiveObject.isDefaultIOActive() || hasControl()) {
						setReady(
								Controller.isStaring() && APIGateway.isCardboardVREnabled()
								&& ! WEFPSController.isLocked()
								&& Controller.isLookingHorizonStricly()
								&& (Controller.isLHead() || Controller.isRHead())
								&& ! dirtygaze
						);
				}
				// Once the head is level while staring, the tilt block is lifted and the default
				// object is made ready again.
				if (pending && ! Controller.isLHead() && ! Controller.isRHead() && Controller.isStaring() && ! WEFPSController.isLocked()) {
						pending = false;
						dirtygaze = false;
						InteractiveObject.getDefaultIo().setReady(true);
				}
		}

		public override void onReady() {
				// Disable default ios
				InteractiveObject.getDefaultIo().setReady(false);
				pending = false;
		}

		public override void onUnready() {
				pending = true;
		}

		public override void onLeftTilt() {
				dirtygaze = true;
				WEFPSController.primary();
		}
		public override void onRightTilt() {
				dirtygaze = true;
				WEFPSController.secondary();
		}

		public override string getIOId() {
				return string.Empty;
		}

		public override string getLeftHint() {
				return InteractiveObject.getDefaultIo().getLeftHint();
		}

		public override string getRightHint() {
				return InteractiveObject.getDefaultIo().getRightHint();
		}

		public override string getTopHint() {
				return null; // inactive
		}

		public override string getBottomHint() {
				return null; // inactive
		}

		public override string getSightHint() {
				return getIOId();
		}

		public override void onControl() {
				// Nothing
		}

		public override void onRelease() {
				// Nothing
		}




}
