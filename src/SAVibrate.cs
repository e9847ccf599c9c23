/*!
 * \class SAVibrate
 * \brief Cause the client to vibrate if possible
 */
public class SAVibrate : ScriptAction {

	public bool vibrate;

	/// <summary>
	/// Does nothing when vibrate is false; arguments are ignored.
	/// </summary>
	public override void Do(object[] args) {
        if (vibrate) {
            APIGateway.UnityVibrate();
        }
    }
}
