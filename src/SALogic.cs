/*
 * Processes the logic item stored under id, after delay seconds.
 */
using UnityEngine;

public class SALogic : ScriptAction {
    public string id;
    public float delay;

    public override void Do(params object[] args) {
        SceneUtils.instance.runIn(delay, delegate {
            LogicItem.process(LogicItem.at(id));
        });
    }
}
