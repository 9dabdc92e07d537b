/*
 * Drives the game through text commands given to Host.Run ("frames N", "call", "set", "click") and
 * then checks game state, time scale, PlayerPrefs, UI texts and captured log lines. The
 * constructor sets the cheat flag, starts a fresh run and subscribes to log messages, in that
 * order. The helpers look up scene objects by name, so every check depends on those names
 * existing. A scene load takes effect only when frames run, so each test runs frames after
 * LoadScene before it asserts anything. Test parallelization is off because the engine, prefs and
 * managers are static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANRIDOR;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using GameState = LANRIDOR.GameManager.GameState;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the example does (its scenes, its commands, frames of 1/60 s) from a fresh run.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Holds the condition text of each message raised after this instance subscribed, in arrival
	/// order; the pause test filters it down to the ad and analytics lines.
	/// </summary>
	readonly List<string> logs = new List<string>();

	public GameTests()
	{
		// Set before the run starts; the cheats test later clears it and expects both
		// Cheats.Instance and the object named Cheats to be gone.
		CoolTool.cheats = true;
		// Builds the first scene at once, so GameManager.Instance and its loading panel already
		// exist before any frame runs.
		Scenes.Start();
		// Subscribing after Scenes.Start means messages logged while the first scene is built are
		// not in logs.
		Application.logMessageReceived += (condition, stackTrace, type) => logs.Add(condition);
	}

	static GameManager Gm => GameManager.Instance;
	/// <summary>
	/// First throws when no object has the name, and when names repeat the first match in
	/// Engine.Objects wins.
	/// </summary>
	static GameObject Obj(string name) => Engine.Objects.First(o => o.name == name);
	static T Get<T>(string name) => Obj(name).GetComponent<T>();
	/// <summary>
	/// Returns the texts in the order the names are given, which is the order the assertions
	/// compare against.
	/// </summary>
	static string[] Texts(params string[] names) => names.Select(n => Get<Text>(n).text).ToArray();
	static string Scene => SceneManager.GetActiveScene().name;

	static void Run(params string[] lines)
	{
		// Lines run one after another, so a "frames" line placed after a call lets that call's
		// scene load take effect.
		foreach (string line in lines) Host.Run(line);
	}

	static void ToGame()
	{
		// A stored tutorialShown of 1 makes the game scene open straight in Game; without it the
		// first load shows the tutorial.
		PlayerPrefs.SetInt("tutorialShown", 1);
		SceneManager.LoadScene("game");
		// One frame applies the pending load; the game tests run a second before they check state.
		Run("frames 2");
	}

	[Fact]
	public void MenuWaitsForAdsThenShowsStoredMoney()
	{
		// The loading panel is up until the first frame has run.
		Assert.True(Gm.loadingPanel.activeSelf);
		Run("frames 1");
		Assert.False(Gm.loadingPanel.activeSelf);
		Assert.Equal((GameState.Menu, 500), (Gm.state, Gm.paidVersionStartMoney));

		PlayerPrefs.SetInt("scores", 70);
		SceneManager.LoadScene(0);
		// Reloads the menu with 70 stored; in angry-animal mode the panel list holds only Shop and
		// then Menu.
		Run("frames 1", "call GameManager SetAngryAnimal true", "frames 1");
		Assert.Equal("70", Get<Text>("Money").text);
		Assert.Equal(new[] { GameState.Shop, GameState.Menu }, Gm.panels.Select(p => p.state));
	}

	[Fact]
	public void PanelsStepPastSameStateAndTheLastLoadsTheGame()
	{
		Run("frames 1");
		// A second Menu panel at index 1 checks that the previous button steps past a panel of the
		// current state and lands on Shop.
		Gm.panels.Insert(1, new GameManager.Panel { state = GameState.Menu, gameObjects = new GameObject[0] });
		Run("call GameManager ButtonPrevPanel");
		Assert.Equal(GameState.Shop, Gm.state);
		Run("call GameManager ButtonNextPanel", "call GameManager ButtonNextPanel");
		Assert.Equal(GameState.SelectMode, Gm.state);
		Run("call GameManager ButtonSelectMode false");
		Assert.Equal(0, PlayerPrefs.GetInt("MissionsMode"));
		Run("call GameManager ButtonSelectMode true");
		Assert.Equal(1, PlayerPrefs.GetInt("MissionsMode"));
		Assert.True(Gm.loadingPanel.activeSelf);
		Run("frames 1");
		Assert.Equal("game", Scene);
	}

	[Fact]
	public void FirstPlayShowsTheTutorialOnce()
	{
		SceneManager.LoadScene("game");
		Run("frames 2");
		// The first game load pauses time for the tutorial and records it as shown.
		Assert.Equal((GameState.Tutorial, 0f, 1), (Gm.state, Time.timeScale, PlayerPrefs.GetInt("tutorialShown")));
		Run("click TutorialButton");
		Assert.Equal((GameState.Game, 1f), (Gm.state, Time.timeScale));
		SceneManager.LoadScene("game");
		Run("frames 2");
		Assert.Equal(GameState.Game, Gm.state);
	}

	[Fact]
	public void PauseShopAndMapButtons()
	{
		ToGame();
		Run("call GameManager ButtonPause true");
		Assert.Equal((GameState.Pause, 0f), (Gm.state, Time.timeScale));
		Run("call GameManager ButtonPause false", "call GameManager ButtonShop true");
		Assert.Equal((GameState.Shop, 0f), (Gm.state, Time.timeScale));
		Run("call GameManager ButtonShop false", "call GameManager ButtonMap true");
		Assert.Equal((GameState.Map, 0f), (Gm.state, Time.timeScale));
		// Opening the map puts its camera at (40, 80, 25), turns the main camera off and gives the
		// background a texture.
		Assert.Equal(new Vector3(40, 80, 25), Get<Camera>("MapCamera").transform.position);
		Assert.Equal((false, true, true), (Obj("MainCamera").activeSelf, Obj("OtherCamera").activeSelf, Obj("Background").activeSelf));
		Assert.NotNull(Get<RawImage>("Background").texture);
		Run("call GameManager ButtonMap false");
		Assert.Equal((GameState.Game, 1f, true), (Gm.state, Time.timeScale, Obj("MainCamera").activeSelf));
		Assert.Equal(new[] { "Ads: show pause", "Analytics: Tap Resume PW", "Ads: show shop", "Ads: show entermap", "Analytics: Enter Map", "Analytics: Close Map" },
			logs.Where(l => l.StartsWith("Ads: show") || l.StartsWith("Analytics")));
	}

	[Fact]
	public void PanelsOfAnotherInterfaceTypeStayHidden()
	{
		Run("frames 1");
		// With the alternative interface type set, the Shop panel stays hidden while Menu still
		// shows.
		InterfaceChanger.Instance.interfaceType = InterfaceTypes.Alternative;
		Gm.SetGameState(GameState.Shop);
		Assert.False(Obj("Shop").activeSelf);
		Gm.SetGameState(GameState.Menu);
		Assert.True(Obj("Menu").activeSelf);
	}

	[Fact]
	public void MoneyIsAddedSpentAndRewarded()
	{
		Run("frames 1", "call GameManager AddMoney 150");
		// 150 does not cover 151, so the purchase fails and the no-money panel appears.
		Assert.False(Gm.Buy(151));
		Assert.Equal((150, "150", true), (PlayerPrefs.GetInt("scores"), Get<Text>("Money").text, Obj("NoMoney").activeSelf));
		Run("call GameManager ButtonPrevPanel", "click Item1");
		// Item1 costs 100 here: 150 minus 100 leaves 50, and the bought item's button is disabled.
		Assert.Equal((50, "50", false), (PlayerPrefs.GetInt("scores"), Get<Text>("Money").text, Get<Button>("Item1").interactable));
		SceneManager.LoadScene(0);
		Run("frames 2");
		// The purchase survives a menu reload; Item2 is still for sale.
		Assert.Equal((false, true), (Get<Button>("Item1").interactable, Get<Button>("Item2").interactable));
		Run("call GameManager FreeMoneyReward 1", "call GameManager NoMoneyReward 2");
		// Together the two rewards raise the stored 50 to 125.
		Assert.Equal(125, PlayerPrefs.GetInt("scores"));
	}

	[Fact]
	public void WinGivesStarsAndKeepsTheLevelsBest()
	{
		ToGame();
		PlayerPrefs.SetInt("currentLevel", 2);
		// Each tuple is score, stars shown, best stars kept: 199 gives 1, 200 gives 2, 100 shows 1
		// but keeps 2, 300 gives 3.
		foreach ((int score, int stars, int kept) in new[] { (199, 1, 1), (200, 2, 2), (100, 1, 2), (300, 3, 3) })
		{
			Run("set GameManager ScoresOnCurrentLevel " + score, "call GameManager Win");
			Assert.Equal((GameState.Win, 0f, kept), (Gm.state, Time.timeScale, PlayerPrefs.GetInt("levelStars2")));
			for (int i = 0; i < 3; i++)
				Assert.Equal((i < stars, i >= stars), (Gm.starsEnabled[i].activeSelf, Gm.starsDisabled[i].activeSelf));
		}
		// Each win adds its score: 199 + 200 + 100 + 300 = 799.
		Assert.Equal(799, PlayerPrefs.GetInt("scores"));
	}

	[Fact]
	public void LoseStopsTimeAndCreditsTheRunInAngryAnimalMode()
	{
		ToGame();
		Run("call GameManager Lose");
		// Outside angry-animal mode the total text stays empty.
		Assert.Equal((GameState.Lose, 0f, ""), (Gm.state, Time.timeScale, Get<Text>("Total").text));
		Assert.Contains("Plays deathsong", logs);
		Run("call GameManager SetAngryAnimal true", "set RecordsCounter meters 101", "set RecordsCounter killedReward 30.9",
			"set RecordsCounter killedAnimals 4", "set RecordsCounter spawnedAnimals 3", "call GameManager Lose");
		// With 101 meters, reward 30.9, 4 killed and 3 spawned, the total shown is 87, and the
		// same 87 is added to scores.
		Assert.Equal(new[] { "101", "4", "3", "87" }, Texts("Meters", "Killed", "Spawned", "Total"));
		Assert.Equal(87, PlayerPrefs.GetInt("scores"));
	}

	[Fact]
	public void NextLevelRestartAndMainMenu()
	{
		ToGame();
		PlayerPrefs.SetInt("levelMax", 2);
		PlayerPrefs.SetInt("currentLevel", 1);
		// With levelMax 2 the second press from level 1 does not go past 2.
		Run("call GameManager ButtonNextLevel", "call GameManager ButtonNextLevel");
		Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));

		Mission.Progress("meters", 600);
		GameManager before = Gm;
		Run("set Player childrenMade 3", "call GameManager ButtonPause true", "call GameManager ButtonRestart");
		// Restart resets the mission task and progress, the player's children and the time scale
		// before the reload happens.
		Assert.Equal((0, 0, 0, 1f), (Mission.Instance.currentTask, Mission.Instance.tasks[0].progress, Player.Instance.GetAbility<MakeChildAbility>().childrenMade, Time.timeScale));
		Run("frames 1");
		// After the frame the earlier manager tests false, as the reload destroyed it.
		Assert.False(before);
		Assert.Equal("game", Scene);

		Run("call GameManager ButtonPause true", "call GameManager ButtonMainMenu", "frames 1");
		Assert.Equal(("menu", 1f), (Scene, Time.timeScale));
	}

	[Fact]
	public void ResurrectRestoresHealthAndPlay()
	{
		ToGame();
		Run("set Player Value 0", "call GameManager Lose", "call GameManager Resurrect");
		// Resurrect brings health back to 100 and fills the health bar.
		Assert.Equal((GameState.Game, 1f, 100f, 1f), (Gm.state, Time.timeScale, Player.Instance.GetAbility<Health>().Value, Get<Image>("HealthBar").fillAmount));
	}

	[Fact]
	public void InfoStaysThreeSecondsThenFadesOverOne()
	{
		Text info = Get<Text>("Info");
		// At 1/60 s a frame, 170 frames is about 2.83 s, so the info text is still fully opaque.
		Run("frames 1", "call GameManager ShowInfo Hello there", "frames 170");
		Assert.Equal(("Hello there", 1f), (info.text, info.color.a));
		Run("frames 40");
		// 210 frames is 3.5 s, halfway through the one-second fade, so alpha lies near 0.5.
		Assert.InRange(info.color.a, 0.3f, 0.7f);
		Run("frames 40");
		// 250 frames is about 4.17 s, past the end of the fade.
		Assert.Equal(0f, info.color.a);
	}

	[Fact]
	public void CheatsUnlockByAlternatingTapsAndLogWhatIsSwitchedOn()
	{
		Run("frames 1");
		// Ten taps on the same side do not unlock the cheats.
		for (int i = 0; i < 10; i++) Run("call GameManager TapEnableCheats true");
		Assert.False(Obj("Cheats").activeSelf);
		// Nine taps that alternate, starting with false, unlock them.
		for (int i = 0; i < 9; i++) Run("call GameManager TapEnableCheats " + (i % 2 == 1));
		Assert.True(Obj("Cheats").activeSelf);
		Run("click CheatsButton");
		Assert.Equal((0f, true), (Time.timeScale, Obj("CheatsPanel").activeSelf));
		Run("call Cheats OpenPanel false");
		Assert.Equal(1f, Time.timeScale);

		Run("call Cheats OpenPanel true", "call Cheats ChangeLogsValue true");
		for (int i = 0; i < 25; i++) Debug.Log("line " + i);
		Application.logMessageReceived("hidden", "", LogType.Warning);
		string[] lines = Get<Text>("Log").text.Split('\n', StringSplitOptions.RemoveEmptyEntries);
		// After 25 lines only 20 remain, newest first, each with its type as prefix.
		Assert.Equal((20, "LOG: line 24"), (lines.Length, lines[0]));
		Assert.DoesNotContain(lines, l => l.Contains("hidden"));

		CoolTool.cheats = false;
		Assert.Null(Cheats.Instance);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Cheats");
	}

	[Fact]
	public void CheatActions()
	{
		Run("frames 1", "call Cheats AddMoney 40");
		Assert.Equal(40, PlayerPrefs.GetInt("scores"));
		Cheats.Instance.Totem();
		Run("call Cheats EnableCheats", "call Cheats OpenPanel true", "call GameManager ButtonShop true");
		Image button = Get<Image>("CheatsButton");
		Assert.Equal((1f, 0.7f), (button.color.r, button.color.a));
		Run("frames 200");
		// Over 200 frames the button's red channel goes from 1 to 0 while its alpha stays at 0.7.
		Assert.Equal(0f, button.color.r, 2);
		Assert.Equal(0.7f, button.color.a, 2);

		SceneManager.LoadScene("game");
		Run("frames 2", "set Player Value 30", "call Cheats Totem");
		Health health = Player.Instance.GetAbility<Health>();
		// Totem does nothing at 30 health; clicking the health bar heals to 100.
		Assert.Equal(30f, health.Value);
		Run("click HealthBar");
		Assert.Equal(100f, health.Value);
		Run("set Player Value 0", "call Cheats Totem");
		// At zero health the totem restores 100, hides the cheats object and restarts time.
		Assert.Equal((100f, false, 1f), (health.Value, Obj("Cheats").activeSelf, Time.timeScale));

		Run("call Cheats CompleteTask");
		Assert.Equal(1, Mission.Instance.currentTask);
		Run("call Cheats ClearPlayerPrefs");
		Assert.Empty(Engine.Prefs);
		Run("frames 1");
		// Clearing the prefs sends the next frame to the menu.
		Assert.Equal("menu", Scene);
	}

	[Fact]
	public void MarkFacesTheCameraAndScalesWithItsDepth()
	{
		ToGame();
		Transform mark = Obj("Mark").transform, cam = Camera.main.transform;
		Vector3 toCamera = cam.position - mark.position;
		Assert.Equal(1f, Vector3.Dot(mark.forward, toCamera) / Mathf.Sqrt(Vector3.Dot(toCamera, toCamera)), 4);
		// Screen diagonal in pixels, sqrt(1280² + 720²) ≈ 1468.6, times tan 60° ≈ 2543.7, so the
		// expected scale is 40 / 2543.7 × 100 ≈ 1.5725.
		float diagonal = Mathf.Sqrt(1280 * 1280 + 720 * 720) * Mathf.Tan(60 * Mathf.Deg2Rad);
		Assert.Equal(40 / diagonal * 100, mark.localScale.x, 4);
		mark.position = new Vector3(0, 0, -20);
		Run("frames 1");
		// At (0, 0, -20) the scale falls to the floor value 0.0001.
		Assert.Equal(0.0001f, mark.localScale.x);
	}

	[Fact]
	public void CountersShowTheGameManagerOrElseTheMenuManager()
	{
		Run("frames 1", "set GameManager crystals 7", "set GameManager xp 9", "call GameManager AddMoney 5", "frames 1");
		Assert.Equal(new[] { "5", "7", "9" }, Texts("Scores", "Crystals", "Xp"));

		// A one-scene run with only a MenuManager and counters checks that the counters fall back
		// to the menu manager's values.
		Engine.Start(("counters", () =>
		{
			MenuManager menu = new GameObject("MenuManager").AddComponent<MenuManager>();
			menu.crystals = 3;
			menu.xp = 4;
			foreach (CounterType type in new[] { CounterType.Crystals, CounterType.Xp })
			{
				GameObject counter = new GameObject(type.ToString());
				counter.AddComponent<Text>();
				counter.AddComponent<CounterUpdater>().counterType = type;
			}
		}));
		Run("frames 1");
		Assert.Equal(new[] { "3", "4" }, Texts("Crystals", "Xp"));
	}

	[Fact]
	public void TodayShowsTheCurrentDaysSprite()
	{
		Run("frames 1");
		// Same checks that both images hold the same sprite instance.
		Assert.Same(Get<Image>("Day1").sprite, Get<Image>("Today").sprite);
	}

	[Fact]
	public void BalanceSheetIsTheSerializedIdWithoutACloudBook()
	{
		Assert.Equal("local-balance", GameManager.balanceSheetId);
	}
}
