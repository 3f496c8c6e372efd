// A test for each thing a player can do, then the rules those rest on. Each test is a new run
// of the start (no PlayerPrefs.txt, scene 0 loaded) fed the start's own commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
    readonly StringWriter printed = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test; together with the
    /// assembly-wide switch that turns off parallel runs, it keeps the shared Console and static
    /// Host state to one test at a time.
    /// </summary>
    public JobTests() {
        File.Delete("PlayerPrefs.txt");
        // Console is redirected before Host.Start, but anything printed during start is dropped by
        // the Clear in the first Run.
        Console.SetOut(printed);
        Host.Start();
    }

    /// <summary>Feeds the commands and returns what the game printed.</summary>
    string Run(params string[] commands) {
        // Clearing first makes the returned text cover only this call's commands, so Contains and
        // DoesNotContain checks can't match output from earlier calls.
        printed.GetStringBuilder().Clear();
        // Commands run strictly in the order given, so a "wait" has to come before any command
        // that needs the time to have passed.
        foreach (string command in commands) {
            Host.Run(command);
        }
        return printed.ToString();
    }

    /// <summary>
    /// 6.1 seconds passes the splash's six-second delay before the level is chosen, and the final
    /// 0.1 seconds lets the scene load that follows the choice happen.
    /// </summary>
    string Play(int level) => Run("wait 6.1", "send Menu levelselection " + level, "wait 0.1");
    static GameObject Find(string name) => Host.Find(name);
    /// <summary>
    /// activeSelf reads only the object's own flag, so an object counts as on even when a parent is
    /// inactive.
    /// </summary>
    static bool On(string name) => Host.Find(name).activeSelf;
    static T Get<T>(string name) where T : class => Host.Find(name).GetComponent<T>();

    [Fact]
    public void Splash_opens_the_menu_after_six_seconds() {
        // Nothing loads at 5.9 seconds and the menu has loaded by 6.1, so the switch falls between
        // those two times.
        Assert.DoesNotContain("load scene 1", Run("wait 5.9"));
        Assert.Contains("load scene 1 Menu", Run("wait 0.2"));
    }

    [Fact]
    public void Menu_start_unlocks_levels_up_to_one_past_lvl_and_opens_the_levels_panel_once() {
        // With lvl at 3, buttons Level1 to Level4 become interactable, that is lvl + 1.
        PlayerPrefs.SetInt("lvl", 3);
        PlayerPrefs.SetInt("levelsmenu", 1);
        Assert.Contains("ad: large native", Run("wait 6.1"));
        Assert.True(On("Levels") && !On("Main"));
        for (int n = 1; n <= 12; n++) {
            Assert.Equal(n <= 4, Get<Button>("Level" + n).interactable);
        }
        // The levelsmenu flag is reset to 0 once it has been used, so only the next menu start
        // opens on the Levels panel.
        Assert.Equal(0, PlayerPrefs.GetInt("levelsmenu"));
    }

    [Fact]
    public void Menu_panels_switch_by_button_and_by_flag_once_each() {
        Run("wait 6.1", "send Menu play");
        Assert.True(On("Levels") && !On("Main"));
        // The isback flag goes back to Main and prints the back-pressed ad, while the back button
        // after it prints no ad.
        Assert.Contains("ad: back pressed", Run("set Menu isback true", "wait 0.1"));
        Assert.True(On("Main") && !On("Levels"));
        Assert.DoesNotContain("ad:", Run("send Menu back"));
        Run("set Menu isweapon true", "wait 0.1");
        Assert.True(On("Quit") && !On("Main"));
        // After the isplay flag, pressing back leaves the Levels panel closed.
        Run("set Menu isplay true", "wait 0.1", "send Menu back", "wait 0.1");
        Assert.False(On("Levels"));
        Assert.Contains("ad: large native closed", Run("send Menu gunpanel"));
        Assert.True(On("Store") && !On("Main"));
    }

    [Fact]
    public void Quit_dialog_closes_on_no_and_quits_on_yes() {
        Assert.Contains("ad: quit", Run("wait 6.1", "send Menu quitpanel"));
        Assert.True(On("Quit"));
        Run("send Menu no");
        Assert.False(On("Quit"));
        // Pressing yes prints only "quit" and sets Engine.quit.
        Assert.Equal("quit", Run("send Menu yes").Trim());
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Level_select_starts_the_level_at_its_spawn_with_its_enemies() {
        string output = Run("wait 6.1", "send Menu fnc_totalEnemy 7", "send Menu levelselection 4");
        Assert.True(On("Loading"));
        Assert.Contains("ad: interstitial", output);
        // Time scale is set to 0 before the load so the next check shows that loading the Game
        // scene puts it back to 1.
        Time.timeScale = 0;
        // The newline in the expected text means the ad-closed line comes straight after the
        // scene-load line.
        Assert.Contains("load scene 2 Game\nad: large native closed", Run("wait 0.1"));
        // The enemy count of 7, sent while still in the menu, is still there in
        // gamecontroller.totalEne_ after the Game scene loads.
        Assert.Equal((7, 1f), (gamecontroller.totalEne_, Time.timeScale));
        Assert.Equal(Find("Spawn4").transform.position, Find("Player").transform.position);
        // Only the enemy group whose number matches the chosen level is active.
        for (int n = 1; n <= 12; n++) {
            Assert.Equal(n == 4, On("Enemies" + n));
        }
    }

    [Fact]
    public void Level_zero_plays_as_level_three() {
        Play(0);
        // Choosing level 0 sets currentlevel to 3 and activates Enemies3.
        Assert.True(mainmenu.currentlevel == 3 && On("Enemies3"));
    }

    [Fact]
    public void Links_open_store_pages_and_the_network_panel_closes() {
        Run("wait 6.1");
        foreach (var (button, app) in new[] { ("rateUs", "shooteroperation"), ("Gifad1", "marksmangame"), ("Gifad2", "armorgame") }) {
            // Each button prints exactly one line, the store URL with the app name added at the
            // end.
            Assert.Equal("open URL https://play.google.com/store/apps/details?id=com.example." + app, Run("send Menu " + button).Trim());
        }
        // The rewarded-video button shows the NetworkError panel, which both the Store's
        // closenetpanel and the Menu's Networkclose then hide.
        Assert.Contains("ad: rewarded video", Run("send Menu gunpanel", "wait 0.1", "send Store rewardBtn"));
        Assert.True(On("NetworkError"));
        Run("send Store closenetpanel");
        Assert.False(On("NetworkError"));
        Run("send Store rewardBtn", "send Menu Networkclose");
        Assert.False(On("NetworkError"));
    }

    [Fact]
    public void Store_pages_browse_and_owned_guns_hide_their_buy_buttons() {
        // An ak47 key of 1 counts as owned, so its buy button is hidden while the shotgun's stays
        // visible.
        PlayerPrefs.SetInt("ak47", 1);
        PlayerPrefs.SetInt("totalpoints", 1234);
        Run("wait 6.1", "send Menu gunpanel", "wait 0.1");
        Assert.Equal("1234", Get<Text>("Points").text);
        Assert.True(On("BuyShotgun") && !On("BuyAK47"));
        // Each pair is a button and the page that should be showing after it is pressed, and
        // exactly one of the four gun pages may be active at each step.
        foreach (var (button, page) in new[] { ("storedd", "Sniper"), ("back4", "M4"), ("back3", "AK47"), ("back2", "Shotgun"),
                ("next1", "AK47"), ("next2", "M4"), ("next3", "Sniper") }) {
            Run("send Store " + button);
            foreach (string gun in new[] { "Shotgun", "AK47", "M4", "Sniper" }) {
                Assert.Equal(gun == page, On(gun));
            }
        }
    }

    [Fact]
    public void Buying_takes_each_price_or_shows_no_money_and_is_kept_for_the_next_run() {
        Run("wait 6.1", "send Menu gunpanel");
        // For each gun, one point short of the price leaves the key at 0, keeps the points and
        // shows NoMoney; the exact price sets the key to 1 and brings the points to 0.
        foreach (var (gun, price) in new[] { ("shotgun", 15000), ("ak47", 10000), ("m4", 7500), ("sniper", 5000) }) {
            PlayerPrefs.SetInt("totalpoints", price - 1);
            Run("send Store buy" + gun);
            Assert.Equal((0, price - 1, true), (PlayerPrefs.GetInt(gun), PlayerPrefs.GetInt("totalpoints"), On("NoMoney")));
            PlayerPrefs.SetInt("totalpoints", price);
            Run("send Store buy" + gun);
            Assert.Equal((1, 0), (PlayerPrefs.GetInt(gun), PlayerPrefs.GetInt("totalpoints")));
        }
        // The last NoMoney was shown with no time passing since, so it is still up at 1.1 seconds
        // and gone by 1.2.
        Run("wait 1.1");
        Assert.True(On("NoMoney"));
        Run("wait 0.1");
        Assert.False(On("NoMoney"));
        // Starting again without deleting the saved prefs keeps all four purchases, so no buy
        // button shows.
        Host.Start();
        Run("wait 6.1", "send Menu gunpanel", "wait 0.1");
        Assert.False(On("BuyShotgun") | On("BuyAK47") | On("BuyM4") | On("BuySniper"));
    }

    [Fact]
    public void Selecting_a_gun_sets_its_gun_key() {
        Run("wait 6.1", "send Menu gunpanel", "send Store selectshotgun", "send Store selectak47", "send Store selectm4", "send Store selectsniper");
        // The four select buttons set Gun2 to Gun5 in order: shotgun, ak47, m4, sniper.
        Assert.All(new[] { "Gun2", "Gun3", "Gun4", "Gun5" }, key => Assert.Equal(1, PlayerPrefs.GetInt(key)));
    }

    [Fact]
    public void Store_back_buttons_return_to_the_main_panel() {
        Run("wait 6.1");
        for (int n = 1; n <= 4; n++) {
            // The trailing newline makes sure the line is the plain large-native ad and not "large
            // native closed".
            Assert.Contains("ad: large native\n", Run("send Menu gunpanel", "send Store mainback" + n));
            Assert.True(On("Main") && !On("Store"));
        }
    }

    [Fact]
    public void Hud_shows_health_and_kills() {
        Play(1);
        Run("set Player hitPoints 45", "set Player t_kill 3", "wait 0.1");
        // hitPoints 45 shows as 0.45, so the slider shows hitPoints divided by 100, compared to 3
        // decimal places.
        Assert.Equal(0.45f, Get<Slider>("Health").value, 3);
        Assert.Equal("3", Get<Text>("Kills").text);
    }

    [Fact]
    public void Winning_opens_the_win_panel_once_and_lvl_keeps_the_highest_level() {
        PlayerPrefs.SetInt("lvl", 5);
        Play(2);
        Assert.Contains("ad: level complete", Run("set Game iswin true", "wait 0.1"));
        Assert.True(On("Win") && !On("Pause") && !On("Fail") && !On("Map"));
        Assert.DoesNotContain("ad:", Run("set Game iswin true", "wait 0.1"));
        // Winning level 2 leaves a saved lvl of 5 unchanged, while winning level 7 below raises it
        // to 7, so lvl keeps the higher value.
        Assert.Equal(5, PlayerPrefs.GetInt("lvl"));
        // nextlevel goes back to the menu, where level 7 is chosen and then won.
        Run("send Game nextlevel", "wait 0.1", "send Menu levelselection 7", "wait 0.1", "set Game iswin true", "wait 0.1");
        Assert.Equal(7, PlayerPrefs.GetInt("lvl"));
    }

    [Fact]
    public void Failing_opens_the_fail_panel_once() {
        Play(1);
        Assert.Contains("ad: level failed", Run("set Game isLevelFail true", "wait 0.1"));
        Assert.True(On("Fail") && !On("Win") && !On("Pause") && !On("Map"));
        Assert.DoesNotContain("ad:", Run("set Game isLevelFail true", "wait 0.1"));
    }

    [Fact]
    public void Pause_stops_time_and_a_notices_invoke_until_resume() {
        Play(1);
        // Car2 brings up NoFuel; because the 3-second wait passes while paused, the notice is
        // still up afterwards and only clears in the 2 seconds after resume.
        Assert.Contains("ad: level paused", Run("enter Player Car2", "send Game pause", "wait 3"));
        Assert.Equal((0f, true, false, true), (Time.timeScale, On("Pause"), On("Map"), On("NoFuel")));
        Assert.Contains("ad: large native closed", Run("send Game resume"));
        Assert.Equal((1f, false, true), (Time.timeScale, On("Pause"), On("Map")));
        Run("wait 2");
        Assert.False(On("NoFuel"));
    }

    [Fact]
    public void Restart_next_level_and_home_load_their_scenes() {
        Play(1);
        // Restarting from the pause menu sets time scale back to 1.
        Assert.Contains("load scene 2 Game", Run("send Game pause", "send Game restart", "wait 0.1"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("load scene 1 Menu", Run("send Game nextlevel", "wait 0.1"));
        Assert.True(On("Levels") && !On("Main"));
        // home loads the Splash scene, not the Menu.
        Assert.Contains("load scene 0 Splash", Run("send Menu levelselection 1", "wait 0.1", "send Game home", "wait 0.1"));
    }

    [Fact]
    public void Car_trigger_readies_the_car_and_leaving_freezes_it() {
        Play(1);
        // The crosshair is turned off first so that a later check can show that getting out of the
        // car turns it back on.
        Find("Crosshair").SetActive(false);
        Run("enter Player Car1");
        Assert.True(Get<FuelDecrease>("Car1").enabled && Get<Button>("GetIn").interactable && Get<RCC_CarControllerV3>("Car1").canControl);
        Assert.Same(Find("Car1Camera"), CollisionManager.Instance.cameras[0]);
        Assert.Same(Find("Car1").transform, Find("Player").transform.parent);
        Assert.False(Get<Rigidbody>("Car1").isKinematic);
        Run("exit Player Car1");
        Assert.False(Get<Button>("GetIn").interactable | Get<FuelDecrease>("Car1").enabled);
        Assert.True(Get<Rigidbody>("Car1").isKinematic && On("Crosshair"));
        // Unlike Car1, entering Car2 prints "55555" and shows the NoFuel notice.
        Assert.Contains("55555", Run("enter Player Car2"));
        Assert.True(On("NoFuel"));
    }

    [Fact]
    public void Driving_drains_fuel_until_the_player_gets_out_at_the_car() {
        Play(1);
        Run("enter Player Car1", "wait 0.1", "send Player GetIn");
        Assert.True(On("Car1Camera") && FuelDecrease.isperson && On("CarHUD") && !On("Player") && !On("Crosshair"));
        Run("wait 10");
        // 80 after 10 seconds, and running out between 49.9 and 50.2 seconds of driving, both fit
        // a steady drain of 2 units per second from 100; values are compared to 2 decimal places.
        Assert.Equal(80, Get<Slider>("Car1Fuel").value, 2);
        Assert.DoesNotContain("out", Run("wait 39.9"));
        Assert.Contains("out", Run("wait 0.3"));
        Assert.Equal(Find("Car1").transform.position, Find("Player").transform.position);
        Assert.True(On("Player") && On("Crosshair") && On("NoFuel") && Get<Rigidbody>("Car1").isKinematic);
        Assert.False(On("Car1Camera") | On("CarHUD") | Get<RCC_CarControllerV3>("Car1").canControl | FuelDecrease.isperson);
        Run("wait 2");
        Assert.False(On("NoFuel"));
    }

    [Fact]
    public void Crosshair_copies_appear_at_the_player_and_the_car() {
        Play(1);
        Run("send Player c_Hair", "send Car1 c_Hair");
        // The sequence comparison checks order too: the player's copy comes first, then the car's,
        // following the order of the messages.
        Assert.Equal(new[] { Find("Player").transform.position, Find("Car1").transform.position },
            Engine.Objects().Where(o => o.name == "Crosshair(Clone)").Select(o => o.transform.position));
    }

    [Fact]
    public void Camera_switch_wraps_round_and_names_the_camera() {
        Play(1);
        // Starting from CameraA, each NextCamera moves one camera on and wraps from C back to A;
        // exactly one camera is active and CameraName shows its name.
        foreach (string camera in new[] { "CameraB", "CameraC", "CameraA" }) {
            Run("send Cameras NextCamera");
            Assert.Equal(camera, Get<Text>("CameraName").text);
            Assert.Equal(1, new[] { "CameraA", "CameraB", "CameraC" }.Count(On));
            Assert.True(On(camera));
        }
    }

    [Fact]
    public void Level_reset_reloads_the_first_loaded_scene() {
        Play(1);
        // Clicking Reset loads scene 2, Game, again.
        Assert.Contains("load scene 2 Game", Run("click Reset", "wait 0.1"));
    }

    [Fact]
    public void Spawned_menu_opens_links_and_loads_a_scene_unpaused() {
        Play(1);
        Assert.True(On("PauseMenu"));
        Assert.Equal("open URL x", Run("send MenuUI(Clone) LoadURL x").Trim());
        Run("send Game pause", "send MenuUI(Clone) SceneLoad Menu");
        // SceneLoad sets time scale back to 1 and hides PauseMenu right away, but the load itself
        // only shows up after the next wait.
        Assert.Equal((1f, false), (Time.timeScale, On("PauseMenu")));
        Assert.Contains("load scene 1 Menu", Run("wait 0.1"));
    }

    [Fact]
    public void Click_places_the_target_above_the_hit_point_and_sends_it_on() {
        Play(1);
        // The target is set on the Map object, so the click in the next step lands on Map.
        Get<PlaceTargetWithMouse>("Target").setTargetOn = Find("Map");
        Assert.Contains("SendMessage SetTarget", Run("mouse 320 100", "wait 0.1"));
        Vector3 at = Find("Target").transform.position;
        // A click at pixel (320, 100) places the target at x 0, y 1.5 and z -4.06; y and z are
        // rounded to allow for small float differences.
        Assert.Equal((0, 1.5, -4.06), (at.x, Math.Round(at.y, 3), Math.Round(at.z, 2)));
    }

    [Fact]
    public void Back_key_quits_from_the_menu() {
        // The StartApp line confirms the menu has finished starting before Escape is pressed;
        // Escape then prints only "quit".
        Assert.Contains("StartApp: ad loaded", Run("wait 6.1"));
        Assert.Equal("quit", Run("key Escape", "wait 0.1").Trim());
    }

    [Fact]
    public void No_ads_once_removeads_is_set() {
        PlayerPrefs.SetInt("removeads", 1);
        // With removeads at 1, no ad line is printed on any of the menu, store, level, pause, win
        // or fail paths run here.
        Assert.DoesNotContain("ad:", Run("wait 6.1", "send Menu quitpanel", "send Menu play", "send Menu back", "send Menu gunpanel",
            "send Store mainback1", "send Menu levelselection 1", "wait 0.1", "send Game pause", "send Game resume",
            "set Game iswin true", "wait 0.1", "set Game isLevelFail true", "wait 0.1", "send Game nextlevel"));
    }
}
