/*
 * Hides the panel and background together; UpdatePanel reactivates only the background.
 */
using UnityEngine;

public class StartUI : UIMaster {

    public Transform background;

    public override void HideUI()
    {
        panel.gameObject.SetActive(false);
        background.gameObject.SetActive(false);
    }

    public override void UpdatePanel()
    {
        background.gameObject.SetActive(true);
    }
}
