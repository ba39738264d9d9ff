// The host: starts in the menu, runs frames and feeds input read one command a line from standard
// input, and prints what the screen would show.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;

public static class Host
{
    /// <summary>
    /// Each Engine.Frame call advances by this step, so "run 50" moves the game on 50 × 0.02 = 1
    /// second.
    /// </summary>
    public const float FrameTime = 0.02f;

    public static void Main(string[] args)
    {
        // The default data folder is set before the arguments are read, so a later --data argument
        // replaces it.
        Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program");
        // --joystick and --data take the next argument through ++k, so a missing value throws, and
        // an unknown joystick name makes Enum.Parse throw; any other argument is ignored.
        for (int k = 0; k < args.Length; k++)
        {
            if (args[k] == "--mobile") Scenes.mobile = true;
            else if (args[k] == "--joystick") Scenes.joystickType = Enum.Parse<JoystickType>(args[++k]);
            else if (args[k] == "--data") Application.persistentDataPath = args[++k];
        }
        // The builders must be registered before the first LoadScene call, which asks for "Menu"
        // by name.
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        // One frame runs before the first command is read, so the menu's Start methods have filled
        // the slots before "show" or "click".
        Engine.Frame(FrameTime);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                // Write, not WriteLine: Command returns text that already ends in a newline, or ""
                // for commands that print nothing.
                Console.Write(Command(line));
            }
            catch (Exception e)
            {
                // One failing command only prints its error, and the loop goes on reading; the
                // inner exception's message is shown when there is one.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    /// <summary>Carries out one command line and returns what it prints.</summary>
    public static string Command(string line)
    {
        // Repeated spaces give no empty words, and a blank line gives an empty array, so
        // FirstOrDefault is null and the null case does nothing.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case "point":
                Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
                // While a touch is down, moving the pointer moves that touch too, so point after
                // press acts as a drag on mobile.
                if (Input.touchCount > 0) Input.touches[0] = new Touch { position = Input.mousePosition };
                break;
            case "press":
                // In --mobile mode a press is a touch at the current pointer, otherwise mouse
                // button 0; release clears both whichever mode is on.
                if (Scenes.mobile) Input.touches.Add(new Touch { position = Input.mousePosition });
                else Input.mouseButtons[0] = true;
                break;
            case "release":
                Input.touches.Clear();
                Input.mouseButtons[0] = false;
                break;
            case "hold":
                // Keys are held until "let", so "hold D" keeps PlayerMovement moving right frame
                // after frame in PC mode.
                Input.keys.Add(Enum.Parse<KeyCode>(w[1]));
                break;
            case "let":
                Input.keys.Remove(Enum.Parse<KeyCode>(w[1]));
                break;
            case "stick":
                // Scenes.Game only builds a joystick when --mobile is set.
                if (Scenes.joystick == null) return "no joystick: start with --mobile\n";
                // Coordinates are read only when both X and Y are given, so "stick release" needs
                // none and a press without them lands at (0,0).
                PointerEventData data = new PointerEventData { position = w.Length > 3 ? new Vector2(float.Parse(w[2]), float.Parse(w[3])) : Vector2.zero };
                // Any word other than press or drag releases the stick.
                if (w[1] == "press") Scenes.joystick.OnPointerDown(data);
                else if (w[1] == "drag") Scenes.joystick.OnDrag(data);
                else Scenes.joystick.OnPointerUp(data);
                break;
            case "click":
                // The table only holds the current scene's buttons, and a button only takes a
                // click while its shown object is active in the hierarchy.
                if (!Scenes.buttons.TryGetValue(w[1], out var button)) return "no button " + w[1] + "\n";
                if (!button.shown.activeInHierarchy) return w[1] + " is not shown\n";
                // The scene name is kept so a click that loads another scene can be told apart
                // from one that does not.
                string scene = Scenes.scene;
                button.click(w.ElementAtOrDefault(2));
                // A loaded scene shows its first frame before it takes input, as in Unity.
                if (Scenes.scene != scene) Engine.Frame(FrameTime);
                break;
            case "type":
                // The text is cut from the raw line after "type ", so inner spaces stay as typed;
                // a bare "type" is too short and throws.
                Scenes.sn._nameField.text = line.Substring(5);
                break;
            case "run":
                for (int k = 0; k < int.Parse(w[1]); k++) Engine.Frame(FrameTime);
                break;
            case "show":
                return Scenes.scene == "Menu" ? ShowMenu() : ShowGame();
            case null:
                break;
            default:
                return "commands: point X Y, press, release, hold KEY, let KEY, stick press|drag X Y, stick release, click NAME [N], type TEXT, run N, show\n";
        }
        return "";
    }

