/*
 * Fades the loading background and text together, showing or hiding them over 0.2 s or hiding them
 * at once. LevelManager fades it out after its start-up waits.
 */
using UnityEngine;

public class LoadingUI : UIMaster {

    public UISprite backgroundSprite;
    public UILabel loadingText;

    public void HideLoadingScreenImmediate()
    {
        // A zero duration sets alpha to 0 right away.
        TweenAlpha.Begin(backgroundSprite.gameObject, 0, 0);
        TweenAlpha.Begin(loadingText.gameObject, 0, 0);
    }

    public void ShowLoadingScreen()
    {
        TweenAlpha.Begin(backgroundSprite.gameObject, 0.2f, 1);
        TweenAlpha.Begin(loadingText.gameObject, 0.2f, 1);
    }

    public void HideLoadingScreen()
    {
        TweenAlpha.Begin(backgroundSprite.gameObject, 0.2f, 0);
        TweenAlpha.Begin(loadingText.gameObject, 0.2f, 0);
    }
}
