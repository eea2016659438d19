using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Does the host's part: registers the scenes, loads "Start", and turns typed commands into
	/// frames and the touches that NGUI would send.
	/// </summary>
	public static class Shell
	{
		/// <summary>A fresh game; with a file, PlayerPrefs are read from and saved to it.</summary>
		public static void Boot(string prefsFile = null)
		{
			Engine.Reset();
			PlayerPrefs.Use(prefsFile);
			Engine.AddScene("Start", StartScene.Build);
			Engine.AddScene("StartScreen", () => { });
			Engine.AddScene("Menu", () => { });
			Engine.AddScene("MainCutscene", CutsceneScene.Build);
			LevelScene.Register();
			Engine.LoadScene("Start");
			Engine.Frame();
			Engine.Frame();
		}

		/// <summary>Runs one command and returns what it prints.</summary>
		public static string Do(string line)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string verb = words.Length > 0 ? words[0] : "";
			string rest = words.Length > 1 ? words[1].Trim() : "";
			switch (verb)
			{
				case "tap": return Touch(rest, true, true);
				case "hold": return Touch(rest, true, false);
				case "release": return Touch(rest, false, true);
				case "wait" when float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
					Engine.Run(seconds);
					return "";
				case "look": return Look();
				case "": return "";
				default: return "unknown command: " + line.Trim();
			}
		}

		/// <summary>Press, then release and click, as NGUI sends them to the touched button.</summary>
		static string Touch(string name, bool press, bool release)
		{
			GameObject target = Find(name);
			if (target == null) return "nothing active here is called " + name;
			UIButton button = target.GetComponent<UIButton>();
			if (button != null && !button.isEnabled) return name + " is disabled";
			if (press) target.SendMessage("OnPress", true);
			if (release)
			{
				target.SendMessage("OnPress", false);
				target.SendMessage("OnClick");
			}
			return "";
		}

		/// <summary>
		/// The active button of that name (a screen or manager may share a button's name), else the
		/// active object of that name, else the active button whose label reads name.
		/// </summary>
		public static GameObject Find(string name)
		{
			GameObject byName = null, byLabel = null;
			foreach (GameObject go in Active())
			{
				if (go.name == name && IsButton(go)) return go;
				if (go.name == name && byName == null) byName = go;
				if (byLabel == null && IsButton(go))
					foreach (UILabel label in go.GetComponentsInChildren<UILabel>(false))
						if (label.text == name) { byLabel = go; break; }
			}
			return byName ?? byLabel;
		}

		static bool IsButton(GameObject go) =>
			go.GetComponent<UIButton>() != null || go.GetComponent<ButtonTrigger>() != null || go.GetComponent<ShopPanel>() != null;

		static IEnumerable<GameObject> Active()
		{
			var stack = new Stack<Transform>();
			for (int i = Engine.Roots.Count - 1; i >= 0; i--) stack.Push(Engine.Roots[i].transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				if (!t.gameObject.activeSelf) continue;
				yield return t.gameObject;
				for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
			}
		}

		/// <summary>What the screen shows: its screens with their labels and sprites, HUD texts, the level.</summary>
		public static string Look()
		{
			var text = new StringBuilder();
			GameManager game = GameManager.gameManager;
			var screens = new List<string>();
			foreach (GameObject go in Active())
			{
				UIMaster screen = go.GetComponent<UIMaster>();
				bool cutscene = screen is CoreUI core && core.cutsceneHolder.gameObject.activeInHierarchy;
				if (screen == null || screen is UIManager || !screen.panel.gameObject.activeInHierarchy && !cutscene) continue;
				screens.Add(go.name);
				text.Append(go.name).Append(":\n");
				foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>(false))
				{
					if (widget.alpha <= 0.01f) continue;
					if (widget is UILabel label && label.text != "") text.Append("  ").Append(label.name).Append(": ").Append(label.text).Append('\n');
					if (widget is UISprite sprite && sprite.spriteName != "") text.Append("  ").Append(sprite.name).Append(" sprite: ").Append(sprite.spriteName).Append('\n');
				}
			}
			text.Insert(0, "screens: " + string.Join(", ", screens) + "\n");
			var hud = new List<string>();
			foreach (GameObject go in Active())
			{
				if (go.GetComponent<HUDText>() != null) hud.AddRange(go.GetComponent<HUDText>().Showing);
				if (go.GetComponent<HouseHudText>() is HouseHudText house && house.messageText.alpha > 0.01f)
					hud.Add(house.houseNameText.text + ": " + house.messageText.text);
			}
			if (hud.Count > 0) text.Append("hud: ").Append(string.Join(", ", hud)).Append('\n');
			if (game != null && game.activePlayer != null)
			{
				Player player = game.activePlayer;
				Vector3 p = player.transform.position;
				text.Append(string.Format(CultureInfo.InvariantCulture, "player: at ({0:0.0}, {1:0.0}), health {2}, {3}\n",
					p.x, p.y, player.GetHealth(), player.GetActiveCharacter().GetCharacterName()));
				text.Append("level: ").Append(Application.loadedLevelName).Append(", coins ").Append(game.levelManager.GetCoins())
					.Append(", key ").Append(game.levelManager.DoesPlayerHaveKey() ? "yes" : "no").Append('\n');
			}
			return text.ToString().TrimEnd('\n');
		}
	}
}
