/*
 * Interactive object whose right tilt toggles the CUBEON animator flag; the flag is switched back
 * off once the camera returns to the head.
 */
using UnityEngine;

public class CyberCube : SimpleInteractiveObject {
		/// <summary>
		/// Both fields are static, so every cube shares one on/off state and the animator found by
		/// the last ioStart.
		/// </summary>
		private static bool cubeon = false;
		private static Animator _anim = null;

    public override string getIOId() {
        return "cyber-cube";
    }

    public override string getSightHint() {
        return "Cyber cube";
    }

    public override string getRightHint() {
        return "On/Off";
    }

    public override void ioStart() {
				_anim = transform.FindChild("SphereCPU").GetComponent<Animator>();
				setReady(false);
		}

    public override void ioUpdate() {
				if (cubeon && Controller.isCameraOnHead()) {
						trig(cubeon = !cubeon);
				}
    }

    public override void onRightTilt() {
        APIGateway.UnityGetInstance("MenuBipAudio");
				trig(cubeon = !cubeon);
    }

		private void trig(bool b) {
				_anim.SetBool("CUBEON", b);
		}


}
