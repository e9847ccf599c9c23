/// <summary>
/// The story flags. Each lives in GameState under its own name, so the logic scripts' store, if
/// and ifnot read and set the same flags.
/// </summary>
public class GameStatus {

	public static bool brothought { get { return GameState.retrb("brothought"); } set { set("brothought", value); } }
	public static bool bronamed { get { return GameState.retrb("bronamed"); } set { set("bronamed", value); } }
	public static bool crewthought { get { return GameState.retrb("crewthought"); } set { set("crewthought", value); } }
	public static bool expeditionalpha { get { return GameState.retrb("expeditionalpha"); } set { set("expeditionalpha", value); } }
	public static bool rockethought { get { return GameState.retrb("rockethought"); } set { set("rockethought", value); } }
	public static bool journeysthough { get { return GameState.retrb("journeysthough"); } set { set("journeysthough", value); } }
	public static bool ticketsthough { get { return GameState.retrb("ticketsthough"); } set { set("ticketsthough", value); } }
	public static bool ticketssearch { get { return GameState.retrb("ticketssearch"); } set { set("ticketssearch", value); } }

	private static void set(string key, bool b) {
		GameState.store(key, b ? 1 : 0);
	}
}
