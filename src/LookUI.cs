/*
 * Inspection panel that shows one entry from parallel arrays: the name, description and object at
 * the index set by SetObjectToShow. UpdatePanel hides every object and then activates the chosen
 * one.
 */
using UnityEngine;

public class LookUI : UIMaster {

	public UILabel itemName;
	public UILabel itemDesc;

	public Transform[] lookObjects;
	public string[] lookNames;
	public string[] lookDescs;

	private int objectToShow;

	public void SetObjectToShow(int newObjectToShow)
	{
		objectToShow = newObjectToShow;
	}

	public override void UpdatePanel()
	{
		// The index must be valid for lookNames and lookDescs; an index past the end of
		// lookObjects leaves every object hidden.
		itemName.text = lookNames[objectToShow];
		itemDesc.text = lookDescs[objectToShow];
		HideLookObjects();
		ShowLookObject(objectToShow);
	}
	
	private void HideLookObjects() {
		for(int i = 0; i < lookObjects.Length; i++){
			lookObjects[i].gameObject.SetActive(false);
		}
	}
	
	private void ShowLookObject(int index){
		for(int i = 0; i < lookObjects.Length; i++){
			if(i == index) {
				lookObjects[i].gameObject.SetActive(true);
			}
		}
	}
}
