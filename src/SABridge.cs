/*!
 * \class SABridge
 * \brief Bridge to another ScriptAction
 */
public class SABridge : ScriptAction {

    public ScriptAction target;

    /// <summary>
    /// target must be assigned; the arguments are passed on unchanged.
    /// </summary>
    public override void Do(params object[] args) {
        target.Do(args);
    }
}
