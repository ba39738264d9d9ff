/*
 * Drives the whole game through the stub player loop. Each test resets the engine's static state,
 * loads the menu scene and then feeds text commands to Host.Command, which Do runs in order while
 * joining their output. Helpers turn world cells into pointer commands, read tiles back from the
 * tilemaps under the ChunkRoot object and run frames until a condition holds. The tests cover the
 * save-slot menu, placing and mining, movement by keys and joysticks, the camera, animation
 * triggers, the day cycle with its lights and stars, and saving and reloading. The engine, input
 * and time are all static, so the assembly turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Each test gets an empty save folder and released input. The menu is loaded only after
    /// Register fills SceneManager.scenes, because LoadScene looks the name up there. The one frame
    /// afterwards sends Start to the menu's behaviours.
    /// </summary>
    public JobTests()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Input.touches.Clear();
        Input.keys.Clear();
        Input.mouseButtons[0] = false;
        Scenes.mobile = false;
        Scenes.joystick = null;
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Engine.Frame(Host.FrameTime);
    }

    /// <summary>
    /// Runs each command line through Host.Command in order and concatenates what they return, so a
    /// test can assert on the printed text.
    /// </summary>
    static string Do(params string[] lines) => string.Concat(lines.Select(Host.Command));

    /// <summary>Names slot 1 and plays it.</summary>
    static void Play(bool mobile = false, JoystickType joystick = JoystickType.Fixed)
    {
        (Scenes.mobile, Scenes.joystickType) = (mobile, joystick);
        Do("click create", "type World", "click check", "click play");
    }

    /// <summary>Points at the centre of a world cell, the camera standing where the game starts it.</summary>
    static string Point(float x, float y) => $"point {400 + (x + 0.5f) * 30} {300 + (y - 0.5f) * 30}";

    /// <summary>
    /// Asks every tilemap under the ChunkRoot object for the cell and returns the name of the first
    /// tile found, or null when all are empty there. It needs the game scene, since the tag lookup
    /// gives null otherwise and reading its transform throws.
    /// </summary>
    static string TileAt(int x, int y) => GameObject.FindGameObjectWithTag("ChunkRoot").transform.Cast<Transform>()
        .Select(t => t.GetComponent<Tilemap>().GetTile(new Vector3Int(x, y, 0))).FirstOrDefault(t => t != null)?.name;

    static void RunUntil(Func<bool> done)
    {
        // Stops at the first frame where done holds. The cap of 5000 frames turns a condition that
        // never comes true into a failed assertion instead of an endless loop.
        for (int k = 0; k < 5000 && !done(); k++) Engine.Frame(Host.FrameTime);
        Assert.True(done());
    }

    /// <summary>
    /// Returns the names of the children of ItemsRoot, which the mining test expects to hold the
    /// cloned drops.
    /// </summary>
    static string[] Drops() => GameObject.FindGameObjectWithTag("ItemsRoot").transform.Cast<Transform>().Select(t => t.name).ToArray();

    /// <summary>
    /// Slot 2 is named, then the menu is rebuilt so the saved names are read back. The slot panel
    /// sits at y 300, 0 and -300 for slots 1, 2 and 3. A named slot shows its buttons where an
    /// empty one shows the create button, and open sets _settings to the selected slot, 3.
    /// </summary>
    [Fact]
    public void MenuShowsSavedNamesAndTheSelectedSlotsButtons()
    {
        Do("click slot2", "click create", "type Two", "click check");
        SceneManager.LoadScene("Menu");
        Do("run 1");
        Assert.Equal(new[] { "New Game", "Two", "New Game" }, Scenes.l._gameTexts);
        Assert.True(Scenes.ss._createButton.activeSelf);
        Assert.Equal(300, Scenes.ss._createButton.transform.localPosition.y);
        Do("click slot2");
        Assert.True(Scenes.ss._buttons.activeSelf);
        Assert.False(Scenes.ss._createButton.activeSelf);
        Assert.Equal(0, Scenes.ss._buttons.transform.localPosition.y);
        Do("click slot3");
        Assert.False(Scenes.ss._buttons.activeSelf);
        Assert.Equal(-300, Scenes.ss._createButton.transform.localPosition.y);
        Do("click open");
        Assert.Equal(3, Scenes.ss._settings);
    }

    /// <summary>
    /// Clicking a hidden button only prints a message. The player object stays hidden while a name
    /// is typed and is shown again once check saves it.
    /// </summary>
    [Fact]
    public void NamingASlotSavesItsName()
    {
        Assert.Equal("check is not shown\n", Do("click check"));
        Do("click slot3", "click create");
        Assert.False(Scenes.player.activeSelf);
        Do("type Three", "click check");
        Assert.Equal("Three", SaveSystem.LoadGameSelection(3)._name);
        Assert.Contains("[3] Three", Do("show"));
        Assert.True(Scenes.player.activeSelf && Scenes.ss._buttons.activeSelf);
        Do("click back");
        Assert.True(Scenes.ss._createButton.activeSelf);
    }

    /// <summary>
    /// Selecting slot 2 before Play makes the game load that slot, and the fresh world has Grass at
    /// (0, -1).
    /// </summary>
    [Fact]
    public void PlayStartsTheGameInTheSelectedSlot()
    {
        Do("click slot2");
        Play();
        Assert.Equal("Game", Scenes.scene);
        Assert.Equal(2, Load._newGame);
        Assert.Equal("Grass", TileAt(0, -1));
    }

    /// <summary>
    /// Slot 1 places Dirt and uses up one of its 20 items. Dragging the held pointer to (0, 0) and
    /// then onto the Grass at (1, -1) places nothing, and neither a paused game nor an empty slot
    /// places a tile.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PlacingFollowsItsRules(bool mobile)
    {
        Play(mobile);
        // Point(-3, 2) gives "point 325 345". At 30 pixels per unit, which the stub's
        // ScreenToWorldPoint gives only for an orthographic size of 10, and with the camera at (0,
        // 1), this lands on (-2.5, 2.5), the centre of cell (-3, 2).
        Do("click slot 1", "run 1", Point(-3, 2), "press", "run 3");
        Assert.Equal("Dirt", TileAt(-3, 2));
        Assert.Equal(19, Scenes.i._itemNumber[1]);
        Do(Point(0, 0), "run 1", Point(1, -1), "run 1");
        Assert.Null(TileAt(0, 0));
        Assert.Equal(("Grass", 19), (TileAt(1, -1), Scenes.i._itemNumber[1]));
        Do("click pause", Point(-4, 2), "run 1", "click pause");
        Assert.Null(TileAt(-4, 2));
        Scenes.i._itemNumber[1] = 0;
        Do("run 1");
        Assert.Null(TileAt(-4, 2));
    }

    /// <summary>
    /// With the pointer held, the tile still stands after 40 frames and is gone by 60, after three
    /// PickAxeAnim triggers, leaving one Dirt drop under ItemsRoot.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MiningTakesThreeSwingsAndDropsTheMinedTile(bool mobile)
    {
        Play(mobile);
        Do("click slot 4", "run 1", Point(0, -2), "press", "run 40");
        Assert.Equal("Dirt", TileAt(0, -2));
        Do("run 20");
        Assert.Null(TileAt(0, -2));
        Assert.Equal(new[] { "Dirt drop(Clone)" }, Drops());
        Assert.Equal(3, Scenes.player.GetComponent<Animator>().fired.Count(t => t == "PickAxeAnim"));
        Assert.Equal(99, Scenes.i._itemNumber[4]);
    }

    /// <summary>
    /// Cell (11, -1) lies 11 units right of the start column, beyond a touch reach of ten, so 100
    /// frames of holding leave its Grass in place.
    /// </summary>
    [Fact]
    public void TouchMiningReachesOnlyTenUnits()
    {
        Play(true);
        Do("click slot 4", "run 1", Point(11, -1), "press", "run 100");
        Assert.Equal("Grass", TileAt(11, -1));
    }

    /// <summary>
    /// One swing fires within 20 frames of pressing, and the next only after 10 more, so holding
    /// the pointer does not fire a trigger on every frame.
    /// </summary>
    [Theory]
    [InlineData(5, "AxeAnim", false)]
    [InlineData(6, "SwordAnim", false)]
    [InlineData(5, "AxeAnim", true)]
    public void AxeAndSwordSwingOnlyWhenNotSwinging(int slot, string trigger, bool mobile)
    {
        Play(mobile);
        Do($"click slot {slot}", "run 1", Point(1, 0), "press", "run 20");
        Assert.Equal(1, Scenes.player.GetComponent<Animator>().fired.Count(t => t == trigger));
        Do("run 10");
        Assert.Equal(2, Scenes.player.GetComponent<Animator>().fired.Count(t => t == trigger));
    }

    /// <summary>
    /// Sprinting right for 50 frames reaches x 10, then 50 walking frames add only 5, so sprint
    /// doubles the step. The button's red channel is 0.5 while sprint is on and 1 once it is off.
    /// </summary>
    [Fact]
    public void SprintToggleSpeedsThePlayerAndTintsTheButton()
    {
        Play();
        Do("click sprint", "hold D", "run 50");
        Assert.Equal(10, Scenes.player.transform.position.x, 1);
        Assert.Equal(0.5f, Scenes.sprint.colors.normalColor.r);
        Do("click sprint", "run 50");
        Assert.Equal(15, Scenes.player.transform.position.x, 1);
        Assert.Equal(1f, Scenes.sprint.colors.normalColor.r);
    }

    /// <summary>
    /// At the walking pace of 5 units per 50 frames, 50 frames right and 20 left give 0 + 5 - 2 =
    /// 3.
    /// </summary>
    [Fact]
    public void KeysMoveThePlayer()
    {
        Play();
        Do("hold D", "run 50", "let D", "hold A", "run 20");
        Assert.Equal(3, Scenes.player.transform.position.x, 1);
    }

    /// <summary>
    /// A 200-pixel drag moves the player 5 units in 50 frames, and releasing stops it. Only the
    /// fixed stick stays shown when not pressed. After the drag its background sits at 0, the
    /// floating one's at 100 and the dynamic one's at 200.
    /// </summary>
    [Theory]
    [InlineData(JoystickType.Fixed, 0)]
    [InlineData(JoystickType.Floating, 100)]
    [InlineData(JoystickType.Dynamic, 200)]
    public void JoysticksMoveThePlayerAsTheirFilesSay(JoystickType type, float backgroundX)
    {
        Play(true, type);
        Assert.Equal(type == JoystickType.Fixed, Scenes.joystick.background.gameObject.activeSelf);
        Do("stick press 250 150", "stick drag 450 150", "run 50");
        Assert.Equal(backgroundX, Scenes.joystick.background.anchoredPosition.x);
        Assert.Equal(5, Scenes.player.transform.position.x, 1);
        Do("stick release", "run 10");
        Assert.Equal(type == JoystickType.Fixed, Scenes.joystick.background.gameObject.activeSelf);
        Assert.Equal(5, Scenes.player.transform.position.x, 1);
    }

    /// <summary>
    /// One frame after the player jumps to x 8, the camera has covered 1 unit of the 8-unit gap.
    /// After saving, a reload puts the camera at (8, 1, 7.5) at once.
    /// </summary>
    [Fact]
    public void CameraEasesTowardThePlayerAndStartsAtItsSavedPosition()
    {
        Play();
        Scenes.player.transform.position = new Vector3(8, 1, 0);
        Do("run 1");
        Assert.Equal(1, Camera.main.transform.position.x, 3);
        Do("click save");
        SceneManager.LoadScene("Game");
        Do("run 1");
        Assert.Equal(new Vector3(8, 1, 7.5f), Camera.main.transform.position);
    }

    /// <summary>
    /// 2500 idle frames must yield between 5 and 51 blink or look triggers, a wide range because
    /// the rolls vary. Once the state is walk, no more are fired.
    /// </summary>
    [Fact]
    public void IdlePlayerBlinksOrLooksAboutOnceASecond()
    {
        Play();
        Animator animator = Scenes.player.GetComponent<Animator>();
        Do("run 2500");
        int rolls = animator.fired.Count(t => t == "BlinkAnim" || t == "LookAnim");
        Assert.InRange(rolls, 5, 51);
        animator.state = "Player_walk";
        Do("run 500");
        Assert.Equal(rolls, animator.fired.Count(t => t == "BlinkAnim" || t == "LookAnim"));
    }

    /// <summary>
    /// Angle of the sun around the player on an ellipse with half-axes 20 across and 15 up: atan2
    /// of y / 15 against the x offset / 20.
    /// </summary>
    static float SunAngle() => MathF.Atan2(Scenes.sun.transform.position.y / 15, (Scenes.sun.transform.position.x - Scenes.player.transform.position.x) / 20);

    /// <summary>
    /// Ten normal frames turn the sun by 0.04 radians. Ten frames with T held turn it by 1.04,
    /// which is 26 times as far.
    /// </summary>
    [Fact]
    public void SunOrbitsThePlayerFasterWhileTIsHeld()
    {
        Play();
        Scenes.player.transform.position = new Vector3(8, 1, 0);
        Do("run 10");
        float angle = SunAngle();
        Do("run 10");
        Assert.Equal(angle + 0.04f, SunAngle(), 3);
        Do("hold T", "run 10");
        Assert.Equal(angle + 1.08f, SunAngle(), 3);
    }

    /// <summary>
    /// The first half runs while the menu is shown: the stars hide once the sun reaches x &gt;= 0
    /// and return by x &lt;= -2. In the game, 200 frames with the sun low on the left settle the
    /// light near 0.2 and the torch radius between 15 and 23. With the sun high on the right, the
    /// light is 1 and the radius is near 2.
    /// </summary>
    [Fact]
    public void DayAndNightDimLightsGrowTorchesAndShowStars()
    {
        Do("hold T");
        RunUntil(() => !Scenes.stars[0].gameObject.activeSelf);
        Assert.True(Scenes.sun.transform.position.x >= 0);
        RunUntil(() => Scenes.stars[0].gameObject.activeSelf);
        Assert.True(Scenes.sun.transform.position.x <= -2);

        Play();
        Do("hold T");
        RunUntil(() => Scenes.sun.transform.position.x < 0 && Scenes.sun.transform.position.y < 5);
        Do("let T", "run 200");
        Assert.InRange(Scenes.light.intensity, 0.19f, 0.21f);
        Assert.InRange(Scenes.torchLight.pointLightOuterRadius, 15, 23);
        Assert.True(Scenes.stars[0].gameObject.activeSelf);
        Do("hold T");
        RunUntil(() => Scenes.sun.transform.position.x > 0 && Scenes.sun.transform.position.y > 6.5f);
        Assert.Equal(1, Scenes.light.intensity);
        Assert.InRange(Scenes.torchLight.pointLightOuterRadius, 1.8f, 2.2f);
    }

    /// <summary>
    /// In the menu, each star tilemap holds between 20 and 61 × 71 tiles, and some lie above row
    /// 35. Once the game starts, every star lies in rows 0 to 31.
    /// </summary>
    [Fact]
    public void StarsAreScatteredOverTheThreeTilemaps()
    {
        Assert.All(Scenes.stars, s => Assert.InRange(s.tiles.Count, 20, 61 * 71));
        Assert.Contains(Scenes.stars.SelectMany(s => s.tiles.Keys), c => c.Item2 > 35);
        Play();
        Assert.All(Scenes.stars, s => Assert.All(s.tiles.Keys, c => Assert.InRange(c.Item2, 0, 31)));
    }

    /// <summary>
    /// The flame frames are the children of the torch light's parent after the first one. Every 11
    /// frames exactly one is shown and the radius alternates between 0.1 / 1.1 and 0.1. Across the
    /// three checks, frames 0, 1 and 2 each appear once, in some order.
    /// </summary>
    [Fact]
    public void TorchesFlickerThroughTheirFramesAndPulse()
    {
        Play();
        GameObject[] frames = Scenes.torchLight.transform.parent.Cast<Transform>().Skip(1).Select(t => t.gameObject).ToArray();
        string shown = "";
        for (int k = 0; k < 3; k++)
        {
            Do("run 11");
            Assert.Single(frames, f => f.activeSelf);
            shown += Array.FindIndex(frames, f => f.activeSelf);
            Assert.Equal(k % 2 == 0 ? 0.1f / 1.1f : 0.1f, Scenes.torchLight.pointLightOuterRadius, 4);
        }
        Assert.Equal("012", string.Concat(shown.Order()));
    }

    /// <summary>
    /// Builds a 60-character string for cells x -30 to 29, each the first letter of its tile's name
    /// or a dot when the cell is empty.
    /// </summary>
    static string Row(int y) => string.Concat(Enumerable.Range(-30, 60).Select(x => TileAt(x, y)?[0] ?? '.'));

    /// <summary>
    /// Edits, item counts, player position and sun angle must survive a save and reload, and the
    /// light must hold still while the game is paused. Row -20 is never edited, so it must come out
    /// the same every time.
    /// </summary>
    [Fact]
    public void PauseStopsLightAndSaveRestoresTheGame()
    {
        Play();
        string stone = Row(-20);
        Do("click slot 1", "run 1", Point(-3, 2), "press", "run 1", "release", "click slot 4", "run 1", Point(0, -2), "press", "run 60", "release");
        Do("hold D", "hold T", "run 20", "let D");
        RunUntil(() => Scenes.sun.transform.position.x < 0 && Scenes.sun.transform.position.y < 5);
        Do("let T", "click pause");
        float light = Scenes.light.intensity;
        Do("run 20");
        Assert.Equal(light, Scenes.light.intensity);
        float sun = SunAngle();
        Vector3 player = Scenes.player.transform.position;
        Do("click save");

        SceneManager.LoadScene("Game");
        Do("run 1");
        Assert.Equal(("Dirt", null, stone), (TileAt(-3, 2), TileAt(0, -2), Row(-20)));
        Assert.Equal((19, 99), (Scenes.i._itemNumber[1], Scenes.i._itemNumber[4]));
        Assert.Equal(player, Scenes.player.transform.position);
        Assert.InRange(SunAngle() - sun, 0, 0.01f);
        // With slot 1's map folder deleted, the edits are gone, yet row -20 still matches, so the
        // terrain does not come from that folder.
        Directory.Delete(Application.persistentDataPath + "/mapData1", true);
        SceneManager.LoadScene("Game");
        Do("run 1");
        Assert.Equal(("Grass", stone), (TileAt(0, -1), Row(-20)));
        Assert.Null(TileAt(-3, 2));

        // A player file holding a List<int> makes LoadPlayer throw SerializationException, while a
        // missing file gives null.
        using (FileStream f = File.Create(Application.persistentDataPath + "/Player1/data"))
            new BinaryFormatter().Serialize(f, new List<int> { 1 });
        Assert.Throws<SerializationException>(() => SaveSystem.LoadPlayer(1));
    }

    /// <summary>
    /// The first Play saves a seed and the start position (0, 1, 0) but no player file. A reload
    /// then puts the player back at that start, wherever it had been moved.
    /// </summary>
    [Fact]
    public void FirstStartOfASlotSavesTheSeedAndStartPosition()
    {
        Play();
        Assert.NotNull(SaveSystem.LoadSeed("seed", 1));
        Assert.Equal(new float[] { 0, 1, 0 }, SaveSystem.LoadCameraStartPos(1)._startPos);
        Assert.Null(SaveSystem.LoadPlayer(1));
        Assert.Equal(("10", 20), (Scenes.i._currentItem, Scenes.i._itemNumber[0]));
        SceneManager.LoadScene("Game");
        Scenes.player.transform.position = new Vector3(9, 1, 0);
        Do("run 1");
        Assert.Equal(new Vector3(0, 1, 0), Scenes.player.transform.position);
    }

    /// <summary>
    /// Choosing colour 2 in the menu makes the player's sprite pure green in the game.
    /// </summary>
    [Fact]
    public void PlayerColourChosenInTheMenuShowsInTheGame()
    {
        Do("click create", "type World", "click check", "click colour 2");
        Play();
        Assert.Equal(new Color(0, 1, 0), Scenes.player.GetComponent<SpriteRenderer>().color);
    }
}
