// The two scenes that the scripts load, built in code the way the engine's scene files would set them
// up. Art is blank: sprites and clips are empty placeholders with a name.
using System;
using System.Collections.Generic;
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;
using Panel = LANRIDOR.GameManager.Panel;
using GameState = LANRIDOR.GameManager.GameState;

/// <summary>
/// Each build method runs inside Engine.Load while Awake is held back, so fields set after
/// AddComponent are in place before any Awake runs.
/// </summary>
public static class Scenes
{
	/// <summary>A fresh run with the scenes in build order: 0 menu, 1 game; the menu is loaded and awake, no frame has run.</summary>
	public static void Start() => Engine.Start(("menu", Menu), ("game", Game));

	/// <summary>
	/// Panel indices follow list order (Shop 0, Menu 1, SelectMode 2), so the play button lands in
	/// the Menu panel. The panels must be assigned before Clicker reads them.
	/// </summary>
	static void Menu()
	{
		GameManager gm = Common("menu", out _);
		gm.panels = new List<Panel> { Shop(gm), Panel(gm, GameState.Menu), Panel(gm, GameState.SelectMode) };
		Clicker("PlayButton", "ButtonNextPanel", gm, 1);

		Cheats cheats = Add<Cheats>("Cheats");
		cheats.collectLogs = true;
		// The cheats panel starts inactive under Cheats, and a click on CheatsButton opens it.
		cheats.cheatsPanel = Make("CheatsPanel", cheats.gameObject, false);
		cheats.logPanels = new[] { Make("LogPanel", cheats.cheatsPanel) };
		cheats.logText = Add<Text>("Log", cheats.logPanels[0]);
		cheats.enableCheatsPanelButton = Add<Image>("CheatsButton", cheats.gameObject);
		cheats.enableCheatsPanelButton.gameObject.AddComponent<Button>().onClick.AddListener(() => cheats.OpenPanel(true));

		// Makes one Text per CounterType value, named after it: Scores, Crystals and Xp.
		foreach (CounterType type in Enum.GetValues<CounterType>())
			Add<Text>(type.ToString()).gameObject.AddComponent<CounterUpdater>().counterType = type;

		DailyReward daily = Add<DailyReward>("DailyReward");
		daily.dayImages = new Image[3];
		for (int i = 0; i < daily.dayImages.Length; i++)
			(daily.dayImages[i] = Add<Image>("Day" + (i + 1), daily.gameObject)).sprite = new Sprite { name = "day" + (i + 1) };
		daily.todayImage = Add<Image>("Today", daily.gameObject);
	}

	static void Game()
	{
		GameManager gm = Common("game", out UIController ui);
		// These are created inactive, so FindObjectOfType passes them by until something activates
		// them.
		gm.otherCamera = Add<Camera>("OtherCamera", null, false);
		gm.backgroundCamImage = Add<RawImage>("Background", null, false);
		gm.deathsongPlayer = new AudioClip { name = "deathsong" };

		Player player = Add<Player>("Player");
		// The player stands at (40, 0, 25) and the map camera at (0, 80, 0), so
		// MapController.OnOpen moves that camera to (40, 80, 25).
		player.transform.position = new Vector3(40, 0, 25);
		ui.statsLayout = Add<LayoutGroup>("Stats", ui.gameObject);
		StatBar bar = Add<StatBar>("HealthBar", ui.statsLayout.gameObject);
		bar.image = bar.gameObject.AddComponent<Image>();
		// With its Button disabled, a click command on HealthBar prints that it can't be clicked.
		bar.gameObject.AddComponent<Button>().enabled = false;
		Health health = player.gameObject.AddComponent<Health>();
		health.maxValue = 100;
		// Set after AddComponent but before Health's deferred Awake, which then fills the bar: 100
		// / 100 gives fill 1.
		health.statBar = bar;
		player.gameObject.AddComponent<MakeChildAbility>();
		ui.metersText = Add<Text>("Meters", ui.gameObject);
		ui.killedText = Add<Text>("Killed", ui.gameObject);
		ui.spawnedText = Add<Text>("Spawned", ui.gameObject);
		ui.totalText = Add<Text>("Total", ui.gameObject);
		ui.mapController = Add<MapController>("MapController", ui.gameObject);
		ui.mapController.mapCamera = Add<Camera>("MapCamera", ui.mapController.gameObject);
		ui.mapController.mapCamera.transform.position = new Vector3(0, 80, 0);

		Panel win = Panel(gm, GameState.Win), map = Panel(gm, GameState.Map);
		map.useMainCam = false;
		// Indices run Tutorial 0, Game 1, Pause 2, Shop 3, Win 4, Lose 5, Map 6; the
		// TutorialButton below goes to panel 0.
		gm.panels = new List<Panel> { Panel(gm, GameState.Tutorial), Panel(gm, GameState.Game), Panel(gm, GameState.Pause), Shop(gm), win, Panel(gm, GameState.Lose), map };
		gm.starsEnabled = new GameObject[3];
		gm.starsDisabled = new GameObject[3];
		// The stars hang under the inactive Win panel. Star objects become active in the hierarchy
		// along with it, while NoStar objects stay inactive until activated themselves.
		for (int i = 0; i < 3; i++)
		{
			gm.starsEnabled[i] = Make("Star" + (i + 1), win.gameObjects[0]);
			gm.starsDisabled[i] = Make("NoStar" + (i + 1), win.gameObjects[0], false);
		}
		Clicker("TutorialButton", "ExitTutorial", gm, 0);

		Mission mission = Add<Mission>("Mission");
		// Mission.Progress moves from the first task to the second once 500 meters are counted.
		// The kills task, being last, stays current.
		mission.tasks = new[] { new Mission.Task { type = "meters", target = 500 }, new Mission.Task { type = "kills", target = 10 } };
		Add<MissionManager>("MissionManager");
		Add<RecordsCounter>("RecordsCounter");
		gm.mapMarksContainer = Make("MapMarks").transform;
		Add<Billboard>("Mark", gm.mapMarksContainer.gameObject).transform.position = new Vector3(0, 0, 30);
	}

