/*
 * Creates HUD labels under the NGUI HUD root that follow a world transform, mapped from the game
 * camera to the UI camera.
 */
using UnityEngine;

public class HudTextUI : UIMaster
{
	public Transform scoreHudText;
	public Transform gemHudText;
	public Transform houseHudText;
	
	public Color xpColor;
	
	public Camera uiCamera;
	public Camera gameCamera;
	
		/// <summary>
		/// The caller reads the HouseHudText component from the returned object.
		/// </summary>
		public GameObject AddHouseText(Transform target){
		
		return AddHudText(target, houseHudText);
		
	}
	
	public GameObject AddScoreText(Transform target){
		
		return AddHudText(target, scoreHudText);
		
	}
	
	
	public GameObject AddGemText(Transform target){
		
		return AddHudText(target, gemHudText);
		
	}
	
	public GameObject AddHudText(Transform target, Transform hudText){
		
		Transform newHudText = (Transform) Instantiate(hudText);
		newHudText.parent = HUDRoot.go.transform;
		newHudText.localScale = new Vector3(1,1,1);
		
		// This is only the starting position; UIFollowTarget then keeps the label over the target.
		newHudText.localPosition = target.position;
		newHudText.gameObject.AddComponent<UIFollowTarget>().target = target;
		newHudText.gameObject.GetComponent<UIFollowTarget>().uiCamera = uiCamera;
		newHudText.gameObject.GetComponent<UIFollowTarget>().gameCamera = gameCamera;
		
		// Keeps the label active while its target is off screen.
		newHudText.gameObject.GetComponent<UIFollowTarget>().disableIfInvisible = false;
		
		return newHudText.gameObject;
		
	}
}
