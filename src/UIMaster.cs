/*
 * Base UI panel: ShowUI activates the panel and then calls the overridable UpdatePanel refresh
 * hook.
 */
using UnityEngine;

public class UIMaster : GameMaster {

	public Transform panel;
	
	public virtual void HideUI (){
		panel.gameObject.SetActive (false);
	}
	
	public virtual void ShowUI (){
		panel.gameObject.SetActive (true);
		UpdatePanel ();
	}

	public virtual void UpdatePanel () {
	}
}
