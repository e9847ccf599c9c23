/*
 * Builds the menu screens that WEMenuControl shows. Each getter creates a new WEMenuScreen on
 * every call. Items open submenus by stacking their screen, and BACK unstacks. Selectable items
 * pair an action with either a GameParameter or a check lambda that reads live state, so a rebuilt
 * screen reflects current settings.
 */
using UnityEngine;

public class Menu {
    /// <summary>
    /// A single shared item, reused by the settings, input and audio screens.
    /// </summary>
    public static readonly WEMenuItem BACK = new WEMenuItem("Back", "Previous menu", () => {
        WEMenuControl.unstack();
    });

    /// <summary>
    /// Cleared by the first getStartMenu call; after that the start menu never offers the tutorial
    /// toggle.
    /// </summary>
    private static bool first = true;

    public static WEMenuScreen getStartMenu() {

        // Both screens are built on every call, though only one is returned. This one has no
        // tutorial toggle.
        WEMenuScreen mainTuto = new WEMenuScreen(
            new WEMenuTitle("Welcome", "Welcome to Alien Apartment!"),
            new WEMenuItem(
                "Settings", "Configure the demo\nAim upper right corner to trigger",
				() => {
					WEMenuControl.stack(getMainMenu());
				}
            ),
            new WEMenuItem(
                "Help", "How to control your player\nAim upper right corner to trigger",
				() => {
					WEMenuControl.stack(getHelpMenu());
				}
            ),
            new WEMenuItem(
                "Close menu", "Return to the demo\nAim upper right corner to trigger",
				()=>{
					// postMenu starts the tutorial only on its first call, then unstacks this
					// menu.
					Control.postMenu();
				}
            )
        );

        WEMenuScreen std = new WEMenuScreen(
			new WEMenuTitle("Welcome", "Welcome to Alien Apartment!"),
			new WEMenuSelectableItem (
				"Tutorial", "Enable/disable tutorial\nAim upper right corner to switch",
				Tutorial.switchTutorial,
				() => {
					// Shows Tutorial as selected while isTuto is true; switchTutorial above does
					// the toggling.
					return Tutorial.isTuto();
				}
			),
			new WEMenuItem(
				"Settings", "Configure the demo\nAim upper right corner to trigger",
				() => {
					WEMenuControl.stack(getMainMenu());
				}
			),
			new WEMenuItem(
				"Help", "How to control your player\nAim upper right corner to trigger",
				() => {
					WEMenuControl.stack(getHelpMenu());
				}
			),
			new WEMenuItem(
				"Close menu", "Start the demo\nAim upper right corner to trigger",
				()=>{
					Control.postMenu();
				}
			)
        );

		// On the first call this returns std if the player has been taught, and mainTuto
		// otherwise. Any later call returns mainTuto whatever the tutorial state, because first is
		// then false.
		WEMenuScreen screen = Tutorial.isPlayerTeached() ? std : mainTuto;

		if (!first) {
			screen = mainTuto;
		}

		first = false;

		return screen;
    }

    public static WEMenuScreen getHelpMenu() {
		// Static text; the b tags are rich-text markup for bold headings.
		return new WEMenuScreen(
			new WEMenuTitle("Help", "How to control your player"),
			new WEMenuPane(
				"Help",
				"<b>Interacting</b>\n"+
				"In this demo there are 2 basic actions:\n"+
				"  P-Right and S-Left\n"+
				"\n<b>Cardboard basic</b>\n"+
				"Magnet triggers S\n"+
				"Staring trigger action P\n"+
				"Use either the fast action bar\n"+
				"at the bottom or tilting to run/walk\n"+
				"\n<b>Hands-free (recommended)</b>\n"+
				" (flick is still activable from menu)\n"+
				"Tilt your head\n"+
				"  to the left: S | to the right: P\n"+
				"Tilting also work for running and walking\n"+
				"\n<b>Gamer</b> requires controller\n"+
				"Gamepad: 2-axis and buttons A & B\n"+
				"Keyboard: Arrows.\n"+
				"  Y,U keys for primary,secondary action\n"+
				"\n<b>Extra</b> Other actions can trigger Events\n"+
				"  (e.g staring at the zeppelin)."
			)
		);
    }

	public static WEMenuScreen getMainMenu() {
		return new WEMenuScreen(
			new WEMenuTitle("Settings", "Configure viewing mode,\ngraphics quality, ..."),
			BACK,
			new WEMenuItem("Audio", "Enable/Disable BG Audio", () => {
				WEMenuControl.stack(getAudioMenu());
			}),
			new WEMenuItem("VR Mode", "Enable/Disable stereo view", () => {
				WEMenuControl.stack(getVRMenu());
			}),
			new WEMenuItem("Input", "Input settings", () => {
				WEMenuControl.stack(getInputMenu());
			})
		);
	}

