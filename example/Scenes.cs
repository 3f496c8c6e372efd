// The game's three scenes in build order, built in code as the Unity scenes would hold them: each
// script's public fields set as the Inspector would set them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;

static class Scenes {
    /// <summary>
    /// Registration order fixes the build indices: Splash 0, Menu 1, Game 2. Each delegate runs
    /// anew on every load of its scene, so a reload builds fresh objects.
    /// </summary>
    public static void Register() {
        // The Splash scene is one root object carrying a test script.
        Engine.AddScene("Splash", "Assets/Scenes/Splash.unity", () => Make("Splash").AddComponent<test>());
        Engine.AddScene("Menu", "Assets/Scenes/Menu.unity", Menu);
        Engine.AddScene("Game", "Assets/Scenes/Game.unity", Game);
    }

    /// <summary>
    /// The constructor makes the object a root of Engine.loaded, which during a load is the scene
    /// being built. Setting a parent then moves it under that parent. While building, Wake does
    /// nothing, so scripts are woken only after the whole scene exists.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true) {
        GameObject made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Sets the world position and returns the same object, so calls can be nested.
    /// </summary>
    static GameObject At(GameObject placed, float x, float y, float z) {
        placed.transform.position = new Vector3(x, y, z);
        return placed;
    }

    static void Menu() {
        GameObject menu = Make("Menu");
        mainmenu panels = menu.AddComponent<mainmenu>();
        menu.AddComponent<StartAppBackPlugin>();
        panels.main = Make("Main");
        panels.levels = Make("Levels", null, false);
        // Twelve buttons, Level1 to Level12, under the inactive Levels panel, all starting
        // non-interactable.
        for (int level = 1; level <= 12; level++) {
            Make("Level" + level, panels.levels).AddComponent<Button>().interactable = false;
        }
        // The order here is main, levels, then a Quit panel created inactive on the spot.
        panels.main_ = new[] { panels.main, panels.levels, Make("Quit", null, false) };
        panels.loading = Make("Loading", null, false);
        panels.networkerror = Make("NetworkError", null, false);

        // The inactive Store object serves as both panels.gunselection and guns.storescreened.
        GameObject store = Make("Store", null, false);
        storescreen guns = store.AddComponent<storescreen>();
        panels.gunselection = guns.storescreened = store;
        guns.shotgun = Make("Shotgun", store);
        guns.buyyshotgun = Make("BuyShotgun", guns.shotgun);
        // Only the shotgun entry starts active; the AK47, M4 and sniper entries are hidden, each
        // with its buy object beneath it.
        guns.ak47 = Make("AK47", store, false);
        guns.buyak477 = Make("BuyAK47", guns.ak47);
        guns.m4 = Make("M4", store, false);
        guns.buym44 = Make("BuyM4", guns.m4);
        guns.sniper = Make("Sniper", store, false);
        guns.buysniperr = Make("BuySniper", guns.sniper);
        guns.totalScore = Make("Points", store).AddComponent<Text>();
        guns.mainmenu = panels.main;
        guns.NetworkPanel = panels.networkerror;
        guns.noMoney = Make("NoMoney", store, false);
    }

