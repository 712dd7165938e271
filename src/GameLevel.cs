/*
 * Runs the level select screen. Start asks LevelConfig which sub-level follows the player's
 * furthest passed one, stores it in the static fields, and marks each level flag and sub-level
 * background as locked or unlocked. Clicks arrive in ButtonMessage by object name. A sub-level
 * button's number comes from its own "SubLevel_N" name and its level from the parent's "Level_M"
 * name; both are saved to PlayerPrefs and passed to EnterSubLevel, which goes on only if that
 * sub-level is open. The static fields are shared with GameOver, which reads them and rewrites
 * them for the next level.
 */
using UnityEngine;
using System.Collections;

public class GameLevel : MonoBehaviour {
    public UIAtlas atlas;
    public static int current_level_id;
    public static int next_level_id;
    public static int next_sub_level_id;
    public static int current_sub_level_id;
    /// <summary>
    /// Starts as an empty SubLevelInfo in Start and is replaced with the chosen sub-level's config
    /// by EnterSubLevel or by GameOver.NextLevel.
    /// </summary>
    public static SubLevelInfo current_sub_level_info;
    public UISprite level_bar;
    public UILabel[] level_label;
    public GameObject[] levels;

    /// <summary>
    /// Set from the clicked button in ButtonMessage and also written to PlayerPrefs under the same
    /// key names.
    /// </summary>
    public static int zhangjie;
    public static int guanshu;


    // Use this for initialization
    void Awake() {
    }

    // Use this for initialization
    void Start() {
      
        UserData.Instance.player_attribute.RefreshAttributes();
        current_sub_level_info = new SubLevelInfo();

        System.Collections.Hashtable result = LevelConfig.Instance.getNextLevelAndSubLevelId(UserData.Instance.max_passed_level_id, UserData.Instance.max_passed_sub_level_id);
        next_level_id = (int)result["next_level_id"];
        next_sub_level_id = (int)result["next_sub_level_id"];
        // By default the current sub-level is the first one the player has not yet passed.
        current_level_id = next_level_id;
        current_sub_level_id = next_sub_level_id;


        RefreshLevelInfo();
    }

    // Update is called once per frame
    void Update() {
      
        if (Input.GetKeyUp(KeyCode.Escape)) {
            
            Close();
        }
    }
    
    /// <summary>
    /// A sub-level is open if its level comes before the next level, or is the same level with a
    /// sub id no higher than the next sub id. For example, if the next sub-level is level 2 sub 3,
    /// then (1,5) and (2,3) are open while (2,4) and (3,1) are locked. The next sub-level is
    /// fetched again from LevelConfig on every call.
    /// </summary>
    bool isSubLevelOpenForUser(int level_id, int sub_level_id) {
        System.Collections.Hashtable result = LevelConfig.Instance.getNextLevelAndSubLevelId(UserData.Instance.max_passed_level_id, UserData.Instance.max_passed_sub_level_id);
        int current_level_id = (int)result["next_level_id"];
        int current_sub_level_id = (int)result["next_sub_level_id"];
        if (current_level_id > level_id) {
            return true;
        } else if (current_level_id == level_id) {
            if (current_sub_level_id >= sub_level_id) {
                return true;
            }
        }
        return false;



    }

    /// <summary>
    /// 刷新关卡信息及关卡中的子关卡解锁状态
    /// </summary>
    void RefreshLevelInfo() {
        System.Collections.Hashtable result = LevelConfig.Instance.getNextLevelAndSubLevelId(UserData.Instance.max_passed_level_id, UserData.Instance.max_passed_sub_level_id);
        int current_level_id = (int)result["next_level_id"];
        // Index 1 of level_label shows the next level id, so the array needs at least two entries.
        level_label[1].GetComponent<UILabel>().text = current_level_id.ToString();

        for (int i = 0; i < levels.Length; i++) {
            // Each entry in levels must be named "Level_" followed by an integer, or int.Parse
            // throws.
            int level_id = int.Parse(levels[i].name.Substring("Level_".Length));
            GameObject flag = levels[i].transform.Find("Flag").gameObject;
            // A level's flag counts as unlocked when its first sub-level is open.
            if (isSubLevelOpenForUser(level_id, 1)) {
                flag.GetComponent<UISprite>().spriteName = "level_unlocked";
            } else {
                flag.GetComponent<UISprite>().spriteName = "level_locked";
            }


            // Each level object needs children SubLevel_1 up to max_sub_level_num, each with a
            // Background child; if one is missing, Find returns null and the .gameObject access
            // throws.
            for (int sub_level_id = 1; sub_level_id <= LevelConfig.Instance.max_sub_level_num; sub_level_id++) {
                GameObject subLevel = levels[i].transform.Find("SubLevel_" + sub_level_id).gameObject;
                if (isSubLevelOpenForUser(level_id, sub_level_id)) {
                    subLevel.transform.Find("Background").GetComponent<UISprite>().spriteName = "sublevel_unlocked";
                } else {
                    subLevel.transform.Find("Background").GetComponent<UISprite>().spriteName = "sublevel_locked";
                }
            }

        }

    }

    void ButtonMessage(GameObject obj) {
        switch (obj.name) {
            case "Close": this.Close();
                break;
            case "GoldShop": this.GoldShop();
                break;
            case "MoneyShop": this.MoneyShop();
                break;
            default:
                Debug.Log(obj.name);
                // Any other button name containing "SubLevel_" is treated as a sub-level; its
                // parent's name supplies the level number.
                if (obj.name.Contains("SubLevel_")) {
                    string sub_level_id = obj.name.Substring("SubLevel_".Length);
                    string level_id = obj.transform.parent.name.Substring("Level_".Length);
                    
              
                    
                    


                    zhangjie=int.Parse(level_id);
                    guanshu=int.Parse(sub_level_id);
                    
                    // These are saved before EnterSubLevel checks the lock, so a click on a locked
                    // sub-level is stored too.
                    PlayerPrefs.SetInt("zhangjie",zhangjie);
					PlayerPrefs.SetInt("guanshu",guanshu);

                        Debug.Log(level_id + ":" + sub_level_id);
                    EnterSubLevel(zhangjie, guanshu);
                }

                break;
        }
    }



    void EnterSubLevel(int level_id, int sub_level_id) {
        if (this.isSubLevelOpenForUser(level_id, sub_level_id)) {
            current_level_id = level_id;
            current_sub_level_id = sub_level_id;

            current_sub_level_info = LevelConfig.Instance.getSubLevel(current_level_id, current_sub_level_id);

            // Loading is shown at a z 25 below this screen's, and then this screen is destroyed.
            UIManager.UIManagerScript.ShowLoading(transform.localPosition.z - 25f);
            NGUITools.Destroy(gameObject);
        }
    }

    void Close() {
        NGUITools.Destroy(gameObject);
        // Going back sets background 0 before the main menu is shown.
        UIManager.UIManagerScript.ShowBackGround(0, 0f);
        UIManager.UIManagerScript.ShowGameMenu();
    }

    void GoldShop() {
        // The shops open at a z 5 below this screen without destroying it, so the level screen
        // stays behind them.
        UIManager.UIManagerScript.ShowBackGround(1, 0f);
        UIManager.UIManagerScript.ShowGoldShop(transform.localPosition.z - 5f);
    }

    void MoneyShop() {
        UIManager.UIManagerScript.ShowBackGround(1, 0f);
        UIManager.UIManagerScript.ShowMoneyShop(transform.localPosition.z - 5f);
    }

}
