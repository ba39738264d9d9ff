// Stands in for the Unity engine: input, time, the camera, rendering components and small services.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { A, D, T }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>Unity reads the devices; here the host sets what they hold.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool[] mouseButtons = new bool[3];
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static List<Touch> touches = new List<Touch>();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => mouseButtons[button];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static string persistentDataPath;
    }

    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }

    /// <summary>An orthographic camera drawing on a screen of pixelWidth by pixelHeight pixels.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 800, pixelHeight = 600;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (point.x - pixelWidth / 2f) * unit, c.y + (point.y - pixelHeight / 2f) * unit, c.z + point.z);
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>Holds the current state's name and the triggers set; fired counts every SetTrigger.</summary>
    public class Animator : Behaviour
    {
        public string state;
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public HashSet<string> triggers = new HashSet<string>();
        public List<string> fired = new List<string>();

        /// <summary>
        /// Triggers here are only recorded and nothing ever moves the Animator to another state.
        /// The state changes only when the host sets it, unlike Unity's state machine, which reacts
        /// to triggers.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); fired.Add(name); }
        public void ResetTrigger(string name) => triggers.Remove(name);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };

        void Update()
        {
            // Every listed behaviour gets OnStateUpdate each frame, whatever the state. Unity
            // calls it only on behaviours attached to the current state.
            foreach (StateMachineBehaviour b in behaviours)
                b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0);
        }
    }
}
