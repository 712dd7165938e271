/*
 * Runs the end-of-round screen. Start picks the win or lose sprite, records progress on a win,
 * saves user data and freezes time. OnDestroy puts time back. A click only stores the button name
 * and toggles the tween; the stored action runs later, when AnimateFinished runs. That action can
 * be a scene reload or a move to the next sub-level.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {

    public UITweener tweenTrans; // 动画    
    public UIImageButton next_level_button;
    public UISprite result;
    private AsyncOperation async = null;

    /// <summary>
    /// Because it starts at "init", ButtonMessage ignores clicks until AnimateFinished first runs
    /// and resets it to empty.
    /// </summary>
    private string buttonName = "init";
    private int waveNum = 0;

    // Use this for initialization
    void Awake() {
    }
    // Use this for initialization
    void Start() {
        UIManager.UIManagerScript.ShowBackGround(1, 0f);
        if (UIManager.gameState == UIManager.GameState.GameOver) {
            result.ChangeSprite("lose_bg");
            // On a loss the next-level button is scaled to zero and disabled, so it can be neither
            // seen nor clicked.
            next_level_button.transform.localScale = Vector3.zero;
            next_level_button.enabled = false;
        }

        if (UIManager.gameState == UIManager.GameState.GameWin) {
            // Progress is recorded before the WriteUserData call below, so the passed sub-level is
            // saved.
            UserData.Instance.setPassedUserLevelAndSubLevelId(GameLevel.current_level_id, GameLevel.current_sub_level_id);
            result.ChangeSprite("win_bg");
            next_level_button.transform.localScale = new Vector3(1f, 1f, 1f);
            next_level_button.enabled = true;
        }
        GameData.Instance.WriteUserData();


        // A time scale of 0 freezes gameplay behind this screen; OnDestroy sets it back to 1.
        Time.timeScale = 0f;
    }

    void AnimateFinished() {
        switch (buttonName) {
            case "Close":
            case "Return":
                StartCoroutine(ReturnGameLevel());
                break;
            case "Restart":
                StartCoroutine(Restart());
                break;
            case "NextLevel":
                NextLevel();
                break;
            case "init":
                break;
        }
        // Clearing the name lets ButtonMessage accept the next click.
        buttonName = string.Empty;
    }

    void ButtonMessage(GameObject obj) {
        // While an action is still pending, further clicks are dropped.
        if (buttonName != string.Empty) {
            return;
        }
        buttonName = obj.name;
        switch (buttonName) {
            case "Close":
            case "Return":
                tweenTrans.Toggle();
                break;
            case "Restart":
                tweenTrans.Toggle();
                break;
            case "NextLevel":
                tweenTrans.Toggle();
                break;
        }
    }
    void OnDestroy() {
        UIManager.UIManagerScript.CloseBackGround();
        async = null;
        Time.timeScale = 1f;
    }

    IEnumerator ReturnGameLevel() {
        // Scene index 2 finishes loading before the game scene UI is closed and the level select
        // is shown.
        async = Application.LoadLevelAsync(2);
        yield return async;
        UIManager.UIManagerScript.CloseGameScene();
        UIManager.UIManagerScript.ShowBackGround(0, 0f);
        UIManager.UIManagerScript.ShowGameLevel();
        NGUITools.Destroy(this.gameObject);
    }

    IEnumerator ReturnMainMenu() {
        async = Application.LoadLevelAsync(2);
        yield return async;
        UIManager.UIManagerScript.CloseGameScene();
        UIManager.UIManagerScript.ShowBackGround(0, 0f);
        UIManager.UIManagerScript.ShowGameMenu();
        NGUITools.Destroy(this.gameObject);
    }

    IEnumerator Restart() {
        // Scene index 1 is reloaded and the game scene is shown again.
        async = Application.LoadLevelAsync(1);
        yield return async;
        UIManager.UIManagerScript.ShowGameScene(-1f);
        NGUITools.Destroy(this.gameObject);
    }

    void NextLevel() {
        // Start has already recorded the win, so this returns the sub-level after the one just
        // won. Once the statics are set, loading takes over.
        System.Collections.Hashtable result = LevelConfig.Instance.getNextLevelAndSubLevelId(UserData.Instance.max_passed_level_id, UserData.Instance.max_passed_sub_level_id);
        GameLevel.next_level_id = (int)result["next_level_id"];
        GameLevel.next_sub_level_id = (int)result["next_sub_level_id"];
        GameLevel.current_level_id = GameLevel.next_level_id;
        GameLevel.current_sub_level_id = GameLevel.next_sub_level_id;

        GameLevel.current_sub_level_info = LevelConfig.Instance.getSubLevel(GameLevel.current_level_id, GameLevel.current_sub_level_id);
        NGUITools.Destroy(gameObject);
        UIManager.UIManagerScript.CloseGameScene();
        UIManager.UIManagerScript.ShowLoading(-1f);
    }

}
