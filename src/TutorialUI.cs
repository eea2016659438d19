/*
 * Fades groups of tutorial messages in and out, each group being a Transform whose children tween
 * together; showing one message fades all the others out, and a level manager reset hides every
 * group.
 */
using UnityEngine;

public class TutorialUI : UIMaster {
	
	public Transform[] tutorialMessage;
	
	void Awake(){
		GetLevelManager ().levelManagerReset += ResetTutorial;
	}
	
	void OnDestroy(){
		GetLevelManager ().levelManagerReset -= ResetTutorial;
	}
	
	void OnEnable(){
		GetLevelManager ().levelManagerReset += ResetTutorial;
	}
	
	void OnDisable(){
		GetLevelManager ().levelManagerReset -= ResetTutorial;
	}
	
	/// <summary>
	/// A duration of 0 makes every child transparent at once.
	/// </summary>
	void ResetTutorial(){
		for (int i = 0; i < tutorialMessage.Length; i++){
			FadeInMessage(tutorialMessage[i], 0f, 0f);
		}
	}
	
	public override void UpdatePanel (){
		for (int i = 0; i < tutorialMessage.Length; i++){
			tutorialMessage[i].gameObject.SetActive(true);
		}
	}
	
	public void ShowTutorialMessage (int message){
		for (int i = 0; i < tutorialMessage.Length; i++){
			FadeInMessage(tutorialMessage[i], 0.2f, 0f);
		}
		// This call comes after the fade-out loop, so the chosen group is tweened last and ends at
		// alpha 1. A negative index leaves every group fading out.
		if (message >= 0) FadeInMessage(tutorialMessage [message], 0.2f, 1f);
	}

	public void FadeInMessage(Transform parentObject, float duration, float alpha){
		for (int i = 0; i < parentObject.childCount; i++) {
			TweenAlpha.Begin (parentObject.GetChild (i).gameObject, duration, alpha);
		}
	}
}
