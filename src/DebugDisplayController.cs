/// <summary>
/// Puts the fast access bar's debug screen on the menu stack, and takes it off at the next Switch.
/// </summary>
public class DebugDisplayController {

	private static bool shown = false;

	public static void Switch() {
		if (shown)
			WEMenuControl.unstack();
		else
			WEMenuControl.stack(IOFAB.getDebugMenu());
		shown = !shown;
	}
}
