using UnityEngine;

/// <summary>
/// The player's saved game: progress, gold, settings and the tank's attributes. It starts from what
/// GameData last stored.
/// </summary>
public class UserData {
    static UserData instance;

    public static UserData Instance {
        get {
            if (instance == null) {
                instance = GameData.Instance.ReadUserData();
            }
            return instance;
        }
    }

    public int max_passed_level_id;
    public int max_passed_sub_level_id;
    public int player_gold_num;
    public UserSetting user_setting = new UserSetting();
    public PlayerAttribute player_attribute = new PlayerAttribute();

    /// <summary>
    /// Keeps the furthest sublevel passed: replaying an older one moves nothing back.
    /// </summary>
    public void setPassedUserLevelAndSubLevelId(int level_id, int sub_level_id) {
        if (level_id > max_passed_level_id || (level_id == max_passed_level_id && sub_level_id > max_passed_sub_level_id)) {
            max_passed_level_id = level_id;
            max_passed_sub_level_id = sub_level_id;
        }
    }
}

public class UserSetting {
    public float sound_volume = 1f;
    public float music_volume = 1f;
}

/// <summary>
/// The tank: full HP (the star thresholds read HP out of 100) and the attack of one shot.
/// </summary>
public class PlayerAttribute {
    public float hp;
    public float attack;

    public void RefreshAttributes() {
        hp = 100f;
        attack = 20f;
    }
}

/// <summary>
/// Stores UserData in PlayerPrefs and reads it back.
/// </summary>
public class GameData {
    public static GameData Instance = new GameData();

    public void WriteUserData() {
        UserData data = UserData.Instance;
        PlayerPrefs.SetInt("max_passed_level_id", data.max_passed_level_id);
        PlayerPrefs.SetInt("max_passed_sub_level_id", data.max_passed_sub_level_id);
        PlayerPrefs.SetInt("player_gold_num", data.player_gold_num);
        PlayerPrefs.SetFloat("sound_volume", data.user_setting.sound_volume);
        PlayerPrefs.SetFloat("music_volume", data.user_setting.music_volume);
        PlayerPrefs.Save();
    }

    public UserData ReadUserData() {
        UserData data = new UserData();
        data.max_passed_level_id = PlayerPrefs.GetInt("max_passed_level_id", 0);
        data.max_passed_sub_level_id = PlayerPrefs.GetInt("max_passed_sub_level_id", 0);
        data.player_gold_num = PlayerPrefs.GetInt("player_gold_num", 0);
        data.user_setting.sound_volume = PlayerPrefs.GetFloat("sound_volume", 1f);
        data.user_setting.music_volume = PlayerPrefs.GetFloat("music_volume", 1f);
        return data;
    }
}
