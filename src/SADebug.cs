using UnityEngine;

/*!
 * \class SADebug
 * \brief Log a message to the Debug console
 */
public class SADebug : ScriptAction {
    public string message;

    /// <summary>
    /// The arguments are ignored.
    /// </summary>
    public override void Do(params object[] args) {
        Debug.Log(message);
    }
}
