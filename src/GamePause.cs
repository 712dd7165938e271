/*
 * Runs the pause overlay. Awake fills the two sliders from the saved sound and music volumes, and
 * slider changes are passed on to UIManager. Continue or Close sets the game state to run before
 * destroying the overlay, so OnDestroy restores time. The other buttons quit the game or load a
 * scene in a coroutine.
 */
using UnityEngine;
using System.Collections;

public class GamePause : MonoBehaviour {
    public UISlider[] slider;
    public UITweener[] tweenTrans;

    string buttonName;

    AsyncOperation async = null;

    // Use this for initialization
    void Awake() {
        // The slider array needs at least two entries: 0 for sound and 1 for music.
        slider[0].sliderValue = UserData.Instance.user_setting.sound_volume;
        slider[1].sliderValue = UserData.Instance.user_setting.music_volume;
    }

    void SoundChange(float val) {
        UIManager.UIManagerScript.SoundChange(val);
    }

    void MusicChange(float val) {
        UIManager.UIManagerScript.MusicChange(val);
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            Close();
        }
    }

    void OnDestroy() {
        // Time resumes only when the state is run. ReturnGameLevel and Restart set the time scale
        // to 1 themselves.
        if (UIManager.gameState == UIManager.GameState.run) {
            Time.timeScale = 1f;
        }
        async = null;
    }

    /// <summary>
    /// Toggles every tween in tweenTrans, playing it forward or back.
    /// </summary>
    void PlayAnimate() {
        for (int i = 0; i < tweenTrans.Length; i++) {
            tweenTrans[i].Toggle();
        }
    }

    void ButtonMessage(GameObject obj) {
        switch (obj.name) {
            case "Quit": 
                // UIManager data and user data are both written before the application quits.
                UIManager.SaveData();
                GameData.Instance.WriteUserData();
                Application.Quit();
                break;
            case "ReturnGameLevel": 
                StartCoroutine(ReturnGameLevel());
                break;
            case "Continue": 
            case "Close": 
                Close();
                break;
            case "Retry":
                StartCoroutine(Restart());
                break;
        }
    }

    void Close() {
        // The state must be run before the Destroy call, or OnDestroy would leave time paused.
        UIManager.gameState = UIManager.GameState.run;
        UIManager.UIManagerScript.CloseBackGround();
        NGUITools.Destroy(this.gameObject);        
    }

    IEnumerator ReturnMainMenu() {
        async = Application.LoadLevelAsync(2);
        yield return async;
        NGUITools.Destroy(gameObject);
        UIManager.UIManagerScript.ShowGameMenu();
        UIManager.UIManagerScript.CloseGameScene();
    }

    IEnumerator ReturnGameLevel() {
        // Time is restored before the scene load starts.
        Time.timeScale = 1f;
        async = Application.LoadLevelAsync(2);
        yield return async;
        NGUITools.Destroy(gameObject);
        UIManager.UIManagerScript.ShowGameLevel();
        UIManager.UIManagerScript.CloseGameScene();
    }

    IEnumerator Restart() {
        async = Application.LoadLevelAsync(1);
        yield return async;
        UIManager.UIManagerScript.CloseBackGround();
        UIManager.UIManagerScript.ShowGameScene(-1f);
        Time.timeScale = 1f;
        NGUITools.Destroy(gameObject);
    }
}
