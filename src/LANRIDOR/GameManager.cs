using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

namespace LANRIDOR
{
    public class GameManager : MonoBehaviour
    {
        static GameManager instance;
        /// <summary>
        /// Возвращает точку доступа к объекту GameManager
        /// </summary>
        public static GameManager Instance
        {
            get
            {
                if (instance == null)
                    instance = FindObjectOfType<GameManager>();
                return instance;
            }
        }
        static string balanceSheet;
        /// <summary>
        /// Возвращает ID баланса
        /// </summary>
        public static string balanceSheetId
        {
            // Cached in a static field on first read, so the value survives scene loads and is
            // never refreshed. The cloud book id wins over the serialized field. If the cloud id
            // is still null here, the serialized value is used and kept.
            get
            {
                if (balanceSheet == null)
                {
                    if (LANRIDORCloud.currentBookId != null)
                        balanceSheet = LANRIDORCloud.currentBookId;
                    if (balanceSheet == null)
                        balanceSheet = GameManager.Instance.balanceSheetSerialized;
                }
                return balanceSheet;
            }
        }
        
        [Header("Для подгрузки локального файла из других сцен")]
        public string balanceSheetSerialized;
        /// <summary>
        /// Static, so other scripts can check it without a GameManager reference. It is set only in
        /// Awake.
        /// </summary>
        public static bool inMenu
        {
            get;
            private set;
        }
        /// <summary>
        /// Возможные состояния игры
        /// </summary>
        public enum GameState
        {
            Game, Pause, Shop, Win, Lose, Map, Tutorial, Menu, SelectMode
        }

        /// <summary>
        /// One UI set shown for a given state and interface type. A state can have several panels.
        /// </summary>
        [Serializable]
        public class Panel
        {
            [HideInInspector]
            public string name;
            // Состояние игры, в котором будет показана панель
            public GameState state;
            // GameObject or list GameObjects для показа. Остальные GameObjects станут не активны
            public GameObject[] gameObjects;
            // Тип интерфейса для соответствующей панели
            public InterfaceTypes interfaceType;
            // Начальный размер панели
            public Vector2 initialSize;
            // Индекс проигрываемой музыки из списка music. Указывается в панели для соответствующего целевого состояния игры
            public int targetMusicIndex;
            // Использовать ли для панели камеру cameraMain
            public bool useMainCam = true;
        }
        // Текущее состояние игры
        public GameState state;
        /// <summary>
        /// Панели, указанные в списке, показываются только в соответствующем состоянии игры
        /// </summary>
        public List<Panel> panels;
        //Текущая панель. Хранится для сохранения элементов UI, которые в состоянии игры закрывают интерфейс полноэкранными графическими объектами
        protected Panel currentPanel;

        /// <summary>
        /// Angry-animal mode drops the mode-select panel in the menu and enables run scoring on
        /// Lose.
        /// </summary>
        [Header("Game Parameters")] [SerializeField]
        private bool isAngryAnimal;

        public bool IsAngryAnimal
        {
            get { return isAngryAnimal; }
        }

        public AudioClip[] music;
        public AudioClip deathsongPlayer;
        /// <summary>
        /// Очки, полученные на текущем уровне
        /// </summary>
        public int ScoresOnCurrentLevel;
        /// <summary>
        /// Очки игрока, накопленные во всех играх и списываемые со счёта на покупку предметов в игре
        /// </summary>
        public int scores;
        /// <summary>
        /// Кристаллы игрока
        /// </summary>
        public int crystals;
        public int xp;
        /// <summary>
        /// Монет выдаётся, если играется платная версия, сразу после запуска игры
        /// </summary>
        public int paidVersionStartMoney;

        [Header("GUI")]
        public GameObject[] starsEnabled;
        public GameObject[] starsDisabled;
        public GameObject noMoneyPanel;
        public GameObject loadingPanel;
        public Text infoText;
        private Coroutine infoCoroutine;
        /// <summary>
        /// Текстовое поле со счётом
        /// </summary>
        public Text textScores;

