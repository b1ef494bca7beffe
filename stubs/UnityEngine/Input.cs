// Stand-in for Unity's engine (UnityEngine): Input (mouse, keys, touches, tilt), Touch and the input enums. The host sets the state. Not Unity's code; written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Touch[] touchList = new Touch[0];
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool mouseHeld, mouseWasHeld;
        internal static Vector3 mouse, tilt, pressedAt;
        internal static DeviceOrientation orientation;

        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
        public static int touchCount { get { return touchList.Length; } }
        public static Vector3 acceleration { get { return tilt; } }
        public static Vector3 mousePosition { get { return mouse; } }
        public static DeviceOrientation deviceOrientation { get { return orientation; } }

        // Only button 0 is simulated; Down and Up hold for the frame in which the state changed.
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseWasHeld; }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        // A key by Unity's name for it, such as "escape".
        public static bool GetKey(string name)
        {
            KeyCode key;
            return Enum.TryParse(name, true, out key) && keys.Contains(key);
        }

        internal static void Clear()
        {
            touchList = new Touch[0];
            keys.Clear();
            mouseHeld = mouseWasHeld = false;
            mouse = tilt = pressedAt = Vector3.zero;
            orientation = DeviceOrientation.Unknown;
        }
    }
}
