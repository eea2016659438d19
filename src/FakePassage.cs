/*
 * Keeps a hidden passage's cover block in step with the level manager's hidePassage event, fading
 * its alpha to 1 or 0 over 0.1 seconds. On Start it applies the coloured material, then the
 * highlight material if the secret-passage shop effect is active, so the highlight wins.
 */
using UnityEngine;

public class FakePassage : GameMaster {

	public Transform passageBlock;
	public Renderer passageRender;
	public Material passageColoured;

	private void Start ()
	{
		// Also subscribed in OnEnable; that one is dropped first, so there is only one subscription.
		GetLevelManager ().hidePassage -= ShowPassage;
		GetLevelManager ().hidePassage += ShowPassage;
		if (passageRender) {
			if (passageColoured) {
				passageRender.material = passageColoured;
			}

			if (GetGameManager ().IsShopObjectEffectActive (ObjectEffect.HighlightSecretPassage)) {
				passageRender.material = GetLevelManager ().GetHighlightedSecretPassageColor ();
			}
		}
	}

	public void ShowPassage (bool state)
	{
		if (passageBlock) {
			if (state) {
				TweenAlpha.Begin (passageBlock.gameObject, 0.1f, 1);
			} else {
				TweenAlpha.Begin (passageBlock.gameObject, 0.1f, 0);
			}
		}
	}

	private void OnDestroy ()
	{
		GetLevelManager ().hidePassage -= ShowPassage;
	}

	private void OnEnable () 
	{
		GetLevelManager ().hidePassage += ShowPassage;
	}

	/// <summary>
	/// Unsubscribing while disabled means inactive passages are not tweened.
	/// </summary>
	private void OnDisable () 
	{
		GetLevelManager ().hidePassage -= ShowPassage;
	}
}