        /// <summary>
        /// Камера для общего элемента UI , расположенного за всеми панелями
        /// </summary>
        [Header("Main Camera")]
        public Camera cameraMain;
        /// <summary>
        /// Камера для вывода графики в раздельных панелях
        /// </summary>
        public Camera otherCamera;
        /// <summary>
        /// Рисует в общем элементе UI то, что видно в камере cameraMain
        /// </summary>
        public RawImage backgroundCamImage;
        /// <summary>
        /// Для пересылки видимого с камеры cameraMain в область backgroundCamImage
        /// </summary>
        internal RenderTexture mainScreenRenderTexture;
        /// <summary>
        /// Для пересылки видимого с камеры cameraMain в область backgroundCamImage (интерфейс upgads)
        /// </summary>
        internal Texture2D tempTexture2D;

        public Transform mapMarksContainer;

        // Показан ли уже обучающий урок игры. После показа урока флаг устанавливается в 1 в PlayerPrefs.
        bool tutorial;

        /// <summary>
        /// Надпись награды на уровне
        /// </summary>
        public Text levelReward;
        [HideInInspector]
        public ShopController shopController;
        public InterfaceChanger interfaceChanger;
        [HideInInspector]
        public bool isAlternativeUI;
        int garbageCollectorHelper;
        
        /// <summary>
        /// Each panel name mirrors its state, so entries in the Inspector list are labelled by
        /// state.
        /// </summary>
        private void OnValidate()
        {
            if (panels != null)
                foreach(Panel p in panels)
                    p.name = p.state.ToString();
        }
       
