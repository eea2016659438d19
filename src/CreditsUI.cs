/*
 * A credits panel whose Start and Update are empty.
 */
using UnityEngine;

public class CreditsUI : UIMaster {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
