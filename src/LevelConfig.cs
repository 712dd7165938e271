/*
 * Parses levels.xml once, on first access to Instance, into SubLevelInfo records keyed by
 * "level_sublevel". Each record holds its wave count, wave interval and NpcInfo per npc_id.
 * getNextLevelAndSubLevelId walks through that numbering using the largest ids seen.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using System.Xml;

/// <summary>
/// The levels and their sublevels, read from Resources/levels.xml.
/// </summary>
public class LevelConfig {
    static LevelConfig instance;

    public static LevelConfig Instance {
        get {
            if (instance == null) {
                instance = new LevelConfig();
            }
            return instance;
        }
    }

    /// <summary>
    /// The largest sublevel id over all levels, not per level; getNextLevelAndSubLevelId assumes
    /// every level has this many.
    /// </summary>
    public int max_sub_level_num;
    int max_level_num;
    Hashtable sub_levels = new Hashtable();

    LevelConfig() {
        XmlDocument doc = new XmlDocument();
        // If no levels file is found, Load gives null, the cast gives null, and reading text
        // throws.
        doc.LoadXml((Resources.Load("levels") as TextAsset).text);
        foreach (XmlElement level in doc.GetElementsByTagName("level")) {
            int level_id = int.Parse(level.GetAttribute("id"));
            // Holds the highest id seen, not a count, so ids 1 and 3 give 3.
            max_level_num = System.Math.Max(max_level_num, level_id);
            foreach (XmlElement sub_level in level.GetElementsByTagName("sub_level")) {
                int sub_level_id = int.Parse(sub_level.GetAttribute("id"));
                max_sub_level_num = System.Math.Max(max_sub_level_num, sub_level_id);
                SubLevelInfo info = new SubLevelInfo();
                info.wave_num = int.Parse(sub_level.GetAttribute("wave_num"));
                // InvariantCulture makes "2.5" parse the same under any system locale.
                info.wave_interval = float.Parse(sub_level.GetAttribute("wave_interval"), CultureInfo.InvariantCulture);
                foreach (XmlElement npc in sub_level.GetElementsByTagName("npc")) {
                    NpcInfo npc_info = new NpcInfo();
                    npc_info.npc_id = int.Parse(npc.GetAttribute("npc_id"));
                    npc_info.num = int.Parse(npc.GetAttribute("num"));
                    npc_info.blood = float.Parse(npc.GetAttribute("blood"), CultureInfo.InvariantCulture);
                    npc_info.damage = float.Parse(npc.GetAttribute("damage"), CultureInfo.InvariantCulture);
                    // Only the exact text "true" counts; "True" or a missing attribute gives
                    // false.
                    npc_info.boss = npc.GetAttribute("boss") == "true";
                    info.npcs[npc_info.npc_id] = npc_info;
                    info.npc_num += npc_info.num;
                }
                // Key example: level 1, sublevel 3 gives "1_3". A pair that appears twice keeps
                // the later one.
                sub_levels[level_id + "_" + sub_level_id] = info;
            }
        }
    }

    /// <summary>
    /// The sublevel after the given one: 0,0 gives 1,1; after a level's last sublevel comes the next
    /// level's first; after the last one it stays there.
    /// </summary>
    public Hashtable getNextLevelAndSubLevelId(int level_id, int sub_level_id) {
        // With max_level_num 2 and max_sub_level_num 3: (1,2) gives (1,3), (1,3) gives (2,1), and
        // (2,3) stays (2,3). Level 0 gives (1,1) whatever the sublevel.
        int next_level_id = level_id;
        int next_sub_level_id = sub_level_id;
        if (level_id == 0) {
            next_level_id = 1;
            next_sub_level_id = 1;
        } else if (sub_level_id < max_sub_level_num) {
            next_sub_level_id = sub_level_id + 1;
        } else if (level_id < max_level_num) {
            next_level_id = level_id + 1;
            next_sub_level_id = 1;
        }
        Hashtable result = new Hashtable();
        result["next_level_id"] = next_level_id;
        result["next_sub_level_id"] = next_sub_level_id;
        return result;
    }

    public SubLevelInfo getSubLevel(int level_id, int sub_level_id) {
        // A pair never loaded gives null: the Hashtable indexer returns null for a missing key,
        // and as keeps it null.
        return sub_levels[level_id + "_" + sub_level_id] as SubLevelInfo;
    }
}

public class SubLevelInfo {
    /// <summary>
    /// The units in one wave: the sum of the npcs' num.
    /// </summary>
    public int npc_num;
    public Hashtable npcs = new Hashtable();
    public int wave_num;
    public float wave_interval;
}

public class NpcInfo {
    public int npc_id;
    public int num;
    public float blood;
    public float damage;
    public bool boss;
}