        /// <summary>
        /// Открыть в браузере URL
        /// </summary>
        /// <param name="sURL"></param>
        public void OpenGameURL(string sURL)
        {
            Application.OpenURL(sURL);
        }
        /// <summary>
        /// Сброс прогресса в текущей игре
        /// </summary>
        public void ResetProgress()
        {
            if (MissionManager.Instance != null)
            {
	            MissionManager.Instance.Restart();
            }

            var ability = Player.Instance.GetAbility<MakeChildAbility>();
            if (ability != null)
            {
                ability.Restart();
            }
        }
        /// <summary>
        /// Нажата кнопка перехода в следующее состояние страниц игры или если текущей является страница с именем game открыть сцену "game"
        /// </summary>
        public void ButtonNextPanel()
        {
            // currentPanel must be one of the panels. Later panels with the same state are
            // skipped, so the next distinct state is chosen.
            int indexPanel = panels.IndexOf(currentPanel);
            int indexNextPanel = indexPanel;
            while (++indexNextPanel < panels.Count)
            {
                if (panels[indexPanel].state != panels[indexNextPanel].state)
                {
                    SetGameState(panels[indexNextPanel].state);
                    return;
                }
            }
            // Загружаем сцену если игрок кликнул на кнопку продолжения уровня в окне с титлом
            if (!SceneManager.GetActiveScene().name.Equals("game"))
            {
                loadingPanel.SetActive(true);
                SceneManager.LoadScene("game");
            }
        }
        /// <summary>
        /// Нажата кнопка перехода в предыдущее состояние страниц игры
        /// </summary>
        public void ButtonPrevPanel()
        {
            int indexPanel = panels.IndexOf(currentPanel);
            int indexPrevPanel = indexPanel;
            // If no earlier panel has a different state, the state is left unchanged.
            while (--indexPrevPanel >= 0)
            {
                if (panels[indexPanel].state != panels[indexPrevPanel].state)
                {
                    SetGameState(panels[indexPrevPanel].state);
                    break;
                }
            }
        }
        /// <summary>
        /// Нажата кнопка перезагрузки сцены "game"
        /// </summary>
        public void ButtonRestart()
        {
            if (state == GameState.Pause)
                LANRIDORFlurry.Instance.pSetEventStr("Tap Replay PW");
            else
                LANRIDORFlurry.Instance.pSetEventStr("Tap Replay LW");
            // Mission and child-ability progress is reset before the scene reloads.
            // Player.Instance must exist here.
            ResetProgress();
            // Time.timeScale is global and survives scene loads, so it is reset before reloading
            // from a paused state.
            Time.timeScale = 1;
            SceneManager.LoadScene("game");
        }
        /// <summary>
        /// Нажата кнопка перехода на следующий уровень в новой сцене "game". Увеличивает PlayerPrefs "currentLevel" на 1, но не больше PlayerPrefs "levelMax"
        /// </summary>
        public void ButtonNextLevel()
        {
            // The logged number is the current value plus one, read before the increment below.
            Debug.Log("<color=yellow><b>Уровень " + (PlayerPrefs.GetInt("currentLevel") + 1) + " загружен</b></color>");

            Time.timeScale = 1;
            // currentLevel is clamped at levelMax, so on the last level the same level reloads.
            if (PlayerPrefs.GetInt("currentLevel") < PlayerPrefs.GetInt("levelMax"))
                PlayerPrefs.SetInt("currentLevel", PlayerPrefs.GetInt("currentLevel") + 1);

            SceneManager.LoadScene("game");
        }
        /// <summary>
        /// Нажата кнопка перехода в главное меню игры
        /// </summary>
        public void ButtonMainMenu()
        {
            // timeScale is reset first, because the menu scene would otherwise start frozen after
            // Pause, Win or Lose.
            Time.timeScale = 1;
            if (state == GameState.Pause)
                LANRIDORFlurry.Instance.pSetEventStr("Tap Main Menu PW");
            else
                LANRIDORFlurry.Instance.pSetEventStr("Tap Main Menu LW");
            SceneManager.LoadScene("menu");
        }
        /// <summary>
        /// Нажата кнопка паузы в игре. Если параметр pauseOn равен true, показывается панель паузы и останавливается Time.timeScale 
        /// </summary>
        /// <param name="pauseOn"></param>
        public void ButtonPause(bool pauseOn)
        {
            if (pauseOn)
            {
                // Time is stopped before the state change so nothing advances while the pause
                // panel and ad appear.
                Time.timeScale = 0;
                SetGameState(GameState.Pause);
                GBNHZshow.Instance.Show("pause");
            }
            else
            {
                Time.timeScale = 1;
                LANRIDORFlurry.Instance.pSetEventStr("Tap Resume PW");
                SetGameState(GameState.Game);
            }
        }
        /// <summary>
        /// Нажата кнопка вызова из игры магазина. Если параметр shopOn равен true, останавливается Time.timeScale и открывается панель магазина, иначе панель магазина закрывается
        /// </summary>
        /// <param name="shopOn"></param>
        public void ButtonShop(bool shopOn)
        {
            if (shopOn)
            {
                Time.timeScale = 0;
                GBNHZshow.Instance.Show("shop");
                SetGameState(GameState.Shop);
            }
            else
            {
                Time.timeScale = 1;
                SetGameState(GameState.Game);
            }
        }
        /// <summary>
        /// Нажата кнопка отображения или закрытия карты. 
        /// Если параметр mapOn равен true, устанавливается состояние игры Map и останавливается Time.timeScale, иначе игра продолжается в состоянии Game
        /// </summary>
        /// <param name="mapOn"></param>
        public void ButtonMap(bool mapOn)
        {
            if (mapOn)
            {
                // The map controller is prepared before time stops and the map panel becomes
                // visible.
                UIController.Instance.mapController.OnOpen();
                Time.timeScale = 0;
                GBNHZshow.Instance.Show("entermap");
                SetGameState(GameState.Map);
                LANRIDORFlurry.Instance.pSetEventStr("Enter Map");
            }
            else
            {
                Time.timeScale = 1;
                SetGameState(GameState.Game);
                LANRIDORFlurry.Instance.pSetEventStr("Close Map");
            }
        }
        public void ButtonSelectMode(bool missionMode)
        {
            LANRIDORFlurry.Instance.pSetEventStr("Start Mode " + (!missionMode ? "Free Play" : "Missions"));
            // Free Play is stored as 0 and Missions as 1 before moving on to the next panel.
            PlayerPrefs.SetInt("MissionsMode", !missionMode ? 0 : 1);
            ButtonNextPanel();
        }

