/*
 * Drives the scene HUD and serves as a static entry point for moving, fading and menu flow. Start
 * finds the HUD parts and ship lights by name, stores them in static fields, hides the HUD and
 * defers the start menu. Update then shows or hides the hints for the current interactive object.
 * setPosition records last_marker, and restorePosition reads and clears it, so the two are paired
 * in that order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Control : MonoBehaviour {
    /// <summary>
    /// Set from outside through setShowhud; it gates only the look-based HUD, not a forced one.
    /// </summary>
    private static bool showhud = false;
    private static GameObject hud;
    private static GameObject ship0;
    private static GameObject ship1;
    private static GameObject lhud;
    private static GameObject rhud;
    private static GameObject thud;
    private static GameObject bhud;
    private static string last_marker;
    /// <summary>
    /// True until postMenu first runs, so the tutorial starts only on the first menu close.
    /// </summary>
    private static bool postMenuFirstPass = true;
    public static void setShowhud(bool b) {
        showhud = b;
    }

    void Start() {
        lhud = GameObject.Find("hud-left");
        rhud = GameObject.Find("hud-right");
        thud = GameObject.Find("hud-top");
        bhud = GameObject.Find("hud-bt");
        hud = GameObject.Find("hud-bg");
        ship0 = GameObject.Find ("shiplight0");
        ship1 = GameObject.Find ("shiplight1");
        hud.GetComponent<Renderer>().enabled = false;
        rhud.GetComponent<Renderer>().enabled = false;
        thud.GetComponent<Renderer>().enabled = false;
        bhud.GetComponent<Renderer>().enabled = false;
        lhud.GetComponent<Renderer>().enabled = false;

       StartCoroutine(WaitAndStartMenu());

    }

    private IEnumerator WaitAndStartMenu()
    {
        // WaitForSeconds resumes on a later frame, so the start menu is stacked after Start has
        // returned.
        yield return new WaitForSeconds(0.01f);
        WEMenuControl.stack(Menu.getStartMenu());
    }

    void FixedUpdate()
    {
        // Each fixed step has a 1 in 60000 chance to start an idle light. At 60 steps a second
        // that averages about one start every 1000 seconds.
        if ( ! ship0.GetComponent<Animation>().IsPlaying("lightmove") && UnityEngine.Random.value < 1f/60/1000) {
						ship0.GetComponent<Animation>().Play("lightmove");
				}
        if ( ! ship1.GetComponent<Animation>().IsPlaying("lightmove2") && UnityEngine.Random.value < 1f/60/1000) {
						ship1.GetComponent<Animation>().Play("lightmove2");
				}
    }
			
    public void Update() {
				if (InteractiveObject.getCio() != null && ! WEMenuControl.isActive() && ! FaderControl.inProgress()) {
						// Hints show when the object forces the HUD, or when the HUD is enabled,
						// the player looks horizontally and the object has content. The texts are
						// refreshed every frame while shown.
						if (InteractiveObject.getCio().getForceHud() || (showhud && Controller.isLookH() && InteractiveObject.getCio().hasContent())) {
								lhud.GetComponent<TextControl>().display(InteractiveObject.getCio().getLeftHint());
								rhud.GetComponent<TextControl>().display(InteractiveObject.getCio().getRightHint());
								thud.GetComponent<TextControl>().display(InteractiveObject.getCio().getTopHint());
								bhud.GetComponent<TextControl>().display(InteractiveObject.getCio().getBottomHint());
								// The background renderer serves as the flag for all five, so they
								// are switched on together only once.
								if (!hud.GetComponent<Renderer>().enabled) {
										hud.GetComponent<Renderer>().enabled = true;
										rhud.GetComponent<Renderer>().enabled = true;
										thud.GetComponent<Renderer>().enabled = true;
										bhud.GetComponent<Renderer>().enabled = true;
										lhud.GetComponent<Renderer>().enabled = true;
								}
						} else {
								hide();
						}
				} else {
						hide();
				}

		}

    private void hide() {
				// Acts only while the HUD is visible, so calling this every frame costs one check.
				if (hud.GetComponent<Renderer> ().enabled) {
						hud.GetComponent<Renderer> ().enabled = false;
						rhud.GetComponent<Renderer> ().enabled = false;
						thud.GetComponent<Renderer> ().enabled = false;
						bhud.GetComponent<Renderer> ().enabled = false;
						lhud.GetComponent<Renderer> ().enabled = false;
						lhud.GetComponent<TextControl> ().display (string.Empty);
						rhud.GetComponent<TextControl> ().display (string.Empty);
						thud.GetComponent<TextControl> ().display (string.Empty);
						bhud.GetComponent<TextControl> ().display (string.Empty);
				}
		}


    private static bool teleport (Transform marker, bool crossfade) {
        return FaderControl.crossFade(() => {
            Controller.teleport(marker.position);
        });
    }


    public static bool teleport (Transform marker) {
        return teleport(marker, true);
    }


    public static void setPosition (GameObject marker) {
        setPosition(marker, true);
    }


    private static void setPosition (GameObject marker, bool crossfade) {
        // The key is the marker name prefixed with %. It is stored so that restorePosition can
        // build the matching -exit key.
        LogicItem.process(LogicItem.at(last_marker = "%"+marker.name));
        Controller.halt();
        // The camera moves inside the fade callback; the crossFade result is discarded here.
        FaderControl.crossFade(() => {
            Controller.moveCamera(marker.transform);
        });
    }


    public static void restorePosition () {
        // If setPosition never ran, last_marker is null and the key is just -exit.
        LogicItem.process(LogicItem.at(last_marker+"-exit"));
        last_marker = null;
        restorePosition(true);
    }


    private static void restorePosition (bool crossfade) {
        // If the camera is already on the head there is nothing to restore, so no halt or fade
        // happens.
        if (Controller.isCameraOnHead()) {
            return;
        }
        Controller.halt();
        FaderControl.crossFade(Controller.restoreCamera);
    }


    public static bool fadeIn () {
        return FaderControl.fadeIn();
    }


    public static bool fadeOut () {
        return FaderControl.fadeOut();
    }


    public static bool isStaring () {
        return Controller.isStaring();
    }


    public static bool isPostMenuFirstPass () {
        return postMenuFirstPass;
    }


    public static void postMenu () {
        if (postMenuFirstPass) {
            Tutorial.startTutorial();
        }
        postMenuFirstPass = false;
        WEMenuControl.unstack();
    }


    public static bool isPosMarked () {
        return ! Controller.isCameraOnHead();
    }


    public static bool isTiltAvailable () {
        return Controller.isTiltAvailable();
    }


    public static long getMS () {
        return UTILS.getMS();
    }

    public static void lockAvatar(bool b) {
        Controller.lockAvatar(b);
    }

    public static bool sendDialog (Dialog d) {
        return DialogControl.sendDialog(d);
    }
}
