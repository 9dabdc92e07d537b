/*
 * A debug panel that exists only while CoolTool.cheats is on. Awake keeps the first instance
 * across scene loads and hides it, and can record every Unity log message into a shared list that
 * logText shows, filtered by type. Each scene load wires the stat bars under UIController's stats
 * layout so that clicking one fills the matching player stat. Alternating taps reveal the panel,
 * opening it pauses time until it closes, and each shown ad plays a fade on the enable button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Cheats : MonoBehaviour
{
	private static Cheats instance;
	public static Cheats Instance {
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<Cheats>();
			}
				
			// When cheats are off, any instance that was found is destroyed and null is returned,
			// so callers must handle null.
			if (!CoolTool.cheats && instance != null)
			{
				Destroy(instance.gameObject);
				return null;
			}
			return instance;
		}
	}

	public bool collectLogs = false;
	public GameObject[] logPanels;
	public Text logText;

	public bool showErrors;
	public bool showAssert;
	public bool showWarnings;
	public bool showLogs;
	public bool showExceptions;

	static List<Log> log;

	private void Awake()
	{
		if (!CoolTool.cheats)
		{
			Destroy(gameObject);
			return;
		}
		// If the getter already found this object, instance equals this and the log hookup and
		// hiding are skipped; a second Cheats is destroyed.
		if(instance != this)
		{
			if(instance != null)
			{
				Destroy(gameObject);
				return;
			}
			if (collectLogs)
			{
                Application.logMessageReceived += OnMessageReceived;
			}
            // The object starts inactive until EnableCheats; while it is hidden, OnSceneLoaded
            // does nothing.
            gameObject.SetActive(false);
            instance = this;
		}
		DontDestroyOnLoad(gameObject);
		SubscribeForAds();

		foreach (var logPanel in logPanels)
		{
			if(logPanel != null)
			{
				logPanel.SetActive(collectLogs);
			}
		}
        SceneManager.sceneLoaded += OnSceneLoaded;
	}

	[System.Serializable]
	private class Log
	{
		public string condition;
		public string stackTrace;
		public LogType type;

		public Log(string condition, string stackTrace, LogType type)
		{
			this.condition = condition;
			this.stackTrace = stackTrace;
			this.type = type;
		}
	}

	internal List<StatAbilityCheat> statCheats;

	public class StatAbilityCheat
	{
		public StatAbility ability;
		public StatBar bar;
		public Button button;

		public StatAbilityCheat(StatAbility ability, StatBar bar, Button button)
		{
			this.ability = ability;
			this.bar = bar;
			this.button = button;
		}

		public void ClickCheat()
		{
			// Fills the stat to its maximum in one click.
			ability.Value = ability.maxValue;
		}
	}

	public static void Test()
	{

	}

	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
		SubscribeForAds();

		if (UIController.Instance != null)
		{
			LayoutGroup statsLayout = UIController.Instance.statsLayout;
			if(statsLayout != null)
			{
				// Rebuilt on each load: bars are taken from the front, each paired with the first
				// player StatAbility whose statBar is that bar, and bars with no match are
				// dropped.
				statCheats = new List<StatAbilityCheat>();
				List<StatBar> bars = new List<StatBar>(statsLayout.GetComponentsInChildren<StatBar>(true));
				List<StatAbility> statAbilities = Player.Instance.GetAbilities<StatAbility>();
				StatAbility tempAbility;
				while (bars.Count > 0)
				{
					tempAbility = statAbilities.Find(o => o.statBar == bars[0]);
					if(tempAbility == null)
					{
						bars.RemoveAt(0);
					}
					else
					{
						Button button = bars[0].GetComponent<Button>();
						StatAbilityCheat cheat = new StatAbilityCheat(tempAbility, bars[0], button);
                        if (button != null)
                        {
                            button.enabled = true;
                            button.onClick.AddListener(cheat.ClickCheat);
                        }
						statCheats.Add(cheat);
						bars.RemoveAt(0);
					}
				}
			}
		}
	}

	private void SubscribeForAds()
	{
		if (GBNHZshow.Instance != null)
		{
			// Removing before adding keeps a single subscription, although this runs in Awake and
			// again on every scene load.
			GBNHZshow.Instance.AdShown -= OnShowAds;
			GBNHZshow.Instance.AdShown += OnShowAds;
		}
	}

	public Image enableCheatsPanelButton;
	void OnShowAds()
	{
		// The coroutine runs on the button image's component rather than on this object, which
		// Unity cannot start coroutines on while it is inactive.
		enableCheatsPanelButton.StartCoroutine(OnShowAdsCoroutine());
	}

	void OnDestroy()
	{
		if (collectLogs)
		{
            Application.logMessageReceived -= OnMessageReceived;
		}
	}

	void OnMessageReceived(string condition, string stackTrace, LogType type)
	{
		// The list is static and created on the first message, so records outlive this instance.
		if (log == null)
		{
			log = new List<Log>();
		}
		log.Add(new Log(condition, stackTrace, type));
		// The text is only redrawn while it is visible; OpenPanel redraws it on opening.
		if (logText.gameObject.activeInHierarchy)
		{
			UpdateLogText();
		}
	}

	void UpdateLogText()
	{
		logText.text = string.Empty;
		if (log == null)
		{
			return;
		}
		int line = 1;
		int checkedCount = 0;
		// line only advances when a record is shown, so up to 20 visible lines are printed;
		// checkedCount walks back through the records, newest first, and stops the loop once every
		// record has been checked.
		while (line <= 20 && log.Count - line >= 0 && checkedCount < log.Count)
		{
			checkedCount++;
			Log last = log[log.Count - checkedCount];
			switch (last.type)
			{
				case LogType.Assert:
					if (showAssert)
					{
						AddLogText(last);
						line++;
					}
					break;
				case LogType.Error:
					if (showErrors)
					{
						AddLogText(last);
						line++;
					}
					break;
				case LogType.Exception:
					if (showExceptions)
					{
						AddLogText(last);
						line++;
					}
					break;
				case LogType.Log:
					if (showLogs)
					{
						AddLogText(last);
						line++;
					}
					break;
				case LogType.Warning:
					if (showWarnings)
					{
						AddLogText(last);
						line++;
					}
					break;
			}
		}
	}

	public void ChangeErrorValue(bool value)
	{
		showErrors = value;
		UpdateLogText();
	}

	public void ChangeAssertsValue(bool value)
	{
		showAssert = value;
		UpdateLogText();
	}

	public void ChangeWarningsValue(bool value)
	{
		showWarnings = value;
		UpdateLogText();
	}

	public void ChangeLogsValue(bool value)
	{
		showLogs = value;
		UpdateLogText();
	}

	public void ChangeExceptionsValue(bool value)
	{
		showExceptions = value;
		UpdateLogText();
	}

	void AddLogText(Log logRecord)
	{
		// A warning "x" becomes the line "WARNING: x".
		logText.text += (logRecord.type.ToString().ToUpper() + ": " + logRecord.condition + "\n");
	}

	float onOpenTimescale;

	public GameObject cheatsPanel;

	public void OpenPanel(bool open)
	{
		if (open)
		{
			// The scale is saved only on opening: at 0.5, opening stores 0.5 and sets 0, and
			// closing restores 0.5.
			onOpenTimescale = Time.timeScale;
		}
		Time.timeScale = !open ? onOpenTimescale : 0;
		if (collectLogs)
		{
			UpdateLogText();
		}
		cheatsPanel.SetActive(open);
	}

	public void EnableCheats()
	{
		gameObject.SetActive(true);
	}

	public void DisableCheats()
	{
		gameObject.SetActive(false);
	}

	public int neededTaps = 10;
	int tapCount = 0;
	bool prevTap = false;

	public void TapEnableCheats(bool left)
	{
		// Only a tap on the other side from the last tap counts; repeats are ignored without
		// resetting. prevTap starts false, so the first counted tap must be left. With 10 needed,
		// ten alternating taps enable the panel and the count restarts.
		if (left != prevTap)
		{
			if(++tapCount >= neededTaps)
			{
				tapCount = 0;
				EnableCheats();
			}
		}
		prevTap = left;
	}

	public void AddMoney(int count)
	{
		LANRIDOR.GameManager.Instance.AddMoney(count);
	}

	public void ClearPlayerPrefs()
	{
		PlayerPrefs.DeleteAll();
		// Deletes every saved preference, then reloads the scene at build index 0.
		SceneManager.LoadScene(0);
	}

	public void CompleteTask()
	{
		if(Mission.Instance != null)
		{
			// Reports 10000 progress for the current task's type, enough to finish typical
			// targets.
			Mission.Progress(Mission.Instance.tasks[Mission.Instance.currentTask].type, 10000);
		}
	}

	public void Totem()
	{
		if (LANRIDOR.GameManager.Instance != null)
		{
			// Resurrection applies only in the scene named "game" and only while the player's
			// health is exactly 0. Time scale is set back to 1 because the open panel had paused
			// it.
			if (SceneManager.GetActiveScene().name.Equals("game") && Player.Instance.GetAbility<Health>().Value == 0f)
			{
				LANRIDOR.GameManager.Instance.Resurrect();
                DisableCheats();
                Time.timeScale = 1f;
            }
		}
	}

	IEnumerator OnShowAdsCoroutine()
	{
		// t runs from pi down to 0 on unscaled time, so the fade also plays while paused; (cos t +
		// 1) / 2 goes from 0 to 1, fading from translucent white to translucent black over about
		// 3.14 seconds.
		float t = Mathf.PI;
		Color white = Color.white;
		Color black = Color.black;
		white.a = 0.7f;
		black.a = 0.7f;

		while (t >= 0)
		{
			enableCheatsPanelButton.color = Color.Lerp(white, black,(Mathf.Cos(t) + 1) * 0.5f);
			t -= Time.unscaledDeltaTime;
			yield return 0;
		}
	}
}