        /// <summary>
        /// Передаёт нажатие для включения читов, если читы разрешены
        /// </summary>
        /// <param name="left"></param>
        public void TapEnableCheats(bool left)
        {
            if (CoolTool.cheats && Cheats.Instance != null)
            {
                Cheats.Instance.TapEnableCheats(left);
            }
        }
        /// <summary>
        /// Вызов Flurry event
        /// </summary>
        /// <param name="eventName"></param>
        public void _FlurryEvent(string eventName)
        {
            LANRIDORFlurry.Instance.pSetEventStr(eventName);
        }
        /// <summary>
        /// Победа на уровне: Начисляет очки. Если игрок улучшает результат по звёздам - сохраняет.
        /// Записывает в PlayerPrefs: scores (игровые очки)
        /// Записывает в Player Prefs: levelStars{LEVEL_NUMBER} (звёзды)
        /// </summary>            
        public void Win()
        {
            // The game is frozen before the result panel opens.
            Time.timeScale = 0;

            int starsCount = 0;
            // The level score is added straight to the stored balance.
            PlayerPrefs.SetInt("scores", PlayerPrefs.GetInt("scores") + ScoresOnCurrentLevel);

            SetGameState(GameState.Win);

            // Star thresholds: 300 or more gives 3 stars, 200 to 299 gives 2, and anything lower,
            // including 0, gives 1. starsEnabled and starsDisabled need at least 3 entries each.
            if (ScoresOnCurrentLevel >= 300)
                starsCount = 3;
            else if (ScoresOnCurrentLevel >= 200)
                starsCount = 2;
            else starsCount = 1;


            for (int i = 0; i < starsCount; i++)
            {
                starsEnabled[i].SetActive(true);
                starsDisabled[i].SetActive(false);
            }
            for (int i = starsCount; i < 3; i++)
            {
                starsEnabled[i].SetActive(false);
                starsDisabled[i].SetActive(true);
            }

            // Only an improvement is stored, so replaying a level never lowers its saved stars.
            if (PlayerPrefs.GetInt("levelStars" + PlayerPrefs.GetInt("currentLevel")) < starsCount)
                PlayerPrefs.SetInt("levelStars" + PlayerPrefs.GetInt("currentLevel"), starsCount);
        }
        /// <summary>
        /// Проигрыш.
        /// </summary>
        public void Lose()
        {
            SoundManager.PlaySound(deathsongPlayer, false);
            Time.timeScale = 0;
            SetGameState(GameState.Lose);

            // Run records, and the coins from them, are computed only in AngryAnimal mode.
            if (IsAngryAnimal)
            {
                CalculateRecords();
            }
            GBNHZshow.Instance.Show("lose");
        }
        /// <summary>
        /// Высчитывает очки за забег, показывает итоги и начисляет монеты
        /// </summary>
        void CalculateRecords()
        {
            var recordsCounter = RecordsCounter.Instance;

            // The casts truncate toward zero. Example: 100 m gives 50, a killedReward of 30 gives
            // 30, and 3 spawned animals give 7 (from 7.5), for a total of 87.
            var scoreByDistance = (int)(recordsCounter.meters * 0.5f);
            var scoreByKilledAnimals = (int)recordsCounter.killedReward;
            var scoreBySpawnedAnimals = (int)(recordsCounter.spawnedAnimals * 2.5f);

            ScoresOnCurrentLevel = scoreByDistance + scoreByKilledAnimals + scoreBySpawnedAnimals;
            
            UIController.Instance.ShowTotalRecords(
                (int) recordsCounter.meters, 
                recordsCounter.killedAnimals,
                recordsCounter.spawnedAnimals,
                ScoresOnCurrentLevel);
            // The run total is both shown and added to the balance, so it is credited once per
            // Lose.
            AddMoney(ScoresOnCurrentLevel);
        }
        private void Awake()
        {
            
            // This is read on every Awake, so the configured value replaces anything set in the
            // Inspector.
            paidVersionStartMoney = (int)GBNHZinit.GetDelay("amazon");

            if(interfaceChanger == null)
            {
                interfaceChanger = InterfaceChanger.Instance;
            }
            if (interfaceChanger != null)
            {
                isAlternativeUI = interfaceChanger.interfaceType == InterfaceTypes.Alternative;
            }
            // Creates the key with 0 on first launch so that later reads and additions start from
            // a defined balance.
            if (!PlayerPrefs.HasKey("scores"))
                PlayerPrefs.SetInt("scores", 0);
            if(balanceSheet == null && LANRIDORCloud.currentBookId != null)
            {
                balanceSheet = LANRIDORCloud.currentBookId;
            }
            if (SceneManager.GetActiveScene().name.Equals("game"))
            {
                inMenu = false;
                // The tutorial flag is read only in the game scene. A stored 0 means the tutorial
                // has not been shown yet.
                tutorial = (PlayerPrefs.GetInt("tutorialShown") == 0);
            }
            else
                inMenu = true;
            ScoresOnCurrentLevel = 0;
            scores = PlayerPrefs.GetInt("scores");
            UIController.Instance.SetMoney(scores);
            // The texture is sized to the screen at Awake with a 16-bit depth buffer. A later
            // resolution change does not resize it.
            mainScreenRenderTexture = new RenderTexture(Screen.width, Screen.height, 16);
            // Loading panel
            loadingPanel.SetActive(true);
            if (FindObjectOfType<GBNHZinit>() != null)
            {
                GBNHZinit.AddOnLoadListener(OnAdsLoaded);
            }
            else
            {
                // Without an ad init object in the scene, setup runs right away so the scene never
                // hangs on the loading panel.
                OnAdsLoaded(true);
            }
        }

