/// <summary>
/// Puts the fast access bar's debug screen on the menu stack, and takes it off at the next Switch
/// while it is the screen on show.
/// </summary>
public class DebugDisplayController {

	private static WEMenuScreen screen = null;

	public static void Switch() {
		if (screen != null && screen.getScreenRoot() != null)
			WEMenuControl.unstack();
		else
			WEMenuControl.stack(screen = IOFAB.getDebugMenu());
	}
}
