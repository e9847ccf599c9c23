/*
 * Base for scene actions; the parameterless Do forwards null parameters.
 */
using UnityEngine;

public abstract class ScriptAction : MonoBehaviour {
	
	public void Do() {
        Do(null);
	}

    public abstract void Do(object[] parameters);
}