        private void OnAdsLoaded(bool check)
        {
            Init();
            loadingPanel.SetActive(false);
        }

        private void OnDestroy()
        {
            // The listener is removed so the ad module does not call back into a destroyed
            // GameManager.
            GBNHZinit.RemoveOnLoadListener(OnAdsLoaded);
        }

        /// <summary>
        /// Начальная настройка сцены
        /// </summary>
        void Init()
        {
            if (CloudHelper.Instance != null)
                CloudHelper.Instance.LoadData();

            Scene scene = SceneManager.GetActiveScene();
            if (!scene.name.Equals("game"))
            {
                if (IsAngryAnimal)
                {
                    Debug.Log("AngryAnimal, панель выбора режима удалена");
                    // The panels are removed before the first state change, so ButtonNextPanel
                    // from the menu never lands on mode selection.
                    panels.RemoveAll(o => o.state == GameState.SelectMode);
                }

                SetGameState(GameState.Menu);
            }
            else if (tutorial)
            {
                Time.timeScale = 0;
                SetGameState(GameState.Tutorial);
                // The tutorial is marked as shown as soon as it is displayed, so it appears at
                // most once even if the player quits mid-tutorial.
                PlayerPrefs.SetInt("tutorialShown", 1);
            }
            else
            {
                SetGameState(GameState.Game);
            }

            bool wasFound = false;
            if (interfaceChanger)
            {
                foreach (Panel p in panels)
                {
                    // The shop controller is taken from the first Shop panel whose interface type
                    // matches. Inactive children are searched too.
                    if(p.state == GameState.Shop && interfaceChanger.interfaceType == p.interfaceType)
                    {
                        foreach(GameObject go in p.gameObjects)
                        {
                            shopController = go.GetComponentInChildren<ShopController>(true);
                            if(shopController != null)
                            {
                                wasFound = true;
                                break;
                            }
                        }
                    }
                    if (wasFound)
                    {
                        break;
                    }
                }
            }

            // Fallback: the first ShopController under this object, including inactive ones.
            if (!wasFound)
            {
                shopController = GetComponentInChildren<ShopController>(true);
            }
            
            if (shopController != null)
            {
                shopController.Initialize();
            }
        }

        /// <summary>
        /// Игрок прочитал туториал и переходит к игре
        /// </summary>
        public void ExitTutorial()
        {
            SetGameState(GameState.Game);
            Time.timeScale = 1;
        }

        /// <summary>
        /// Запрос на списание со счёта монет при совершении в игре на них покупки
        /// </summary>
        public bool Buy(int price)
        {
            // A price equal to the balance is allowed and leaves it at 0. If the balance is too
            // low, nothing is deducted and the no-money panel opens.
            if (scores >= price)
            {
                scores -= price;
                PlayerPrefs.SetInt("scores", scores);
                UIController.Instance.SetMoney(scores);
                
                return true;
            }
            else
            {
                noMoneyPanel.SetActive(true);
                return false;
            }
        }

