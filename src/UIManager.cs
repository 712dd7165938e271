/*
 * The persistent UI root: Awake publishes it through static fields and loads the level arrays from
 * PlayerPrefs, and it survives scene loads. Panels are prefab copies placed under it at a chosen
 * z. ShowLoading loads scene 1 and then shows the battle HUD, whose presence allows Escape to
 * pause. Win and loss both set gameState and show the same GameOver prefab. Sliders feed volume
 * changes into UserData and the AudioSources.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The UI root and the class the engine starts: it shows the panels, the backgrounds and the battle HUD,
/// and keeps the level arrays that SaveData stores.
/// </summary>
public class UIManager : MonoBehaviour {
    public enum GameState { run, pause, GameOver, GameWin }

    /// <summary>
    /// Set in Awake; GameSetting, PlayerManager and others call it statically, so they need this
    /// object's Awake to have run.
    /// </summary>
    public static UIManager UIManagerScript;
    public static GameState gameState;
    public static bool bossInvincible;
    public static bool currentLevelInvincible;
    public static bool isShowWaveTip;
    public static GameObject SpecialEffect;
    public static Transform selectPlayerTarget;
    public static int gameModeVal;
    public static int[] level;
    public static int[] levelStarNum;
    public static int[] levelStarNum02;
    public static int[] oneLevelStarNum;

    public GameObject gameMenu;
    public GameObject gameLevel;
    public GameObject gameSetting;
    public GameObject gameHelp;
    public GameObject gameInfo;
    public GameObject goldShop;
    public GameObject moneyShop;
    public GameObject loading;
    public GameObject gameScene;
    public GameObject gamePause;
    public GameObject gameOver;
    public GameObject[] backGround;
    public GameObject specialEffect;
    public AudioSource sound;
    public AudioSource music;

    /// <summary>
    /// The current HUD copy, or null outside battle; Escape only pauses while it is set.
    /// </summary>
    GameObject gameSceneObj;

    void Awake() {
        UIManagerScript = this;
        SpecialEffect = specialEffect;
        level = LoadArray("level");
        levelStarNum = LoadArray("levelStarNum");
        levelStarNum02 = LoadArray("levelStarNum02");
        oneLevelStarNum = LoadArray("oneLevelStarNum");
        // Keeps this root, and the panels parented to it, alive when Loading replaces the scene
        // with scene 1.
        DontDestroyOnLoad(gameObject);
    }

    void Start() {
        ShowBackGround(0, 0f);
        ShowGameMenu();
    }

    // Update is called once per frame
    void Update() {
        // Setting timeScale to 0 freezes scaled time, so waits such as DelayToInvoke stop while
        // paused; ShowGameScene puts it back to 1.
        if (gameSceneObj != null && gameState == GameState.run && Input.GetKeyUp(KeyCode.Escape)) {
            gameState = GameState.pause;
            Time.timeScale = 0f;
            ShowBackGround(1, 0f);
            Show(gamePause, -25f);
        }
    }

    /// <summary>
    /// Always returns 50 entries. A saved "3,1,2" fills the first three and leaves the rest 0. A
    /// missing key gives "", which splits into one empty item, so the loop stops at once and all 50
    /// stay 0.
    /// </summary>
    static int[] LoadArray(string key) {
        int[] values = new int[50];
        string[] saved = PlayerPrefs.GetString(key, "").Split(',');
        for (int i = 0; i < saved.Length && saved[i] != ""; i++) {
            values[i] = int.Parse(saved[i]);
        }
        return values;
    }

    /// <summary>
    /// Writes the comma-joined form that LoadArray reads back. It only sets the strings and never
    /// calls PlayerPrefs.Save.
    /// </summary>
    public static void SaveData() {
        PlayerPrefs.SetString("level", string.Join(",", level));
        PlayerPrefs.SetString("levelStarNum", string.Join(",", levelStarNum));
        PlayerPrefs.SetString("levelStarNum02", string.Join(",", levelStarNum02));
        PlayerPrefs.SetString("oneLevelStarNum", string.Join(",", oneLevelStarNum));
    }

    public static void PlayMusic(AudioClip clip) {
        UIManagerScript.music.clip = clip;
        UIManagerScript.music.Play();
    }

    GameObject Show(GameObject prefab, float z) {
        return NGUITools.AddChild(gameObject, prefab, z);
    }

    public void ShowGameMenu() { Show(gameMenu, 0f); }
    public void ShowGameLevel() { Show(gameLevel, 0f); }
    public void ShowGameSetting() { Show(gameSetting, 0f); }
    public void ShowGameHelp() { Show(gameHelp, 0f); }
    public void ShowGameInfo() { Show(gameInfo, 0f); }
    public void ShowGoldShop(float z) { Show(goldShop, z); }
    public void ShowMoneyShop(float z) { Show(moneyShop, z); }

    /// <summary>
    /// Hides every background first, so exactly one stays visible. An i outside backGround throws.
    /// </summary>
    public void ShowBackGround(int i, float z) {
        CloseBackGround();
        backGround[i].SetActive(true);
        backGround[i].transform.localPosition = new Vector3(0f, 0f, z);
    }

    public void CloseBackGround() {
        for (int i = 0; i < backGround.Length; i++) {
            backGround[i].SetActive(false);
        }
    }

    public void ShowLoading(float z) {
        StartCoroutine(Loading(z));
    }

    /// <summary>
    /// The loading copy stays up until the level operation completes, and only then is the HUD
    /// shown.
    /// </summary>
    IEnumerator Loading(float z) {
        GameObject obj = Show(loading, z);
        yield return Application.LoadLevelAsync(1);
        NGUITools.Destroy(obj);
        CloseBackGround();
        ShowGameScene(z);
    }

    /// <summary>
    /// Any earlier HUD copy is destroyed first, so a retry never leaves two.
    /// </summary>
    public void ShowGameScene(float z) {
        gameState = GameState.run;
        Time.timeScale = 1f;
        CloseGameScene();
        gameSceneObj = Show(gameScene, z);
    }

    public void CloseGameScene() {
        if (gameSceneObj != null) {
            NGUITools.Destroy(gameSceneObj);
        }
        gameSceneObj = null;
    }

    public void ShowGameWin(float z) {
        gameState = GameState.GameWin;
        Show(gameOver, z);
    }

    /// <summary>
    /// The lost battle: PlayerManager calls it when the tank's HP is gone.
    /// </summary>
    public void ShowGameOver(float z) {
        // Once gameState leaves run, PlayerManager.Update returns early, so a loss shows this
        // panel only once.
        gameState = GameState.GameOver;
        Show(gameOver, z);
    }

    public void SoundChange(float val) {
        // The value reaches UserData but not PlayerPrefs; GameData.WriteUserData is what stores
        // it.
        UserData.Instance.user_setting.sound_volume = val;
        sound.volume = val;
    }

    public void MusicChange(float val) {
        UserData.Instance.user_setting.music_volume = val;
        music.volume = val;
    }
}
