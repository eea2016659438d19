/*
 * Makes a UI object act as a pressable button. It shrinks slightly while held, and on click it
 * performs the action chosen by its button field and plays a click sound. Awake stores the rest
 * scale that the press tweens and OnEnable return to. Press holds the dispatch and is virtual, so
 * subclasses can replace the actions while keeping the tween and sound handling.
 */
using UnityEngine;

public class ButtonTrigger : GameMaster 
{
    /// <summary>
    /// Selects which branch of Press runs on click; a value with no case does nothing.
    /// </summary>
    public ButtonType button;
    /// <summary>
    /// Rest scale that press tweens work from, e.g. (2,2,1) shrinks to (1.9,1.9,0.95) while held.
    /// </summary>
    public Vector3 local;

    void Awake()
    {
		// Captured before any tween runs, so it holds the authored size.
		local = transform.localScale;
    }

    void OnPress(bool isDown)
    {
		if (isDown)
		{
			// Pressing tweens to 95% of the rest scale over 0.1 seconds, and release tweens back
			// to it.
			TweenScale.Begin(gameObject, 0.1f, local * 0.95f);
		}
		else
		{
			TweenScale.Begin(gameObject, 0.1f, local);
		}

    }

	void OnClick()
	{
		Press ();

		// This check reads timeScale after Press has run. While paused, timeScale is raised to 1
		// only for the sound call and then set back to 0, so the pause remains.
		if (Time.timeScale == 0)
		{
			Time.timeScale = 1;
			GetSoundManager().PlayButtonSound();
			Time.timeScale = 0;
		}
		else
		{
			GetSoundManager().PlayButtonSound();
		}
	}

	void OnEnable()
	{
		// A zero-duration tween snaps back to rest scale, so a button disabled while held does not
		// reappear shrunk.
		TweenScale.Begin(gameObject, 0, local);
	}
    

    public virtual void Press()
    {
        switch (button)
        {
            case ButtonType.Start:
                GetGameManager().Menu(false);
                break;
            case ButtonType.Options:
                GetUIManager().ShowOptionsUI();
                break;
            case ButtonType.StartMenu:
                GetGameManager().StartScreen();
                break;
			case ButtonType.Pause:
				GetUIManager().ShowPauseUI();
                break;
			case ButtonType.Resume:
				GetUIManager().ShowCoreUI();
                break;
			case ButtonType.CreditsUI:
				GetUIManager().ShowCreditsUI();
                break;
			case ButtonType.StartUI:
				GetUIManager().ShowStartUI();
                break;
			case ButtonType.Restart:
				GetGameManager().GameOver();
                break;
			case ButtonType.Menu:
				// Menu and the three zone buttons store a menu number from 0 to 3 before opening
				// the menu with false.
				GetUIManager().menuUI.SetMenuNumber(0);
				GetGameManager().Menu(false);
                break;
			case ButtonType.Twitter:
				GetGameManager().LogTwitterClick();
				Application.OpenURL("http://twitter.com/ExampleStudioGame");
				break;
			case ButtonType.Sound:
				GetSoundManager().ToggleSound();
                break;
			case ButtonType.GameCenter:
                Social.ShowAchievementsUI();
				break;
			case ButtonType.Facebook:
				GetGameManager().LogFacebookClick();
                Application.OpenURL("https://www.facebook.com/pages/Example-Studio/000000000000000");
				break;
			case ButtonType.MenuZone1:
				GetUIManager().menuUI.SetMenuNumber(1);
				GetGameManager().Menu(false);
                break;
			case ButtonType.MenuZone2:
				GetUIManager().menuUI.SetMenuNumber(2);
				GetGameManager().Menu(false);
                break;
			case ButtonType.MenuZone3:
				GetUIManager().menuUI.SetMenuNumber(3);
				GetGameManager().Menu(false);
                break;
			case ButtonType.Beastery:
				GetUIManager().ShowBeasteryUI();
                break;
			case ButtonType.BeasteryLeft:
				// -1 and 1 step the panel backward or forward.
				GetUIManager().beasteryUI.UpdatePanel(-1);
                break;
			case ButtonType.BeasteryRight:
				GetUIManager().beasteryUI.UpdatePanel(1);
                break;
			case ButtonType.HeroUI:
				GetUIManager().ShowHeroUI();
                break;
			case ButtonType.HeroUILeft:
				GetUIManager().heroUI.UpdatePanel(-1);
                break;
			case ButtonType.HeroUIRight:
				GetUIManager().heroUI.UpdatePanel(1);
                break;
			case ButtonType.Shop:
				GetUIManager().ShowShopUI();
                break;
			case ButtonType.MainShopButton:
				GetUIManager().shopUI.PressMainButton();
                break;
			case ButtonType.SlotButton1:
				GetUIManager().shopUI.SetSlot(1);
                break;
			case ButtonType.SlotButton2:
				GetUIManager().shopUI.SetSlot(2);
                break;
			case ButtonType.MenuFromGame:
				// Coin handling runs before the menu opens, and this is the only menu entry that
				// passes true.
				GetGameManager().CheckToProtectCoins();
				GetUIManager().menuUI.SetMenuNumber(0);
				GetGameManager().Menu(true);
				break;
			case ButtonType.CloseCutscene:
				// The cutscene is ended only if the level manager holds one; true marks an early
				// quit.
				if (GetLevelManager().cutsceneObject != null)
				{
					GetLevelManager().cutsceneObject.EndCutscene(true);
				}
				break;
			case ButtonType.MoreGames:
				GetGameManager().LogMoreGamesClick();
                Application.OpenURL("itms://itunes.com/apps/examplestudio");
                break;
			case ButtonType.CompleteMenu:
				// The two flags pick the exit: (false,false) here, (true,false) for NextLevel,
				// (false,true) for ShopFromComplete.
				GetGameManager().LevelCompleteShowMainCutscene(false, false);
				break;
			case ButtonType.NextLevel:
				GetGameManager().LevelCompleteShowMainCutscene(true, false);
				break;
			case ButtonType.Music:
				GetSoundManager().ToggleMusic();
				break;
			case ButtonType.Rate:
				Application.OpenURL("itms-apps://itunes.apple.com/app/example-game/id000000000");
                break;
			case ButtonType.Stats:
				GetUIManager().ShowStatsUI();
                break;
			case ButtonType.ShopFromComplete:
				GetGameManager().LevelCompleteShowMainCutscene(false, true);
				break;
        }
    }


	
}
