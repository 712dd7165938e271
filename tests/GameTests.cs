using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh, with its own PlayerPrefs file, and drives it with the example's commands.
public class GameTests {
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets a new empty temp file for its
    /// PlayerPrefs.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();

    public GameTests() {
        Restart();
    }

    void Restart() {
        Host.Reset(prefs);
        // Setting the private static field named instance to null keeps the UserData object of an
        // earlier run from being reused; TheSavedGameSurvivesARestart relies on this to see values
        // that come back from the prefs file.
        typeof(UserData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        AndroidPurchases.paid = false;
        Game.Start();
    }

    /// <summary>
    /// Commands run strictly in order, so a wait only covers the time after the commands before it.
    /// </summary>
    static void Do(params string[] commands) {
        foreach (string command in commands) Game.Do(command);
    }

    static GameObject Find(string path) { return Host.Find(path); }
    /// <summary>
    /// Find returns null for a missing path, so these helpers throw NullReferenceException rather
    /// than returning null.
    /// </summary>
    static string Sprite(string path) { return Find(path).GetComponent<UISprite>().spriteName; }
    static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }

    // Enters a sublevel from the main menu, with the tank's shots made harmless when it should not kill.
    static void Battle(string sublevel, bool tankShoots = true) {
        Do("click StartGame");
        if (!tankShoots) UserData.Instance.player_attribute.attack = 0f;
        Do("click " + sublevel, "wait 0.3");
    }

    /// <summary>
    /// Host.Objects lists only active objects, so an enemy whose object has been deactivated drops
    /// out of this list.
    /// </summary>
    static NPC[] Enemies() { return Host.Objects.Select(go => go.GetComponent<NPC>()).Where(n => n != null).ToArray(); }

    [Fact]
    public void MainMenuOpensLevelSelectAndEscapeQuits() {
        Do("click StartGame");
        Assert.NotNull(Find("GameLevel"));
        Assert.Null(Find("GameMenu"));
        // The first back leaves level select; the second, now on the main menu, sets Host.quit.
        Do("back", "back");
        Assert.True(Host.quit);
    }

    [Fact]
    public void HelpAndAboutReturnToTheMenu() {
        Do("click Help");
        Assert.NotNull(Find("GameHelp"));
        Do("click Close", "click About");
        Assert.Null(Find("GameHelp"));
        Assert.NotNull(Find("GameInfo"));
        Do("back");
        Assert.Null(Find("GameInfo"));
        Assert.NotNull(Find("GameMenu"));
    }

    [Fact]
    public void SettingsSlidersChangeTheStoredVolumes() {
        Do("click SetAnOption", "slide SoundSlider 0.25", "slide MusicSlider 0.5", "click Close");
        Assert.Equal(0.25f, UserData.Instance.user_setting.sound_volume);
        Assert.Equal(0.5f, UserData.Instance.user_setting.music_volume);
        // Besides the stored setting, the music AudioSource under UI Root is expected to follow
        // the music slider.
        Assert.Equal(0.5f, Find("UI Root/Music").GetComponent<AudioSource>().volume);
        Assert.Null(Find("GameSetting"));
        Assert.NotNull(Find("GameMenu"));
    }

    [Fact]
    public void LevelSelectShowsLocksAndEntersOnlyOpenSublevels() {
        // With all three sublevels of level 1 passed, level 2 shows as open, with only its first
        // sublevel unlocked.
        UserData.Instance.setPassedUserLevelAndSubLevelId(1, 3);
        Do("click StartGame");
        Assert.Equal("2", Text("level_label"));
        Assert.Equal("level_unlocked", Sprite("Level_2/Flag"));
        Assert.Equal("sublevel_unlocked", Sprite("Level_2/SubLevel_1/Background"));
        Assert.Equal("sublevel_locked", Sprite("Level_2/SubLevel_2/Background"));
        // Clicking a locked sublevel must leave level select up and start no battle.
        Do("click Level_2/SubLevel_2", "wait 0.2");
        Assert.NotNull(Find("GameLevel"));
        Assert.Null(Find("Tank"));
        Do("click GoldShop");
        Assert.NotNull(Find("GoldShop"));
        Assert.NotNull(Find("Background1"));
        Do("click Level_1/SubLevel_2", "wait 0.2");
        // Entering Level_1/SubLevel_2 is expected to store 1 under zhangjie and 2 under guanshu.
        Assert.Equal(1, PlayerPrefs.GetInt("zhangjie"));
        Assert.Equal(2, PlayerPrefs.GetInt("guanshu"));
        Assert.Same(LevelConfig.Instance.getSubLevel(1, 2), GameLevel.current_sub_level_info);
        Assert.NotNull(Find("Tank"));
        Assert.NotNull(Find("GameScene"));
        Assert.Null(Find("GameLevel"));
    }

