/*
 * Builds the main menu and the shared level layout in code. Each scene method creates GameObjects
 * with Make, gives them colliders with Box or Trigger, and fills the scripts' private fields
 * through the Set extension, which returns the component so that one expression can configure it.
 * The engine runs these methods as build actions while loading a scene, so every Awake waits until
 * the whole method has run. The order of the AddComponent calls then sets the order of Awake and
 * Start. Buttons are wired by adding listeners to their onClick events.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes from code with the game's own components, setting their serialized fields as the
/// editor would and wiring the buttons to the scripts' public methods.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer 8 marks solid ground; the player's ground mask is 1 &lt;&lt; 8, which is 256.
    /// </summary>
    const int GroundLayer = 8;

    public static void MainMenu()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        // The cursor starts before the menus, so it hears their first selection.
        new GameObject("Cursor").AddComponent<MainMenuCursor>();
        // The level menu sits 4 units right of the main menu; each button takes its menu's x and
        // its own y.
        var menu = Make("Menu", 0, 0);
        var levelMenu = Make("LevelMenu", 4, 0);

        var play = MenuButton("Play", 0, menu);
        // The level values used here, 1 to 3 for the level buttons and 0 in the pause menu, are
        // positions in the build list that the host registers.
        play.AddComponent<LevelSelector>().Set("button", play.GetComponent<Button>()).Set("level", 1);
        var levels = MenuButton("Levels", -1, menu);
        levels.GetComponent<Button>().onClick.AddListener(() => levelMenu.SetActive(true));
        var quit = MenuButton("Quit", -2, menu);
        quit.GetComponent<Button>().onClick.AddListener(quit.AddComponent<QuitGame>().Quit);
        GameObject firstLevel = null;
        // Level buttons are stacked at y 0, -1 and -2 (1 - level), with Back below them at -3.
        for (int level = 1; level <= 3; level++)
        {
            var button = MenuButton("Level" + level, 1 - level, levelMenu);
            button.AddComponent<LevelSelector>().Set("button", button.GetComponent<Button>()).Set("level", level);
            // Only the first iteration sets it, so it holds Level1.
            firstLevel ??= button;
        }
        var back = MenuButton("Back", -3, levelMenu);

        // The menus start after their buttons, so the level buttons are ready before their menu hides.
        menu.AddComponent<MainMenuControls>().Set("playButton", play).Set("targetButton", play);
        menu.AddComponent<MainMenuMusicController>();
        var levelControls = levelMenu.AddComponent<MainMenuControls>()
            .Set("playButton", firstLevel).Set("targetButton", levels).Set("disableAfterStart", true);
        back.GetComponent<Button>().onClick.AddListener(() =>
        {
            levelMenu.SetActive(false);
            levelControls.ManualSelection();
        });
    }

    /// <summary>Each level has the same layout; the scene's name tells them apart.</summary>
    public static void Level()
    {
        var camera = Make("Main Camera", 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraScrolling>().Set("start", Make("CameraStart", 0, 0).transform)
            .Set("end", Make("CameraEnd", 100, 0).transform).Set("cameraTracker", camera.transform);
        // The ground is centred at x 50 and is 120 wide, so it runs from -10 to 110, past the
        // camera's 0 to 100 range. Its top is at y 0, half a unit below the bottom of the player's
        // 1 by 1 box.
        Box(Make("Ground", 50, -0.5f), 120, 1, false).gameObject.layer = GroundLayer;
        var music = Make("ThemeMusic", 0, 0).AddComponent<ThemeMusicController>();
        Make("Input", 0, 0).AddComponent<InputReceiver>();
        Make("GameManager", 0, 0).AddComponent<GameManager>();

        var player = Make("Player", 0, 1);
        var body = player.AddComponent<Rigidbody2D>();
        body.gravityScale = 10;
        Box(player, 1, 1, false);
        // The full hitbox is a separate child, 1.9 tall around the player's centre, so it spans y
        // 0.05 to 1.95, while the player's own box is 1 tall.
        var fullHitbox = Make("FullHitbox", 0, 1, player);
        Box(fullHitbox, 1, 1.9f, false);
        player.AddComponent<PlayerController>().Set("playerRb", body).Set("groundCheckSize", new Vector2(0.8f, 0.1f))
            .Set("castDistance", 1f).Set("groundLayer", (LayerMask)(1 << GroundLayer)).Set("fullHitboxCollider", fullHitbox)
            .Set("sprite", Make("PlayerSprite", 0, 1, player).AddComponent<SpriteRenderer>())
            .Set("themeMusicController", music).Set("animator", player.AddComponent<Animator>());

        Trigger("BloodDrop1", 5, 1, 0.5f, 0.5f).AddComponent<BloodDrop>();
        Trigger("BloodDrop2", 8, 1, 0.5f, 0.5f).AddComponent<BloodDrop>();
        Trigger("Garlic", 12, 1, 0.5f, 0.5f).AddComponent<Garlic>();
        Trigger("SlowDownZone", 16, 1, 2, 2).AddComponent<SlowDownTriggerCheck>();
        // The low ceiling is solid and on the ground layer; it spans y 2.25 to 2.75 between x 18
        // and 22.
        Box(Make("LowCeiling", 20, 2.5f), 4, 0.5f, false).gameObject.layer = GroundLayer;
        LampPost("LampPost1", 25, false);
        LampPost("LampPost2", 30, true);
        // The water drop is a prefab: its own components never wake, and copies made from it are
        // woken as they are created.
        var waterDrop = Engine.Prefab("WaterDrop");
        waterDrop.AddComponent<WaterDrop>();
        Box(waterDrop, 0.5f, 0.5f, true);
        waterDrop.AddComponent<HazardTriggerCheck>();
        Make("HolyWater", 35, 4).AddComponent<HolyWater>().Set("waterDropPrefab", waterDrop)
            .Set("spawnPoint", Make("WaterSpawn", 35, 1).transform);
        Trigger("Spikes", 40, 0.4f, 1, 0.5f).AddComponent<HazardTriggerCheck>();
        Trigger("Finish", 95, 1, 1, 4).AddComponent<FinishTrigger>();

        // The drop counter has no parent and starts empty; each end screen copies it into its own
        // score text through BloodScoreSync.
        var dropCount = Text("DropCount", "", null);
        dropCount.gameObject.AddComponent<BloodDropUI>().Set("bloodDropCountText", dropCount);
        EndScreen<WinningScreen>("Winning", "You made it!", new Color(1, 0.84f, 0, 1), "NextLevel", dropCount, screen => screen.GoToNextLevel);
        EndScreen<LosingScreen>("Losing", "You died!", new Color(0.8f, 0, 0, 1), "Restart", dropCount, screen => screen.RestartLevel);

        // The pause menu is deactivated before its components and buttons are added, so their
        // OnEnable does not run when the scene wakes.
        var pauseMenu = Make("PauseMenu", 0, 0);
        pauseMenu.SetActive(false);
        var pause = Make("PauseManager", 0, 0).AddComponent<PauseManager>()
            .Set("panelColor", new Color(0, 0, 0, 0.5f)).Set("pausePanel", pauseMenu.AddComponent<Image>());
        pause.pauseMenu = pauseMenu;
        Make("Resume", 0, 1, pauseMenu).AddComponent<Button>().onClick.AddListener(pause.TogglePause);
        var mainMenu = Make("MainMenu", 0, -1, pauseMenu);
        var mainMenuButton = mainMenu.AddComponent<Button>();
        mainMenuButton.onClick.AddListener(music.OnClick);
        mainMenu.AddComponent<LevelSelector>().Set("button", mainMenuButton).Set("level", 0);
    }

    static GameObject MenuButton(string name, float y, GameObject menu)
    {
        // The anchor is a separate root object 2 units left of the button, not a child of the
        // menu, so hiding the menu leaves it active and in place.
        var button = Make(name, menu.transform.position.x, y, menu);
        var anchor = new GameObject(name + "Anchor").AddComponent<RectTransform>();
        anchor.position = new Vector3(menu.transform.position.x - 2, y, 0);
        button.AddComponent<ButtonSelectionReceiver>().Set("cursorLocation", anchor);
        button.AddComponent<Button>().onClick.AddListener(button.AddComponent<ButtonSoundController>().OnClick);
        return button;
    }

    static void LampPost(string name, float x, bool permanentOn)
    {
        // The light trigger is 2 wide and 3 tall, centred at y 1.5, so it covers y 0 to 3 under
        // the post at y 3.
        var light = Trigger(name + "Light", x, 1.5f, 2, 3);
        light.AddComponent<HazardTriggerCheck>().Set("isLight", true);
        light.AddComponent<HideLightVisualization>().Set("spriteRenderer", light.AddComponent<SpriteRenderer>());
        Make(name, x, 3).AddComponent<LampPostSettings>().Set("permanentOn", permanentOn).Set("startState", true)
            .Set("lightObject", light);
    }

    /// <summary>
    /// T must have the fields colorForContent, canvas, textToChangeColor and imageToChangeColor;
    /// onClick picks which method of the new screen the button calls.
    /// </summary>
    static void EndScreen<T>(string name, string title, Color color, string buttonName, TextMeshProUGUI dropCount,
        Func<T, UnityAction> onClick) where T : MonoBehaviour, new()
    {
        var canvas = Make(name + "Canvas", 0, 0);
        var score = Text(name + "Score", "", canvas);
        var screen = Make(name + "Screen", 0, 0).AddComponent<T>().Set("colorForContent", color).Set("canvas", canvas)
            .Set("textToChangeColor", new[] { Text(name + "Title", title, canvas), score })
            .Set("imageToChangeColor", canvas.AddComponent<Image>());
        screen.gameObject.AddComponent<BloodScoreSync>().Set("sourceText", dropCount).Set("targetText", score);
        Make(buttonName, 0, -2, canvas).AddComponent<Button>().onClick.AddListener(onClick(screen));
    }

    static TextMeshProUGUI Text(string name, string text, GameObject parent)
    {
        var component = Make(name, 0, 0, parent).AddComponent<TextMeshProUGUI>();
        component.text = text;
        return component;
    }

    static GameObject Trigger(string name, float x, float y, float width, float height) =>
        Box(Make(name, x, y), width, height, true).gameObject;

    static BoxCollider2D Box(GameObject obj, float width, float height, bool isTrigger)
    {
        var box = obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box;
    }

    /// <summary>
    /// The position is given in world coordinates before any parenting; a null parent leaves the
    /// object at the scene's root.
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        var obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y, 0);
        if (parent != null) obj.transform.SetParent(parent.transform);
        return obj;
    }

    /// <summary>Sets a serialized field, private ones included, as the editor does.</summary>
    static T Set<T>(this T component, string field, object value) where T : Component
    {
        // GetField finds public fields of base classes but not their private ones. An unknown name
        // gives null, so SetValue then throws NullReferenceException, and a value of the wrong
        // type makes SetValue throw ArgumentException.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .SetValue(component, value);
        return component;
    }
}
