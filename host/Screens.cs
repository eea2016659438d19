/*
 * Builds the whole UI tree in code: a UIManager under the given root, then one child object per
 * screen. Each screen gets a panel that starts inactive, filled with the widgets, buttons and text
 * that the screen's fields point to. Build must run first, because it stores the manager in the
 * static field that Screen<T> parents every screen under. Buttons are plain objects named by
 * ButtonType.ToString() and carry a ButtonTrigger, which Shell.Find counts as a button, so `tap
 * Resume` reaches the Resume object on whichever panel is active. Whether an object sits inside a
 * panel or beside it decides when Shell.Find and Shell.Look can see it.
 */
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The UIManager and its 17 screens, each a child object with its panel, widgets and buttons.
	/// A button is an object named after its ButtonType, so that `tap` finds it by that name.
	/// </summary>
	public static class Screens
	{
		/// <summary>
		/// Build sets this before making any screen, and every Screen&lt;T&gt; call parents under
		/// its transform, so a screen builder run before Build would hit a null reference.
		/// </summary>
		static UIManager ui;

		public static UIManager Build(Transform root)
		{
			ui = Kit.Add<UIManager>("UIManager", root);
			ui.activeMaterial = new Material { name = "active" };
			ui.inactiveMaterial = new Material { name = "inactive" };
			ui.activeColorTop = Color.white;
			ui.activeColorBottom = new Color(1f, 0.8f, 0.2f);
			ui.inactiveColorTop = new Color(0.5f, 0.5f, 0.5f);
			ui.inactiveColorBottom = new Color(0.3f, 0.3f, 0.3f);
			// Two backdrops, mainBackground0 and mainBackground1, each an inactive object with a
			// Renderer, as Backdrop makes them.
			ui.mainBackground = new[] { Backdrop("mainBackground0", ui.transform), Backdrop("mainBackground1", ui.transform) };
			Kit.Add<HUDRoot>("HUDRoot", ui.transform);

			ui.coreUI = Core();
			ui.creditsUI = Credits();
			ui.startUI = StartScreen();
			ui.pauseUI = Pause();
			ui.deathUI = Death();
			ui.shopUI = Shop();
			ui.menuUI = Menu();
			ui.beasteryUI = Beastery();
			ui.hudUI = Hud();
			ui.optionsUI = Options();
			ui.heroUI = Heroes();
			// The chest and stats screens hold only one button each, so they are built inline;
			// Kit.Fill runs on each only after its Resume or Menu button exists.
			ui.chestUI = Kit.Fill(WithButtons(Screen<ChestUI>(), ButtonType.Resume));
			ui.lookUI = Look();
			ui.tutorialUI = Tutorial();
			ui.loadingUI = Loading();
			ui.comingUpUI = ComingUp();
			ui.statsUI = Kit.Fill(WithButtons(Screen<StatsUI>(), ButtonType.Menu));
			// Kit.Fill runs on the manager last, once every screen field above has been assigned.
			return Kit.Fill(ui);
		}

		/// <summary>
		/// The object is named after the class, such as CoreUI or ShopUI, and that is the name
		/// Shell.Look prints under screens. The panel starts inactive, and Shell.Active skips an
		/// inactive object along with everything below it. Until the panel is turned on, none of
		/// its buttons can be tapped and Look leaves the screen out.
		/// </summary>
		static T Screen<T>() where T : UIMaster
		{
			T screen = Kit.Add<T>(typeof(T).Name, ui.transform);
			screen.panel = Kit.Make("panel", screen.transform).transform;
			screen.panel.gameObject.SetActive(false);
			return screen;
		}

		/// <summary>
		/// The buttons go on the panel, not the screen object, so they show and hide with it.
		/// </summary>
		static T WithButtons<T>(T screen, params ButtonType[] buttons) where T : UIMaster
		{
			foreach (ButtonType type in buttons) Button(type, screen.panel);
			return screen;
		}

		/// <summary>
		/// The object's name is the enum member's name; for example, ButtonType.MenuFromGame gives
		/// MenuFromGame. The ButtonTrigger makes Shell.IsButton true, so Find prefers this object
		/// over a non-button of the same name. Several screens add Menu, Resume, Music or Sound,
		/// and Find returns the first active match it meets.
		/// </summary>
		public static GameObject Button(ButtonType type, Transform parent)
		{
			GameObject go = Kit.Make(type.ToString(), parent);
			go.AddComponent<ButtonTrigger>().button = type;
			return go;
		}

		/// <summary>
		/// This is the same button with a UISprite added, so Shell.Look lists its sprite name once
		/// one is set.
		/// </summary>
		static UISprite SpriteButton(ButtonType type, Transform parent) => Button(type, parent).AddComponent<UISprite>();

		/// <summary>
		/// A named object with a Renderer that starts inactive, used for backgrounds and hearts;
		/// nothing in this builder turns it on.
		/// </summary>
		static Transform Backdrop(string name, Transform parent)
		{
			GameObject go = Kit.Make(name, parent);
			go.AddComponent<Renderer>();
			go.SetActive(false);
			return go.transform;
		}

		static CoreUI Core()
		{
			CoreUI core = Screen<CoreUI>();
			Transform panel = core.panel;
			Button(ButtonType.Pause, panel);
			core.normalLevelInfo = Kit.Make("normalLevelInfo", panel).transform;
			core.bossLevelInfo = Kit.Make("bossLevelInfo", panel).transform;
			core.bossHealth = Kit.Add<UIProgressBar>("bossHealth", core.bossLevelInfo);
			core.bossName = Kit.Label("bossName", core.bossLevelInfo);
			core.coinHolder = Kit.Make("coinHolder", panel).transform;
			core.coinsLabel = Kit.Label("coinsLabel", core.coinHolder, "0");
			// Five hearts with one-based names, heart1 to heart5, for indices 0 to 4, all starting
			// inactive.
			core.hearts = new Transform[5];
			for (int i = 0; i < core.hearts.Length; i++) core.hearts[i] = Backdrop("heart" + (i + 1), panel);

			// The cutscene holder hangs off the screen object rather than the panel. Shell.Look
			// shows CoreUI whenever this holder is active, even while the HUD panel is off.
			core.cutsceneHolder = Kit.Make("cutsceneHolder", core.transform).transform;
			core.cutsceneHolder.gameObject.SetActive(false);
			core.cutsceneBlack = Kit.Add<UISprite>("cutsceneBlack", core.cutsceneHolder);
			// The boss's lines show in play too, so they sit outside the HUD panel and the cutscene's holder.
			core.cutsceneTitleText = Kit.Label("cutsceneTitleText", core.transform);
			core.cutsceneChatText = Kit.Label("cutsceneChatText", core.transform);
			// The main text and the close button stay inside the holder, so `tap CloseCutscene`
			// finds the button only while the holder is active.
			core.cutsceneMainText = Kit.Label("cutsceneMainText", core.cutsceneHolder);
			Button(ButtonType.CloseCutscene, core.cutsceneHolder);
			// These two objects are named after the CutsceneObjects members None and Staircase, in
			// that order.
			core.cutsceneObjects = new[] { Kit.Make("None", core.cutsceneHolder), Kit.Make("Staircase", core.cutsceneHolder) };

			// The phone set and the tablet set of touch buttons carry the same names.
			core.navigationButtons = Kit.Make("navigationButtons", panel).transform;
			core.mainButtons = Kit.Make("mainButtons", panel).transform;
			core.navigationButtonsIpad = Kit.Make("navigationButtonsIpad", panel).transform;
			core.mainButtonsIpad = Kit.Make("mainButtonsIpad", panel).transform;
			// Left and Right are MovementButton objects, which Shell.IsButton does not count. A
			// command such as `hold Left` reaches them only through Find's fallback to the first
			// active object of that name.
			core.leftButton = Move(core.navigationButtons, true);
			core.rightButton = Move(core.navigationButtons, false);
			core.leftButtonIpad = Move(core.navigationButtonsIpad, true);
			core.rightButtonIpad = Move(core.navigationButtonsIpad, false);
			core.jumpButton = Nav(core.mainButtons, NavButtonType.Jump);
			core.attackButton = Nav(core.mainButtons, NavButtonType.Attack);
			core.specialButton = Nav(core.mainButtons, NavButtonType.Special);
			core.specialText = Kit.Label("specialText", core.mainButtons);
			core.jumpButtonIpad = Nav(core.mainButtonsIpad, NavButtonType.Jump);
			core.attackButtonIpad = Nav(core.mainButtonsIpad, NavButtonType.Attack);
			core.specialButtoniPad = Nav(core.mainButtonsIpad, NavButtonType.Special);
			// Both special labels are called specialText, so only their parents tell them apart.
			core.specialTextiPad = Kit.Label("specialText", core.mainButtonsIpad);
			return Kit.Fill(core);
		}

		/// <summary>
		/// The object is named Left or Right and its left flag is set to match, so the name and the
		/// flag always agree.
		/// </summary>
		static MovementButton Move(Transform parent, bool left)
		{
			MovementButton button = Kit.Add<MovementButton>(left ? "Left" : "Right", parent);
			button.left = left;
			return button;
		}

		/// <summary>
		/// The object is named after the NavButtonType member, for example Jump, and the same type
		/// is stored on it.
		/// </summary>
		static NavButtons Nav(Transform parent, NavButtonType type)
		{
			NavButtons button = Kit.Add<NavButtons>(type.ToString(), parent);
			button.buttonType = type;
			return button;
		}

		static CreditsUI Credits()
		{
			CreditsUI credits = WithButtons(Screen<CreditsUI>(), ButtonType.StartUI);
			Kit.Label("credits", credits.panel, "Made by the developers of this game");
			return credits;
		}

		static StartUI StartScreen()
		{
			StartUI start = WithButtons(Screen<StartUI>(), ButtonType.Start, ButtonType.Options, ButtonType.CreditsUI,
				ButtonType.Twitter, ButtonType.Facebook, ButtonType.MoreGames, ButtonType.GameCenter);
			// The background is a Backdrop on the screen object, outside the panel, next to the
			// seven buttons that sit on the panel.
			start.background = Backdrop("background", start.transform);
			return start;
		}

		static PauseUI Pause()
		{
			// Resume also appears on the chest and look screens, so which one a tap reaches
			// depends on which panel is active.
			PauseUI pause = WithButtons(Screen<PauseUI>(), ButtonType.Resume, ButtonType.Restart, ButtonType.MenuFromGame);
			pause.musicButton = SpriteButton(ButtonType.Music, pause.panel);
			pause.soundButton = SpriteButton(ButtonType.Sound, pause.panel);
			return pause;
		}

		static DeathUI Death()
		{
			DeathUI death = Screen<DeathUI>();
			// Only the next-level and menu buttons are kept as fields; the shop button is reached
			// by its name, ShopFromComplete.
			death.nextLevelButton = Button(ButtonType.NextLevel, death.panel).transform;
			death.menuLevelButton = Button(ButtonType.CompleteMenu, death.panel).transform;
			Button(ButtonType.ShopFromComplete, death.panel);
			death.normalHolder = Kit.Make("normalHolder", death.panel).transform;
			death.subNormalHolder = Kit.Make("subNormalHolder", death.normalHolder).transform;
			death.bossHolder = Kit.Make("bossHolder", death.panel).transform;
			death.bossName = Kit.Label("bossName", death.bossHolder);
			death.bossDesc = Kit.Label("bossDesc", death.bossHolder);
			death.foundMenu = Kit.Make("foundMenu", death.panel).transform;
			death.itemName = Kit.Label("itemName", death.foundMenu);
			death.itemIcon = Kit.Add<UISprite>("itemIcon", death.foundMenu);
			// The hints are loose strings. bossNames and bossDescs are parallel arrays with two
			// entries each: index 0 is Skeleton King and index 1 is Zombie Chief, worded as in
			// their beastery entries.
			death.hints = new[] { "Jump twice to reach high places.", "A thief who stands still can sneak past demons.", "Keys open locked doors." };
			death.bossNames = new[] { "Skeleton King", "Zombie Chief" };
			death.bossDescs = new[] { "He raises the dead of the Grasslands.", "He throws barrels across the Desert." };
			return Kit.Fill(death);
		}

		static ShopUI Shop()
		{
			ShopUI shop = WithButtons(Screen<ShopUI>(), ButtonType.Menu);
			Transform panel = shop.panel;
			shop.background = Backdrop("background", shop.transform);
			shop.holder = Kit.Make("holder", panel).transform;
			// The main shop button carries both a ButtonTrigger and a UIButton. While
			// UIButton.isEnabled is false, Shell.Touch reports it as disabled and sends nothing.
			GameObject main = Button(ButtonType.MainShopButton, panel);
			shop.button = main.AddComponent<UIButton>();
			shop.buttonText = Kit.Label("buttonText", main.transform);
			shop.activeCostHolder = Kit.Make("activeCostHolder", panel).transform;
			shop.activeCost = Kit.Label("activeCost", shop.activeCostHolder);

			(shop.slot1Background, shop.slot1, shop.slot1Icon, shop.slot1EmptyText, shop.slot1Select) = Slot(ButtonType.SlotButton1, "slot1", panel);
			(shop.slot2Background, shop.slot2, shop.slot2Icon, shop.slot2EmptyText, shop.slot2Select) = Slot(ButtonType.SlotButton2, "slot2", panel);
			shop.tooExpensiveText = Kit.Label("tooExpensiveText", panel, "You need more coins.").transform;
			shop.equippedText = Kit.Label("equippedText", panel, "Equipped").transform;

			// The panel prefab's ShopPanel makes Shell.IsButton true, and its UIButton lets
			// isEnabled gate taps on it.
			GameObject panelPrefab = Kit.Prefab("ShopPanel");
			ShopPanel shopPanel = panelPrefab.AddComponent<ShopPanel>();
			shopPanel.shopBackground = panelPrefab.AddComponent<UIButton>();
			shopPanel.shopLockedText = Kit.Label("shopLockedText", panelPrefab.transform, "Locked").transform;
			shopPanel.shopComingSoonText = Kit.Label("shopComingSoonText", panelPrefab.transform, "Coming soon").transform;
			shopPanel.shopOwned = Kit.Label("shopOwned", panelPrefab.transform, "Owned").transform;
			shop.shopPanel = Kit.Fill(shopPanel);

			Transform items = Kit.Make("items", shop.transform).transform;
			// The arguments after value go to purchasable, cost, zone and level in that order.
			// launched defaults to true, so the Lantern is the only item that passes false; the
			// Heart Charm and the Lantern are the ones not purchasable, at cost 0.
			shop.shopObjects = new[]
			{
				Item(items, "ShopCoinPurse", "Coin Purse", "Keep your coins when you fall or leave a level.", ObjectEffect.ProtectCoins, 1, true, 100, 0, 0),
				Item(items, "ShopBoots", "Swift Boots", "Walk faster.", ObjectEffect.IncreaseSpeed, 1, true, 200, 0, 0),
				Item(items, "ShopGemCharm", "Gem Charm", "Demons drop better gems.", ObjectEffect.IncreaseGemChance, 30, true, 300, 0, 0),
				Item(items, "ShopHeartCharm", "Heart Charm", "Demons drop more hearts.", ObjectEffect.IncreaseHeartChance, 50, false, 0, 1, 1),
				Item(items, "ShopLantern", "Lantern", "Shows secret passages.", ObjectEffect.HighlightSecretPassage, 1, false, 0, 2, 11, false),
			};
			return Kit.Fill(shop);
		}

		/// <summary>An equipment slot's button: its background, icon holder and icon, empty text and select mark.</summary>
		static (UISprite, Transform, UISprite, Transform, Transform) Slot(ButtonType type, string name, Transform parent)
		{
			GameObject slot = Button(type, parent);
			Transform holder = Kit.Make(name, slot.transform).transform;
			// The button object itself takes the background sprite, and the icon sits under a
			// holder named after the slot. The tuple order matches the assignment in Shop:
			// background, holder, icon, empty text, select.
			return (slot.AddComponent<UISprite>(), holder, Kit.Add<UISprite>(name + "Icon", holder),
				Kit.Label(name + "EmptyText", slot.transform, "Empty").transform, Kit.Make(name + "Select", slot.transform).transform);
		}

		static ShopObject Item(Transform parent, string id, string name, string desc, ObjectEffect effect, int value,
			bool purchasable, int cost, int zone, int level, bool launched = true)
		{
			// The id names the object and also forms the icon name; for example, ShopBoots gives
			// ShopBootsIcon.
			ShopObject item = Kit.Add<ShopObject>(id, parent);
			item.id = id;
			item.objectName = name;
			item.objectDesc = desc;
			item.uiIcon = id + "Icon";
			item.objectEffect = effect;
			item.objectValue = value;
			item.purchasable = purchasable;
			item.cost = cost;
			item.zone = zone;
			item.level = level;
			item.launched = launched;
			return item;
		}

		static MenuUI Menu()
		{
			MenuUI menu = Screen<MenuUI>();
			Transform panel = menu.panel;
			menu.mainMenu = Kit.Make("mainMenu", panel).transform;
			// Nine buttons go on mainMenu in this order; Rate is added after them and kept as a
			// field.
			foreach (ButtonType type in new[] { ButtonType.MenuZone1, ButtonType.MenuZone2, ButtonType.MenuZone3, ButtonType.Shop,
				ButtonType.Beastery, ButtonType.HeroUI, ButtonType.Stats, ButtonType.Options, ButtonType.StartMenu })
				Button(type, menu.mainMenu);
			menu.rateButton = Button(ButtonType.Rate, menu.mainMenu).transform;
			menu.subMenuHolder = Kit.Make("subMenuHolder", panel).transform;
			menu.zoneTitle = Kit.Label("zoneTitle", menu.subMenuHolder);
			// The back button uses ButtonType.Menu, the same name as the Menu buttons on other
			// screens, and carries a UIButton so Shell.Touch can refuse it while disabled.
			menu.backButton = Button(ButtonType.Menu, menu.subMenuHolder).AddComponent<UIButton>();
			menu.menu1 = Kit.Make("menu1", menu.subMenuHolder).transform;
			menu.menu2 = Kit.Make("menu2", menu.subMenuHolder).transform;
			menu.menu3 = Kit.Make("menu3", menu.subMenuHolder).transform;
			menu.backgroundSprite = Kit.Add<UISprite>("backgroundSprite", menu.subMenuHolder);
			menu.coinBackgroundSprite = Kit.Add<UISprite>("coinBackgroundSprite", panel);
			menu.coinLabel = Kit.Label("coinLabel", panel);
			menu.menuMainBackground = Backdrop("menuMainBackground", menu.transform);
			menu.menu1Background = Backdrop("menu1Background", menu.transform);
			menu.menu2Background = Backdrop("menu2Background", menu.transform);
			menu.menu3Background = Backdrop("menu3Background", menu.transform);

			GameObject levelButton = Kit.Prefab("LevelButton");
			LevelButtonTrigger trigger = levelButton.AddComponent<LevelButtonTrigger>();
			trigger.levelButton = levelButton.AddComponent<UIButton>();
			// Kit.Fill(trigger) runs before the boss label is made, because nothing else in this
			// method sets trigger.bossIcon, which the label uses as its parent.
			menu.menuButtonZone1 = Kit.Fill(trigger).transform;
			// The boss level's button shows an icon in place of its number.
			Kit.Label("bossLabel", trigger.bossIcon, "Boss");
			return Kit.Fill(menu);
		}

		static BeasteryUI Beastery()
		{
			// Left, right and Menu buttons sit on the panel, while the beasts go under a separate
			// holder on the screen object.
			BeasteryUI beastery = WithButtons(Screen<BeasteryUI>(), ButtonType.BeasteryLeft, ButtonType.BeasteryRight, ButtonType.Menu);
			beastery.background = Backdrop("background", beastery.transform);
			beastery.character = Kit.Make("character", beastery.panel).transform;
			beastery.comingSoonText = Kit.Label("comingSoonText", beastery.panel, "Coming soon").transform;
			beastery.inactiveColor = new Color(0.1f, 0.1f, 0.1f);
			Transform beasts = Kit.Make("beasts", beastery.transform).transform;
			// Eight beasts, each with its own icon prefab; height is 2 for the two bosses and
			// between 0.8 and 1.2 for the rest.
			beastery.beasts = new[]
			{
				Beast(beasts, "skeleton", "Skeleton", "Rattling bones that guard the Grasslands.", "Sword swipe", 1f),
				Beast(beasts, "bat", "Bat", "Flits through the caves.", "Flight", 0.8f),
				Beast(beasts, "boar", "Boar", "Charges at anything that moves.", "Charge", 1f),
				Beast(beasts, "slime", "Slime", "Bounces over its prey.", "Jump", 0.8f),
				Beast(beasts, "skeletonarcher", "Skeleton Archer", "Shoots from afar.", "Arrows", 1f),
				Beast(beasts, "skeletongrunt", "Skeleton Grunt", "Summoned to fight for its king.", "Sword swipe", 1.2f),
				Beast(beasts, "skeletonking", "Skeleton King", "He raises the dead of the Grasslands.", "Summoning, energy bolts", 2f),
				Beast(beasts, "zombiechief", "Zombie Chief", "He throws barrels across the Desert.", "Barrel throws", 2f),
			};
			return Kit.Fill(beastery, "activeCharacter");
		}

		static EnemyData Beast(Transform parent, string id, string name, string desc, string ability, float height)
		{
			EnemyData beast = Kit.Add<EnemyData>(id, parent);
			beast.enemyID = id;
			beast.enemyName = name;
			beast.enemyDesc = desc;
			beast.enemyAbility = ability;
			beast.enemyHeight = height;
			// The icon prefab's name is built from the id (bat gives batIcon), and the UIIcon
			// lists one Renderer child named model.
			GameObject icon = Kit.Prefab(id + "Icon");
			icon.AddComponent<UIIcon>().renderers = new[] { Kit.Add<Renderer>("model", icon.transform) };
			beast.enemyUIIcon = icon.transform;
			return beast;
		}

		static HudTextUI Hud()
		{
			HudTextUI hud = Screen<HudTextUI>();
			// The score and gem texts are prefabs with a HUDText, and Shell.Look lists the Showing
			// entries of any active HUDText.
			GameObject score = Kit.Prefab("ScoreHudText");
			score.AddComponent<HUDText>();
			hud.scoreHudText = score.transform;
			GameObject gem = Kit.Prefab("GemHudText");
			gem.AddComponent<HUDText>();
			hud.gemHudText = gem.transform;
			GameObject house = Kit.Prefab("HouseHudText");
			// The house text prefab gets Kit.Fill only after its HouseHudText is added.
			hud.houseHudText = Kit.Fill(house.AddComponent<HouseHudText>()).transform;
			return Kit.Fill(hud);
		}

		static OptionsUI Options()
		{
			OptionsUI options = WithButtons(Screen<OptionsUI>(), ButtonType.Menu);
			options.background = Backdrop("background", options.transform);
			options.optionsHolder = Kit.Make("optionsHolder", options.panel).transform;
			// Music and Sound appear twice here, under optionsHolder and optionsHolderAndroid.
			// When both holders are active, Find returns whichever it reaches first.
			options.musicButton = SpriteButton(ButtonType.Music, options.optionsHolder);
			options.soundButton = SpriteButton(ButtonType.Sound, options.optionsHolder);
			options.optionsHolderAndroid = Kit.Make("optionsHolderAndroid", options.panel).transform;
			options.musicButtonAndroid = SpriteButton(ButtonType.Music, options.optionsHolderAndroid);
			options.soundButtonAndroid = SpriteButton(ButtonType.Sound, options.optionsHolderAndroid);
			return options;
		}

		static HeroUI Heroes()
		{
			HeroUI heroes = WithButtons(Screen<HeroUI>(), ButtonType.HeroUILeft, ButtonType.HeroUIRight, ButtonType.Menu);
			heroes.background = Backdrop("background", heroes.transform);
			heroes.character = Kit.Make("character", heroes.panel).transform;
			heroes.heros = Kit.Characters();
			return Kit.Fill(heroes, "activeCharacter");
		}

		static LookUI Look()
		{
			LookUI look = WithButtons(Screen<LookUI>(), ButtonType.Resume);
			// Eight names with eight descriptions at matching indices. Teleporter appears twice
			// with different descriptions, so entries are told apart by index, not by name.
			look.lookNames = new[] { "Barrel", "Door", "Locked Door", "Teleporter", "Teleporter", "Barrel Exploder", "Button", "Summoning Circle" };
			look.lookDescs = new[]
			{
				"A warrior can carry it.",
				"It opens somewhere else.",
				"It needs a key.",
				"Something already stands on the other side.",
				"A mage can teleport from here.",
				"A barrel set down here explodes.",
				"Something heavy set on it holds it down.",
				"A druid can summon here.",
			};
			// One object per name, look0 to look7. The array is sized from lookNames, so all three
			// arrays stay the same length.
			look.lookObjects = new Transform[look.lookNames.Length];
			for (int i = 0; i < look.lookObjects.Length; i++) look.lookObjects[i] = Kit.Make("look" + i, look.panel).transform;
			return Kit.Fill(look);
		}

		static TutorialUI Tutorial()
		{
			TutorialUI tutorial = Screen<TutorialUI>();
			Transform movement = Kit.Make("Movement", tutorial.panel).transform;
			// The hint label starts at alpha 0, and Shell.Look skips widgets at 0.01 or below, so
			// this text stays out of look until its alpha is raised.
			Kit.Label("text", movement, "Hold left or right to walk.").alpha = 0;
			// The movement message is the only entry in tutorialMessage.
			tutorial.tutorialMessage = new[] { movement };
			return tutorial;
		}

		static LoadingUI Loading()
		{
			LoadingUI loading = Screen<LoadingUI>();
			loading.loadingText = Kit.Label("loadingText", loading.panel, "Loading...");
			return Kit.Fill(loading);
		}

		/// <summary>
		/// Like the credits, start, pause, options and tutorial builders, this one returns its
		/// screen without calling Kit.Fill.
		/// </summary>
		static CominUpUI ComingUp()
		{
			CominUpUI comingUp = WithButtons(Screen<CominUpUI>(), ButtonType.Menu);
			Kit.Label("comingUpText", comingUp.panel, "Coming up: Mount Gloom");
			return comingUp;
		}
	}
}
