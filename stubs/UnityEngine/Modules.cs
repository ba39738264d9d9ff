// Stands in for the Unity engine's modules: UI, events, tilemaps, 2D lights and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor;
    }

    public class Button : Behaviour
    {
        public ColorBlock colors = new ColorBlock { normalColor = Color.white };
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object { }

    public class Tile : TileBase { }

    public class Tilemap : Behaviour
    {
        public Dictionary<(int, int), TileBase> tiles = new Dictionary<(int, int), TileBase>();

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null) tiles.Remove((position.x, position.y));
            else tiles[(position.x, position.y)] = tile;
        }

        public TileBase GetTile(Vector3Int position) => tiles.GetValueOrDefault((position.x, position.y));
    }

    public class TilemapRenderer : Behaviour { }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity = 1;
        public float pointLightOuterRadius = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>How each scene is built: Unity reads it from the scene file, here the host gives it.</summary>
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>
        /// Unity loads the new scene at the next frame. This stub clears every object and builds
        /// the named scene at once, inside the call.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.Clear();
            scenes[sceneName]();
        }
    }
}