	/// <summary>What both scenes have: camera, ads, interface type, UI and the GameManager with its own panels and music.</summary>
	static GameManager Common(string scene, out UIController ui)
	{
		Camera cam = Add<Camera>("MainCamera");
		cam.gameObject.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 10, -10);
		// Keys and values pair by index: GetDelay("reward1") gives 25, and a key not listed gives
		// 0.
		GBNHZinit ads = Add<GBNHZinit>("GBNHZinit");
		ads.keys = new[] { "amazon", "reward1", "reward2" };
		ads.values = new[] { 500f, 25f, 50f };
		Add<InterfaceChanger>("InterfaceChanger").interfaceType = InterfaceTypes.Standard;
		ui = Add<UIController>("UIController");
		ui.moneyText = Add<Text>("Money", ui.gameObject);

		GameManager gm = Add<GameManager>("GameManager");
		gm.balanceSheetSerialized = "local-balance";
		gm.cameraMain = cam;
		gm.loadingPanel = Make("Loading", gm.gameObject, false);
		gm.noMoneyPanel = Make("NoMoney", gm.gameObject, false);
		gm.infoText = Add<Text>("Info", gm.gameObject);
		gm.music = new[] { new AudioClip { name = scene + "-music" } };
		return gm;
	}

	/// <summary>
	/// Makes one inactive object named after the state, under the GameManager: GameState.Win gives
	/// "Win". The interface type defaults to Any.
	/// </summary>
	static Panel Panel(GameManager gm, GameState state, InterfaceTypes type = InterfaceTypes.Any) =>
		new Panel { state = state, interfaceType = type, gameObjects = new[] { Make(state.ToString(), gm.gameObject, false) } };

	static Panel Shop(GameManager gm)
	{
		// The shop panel is marked for the Standard interface type in both scenes.
		Panel panel = Panel(gm, GameState.Shop, InterfaceTypes.Standard);
		ShopController shop = panel.gameObjects[0].AddComponent<ShopController>();
		shop.items = new[] { Item("Item1", 100, panel), Item("Item2", 300, panel) };
		return panel;
	}

	static ShopController.Item Item(string name, int price, Panel shop) =>
		new ShopController.Item { price = price, button = Add<Button>(name, shop.gameObjects[0]) };

	/// <summary>A button in the given panel whose ClickBehaviour sends the function to the GameManager.</summary>
	static void Clicker(string name, string function, GameManager gm, int panel)
	{
		// The panel index must already exist in gm.panels, or the list indexer throws.
		ClickBehaviour click = Add<ClickBehaviour>(name, gm.panels[panel].gameObjects[0]);
		click.clickObject = gm.gameObject;
		click.clickFunction = function;
		click.gameObject.AddComponent<Button>().onClick.AddListener(click.PerformClick);
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		// The parent is set first, then activity. SetActive(true) during a scene build awakes
		// nothing, since Load awakes the built scripts afterwards.
		go.transform.parent = parent?.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Every component gets its own new object, and AddComponent names the component after that
	/// object.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
		Make(name, parent, active).AddComponent<T>();
}