        /// <summary>
        /// Начисляет количество монет add игроку
        /// </summary>
        /// <param name="add">Количество начисляемых монет</param>
        public void AddMoney(int add)
        {
            scores += add;
            PlayerPrefs.SetInt("scores", scores);
            UIController.Instance.SetMoney(scores);
        }
        /// <summary>
        /// Захватывает изображение с камеры cam и возвращает его как объект типа Texture2D. Медленно 
        /// </summary>
        /// <param name="cam"></param>
        /// <returns></returns>
        Texture2D RTImage(Camera cam)
        {
            // The Render Texture in RenderTexture.active is the one
            // that will be read by ReadPixels.
            var currentRT = RenderTexture.active;
            // cam.targetTexture must be set. The previously active render texture is restored
            // afterwards, so other rendering is not redirected.
            RenderTexture.active = cam.targetTexture;
            // Render the camera's view.
            cam.Render();
            // Make a new texture and read the active Render Texture into it.
            Texture2D image = new Texture2D(cam.targetTexture.width, cam.targetTexture.height);
            image.ReadPixels(new Rect(0, 0, cam.targetTexture.width, cam.targetTexture.height), 0, 0);
            image.Apply();
            // Replace the original active Render Texture.
            RenderTexture.active = currentRT;
            return image;
        }
        /// <summary>
        /// Устанавливает состояние игры, для активирования или закрытия панелей, указанных в списке панелей panels
        /// </summary>
        /// <param name="_state">Новое состояние игры</param>
        public void SetGameState(GameState _state)
        {
            // These are the states in which interval ads run. Every other state pauses them. The
            // ad module's game-scene flag is set before any panel changes.
            bool show = (_state == GameState.Game 
                | _state == GameState.Pause 
                | _state == GameState.Win 
                | _state == GameState.Lose 
                | _state == GameState.Map);
            GBNHZshow.Instance.SetGameSceneFlag(show);
            if(show)
            {
                GBNHZshow.Instance.StartIntervalAd();
            }
            else
            {
                GBNHZshow.Instance.PauseIntervalAd();
            }
            state = _state;
            foreach (Panel p in panels)
            {
                // More than one panel can share a state, for example one per interface type. Every
                // matching panel becomes currentPanel in turn, so the last active one sets the
                // music and is the one later compared against.
                bool gameObjectIsActive = p.state == state;
                
                // Делаем проверку типа интерфейса.
                if (InterfaceChanger.Instance != null)
                {
                    // Panels marked Any show under every interface type. Other panels show only
                    // when their type matches the current one. The filter applies only when an
                    // InterfaceChanger exists.
                    if(gameObjectIsActive) gameObjectIsActive = ( p.interfaceType == InterfaceTypes.Any) || p.interfaceType == interfaceChanger.interfaceType;
                }
                foreach (GameObject g in p.gameObjects)
                {
                    if (g != null)
                    {
                        g.SetActive(gameObjectIsActive);
                    }
                }
                if (gameObjectIsActive)
                {
                    // Сохраняем изображение с камеры cameraMain, если оно нужно для дальнейшего вывода
                    if (currentPanel != null)
                    {
                        SetCanvasBackground(p);
                    }
                    currentPanel = p;
                    if (music.Length > 0 && currentPanel.targetMusicIndex < music.Length)
                        SoundManager.PlayMusic(music[currentPanel.targetMusicIndex],.7f, true, true, .5f,.5f);
                }
            }
        }

        private void SetCanvasBackground(Panel panel)
        {
            // Если используется схема с камерой, устанавливаем текстуру backgroundCamImage
            if (cameraMain != null && otherCamera != null)
            {
                // Если показывалось главное меню
                if (currentPanel.useMainCam && !panel.useMainCam)
                {
                    // Сначала пересылаем изображение с камеры cameraMain в render texture
                    cameraMain.targetTexture = mainScreenRenderTexture;
                    cameraMain.Render();
                    // Сохраняем изображение, которое показано в render texture
                    tempTexture2D = RTImage(cameraMain);

                    // The target texture is cleared again so that cameraMain renders to the screen
                    // the next time it is enabled.
                    cameraMain.targetTexture = null;
                    // и выводим в главном меню
                    backgroundCamImage.texture = mainScreenRenderTexture;
                }
                // Включаем или выключаем камеру в зависимости от флага useMainCam
                cameraMain.gameObject.SetActive(panel.useMainCam);
                otherCamera.gameObject.SetActive(!panel.useMainCam);
                // То же для интерфейса
                backgroundCamImage.gameObject.SetActive(!panel.useMainCam);
            }
        }

