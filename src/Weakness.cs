using UnityEngine;

public class Weakness : GameMaster {

	public GameObject[] icons;
	
	/// <summary>
	/// All icons are hidden, then the numbered one is shown. The number must be a valid index; null
	/// slots are skipped.
	/// </summary>
	public void ShowIcon (int number){
		for (int i = 0; i < icons.Length; i++) {
			if (icons[i] != null) icons[i].SetActive (false);
		}
		
		if (icons [number]  != null)
			icons [number].SetActive (true);
	}
}