    [Fact]
    public void BattleSpawnsEachWaveOneASecondAndWinsAfterTheFieldIsClear() {
        // Expected timeline: one enemy on entry, a second after 1 s, WaitNextWave after 2 s, wave
        // 2 by 6 s, and six enemies with WaitResult by 9 s, four of them named Enemy1.
        Battle("Level_1/SubLevel_1", false);
        Assert.Single(Enemies());
        Do("wait 1");
        Assert.Equal(2, NPCManager.currentSceneNpcSum);
        Do("wait 1");
        Assert.Equal(NPCManager.EnemyState.WaitNextWave, NPCManager.enemyState);
        Do("wait 4");
        Assert.Equal(2, NPCManager.currentWaveNum);
        Do("wait 3");
        Assert.Equal(6, Enemies().Length);
        Assert.Equal(NPCManager.EnemyState.WaitResult, NPCManager.enemyState);
        Assert.Equal(4, Enemies().Count(n => n.name == "Enemy1"));
        foreach (NPC enemy in Enemies()) enemy.Hit(100f);
        // Once the field is clear, the result screen must not appear within 4.5 s, but must show
        // the win sprite by 5.5 s.
        Do("wait 4.5");
        Assert.Null(Find("GameOver"));
        Do("wait 1");
        Assert.Equal("win_bg", Sprite("GameOver/Result"));
    }

    [Fact]
    public void TankTargetsTheNearestOrTheTappedEnemyAndTheyFight() {
        Battle("Level_1/SubLevel_1", false);
        Do("wait 1");
        NPC[] enemies = Enemies();
        // Enemy 0 is put 50 units from the origin and enemy 1 about 144 units away (120 across, 80
        // deep), so enemy 0 is the one expected as the automatic target.
        enemies[0].transform.position = new Vector3(50f, 0f, 0f);
        enemies[1].transform.position = new Vector3(-120f, 0f, 80f);
        Do("wait 0.1");
        Assert.Same(enemies[0].transform, PlayerManager.playerTarget);
        // The stub camera maps world x and z to screen x and y around its own position;
        // ScreenPointToRay maps them back, so the tap becomes a downward ray through enemy 1.
        Vector3 tap = Camera.main.WorldToScreenPoint(enemies[1].transform.position);
        Do("tap " + tap.x + " " + tap.y);
        Assert.Same(enemies[1].transform, PlayerManager.playerTarget);
        Assert.NotNull(Find(enemies[1].name + "/HitArrows"));
        enemies[1].Hit(100f);
        Do("wait 0.1");
        // Killing the tapped enemy must clear the selected target and remove its HitArrows marker.
        Assert.Null(UIManager.selectPlayerTarget);
        Assert.Null(Find("HitArrows"));
        Assert.True(PlayerManager.playerHP < 100f);
        // With attack raised to 100, the tank's current target is expected to be dead and
        // deactivated within 1.1 s.
        UserData.Instance.player_attribute.attack = 100f;
        NPC aim = PlayerManager.playerTarget.GetComponent<NPC>();
        Do("wait 1.1");
        Assert.False(aim.gameObject.active);
    }