    static void Game() {
        gamecontroller level = Make("Game").AddComponent<gamecontroller>();
        GameObject player = Make("Player");
        level.player = player;
        // Spawn n stands at x = 10n, z = 30, so Spawn1 is at (10, 0, 30) and Spawn12 at (120, 0,
        // 30); array slot n-1 holds Spawn n.
        level.playerPosition = Enumerable.Range(1, 12).Select(n => At(Make("Spawn" + n), 10 * n, 0, 30)).ToArray();
        // Twelve enemy groups, Enemies1 to Enemies12, all inactive at start.
        level.enemies = Enumerable.Range(1, 12).Select(n => Make("Enemies" + n, null, false)).ToArray();
        // The Win, Pause and Fail panels, in that order, all inactive.
        level.main_menu = new[] { Make("Win", null, false), Make("Pause", null, false), Make("Fail", null, false) };
        level.killed_ene = Make("Kills").AddComponent<Text>();
        level.playerhealth = Make("Health").AddComponent<Slider>();
        level.map = Make("Map");

        // Uses the default 1×1×1 box centred on the player's position at the origin.
        player.AddComponent<Collider>();
        player.AddComponent<FPSPlayer>();
        player.AddComponent<WeaponBehavior>();
        CollisionManager walker = player.AddComponent<CollisionManager>();
        walker.HUD = Make("CarHUD", null, false);
        walker.FPSPlayer = player;
        // This same list instance is handed to each car's FuelDecrease in Car, so a change made
        // through one is seen by all.
        walker.FPSObj = new List<GameObject> { player };
        // The MainCamera tag is what Camera.main looks for, and it finds this camera only while it
        // is active.
        GameObject view = At(Make("MainCamera"), 0, 2, -10);
        view.tag = "MainCamera";
        view.AddComponent<Camera>();
        walker.cameras = new[] { view };
        walker.btn = Make("GetIn");
        walker.btn.AddComponent<Button>().interactable = false;
        walker.fuelfinish = Make("NoFuel");
        walker.crosshair = Make("Crosshair");
        walker.crosshair.tag = "CrossHair";
        // Car1 stands at x = -20 with 100 fuel and Car2 at x = -30 with none, both at z = 30.
        Car("Car1", -20, 100, walker);
        Car("Car2", -30, 0, walker);

        // A 100×1×100 box centred at y = -0.5, so its top face lies at y = 0 over x and z from -50
        // to 50.
        At(Make("Ground"), 0, -0.5f, 0).AddComponent<Collider>().size = new Vector3(100, 1, 100);
        Make("Target").AddComponent<PlaceTargetWithMouse>();
        GameObject cameras = Make("Cameras");
        CameraSwitch cameraSwitch = cameras.AddComponent<CameraSwitch>();
        // CameraA starts active; CameraB and CameraC start inactive.
        cameraSwitch.objects = new[] { Make("CameraA", cameras), Make("CameraB", cameras, false), Make("CameraC", cameras, false) };
        cameraSwitch.text = Make("CameraName", cameras).AddComponent<Text>();
        Make("Reset").AddComponent<LevelReset>();
        // MakePrefab drops MenuUI from the scene, so it and its PauseMenu child are neither woken
        // nor listed by Find or "show". Only a copy made by Instantiate enters the scene. A prefab
        // is never Gone, so scripts still see it as non-null.
        GameObject menuUI = Make("MenuUI").MakePrefab();
        menuUI.AddComponent<SceneAndURLLoader>();
        Make("PauseMenu", menuUI).AddComponent<PauseMenu>();
        Make("MenuLoader").AddComponent<MenuSceneLoader>().menuUI = menuUI;
    }

    static void Car(string name, float x, float fuel, CollisionManager walker) {
        // Each car shares the HUD, fuel and crosshair objects and the FPSObj list with the
        // player's CollisionManager.
        GameObject car = At(Make(name), x, 0, 30);
        car.tag = "Car";
        car.AddComponent<Collider>();
        car.AddComponent<Rigidbody>().isKinematic = true;
        car.AddComponent<RCC_CarControllerV3>();
        FuelDecrease tank = car.AddComponent<FuelDecrease>();
        // A disabled script gets no Start or Update from Engine.Step. Enabling it later wakes it,
        // calling Awake if needed and then OnEnable.
        tank.enabled = false;
        tank.FPSObj = walker.FPSObj;
        tank.HUD = walker.HUD;
        tank.fuelfinish = walker.fuelfinish;
        tank.crosshair = walker.crosshair;
        // The car's own camera, an inactive child named after the car.
        Make(name + "Camera", car, false).AddComponent<Camera>();
        // The fuel gauge is a child slider whose value holds the starting fuel.
        Make(name + "Fuel", car).AddComponent<Slider>().value = fuel;
    }
}
