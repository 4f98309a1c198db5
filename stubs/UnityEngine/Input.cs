// Stand-in for Unity's Input and Screen (the engine is not rebuilt here): the host feeds the mouse and keys;
// "Down"/"Up" are true only in the frame the state changed. The screen is a fixed portrait phone.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        LeftShift = 304, Mouse0 = 323, Mouse1, Mouse2
    }


    public static class Input
    {
        static bool mouseHeld, mouseWas, mouseDown, mouseUp;
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => 0;

        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKey(KeyCode key) => down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        // ---- host-facing ----
        /// <summary>Host: press or release the (left) mouse button; seen from the next frame.</summary>
        public static void SetMouseButton(bool isDown) => mouseHeld = isDown;
        /// <summary>Host: move the mouse (screen pixels, origin bottom-left).</summary>
        public static void SetMousePosition(Vector3 position) => mousePosition = position;
        /// <summary>Host: a key goes down in the next frame and up in the frame after.</summary>
        public static void PressKey(KeyCode key) => queued.Add(key);

        internal static void BeginFrame()
        {
            mouseDown = mouseHeld && !mouseWas;
            mouseUp = !mouseHeld && mouseWas;
            mouseWas = mouseHeld;
            up.Clear();
            up.UnionWith(down);
            down.Clear();
            down.UnionWith(queued);
            queued.Clear();
        }
        internal static void Reset()
        {
            mouseHeld = mouseWas = mouseDown = mouseUp = false;
            queued.Clear(); down.Clear(); up.Clear();
            mousePosition = Vector3.zero;
        }
    }


    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

}
