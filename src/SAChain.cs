/*!
 * \class SAChain
 * \brief Execute a chain of ScriptActions
 */
public class SAChain : ScriptAction {

    public ScriptAction[] targets;

    /// <summary>
    /// Targets run in array order; an exception stops the rest.
    /// </summary>
    public override void Do(params object[] args) {
        foreach (ScriptAction a in targets) {
            a.Do(args);
        }
    }
}
