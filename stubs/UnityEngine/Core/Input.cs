// Part of the Unity engine stand-in: Input, fed by the player's simulated keys and touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_PendingKeysUp = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
        static bool s_PendingTouch;
        static bool s_Touch;

        public static bool multiTouchEnabled = true;

        public static bool anyKey { get { return s_Touch || s_KeysUp.Count > 0; } }
        public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }

        // The key is released during the next frame.
        public static void SimulateKeyUp(KeyCode key) { s_PendingKeysUp.Add(key); }
        // A touch is down during the next frame (Input.anyKey).
        public static void SimulateTouch() { s_PendingTouch = true; }

        internal static void BeginFrame()
        {
            s_KeysUp.Clear();
            s_KeysUp.UnionWith(s_PendingKeysUp);
            s_PendingKeysUp.Clear();
            s_Touch = s_PendingTouch;
            s_PendingTouch = false;
        }

        internal static void EndFrame()
        {
            s_KeysUp.Clear();
            s_Touch = false;
        }

        internal static void Reset()
        {
            s_PendingKeysUp.Clear();
            s_PendingTouch = false;
            EndFrame();
            multiTouchEnabled = true;
        }
    }
}