    [Fact]
    public void PauseStopsTheBattleAndItsButtonsWork() {
        Battle("Level_1/SubLevel_1");
        // In battle, back pauses the game and sets Time.timeScale to 0; Continue sets it back to
        // 1.
        Do("back");
        Assert.Equal(UIManager.GameState.pause, UIManager.gameState);
        Assert.Equal(0f, Time.timeScale);
        Do("slide SoundSlider 0.5", "click Continue");
        Assert.Equal(0.5f, UserData.Instance.user_setting.sound_volume);
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("GamePause"));
        GameObject tank = Find("Tank");
        Do("back", "click Retry", "wait 0.2");
        // Retry must build a new Tank object, so the reference taken before it differs from the
        // one found after.
        Assert.NotSame(tank, Find("Tank"));
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Do("back", "click ReturnGameLevel", "wait 0.2");
        Assert.NotNull(Find("GameLevel"));
        Assert.Null(Find("Tank"));
    }

    [Fact]
    public void TheLastSublevelIsLostAndItsResultScreenWaitsForTheTween() {
        // Passing up to sublevel 2 of level 2 unlocks Level_2/SubLevel_3, the last one, used here
        // for a loss.
        UserData.Instance.setPassedUserLevelAndSubLevelId(2, 2);
        Battle("Level_2/SubLevel_3");
        // At most 400 frames of 0.05 s, which is 20 s of game time, stopping as soon as the state
        // leaves run.
        for (int i = 0; i < 400 && UIManager.gameState == UIManager.GameState.run; i++) Host.Frame();
        Assert.Equal(UIManager.GameState.GameOver, UIManager.gameState);
        Do("click Return");
        Assert.Equal("lose_bg", Sprite("GameOver/Result"));
        // While the result screen tweens in, NextLevel stays at zero scale, time stays stopped,
        // and the loss leaves the stored progress at 2.
        Assert.Equal(Vector3.zero, Find("NextLevel").transform.localScale);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(2, UserData.Instance.max_passed_sub_level_id);
        Do("wait 1");
        Assert.NotNull(Find("GameOver"));
        Do("click Restart", "wait 1");
        Assert.Null(Find("GameOver"));
        Assert.Equal(100f, PlayerManager.playerHP);
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
    }

    [Fact]
    public void AWinStoresProgressAndNextLevelLoadsTheNextSublevel() {
        Battle("Level_1/SubLevel_1");
        // 25 s is enough to finish Level_1/SubLevel_1; the win stores sublevel 1 as the highest
        // passed.
        Do("wait 25");
        Assert.Equal(UIManager.GameState.GameWin, UIManager.gameState);
        Assert.Equal(1, PlayerPrefs.GetInt("max_passed_sub_level_id"));
        Do("wait 1", "click NextLevel", "wait 1");
        Assert.Same(LevelConfig.Instance.getSubLevel(1, 2), GameLevel.current_sub_level_info);
        Assert.Equal(2, GameLevel.current_sub_level_id);
        Assert.NotNull(Find("Tank"));
        // A second win, then Return, must leave Level_1/SubLevel_3 unlocked on the level select.
        Do("wait 25", "wait 1", "click Return", "wait 1");
        Assert.NotNull(Find("GameLevel"));
        Assert.Equal("sublevel_unlocked", Sprite("Level_1/SubLevel_3/Background"));
    }

    [Fact]
    public void UnpaidBuyingCreditsNothing() {
        // AndroidPurchases.paid is false after Restart, so the purchase stays on its Waiting
        // screen and no gold is credited.
        Do("click StartGame", "click GoldShop", "click Buy1", "wait 0.5");
        Assert.NotNull(Find("Waiting"));
        Assert.Equal(0, UserData.Instance.player_gold_num);
        Assert.Null(Find("Success"));
    }

    [Fact]
    public void PaidBuyingCreditsGoldOrHidesTheOffers() {
        Do("click StartGame", "click GoldShop", "click MoneyShop");
        AndroidPurchases.paid = true;
        // Buy3 credits 1000 gold to UserData and the prefs file alike and shows Money+1000.
        Do("click Buy3", "wait 0.1");
        Assert.Equal(1000, UserData.Instance.player_gold_num);
        Assert.Equal(1000, PlayerPrefs.GetInt("player_gold_num"));
        Assert.Equal("Money+1000", Text("chenggong"));
        Assert.Null(Find("GoldShop/Waiting"));
        // Resurrection hides the guan1 offer and leaves the gold unchanged.
        Do("click Resurrection", "wait 0.1");
        Assert.Null(Find("guan1"));
        Assert.Equal(1000, UserData.Instance.player_gold_num);
        // With its label changed to 2, Buy8 closes Waiting but credits no gold.
        Find("Buy8").GetComponent<UILabel>().text = "2";
        Do("click Buy8", "wait 0.1");
        Assert.Null(Find("GoldShop/Waiting"));
        Assert.Equal(1000, UserData.Instance.player_gold_num);
    }

    [Fact]
    public void ShopItemsShowTheirObjects() {
        Do("click StartGame", "click GoldShop", "click MoneyShop");
        // All items are clicked first and checked afterwards, so every shown object must still be
        // active after the later clicks.
        foreach (string item in new[] { "Offer", "Gem2", "Gem3", "Promo1", "Promo2", "Promo3" }) Do("click " + item);
        foreach (string shown in new[] { "OfferInfo", "Gem2Link", "Gem3Link", "Promo1Link", "Promo2Link", "Promo3Link" }) Assert.NotNull(Find(shown));
    }

    [Fact]
    public void PromotionBoardGoesByTheStoredFlags() {
        Do("click StartGame", "click MoneyShop");
        // No Board is shown with default flags; 0 under yifu18000A2 gives one, and the two further
        // flags give a second.
        Assert.Null(Find("Board"));
        PlayerPrefs.SetInt("yifu18000A2", 0);
        Do("click MoneyShop");
        Assert.NotNull(Find("Board"));
        PlayerPrefs.SetInt("yifu36000A3", 1);
        PlayerPrefs.SetInt("baimonvdengji", 4);
        Do("click MoneyShop");
        Assert.Equal(2, Host.Objects.Count(go => go.name == "Board"));
    }

    [Fact]
    public void RankingBoardAndHiddenMenuObjects() {
        // The stored values must appear in the Crystals and Grade texts once the menu comes back.
        PlayerPrefs.SetInt("znzbaoshi", 7);
        PlayerPrefs.SetInt("wanjiadengji", 3);
        Do("click Help", "click Close", "wait 0.5");
        Assert.Equal("水晶7", Find("Crystals").GetComponent<TextMesh>().text);
        Assert.Equal("等级3", Find("Grade").GetComponent<TextMesh>().text);
        // bug6 must still be hidden 0.5 s after returning to the menu, and bug1 and bug6 both
        // shown by 1.1 s.
        Assert.Null(Find("bug6"));
        Do("wait 0.6");
        Assert.NotNull(Find("bug1"));
        Assert.NotNull(Find("bug6"));
    }

    [Fact]
    public void AdButtonsStoreTheirTypes() {
        Battle("Level_1/SubLevel_1");
        // Clicking button 4 stores 4 under guanggao; the revive ad button then stores type 2 and
        // guanggao 5.
        Do("click 4");
        Assert.Equal(4, PlayerPrefs.GetInt("guanggao"));
        UIManager.UIManagerScript.ShowGameOver(0f);
        Do("click fuhuoguanggao");
        Assert.Equal(2, PlayerPrefs.GetInt("vunguanggaoleixing"));
        Assert.Equal(5, PlayerPrefs.GetInt("guanggao"));
        // With its trigger set to OnPress, or with the component disabled, a click on Button1 must
        // not change the stored type; enabled and set to OnClick, it stores 1.
        Find("Button1").GetComponent<vunanniu>().trigger = vunanniu.Trigger.OnPress;
        Do("click Button1");
        Assert.Equal(2, PlayerPrefs.GetInt("vunguanggaoleixing"));
        Find("Button1").GetComponent<vunanniu>().trigger = vunanniu.Trigger.OnClick;
        Find("Button1").GetComponent<vunanniu>().enabled = false;
        Do("click Button1");
        Assert.Equal(2, PlayerPrefs.GetInt("vunguanggaoleixing"));
        Find("Button1").GetComponent<vunanniu>().enabled = true;
        Do("click Button1");
        Assert.Equal(1, PlayerPrefs.GetInt("vunguanggaoleixing"));
    }

    [Fact]
    public void TheSavedGameSurvivesARestart() {
        UserData.Instance.setPassedUserLevelAndSubLevelId(1, 2);
        UserData.Instance.player_gold_num = 30;
        // Writing UIManager.level directly checks that this array is saved as well and comes back
        // after Restart.
        UIManager.level[3] = 1;
        Do("click SetAnOption", "slide MusicSlider 0.75", "click Close", "click ExitGame");
        Assert.True(Host.quit);
        Restart();
        Assert.Equal(2, UserData.Instance.max_passed_sub_level_id);
        Assert.Equal(30, UserData.Instance.player_gold_num);
        Assert.Equal(0.75f, UserData.Instance.user_setting.music_volume);
        Assert.Equal(1, UIManager.level[3]);
    }

    [Fact]
    public void NextSublevelRuleAtItsEdges() {
        // Each row is level, sublevel, expected next level, expected next sublevel: 0,0 gives 1,1;
        // 1,2 gives 1,3; 1,3 rolls over to 2,1; and 2,3, the last one, stays at 2,3.
        int[][] cases = { new[] { 0, 0, 1, 1 }, new[] { 1, 2, 1, 3 }, new[] { 1, 3, 2, 1 }, new[] { 2, 3, 2, 3 } };
        foreach (int[] c in cases) {
            System.Collections.Hashtable next = LevelConfig.Instance.getNextLevelAndSubLevelId(c[0], c[1]);
            Assert.Equal(new[] { c[2], c[3] }, new[] { (int)next["next_level_id"], (int)next["next_sub_level_id"] });
        }
        // Recording 1,3 after 2,1 must not lower the stored progress.
        UserData.Instance.setPassedUserLevelAndSubLevelId(2, 1);
        UserData.Instance.setPassedUserLevelAndSubLevelId(1, 3);
        Assert.Equal(new[] { 2, 1 }, new[] { UserData.Instance.max_passed_level_id, UserData.Instance.max_passed_sub_level_id });
    }

    [Fact]
    public void SlotsTargetsAndWaveTimerRules() {
        // The holder stays inactive, so its components get no Awake, OnEnable, Start or Update,
        // and only the methods called directly run; DontDestroyOnLoad keeps it through the scene
        // load in Battle for the buffer-id checks at the end.
        GameObject holder = new GameObject("rules");
        holder.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(holder);
        NPCManager manager = holder.AddComponent<NPCManager>();
        Array.Clear(NPCManager.SceneNpc);
        NPC[] npcs = Enumerable.Range(0, 31).Select(i => holder.AddComponent<NPC>()).ToArray();
        // There are 30 scene slots: the thirtieth NPC added gets slot 29 and the thirty-first gets
        // -1.
        Assert.Equal(29, Enumerable.Range(0, 30).Select(i => NPCManager.AddSceneNpc(npcs[i])).ToArray()[29]);
        Assert.Equal(-1, NPCManager.AddSceneNpc(npcs[30]));
        Array.Clear(NPCManager.SceneNpc);

        NPCManager.SceneNpc[0] = npcs[0];
        NPCManager.SceneNpc[1] = npcs[1];
        npcs[0].npcDis = 20f;
        npcs[1].npcDis = 18f;
        npcs[0].inScreen = npcs[1].inScreen = true;
        // Of the on-screen NPCs, the smaller npcDis wins: 20 against 18 gives slot 1, but the
        // expected result is 0 until npc 1 drops to 16.
        Assert.Equal(0, manager.GetNearestNPCIdx());
        npcs[1].npcDis = 16f;
        Assert.Equal(1, manager.GetNearestNPCIdx());
        npcs[1].inScreen = false;
        Assert.Equal(-1, manager.GetNearestNPCIdx());

        // Before any battle, removing slot 1 must leave it filled; after a battle has started, the
        // same call empties it.
        NPCManager.RemoveSceneNpc(1);
        Assert.NotNull(NPCManager.SceneNpc[1]);
        Battle("Level_1/SubLevel_1");
        NPCManager.RemoveSceneNpc(1);
        Assert.Null(NPCManager.SceneNpc[1]);

        // Expected mapping of npc id to buffer id: 1 to 0, 5 to 4, 6 to -1, 100 to -1, 101 to 36,
        // 107 to 42, 108 to -1.
        Assert.Equal(new[] { 0, 4, -1, -1, 36, 42, -1 }, new[] { 1, 5, 6, 100, 101, 107, 108 }.Select(manager.NpcIdToObjectBufferId));
    }

    [Fact]
    public void TheFieldHoldsAtMostThirtyAndTheNextWaveWaitsForItsTimer() {
        Battle("Level_1/SubLevel_1", false);
        // With the count forced to 30, the second enemy of the wave must not spawn within 2 s.
        NPCManager.currentSceneNpcSum = 30;
        Do("wait 2");
        Assert.Single(Enemies());
        GameObject holder = new GameObject("rules");
        holder.SetActive(false);
        NPCManager manager = holder.AddComponent<NPCManager>();
        // The wave timer is still closed at 1.9 s and open at 2.1 s; it opens only once, so the
        // second call right after returns false.
        Assert.False(manager.isAllowNextWave());
        Do("wait 1.9");
        Assert.False(manager.isAllowNextWave());
        Do("wait 0.2");
        Assert.True(manager.isAllowNextWave());
        Assert.False(manager.isAllowNextWave());
    }
}
