/*
 * Base for components that Controller updates every few frames. unregister only marks them, and
 * Controller's loop removes them.
 */
using UnityEngine;

abstract public class DeferredBehaviour : MonoBehaviour {
	public abstract void DeferredUpdate();
	protected void unregister(){
		dirty = true;
	}
	
	protected void register() {
		Controller.register(this);
	}
	
	private bool dirty = false;
	
	public bool unregistered()
	{
		return dirty;
	}
}