    public static WEMenuScreen getInputMenu() {
		// With flick detection on, the screen gains a Flick UI item; otherwise the shorter screen
		// below is returned.
		if (GameParameter.INPUT_USE_FLICK.isEnabled()) {
				return new WEMenuScreen (
					new WEMenuTitle ("Input", "Input settings"),
					BACK,
					new WEMenuSelectableItem (
						"HUD", "Hide or show hud", GameParameter.INPUT_SHOWHUD
					),
					new WEMenuSelectableItem (
						"Y-LOCK", "Lock Y on your controller\nUseful when playing on a swivel chair", GameParameter.INPUT_LOCK_YAXIS
					),
					new WEMenuSelectableItem (
						"Late lock", "VRUI pops up only when\nstaring at things", GameParameter.INTERACT_LATELOCK
					),
					new WEMenuSelectableItem (
						"Flick", "Detect head-flicking.\n(run/walk/interact commands)", ()=>{
							// Selecting Flick restacks a freshly built input menu, so the Flick UI
							// item appears or goes with the new setting.
							WEMenuControl.restack(getInputMenu());
						},
						GameParameter.INPUT_USE_FLICK
					),
					new WEMenuSelectableItem (
						"Flick UI", "VRUI responds to head-flicking\n(no effect on run/walk commands)", GameParameter.INTERACT_USE_FLICK
					)
				);
		}
		return new WEMenuScreen (
				new WEMenuTitle ("Input", "Input settings"),
				BACK,
				new WEMenuSelectableItem (
						"HUD", "Hide or show hud", GameParameter.INPUT_SHOWHUD
						),
				new WEMenuSelectableItem (
						"Y-LOCK", "Lock Y on your controller\nUseful when playing on a swivel chair", GameParameter.INPUT_LOCK_YAXIS
						),
				new WEMenuSelectableItem (
						"Late lock", "VRUI pops up only when\nstaring at things", GameParameter.INTERACT_LATELOCK
						),
				new WEMenuSelectableItem (
					"Flick", "Detect head-flicking.\n(run/walk/interact commands)", ()=>{
						WEMenuControl.restack(getInputMenu());
					},
					GameParameter.INPUT_USE_FLICK
				)
		);
	}


	public static WEMenuScreen getAudioMenu() {
		return new WEMenuScreen(
			new WEMenuTitle("Music", "Enable/Disable background music"),
			BACK,
			new WEMenuSelectableItem(
				"Enabled", "I want music!", () =>{
					// Enabled and Disabled each set an explicit value and use opposite checks, so
					// exactly one shows as selected.
					GameSettings.setBGMusic(true);
				}, () => {
					return GameSettings.isBGMusicEnabled();
				}
			),
			new WEMenuSelectableItem(
				"Disabled", "I have my music.", () =>{
					GameSettings.setBGMusic(false);
				}, () => {
					return ! GameSettings.isBGMusicEnabled();
				}
			),
			new WEMenuSelectableItem(
				"Loud SFX", "Play loud SFX in game menus", GameParameter.SOUND_MENU_SFX_LOUD
			)
		);
	}


	public static WEMenuScreen getVRMenu() {
		return new WEMenuScreen(
			new WEMenuTitle("VR Mode", "Enable/Disable stereo view\n, enable drift fix, ..."),
			new WEMenuItem("Back", "Previous menu", () => {
				// Its own Back item, with the same action as BACK.
				WEMenuControl.unstack();
			}),
			new WEMenuSelectableItem(
				"Stereo VR", "I have a Google cardboard, Homido, ...", () => {
					 GameSettings.switchStereo();
				},
				() => {
					// Stereo VR and Fix drift read their state from APIGateway, while the switch
					// goes through GameSettings.
					return APIGateway.isCardboardVREnabled();
				}
			),
			new WEMenuSelectableItem(
				"Fix drift", "Enable if you have troubles\nwith head tracking.", () => {
					GameSettings.switchFixDrift();
				},
				() => {
					return APIGateway.isCardboardFixDriftEnabled();
				}
			),
			new WEMenuSelectableItem(
				"Fix distortion", "Google cardboard API function:\nrenders straight line straight", () => {
					// Toggles by reading the current value and calling the opposite enable or
					// disable method.
					if (GameSettings.isDistCorrection()) {
						GameSettings.disableDistCorrection();
					} else {
						GameSettings.enableDistCorrection();
					}
				},
				() => {
					return GameSettings.isDistCorrection();
				}
			),
			new WEMenuSelectableItem(
				"High res", "Enable high res graphics\n(VR mode only)", () => {
					// High res toggles the same way; its check is the isHighRes method group.
					if (GameSettings.isHighRes()) {
						GameSettings.disableHighRes();
					} else {
						GameSettings.enableHighRes();
					}
				},
				GameSettings.isHighRes
			)
		);
	}
}