    /// <summary>
    /// A shown object with a nonzero local y is reported with that y, so a moved panel can be told
    /// from one in place.
    /// </summary>
    static string Shown(GameObject go) => !go.activeInHierarchy ? "hidden" : go.transform.localPosition.y != 0 ? $"shown at y={go.transform.localPosition.y}" : "shown";

    static string Sky()
    {
        // The star count adds up all three maps, but up/down and the renderer state come from the
        // first map only.
        return $"sun {Scenes.sun.transform.position}, light {Scenes.light.intensity:0.00}, stars {Scenes.stars.Sum(s => s.tiles.Count)} tiles, "
            + (Scenes.stars[0].gameObject.activeInHierarchy ? "up" : "down") + (Scenes.stars[0].GetComponent<TilemapRenderer>().enabled ? "" : " (renderer off)")
            + $"\nplayer colour {Scenes.player.GetComponent<SpriteRenderer>().color}\n";
    }

    static string ShowMenu()
    {
        SaveSettings ss = Scenes.ss;
        // Slots are numbered from 1 to match the slot numbers in _settings and Load._newGame.
        string slots = string.Join("  ", Scenes.l._gameTexts.Select((t, k) => $"[{k + 1}] {t}"));
        return $"MENU  slots: {slots}  (selected {ss._settings})\n"
            + $"slot buttons (play, rename) {Shown(ss._buttons)}; create {Shown(ss._createButton)}; slots {Shown(ss._saveMenu)}\n"
            + $"check and name field \"{Scenes.sn._nameField.text}\" {Shown(ss._checkButton)}; back {Shown(ss._back.gameObject)}; "
            + $"open and colours {Shown(ss._playMenuButtons)}; player {Shown(Scenes.player)}\n" + Sky();
    }

    static string ShowGame()
    {
        // Rows run from six above the player's cell down to ten below, 41 columns wide; a player
        // at (0,1) gives rows y=7 to y=-9.
        StringBuilder sb = new StringBuilder($"GAME  slot {Load._newGame}\n");
        Vector3 p = Scenes.player.transform.position;
        Vector3 cursor = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The chunk maps are the Tilemaps of ChunkRoot's children, in child order.
        Tilemap[] maps = GameObject.FindGameObjectWithTag("ChunkRoot").transform.Cast<Transform>().Select(t => t.GetComponent<Tilemap>()).ToArray();
        for (int y = (int)Math.Floor(p.y) + 6; y >= (int)Math.Floor(p.y) - 10; y--)
        {
            for (int x = (int)Math.Floor(p.x) - 20; x <= (int)Math.Floor(p.x) + 20; x++)
            {
                // Where several chunk maps hold the cell, the first in child order wins.
                TileBase tile = maps.Select(m => m.GetTile(new Vector3Int(x, y, 0))).FirstOrDefault(t => t != null);
                // The player's cell beats the cursor's, which beats the tile; a tile prints its
                // first letter (Grass as G, Stone as S) and an empty cell prints '.'.
                sb.Append(x == Math.Floor(p.x) && y == Math.Floor(p.y) ? '@' : x == Math.Floor(cursor.x) && y == Math.Floor(cursor.y) ? '+' : tile?.name[0] ?? '.');
            }
            sb.Append(y == 0 ? "  <- y=0\n" : "\n");
        }
        Animator animator = Scenes.player.GetComponent<Animator>();
        string held = Scenes.i._currentItem;
        sb.Append($"player {p}, camera {Camera.main.transform.position}, cursor {cursor}\n" + Sky());
        // The torch's first child is its light, made before the frames, so it is skipped; the
        // printed frame is the first active one counted from 1, and 0 when none is active.
        sb.Append($"torch radius {Scenes.torchLight.pointLightOuterRadius:0.00}, frame {Scenes.torchLight.transform.parent.Cast<Transform>().Skip(1).ToList().FindIndex(t => t.gameObject.activeSelf) + 1}\n");
        sb.Append($"held {held} (slot {Scenes.i._currentPosition}), hotbar: {string.Join(" | ", Scenes.i._slotTexts.Select(t => t.text))}\n");
        sb.Append($"drops: {string.Join(", ", GameObject.FindGameObjectWithTag("ItemsRoot").transform.Cast<Transform>().Select(t => t.name + " at " + t.position))}\n");
        sb.Append($"paused {Scenes.psm._isPaused}, sprint {Scenes.pm._sprint} (button {Scenes.sprint.colors.normalColor})"
            + (Scenes.joystick != null ? $", joystick {Scenes.joystick.Horizontal:0.00} background {Scenes.joystick.background.anchoredPosition} {Shown(Scenes.joystick.background.gameObject)}" : "") + "\n");
        // Each trigger is listed with its count, such as "PickAxeAnim x2".
        sb.Append($"triggers fired: {string.Join(", ", animator.fired.GroupBy(t => t).Select(t => t.Key + " x" + t.Count()))}\n");
        return sb.ToString();
    }
}