        /// <summary>
        /// Не удалять - системный метод!
        /// </summary>
        public void PaidResurrect()
        {
        }
        /// <summary>
        /// Воскрешение игрока
        /// </summary>
        public void Resurrect()
        {
            SetGameState(GameState.Game);
            Time.timeScale = 1;
            // The player must have a Health ability. The state and time scale are restored before
            // the revive.
            Health health = Player.Instance.GetAbility<Health>();
            health.Resurrect();
        }

        /// <summary>
        /// Показывает текст и плавно скрывает его
        /// </summary>
        /// <param name="info">Текст для вывода</param>
        public void ShowInfo(string info)
        {
            // The previous message's coroutine is stopped so two fades never fight over the text
            // colour.
            if(infoCoroutine != null)
            {
                StopCoroutine(infoCoroutine);
            }
            infoCoroutine = StartCoroutine(ShowInfoCoroutine(info));
        }
        private IEnumerator ShowInfoCoroutine(string info)
        {
            infoText.text = info;
            Color color = Color.white;
            infoText.color = color;
            // WaitForSeconds uses scaled time, so while Time.timeScale is 0 the message stays
            // fully visible until the game resumes.
            yield return new WaitForSeconds(3);
            float t = Time.realtimeSinceStartup;
            // The fade uses real time and lasts 1 second regardless of timeScale. Example: 0.25 s
            // in, alpha is 0.75.
            while (t + 1 > Time.realtimeSinceStartup && color.a > 0)
            {
                color.a = 1f - (Time.realtimeSinceStartup - t);
                infoText.color = color;
                yield return 0;
            }
            // Alpha is forced to 0 because the last frame of the loop can leave a small positive
            // value.
            color.a = 0;
            infoText.color = color;
        }

        public void SetAngryAnimal(bool isAngryAnimal)
        {
            this.isAngryAnimal = isAngryAnimal;
        }

        /// <summary>
        /// Кнопка «перейти в другие игры». Отправляет событие аналитики
        /// </summary>
        public void MoreGames()
        {
            if (state == GameState.Pause)
                LANRIDORFlurry.Instance.pSetEventStr("Tap More Games PW");
            else
                LANRIDORFlurry.Instance.pSetEventStr("Tap More Games LW");
        }
        /// <summary>
        /// Кнопка «оценить в стору». Отправляет событие аналитики
        /// </summary>
        public void RateApp()
        {
            if (state == GameState.Pause)
                LANRIDORFlurry.Instance.pSetEventStr("Tap Rate App PW");
            else
                LANRIDORFlurry.Instance.pSetEventStr("Tap Rate App LW");
        }
        /// <summary>
        /// Награда за просмотр видео в магазине
        /// </summary>
        /// <param name="i"></param>
        public void FreeMoneyReward(int i)
        {
            // The amount comes from the ad config key "reward" plus i, for example "reward2" when
            // i is 2. The value is truncated to an int.
            scores += (int)GBNHZinit.GetDelay("reward" + i);
            PlayerPrefs.SetInt("scores", scores);
            UIController.Instance.SetMoney(scores);

            LANRIDORFlurry.Instance.pSetEventStr("Earned Reward FreeMoney Shop");

        }
        /// <summary>
        /// Видео на покупку скина. МЕНЮ
        /// </summary>
        /// <param name="i"></param>
        public void NoMoneyReward(int i)
        {
            // Same payout rule as FreeMoneyReward, but logged under a different analytics event.
            scores += (int)GBNHZinit.GetDelay("reward" + i);
            PlayerPrefs.SetInt("scores", scores);
            UIController.Instance.SetMoney(scores);
            LANRIDORFlurry.Instance.pSetEventStr("Earned Reward NoMoney Shop");
        }
    }
}
