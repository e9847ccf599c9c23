/*
 * Builds parameterless actions: teleport actions that cross-fade the player to a spot and clear
 * the menu, and a swap of two dialog entries. The Callable wrapper itself is marked obsolete.
 */
using UnityEngine;

public class Callable {
	public System.Action a;
	[System.Obsolete]
	public Callable (System.Action action){
		a = action;
	}
	
	[System.Obsolete]
	static public Callable Void = new Callable(new System.Action(()=>{UTILS.nothing();}));
	
	[System.Obsolete]
	virtual public void trigger(){
		a();
	}
	
	static public System.Action Teleport(Vector3 pos){
		return new System.Action(()=>{
			Controller.fadedteleport(pos);
			WEMenuControl.clear();
		});
	}
	
	static public System.Action Teleport(Transform pos){
		return new System.Action(()=>{
			Controller.fadedteleport(pos);
			WEMenuControl.clear();
		});
	}
	
	
	/// <summary>
	/// Each run swaps the lists under k1 and k2, so running it twice restores them. Both keys must
	/// exist, or the dictionary indexer throws KeyNotFoundException.
	/// </summary>
	static public System.Action SwitchDialogKey(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<SentenceGeneric>> d, string k1, string k2)
	{
		return new System.Action( () => {
			var b = d[k1];
			d[k1] = d[k2];
			d[k2] = b;
		} );
	}
}
