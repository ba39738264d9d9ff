// The engine's part of the game: builds the menu and game scenes out of the project's classes with
// the values Unity's scene files would give them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Set by --mobile: chooses touch or mouse in Host, turns off _pc in PlayerMovement and
    /// SunLight, and decides whether a joystick is built.
    /// </summary>
    public static bool mobile;
    /// <summary>
    /// Host compares this before and after a click to see whether the click built another scene.
    /// </summary>
    public static string scene;
    /// <summary>
    /// Only read when the game scene is built with mobile on.
    /// </summary>
    public static JoystickType joystickType = JoystickType.Fixed;

    /// <summary>Each button: the object that must be shown to click it, and what its click calls.</summary>
    public static Dictionary<string, (GameObject shown, Action<string> click)> buttons = new Dictionary<string, (GameObject, Action<string>)>();
    /// <summary>
    /// Each scene build reassigns the references it makes; Host reads them to print the screen, and
    /// Light reads psm and pm.
    /// </summary>
    public static GameObject player, sun;
    public static Light2D light, torchLight;
    public static Tilemap[] stars;
    public static Load l;
    public static SaveSettings ss;
    public static SaveName sn;
    public static Inventory i;
    public static PauseMenu psm;
    public static PlayerMovement pm;
    public static Joystick joystick;
    public static Button sprint;

    public static void Register()
    {
        // Host loads "Menu" and Load.Play loads "Game" by these names.
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["Game"] = Game;
    }

    /// <summary>
    /// The rect flag is passed to the GameObject constructor; the joystick objects are made with it
    /// and their transforms are cast to RectTransform.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool rect = false)
    {
        GameObject go = new GameObject(name, rect) { tag = tag };
        go.transform.parent = parent?.transform;
        return go;
    }

    static void Button(string name, GameObject shown, Action<string> click)
    {
        // A second registration under the same name replaces the first.
        buttons[name] = (shown, click);
    }

    /// <summary>The player, the sun with its light, and the three star tilemaps, in either scene.</summary>
    static SunMovement Sky(bool menu)
    {
        // (0,1,0) is where the player stands until a saved or start position replaces it.
        player = Make("Player", tag: "Player");
        player.transform.position = new Vector3(0, 1, 0);
        PlayerEditor pe = player.AddComponent<PlayerEditor>();
        pe._part = player.AddComponent<SpriteRenderer>();
        pe._saveName = "body";
        // The colour button's argument indexes this array, so "click colour 2" turns the body
        // green, and an index above 3 throws.
        pe._colors = new[] { Color.white, new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };

        sun = Make("Sun");
        light = Make("Global Light").AddComponent<Light2D>();
        SunMovement sm = Make("Sun Movement").AddComponent<SunMovement>();
        sm._sun = sun;
        sm._player = player;
        sm._speed = 0.2f;
        sm._width = 20;
        sm._height = 15;
        sm._mainScene = menu;

        stars = new Tilemap[3];
        // Each star map gets a TilemapRenderer because Host reports whether the first one is
        // enabled.
        for (int k = 0; k < 3; k++)
        {
            GameObject go = Make("Stars" + (k + 1));
            stars[k] = go.AddComponent<Tilemap>();
            go.AddComponent<TilemapRenderer>();
        }
        Stars s = Make("Star Field").AddComponent<Stars>();
        (s._foreGround1, s._foreGround2, s._foreGround3) = (stars[0], stars[1], stars[2]);
        (s._star1, s._star2, s._star3) = (new Tile { name = "star1" }, new Tile { name = "star2" }, new Tile { name = "star3" });
        s._width = 60;
        s._height = 30;
        s._mainMenu = menu;
        return sm;
    }

    /// <summary>
    /// In the menu, psm and pm still hold whatever an earlier game build left, or null before any;
    /// in the game they are set before Light is called.
    /// </summary>
    static SunLight Light(SunMovement sm, Light2D light, bool starMode)
    {
        SunLight sl = Make(starMode ? "Star Light" : "Sun Light").AddComponent<SunLight>();
        sl.sm = sm;
        sl.psm = psm;
        sl.pm = pm;
        sl._sun = sun;
        sl._light = light.gameObject;
        sl._player = player;
        (sl._foreGround1, sl._foreGround2, sl._foreGround3) = (stars[0], stars[1], stars[2]);
        sl._stars = starMode;
        sl._mainMenu = sm._mainScene;
        // Only the game scene without --mobile counts as PC mode.
        sl._pc = !mobile && !sm._mainScene;
        // Star mode starts at half intensity, sun mode at full.
        sl._startLightIntensity = starMode ? 0.5f : 1;
        return sl;
    }

    public static void Menu()
    {
        scene = "Menu";
        buttons.Clear();
        Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        // The menu has one star-mode SunLight, driving the global light.
        Light(Sky(true), light, true);

        GameObject saveMenu = Make("Save Menu"), settingsButtons = Make("Slot Buttons"), createButton = Make("Create Button");
        GameObject playMenuButtons = Make("Play Menu Buttons"), saveButton = Make("Save Button"), checkButton = Make("Check Button");
        GameObject gameSelectionText = Make("Game Selection Text"), back = Make("Back");
        // The check button, which also carries the name field, starts hidden; SaveName.Check hides
        // it again after a name is saved.
        checkButton.SetActive(false);

        l = Make("Load").AddComponent<Load>();
        ss = Make("Save Settings").AddComponent<SaveSettings>();
        sn = Make("Save Name").AddComponent<SaveName>();
        l.ss = ss;
        l._player = player;
        (ss.l, ss.sn, ss._back) = (l, sn, back.AddComponent<Button>());
        (ss._buttons, ss._createButton, ss._saveMenu, ss._playMenuButtons) = (settingsButtons, createButton, saveMenu, playMenuButtons);
        (ss._saveButton, ss._checkButton, ss._gameSelectionText) = (saveButton, checkButton, gameSelectionText);
        sn.l = l;
        sn.ss = ss;
        sn._nameField = checkButton.AddComponent<InputField>();

        for (int k = 1; k <= 3; k++)
        {
            // A copy for each pass so each lambda keeps its own slot; capturing k would leave all
            // three seeing 4 after the loop.
            int slot = k;
            Button("slot" + k, saveMenu, arg => ss.openSettings(slot));
        }
        Button("open", playMenuButtons, arg => ss.openSetting());
        // The argument is parsed as a colour index, so "click colour" without N throws and Host
        // prints the error.
        Button("colour", playMenuButtons, arg => player.GetComponent<PlayerEditor>().SetColor(int.Parse(arg)));
        // Create and rename both open settings with no argument; they differ only in which object
        // must be shown.
        Button("create", createButton, arg => ss.openSettings());
        Button("rename", settingsButtons, arg => ss.openSettings());
        Button("play", settingsButtons, arg => l.Play());
        Button("check", checkButton, arg => sn.Check());
        Button("back", back, arg => ss.openSettings2());
    }

    public static void Game()
    {
        scene = "Game";
        buttons.Clear();
        // The roots come first because Generation finds ChunkRoot by tag in Start, and Host lists
        // drops under ItemsRoot.
        GameObject chunkRoot = Make("Chunks", tag: "ChunkRoot"), itemsRoot = Make("Items", tag: "ItemsRoot");
        SunMovement sm = Sky(false);
        Animator animator = player.AddComponent<Animator>();
        animator.state = "Player_idle";
        animator.behaviours.Add(new AutoAnim());
        PlayerAnims pa = player.AddComponent<PlayerAnims>();
        pa._animator = animator;
        pm = player.AddComponent<PlayerMovement>();
        pm._pc = !mobile;

        GameObject cam = Make("Main Camera", tag: "MainCamera");
        cam.AddComponent<Camera>().orthographicSize = 10;
        cam.transform.position = new Vector3(0, 1, -10);
        CameraMovement cm = cam.AddComponent<CameraMovement>();
        cm.target = player.transform;
        cm._offset = new Vector3(0, 0, -10);

        GameObject world = Make("World");
        TileInformation ti = world.AddComponent<TileInformation>();
        // The arrays line up by index; with these ranges depth 1 can only be Grass, depths 2 to 5
        // only Dirt, and deeper cells only Stone where its noise reaches 0.35, while Wood's range
        // of 1 to 0 holds no depth, so TileAt never picks it.
        ti._tile = new[] { new Tile { name = "Grass" }, new Tile { name = "Dirt" }, new Tile { name = "Stone" }, new Tile { name = "Wood" } };
        ti._depthMin = new float[] { 1, 2, 6, 1 };
        ti._depthMax = new float[] { 1, 5, 48, 0 };
        ti._perlinSpeed = new float[] { 0.1f, 0.1f, 0.15f, 0.1f };
        ti._perlinLevel = new float[] { 0, 0, 0.35f, 0 };
        Generation g = world.AddComponent<Generation>();
        g.ti = ti;
        ItemRegistry ir = world.AddComponent<ItemRegistry>();
        // One drop object per tile, in the same order, named after it, such as "Grass drop".
        ir._blocks = Array.ConvertAll(ti._tile, t => new GameObject(t.name + " drop"));

        GameObject hotbar = Make("Hotbar");
        i = hotbar.AddComponent<Inventory>();
        i._items = new[] { "10", "11", "12", "13", "20", "22", "23" };
        i._itemNumber = new[] { 20, 20, 20, 10, 100, 1, 1 };
        // One Text per item, seven in all, so UpdateSlots writes a label for each.
        i._slotTexts = Array.ConvertAll(i._items, item => Make("Slot", hotbar).AddComponent<Text>());
        // The hotbar button takes the slot index as its argument, from 0.
        Button("slot", hotbar, arg => i.SelectSlot(int.Parse(arg)));

        psm = Make("Pause Menu").AddComponent<PauseMenu>();
        (psm.sm, psm.pm, psm.i) = (sm, pm, i);
        Button("pause", psm.gameObject, arg => psm.Pause());
        Button("save", psm.gameObject, arg => psm.SaveGame());

        GameObject torch = Make("Torch");
        torch.transform.position = new Vector3(4, 0, 0);
        torchLight = Make("Torch Light", torch, "TorchLight").AddComponent<Light2D>();
        // The light is made before the frames, so it is the torch's first child, which Host skips
        // when finding the frame.
        List<GameObject> frames = new List<GameObject> { Make("Frame1", torch), Make("Frame2", torch), Make("Frame3", torch) };
        TorchAnim ta = torch.AddComponent<TorchAnim>();
        ta._anims = frames;
        SunLight sl = Light(sm, light, false);
        ta.sl = sl;
        // The sun-mode SunLight and the torch animation hold each other.
        sl.ta = ta;
        // A second star-mode SunLight gets its own Light2D, while the global light goes to the
        // sun-mode one.
        Light(sm, Make("Stars Light").AddComponent<Light2D>(), true);

        LoadManager lm = Make("Load Manager").AddComponent<LoadManager>();
        lm._player = player.transform;
        lm._camera = cam.transform;

        BlockPlacement bp = Make("Block Placement").AddComponent<BlockPlacement>();
        (bp.g, bp.ti, bp.pm, bp.i, bp.psm, bp.ir, bp.pa) = (g, ti, pm, i, psm, ir, pa);

        GameObject sprintButton = Make("Sprint");
        sprint = sprintButton.AddComponent<Button>();
        ButtonHandler bh = sprintButton.AddComponent<ButtonHandler>();
        bh.pm = pm;
        Button("sprint", sprintButton, arg => bh.Sprint());

        if (mobile)
        {
            GameObject stick = Make("Joystick", rect: true);
            ((RectTransform)stick.transform).anchoredPosition = new Vector2(150, 150);
            joystick = joystickType == JoystickType.Fixed ? stick.AddComponent<FixedJoystick>()
                : joystickType == JoystickType.Floating ? stick.AddComponent<FloatingJoystick>() : stick.AddComponent<DynamicJoystick>();
            joystick.background = (RectTransform)Make("Background", stick, rect: true).transform;
            // A 200×200 background gives a radius of 100; with the background at the stick's
            // origin, a pointer at (250,150) is one radius right and gives Horizontal 1.
            joystick.background.sizeDelta = new Vector2(200, 200);
            joystick.handle = (RectTransform)Make("Handle", joystick.background.gameObject, rect: true).transform;
            // Only set here; without --mobile, _pc is true and PlayerMovement reads keys instead.
            pm._joystick = joystick;
        }
    }
}
