// The start: does the part that Unity and the game's scenes would do, and no more. It registers the three scenes,
// builds the prefabs (art is blank), loads scene 0 and then reads commands, one a line, with a frame after each.
using System;
using System.Linq;
using UnityEngine;

public static class Game {
    /// <summary>
    /// Runs until input ends or Host.quit becomes true (Application.Quit sets it). Console.Write
    /// adds no newline, so each result from Do carries its own.
    /// </summary>
    public static void Main() {
        Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null) Console.Write(Do(line));
    }

    /// <summary>
    /// Scene 1 must be the battle, because UIManager.Loading loads index 1. Scene 2 builds nothing.
    /// One frame runs after scene 0 loads, before the first command is read.
    /// </summary>
    public static void Start() {
        Host.RegisterScene(0, BuildMenuScene);
        Host.RegisterScene(1, BuildBattleScene);
        Host.RegisterScene(2, () => { });
        Host.LoadScene(0);
        Host.Frame();
    }

    /// <summary>click NAME (or a path such as Level_2/SubLevel_1), back, tap X Y, slide NAME VALUE, wait SECONDS, look.</summary>
    public static string Do(string command) {
        // RemoveEmptyEntries means repeated spaces give no empty words. A blank line gives no
        // words at all, so verb is null and the help text is returned.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.FirstOrDefault();
        // The lookup runs for any verb that has a second word, so "tap 10 20" also looks up "10";
        // only click and slide use the result.
        GameObject target = words.Length > 1 ? Host.Find(words[1]) : null;
        if ((verb == "click" || verb == "slide") && target == null) return "no such object\n";
        switch (verb) {
            case "click": Host.Click(target); break;
            case "back": Host.Key(KeyCode.Escape); break;
            case "tap": Host.Touch(float.Parse(words[1]), float.Parse(words[2])); break;
            // Setting sliderValue sends the slider's functionName to its eventReceiver. For the
            // settings slider that is GameSetting.SoundChange or MusicChange, which then reaches
            // UIManager.
            case "slide": target.GetComponent<UISlider>().sliderValue = float.Parse(words[2]); break;
            case "wait": Host.Run(float.Parse(words[1])); break;
            case "look": break;
            default: return "commands: click NAME, back, tap X Y, slide NAME VALUE, wait SECONDS, look\n";
        }
        // Every accepted command is followed by exactly one frame, look included, so look reports
        // the state after that frame. Help text and "no such object" return before any frame.
        Host.Frame();
        return verb == "look" ? Look() : "";
    }

    /// <summary>
    /// Ordering by full path puts every object after its ancestors. Each ancestor adds two spaces
    /// of indent, so GameLevel/Level_1/SubLevel_2 is printed with four spaces.
    /// </summary>
    static string Look() {
        string text = "";
        foreach (GameObject go in Host.Objects.OrderBy(Path, StringComparer.Ordinal)) {
            UILabel label = go.GetComponent<UILabel>();
            TextMesh mesh = go.GetComponent<TextMesh>();
            UISprite sprite = go.GetComponent<UISprite>();
            int depth = 0;
            for (Transform t = go.transform.parent; t != null; t = t.parent) depth++;
            // Label text and TextMesh text appear in double quotes and sprite names in angle
            // brackets. An object with an NPC also shows the screen point that tap can be given.
            text += new string(' ', depth * 2) + go.name + (label != null ? " \"" + label.text + "\"" : "") + (mesh != null ? " \"" + mesh.text + "\"" : "")
                + (sprite != null ? " <" + sprite.spriteName + ">" : "") + (go.GetComponent<NPC>() != null ? TapPoint(go) : "") + "\n";
        }
        UserData data = UserData.Instance;
        return text + string.Format("gold {0}, passed {1}-{2}, state {3}, wave {4}, enemies {5}, tank HP {6}, target {7}\n",
            data.player_gold_num, data.max_passed_level_id, data.max_passed_sub_level_id, UIManager.gameState, NPCManager.currentWaveNum,
            NPCManager.currentSceneNpcSum, PlayerManager.playerHP, PlayerManager.playerTarget != null ? PlayerManager.playerTarget.name : "none");
    }

    /// <summary>
    /// Joins names from the root down with '/', giving the same form as the path example that click
    /// accepts.
    /// </summary>
    static string Path(GameObject go) {
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    /// <summary>
    /// Projects the enemy's world position through Camera.main. Only x and y are printed; z is
    /// dropped.
    /// </summary>
    static string TapPoint(GameObject enemy) {
        Vector3 p = Camera.main.WorldToScreenPoint(enemy.transform.position);
        return " at tap " + p.x + " " + p.y;
    }

    /// <summary>
    /// A null parent leaves the object at the root. Passing active false creates it hidden, which
    /// the shop's waiting objects and the six bug children rely on.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true) {
        GameObject go = new GameObject(name);
        go.transform.parent = parent != null ? parent.transform : null;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent) where T : Component, new() {
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Returns the same root so it can be assigned inline. UIManager later copies these roots under
    /// its own object through NGUITools.AddChild.
    /// </summary>
    static GameObject Prefab(GameObject root) {
        Host.MarkPrefab(root);
        return root;
    }

    /// <summary>
    /// The UIButtonMessage targets the panel even when parent is another object. A click therefore
    /// sends ButtonMessage with the button itself to the panel, and the panel switches on the
    /// button's name, so names such as "Close" must match its cases.
    /// </summary>
    static GameObject Button(string name, GameObject panel, GameObject parent = null) {
        UIButtonMessage message = Add<UIButtonMessage>(name, parent ?? panel);
        message.target = panel;
        return message.gameObject;
    }

    static T Panel<T>(string name, params string[] buttons) where T : MonoBehaviour, new() {
        T panel = Obj(name, null).AddComponent<T>();
        foreach (string button in buttons) Button(button, panel.gameObject);
        return panel;
    }

    static UILabel Label(string name, GameObject parent, string text) {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Order matters: GameSetting.Awake treats slider[0] as sound and slider[1] as music. The
    /// function names match GameSetting's SoundChange and MusicChange, which SendMessage reaches
    /// although they are private.
    /// </summary>
    static UISlider[] Sliders(GameObject panel) {
        return new[] { "SoundSlider", "MusicSlider" }.Select(name => {
            UISlider slider = Add<UISlider>(name, panel);
            slider.eventReceiver = panel;
            slider.functionName = name == "SoundSlider" ? "SoundChange" : "MusicChange";
            return slider;
        }).ToArray();
    }

    static void BuildMenuScene() {
        GameObject root = Obj("UI Root", null);
        UIManager ui = root.AddComponent<UIManager>();
        // Index 0 is the menu background that UIManager.Start shows. Index 1 is the one shown on
        // pause.
        ui.backGround = new[] { Add<UISprite>("Background0", root).gameObject, Add<UISprite>("Background1", root).gameObject };
        ui.specialEffect = Obj("SpecialEffect", root);
        ui.sound = Add<AudioSource>("Sound", root);
        ui.music = Add<AudioSource>("Music", root);

        GameMenu menu = Panel<GameMenu>("GameMenu", "StartGame", "SetAnOption", "Help", "About", "ExitGame");
        paiming board = Add<paiming>("Ranking", menu.gameObject);
        board.zuoshipaiming = Add<TextMesh>("Crystals", board.gameObject);
        board.dengjipaiming = Add<TextMesh>("Grade", board.gameObject);
        uibug bug = Add<uibug>("uibug", menu.gameObject);
        // Range(1, 6) yields 1 to 6, so six hidden children bug1 to bug6 fill bugs[0] to bugs[5].
        GameObject[] bugs = Enumerable.Range(1, 6).Select(i => Obj("bug" + i, bug.gameObject, false)).ToArray();
        bug.bug1 = bugs[0]; bug.bug2 = bugs[1]; bug.bug3 = bugs[2]; bug.bug4 = bugs[3]; bug.bug5 = bugs[4]; bug.bug6 = bugs[5];
        ui.gameMenu = Prefab(menu.gameObject);
        ui.gameHelp = Prefab(Panel<GameHelp>("GameHelp", "Close").gameObject);
        ui.gameInfo = Prefab(Panel<GameInfo>("GameInfo", "Close").gameObject);
        GameSetting setting = Panel<GameSetting>("GameSetting", "Close");
        setting.slider = Sliders(setting.gameObject);
        ui.gameSetting = Prefab(setting.gameObject);

        GameLevel level = Panel<GameLevel>("GameLevel", "Close", "GoldShop", "MoneyShop");
        level.level_label = new[] { Label("level_title", level.gameObject, "Level"), Label("level_label", level.gameObject, "") };
        level.levels = new GameObject[2];
        // Each level gets three SubLevel_j buttons whose names repeat between levels, so a path
        // such as Level_2/SubLevel_1 picks one. All of them send to the GameLevel panel.
        for (int i = 1; i <= 2; i++) {
            level.levels[i - 1] = Obj("Level_" + i, level.gameObject);
            Add<UISprite>("Flag", level.levels[i - 1]);
            for (int j = 1; j <= 3; j++) Add<UISprite>("Background", Button("SubLevel_" + j, level.gameObject, level.levels[i - 1]));
        }
        ui.gameLevel = Prefab(level.gameObject);
        // Made with no parent. UIManager.Loading shows a copy of it while scene 1 loads.
        ui.loading = Prefab(Label("Loading", null, "Loading...").gameObject);

        GameObject hud = Obj("GameScene", null);
        foreach (string name in new[] { "1", "2", "3", "4", "5" }) {
            vunkongzhi choice = Add<vunkongzhi>(name, hud);
            choice.anniu = choice.gameObject;
        }
        ui.gameScene = Prefab(hud);

        GamePause pause = Panel<GamePause>("GamePause", "Quit", "ReturnGameLevel", "Continue", "Close", "Retry");
        pause.slider = Sliders(pause.gameObject);
        pause.tweenTrans = new[] { pause.gameObject.AddComponent<UITweener>() };
        ui.gamePause = Prefab(pause.gameObject);

        GameOver over = Panel<GameOver>("GameOver", "Close", "Return", "Restart");
        // When the tween finishes it sends AnimateFinished to the GameOver panel.
        over.tweenTrans = over.gameObject.AddComponent<UITweener>();
        over.tweenTrans.eventReceiver = over.gameObject;
        over.tweenTrans.callWhenFinished = "AnimateFinished";
        over.result = Add<UISprite>("Result", over.gameObject);
        over.next_level_button = Button("NextLevel", over.gameObject).AddComponent<UIImageButton>();
        foreach (string name in new[] { "Button1", "fuhuoguanggao" }) {
            vunanniu ad = Add<vunanniu>(name, over.gameObject);
            ad.anniu = ad.gameObject;
        }
        ui.gameOver = Prefab(over.gameObject);

        GameObject gold = Obj("GoldShop", null);
        iap_con iap = gold.AddComponent<iap_con>();
        iap.guan1 = Obj("guan1", gold);
        iap.guan2 = Obj("guan2", gold);
        iap.guan3 = Obj("guan3", gold);
        iap.Loading = Obj("Waiting", gold, false);
        iap.meiyuan = Label("meiyuan", gold, "1");
        iap.youxihuobi = Label("youxihuobi", gold, "1000");
        iap.chenggongkaiguan = Obj("Success", gold, false);
        iap.chenggong = Label("chenggong", iap.chenggongkaiguan, "");
        // Four buy buttons, Buy1, Buy3, Buy4 and Buy8, whose labels read 1, 3, 4 and 8. All four
        // share iap.Loading as their waiting object.
        foreach (string pack in new[] { "1", "3", "4", "8" }) BuyButton("Buy" + pack, gold, pack, iap.Loading);
        Add<UIButtonzhifu>("Offer", gold).obj1 = Obj("OfferInfo", gold, false);
        Add<shopbaoshi1>("Gem1", gold).iap_con = iap;
        Add<shopbaoshi2>("Gem2", gold).lianjie = Obj("Gem2Link", gold, false);
        Add<shopbaoshi3>("Gem3", gold).lianjie = Obj("Gem3Link", gold, false);
        ui.goldShop = Prefab(gold);

        GameObject money = Obj("MoneyShop", null);
        Add<shopcuxiao1>("Promo1", money).lianjie = Obj("Promo1Link", money, false);
        Add<shopcuxiao2>("Promo2", money).lianjie = Obj("Promo2Link", money, false);
        Add<shopcuxiao3>("Promo3", money).lianjie = Obj("Promo3Link", money, false);
        shopcuxiao1dangban promotion = Add<shopcuxiao1dangban>("PromoBoard", money);
        promotion.dangban = Obj("Board", promotion.gameObject);
        // Unlike the gold shop buttons, Resurrection has a label of 0 and its own hidden Waiting
        // object.
        BuyButton("Resurrection", money, "0", Obj("Waiting", money, false));
        ui.moneyShop = Prefab(money);
    }

    /// <summary>
    /// The price label sits on the button's own GameObject, not on a child.
    /// </summary>
    static void BuyButton(string name, GameObject shop, string money, GameObject waiting) {
        UIButtonzhifu2 buy = Add<UIButtonzhifu2>(name, shop);
        buy.meiyuan = buy.gameObject.AddComponent<UILabel>();
        buy.meiyuan.text = money;
        buy.obj1 = waiting;
    }

    static void BuildBattleScene() {
        GameObject eye = Obj("Camera", null);
        // The MainCamera tag is what Camera.main finds, and both NPC.Update and TapPoint use
        // Camera.main.
        eye.tag = "MainCamera";
        eye.AddComponent<Camera>();
        eye.transform.position = new Vector3(0f, 50f, 0f);
        // PlayerManager's Awake sets PlayerManager.player to this transform, and every NPC
        // measures its npcDis from it.
        Obj("Tank", null).AddComponent<PlayerManager>();

        NPCManager npcs = Obj("NPCManager", null).AddComponent<NPCManager>();
        npcs.createPos = new[] { new Vector3(100f, 0f, 50f), new Vector3(-150f, 0f, 100f), new Vector3(200f, 0f, -150f), new Vector3(-300f, 0f, -200f) }
            .Select((p, i) => { Transform t = Obj("SpawnPoint" + i, null).transform; t.position = p; return t; }).ToArray();
        npcs.warnSpecialEffect = Prefab(Obj("WarnEffect", null));
        npcs.bossSpecialEffect = Prefab(Obj("BossEffect", null));
        npcs.hitArrowsPrefab = Prefab(Obj("HitArrows", null)).transform;

        ObjectBuffer buffer = Obj("ObjectBuffer", null).AddComponent<ObjectBuffer>();
        // Slots are indexed by NPCManager.NpcIdToObjectBufferId, so the array needs room for every
        // index it returns. Only the slots for npc ids 1 and 2 are filled here.
        buffer.prefabs = new GameObject[43];
        for (int id = 1; id <= 2; id++) {
            GameObject enemy = Obj("Enemy" + id, null);
            enemy.AddComponent<NPC>();
            enemy.AddComponent<Collider>().radius = 5f;
            enemy.layer = 15;
            enemy.tag = "Enemy";
            // ObjectBuffer.InstantiateObject copies prefabs[id] when its pool has no inactive
            // copy.
            buffer.prefabs[npcs.NpcIdToObjectBufferId(id)] = Prefab(enemy);
        }
    }
}
