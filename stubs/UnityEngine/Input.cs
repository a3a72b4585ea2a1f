// Stand-in for UnityEngine.Input: key states that the engine's part presses and releases between frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<string> _held = new HashSet<string>(), _down = new HashSet<string>(), _up = new HashSet<string>();

        static string Name(KeyCode key) => key.ToString().ToLowerInvariant();

        public static bool GetKey(KeyCode key) => _held.Contains(Name(key));

        public static bool GetKeyDown(KeyCode key) => _down.Contains(Name(key));

        public static bool GetKeyUp(KeyCode key) => _up.Contains(Name(key));

        /// <summary>A key by its input name, e.g. "joystick button 7".</summary>
        public static bool GetKeyDown(string name) => _down.Contains(name);

        /// <summary>Hook: presses a key for the next frame.</summary>
        public static void Press(KeyCode key) => Press(Name(key));

        public static void Press(string name)
        {
            if (_held.Add(name))
                _down.Add(name);
        }

        /// <summary>Hook: releases a key for the next frame.</summary>
        public static void Release(KeyCode key) => Release(Name(key));

        public static void Release(string name)
        {
            if (_held.Remove(name))
                _up.Add(name);
        }

        internal static void EndFrame()
        {
            _down.Clear();
            _up.Clear();
        }

        internal static void Clear()
        {
            _held.Clear();
            EndFrame();
        }
    }
}
