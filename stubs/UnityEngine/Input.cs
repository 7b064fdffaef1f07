// Stand-in for the Unity engine: input, screen, log and immediate-mode GUI. The host sets each
// frame's input and slider moves, and reads the labels drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Return,
        Escape,
        Space,
        W,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
    }

    public static class Input
    {
        private static bool wasLeftButtonHeld;
        private static HashSet<KeyCode> wereKeysHeld = new HashSet<KeyCode>();

        // Set by the host for the coming frame.
        public static Vector3 mousePosition { get; set; }
        public static bool leftButtonHeld;
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return heldKeys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return heldKeys.Contains(key) && !wereKeysHeld.Contains(key); }
        public static bool GetMouseButton(int button) { return button == 0 && leftButtonHeld; }
        public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && !wasLeftButtonHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !leftButtonHeld && wasLeftButtonHeld; }

        internal static void EndFrame()
        {
            wasLeftButtonHeld = leftButtonHeld;
            wereKeysHeld = new HashSet<KeyCode>(heldKeys);
        }
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class GUI
    {
        private static readonly Dictionary<int, float> movedSliders = new Dictionary<int, float>();
        private static int sliderIndex;

        // The labels drawn in the last frame, in order.
        public static readonly List<string> labels = new List<string>();

        /// The host moves the slider drawn at this place in the coming frame.
        public static void MoveSlider(int index, float value)
        {
            movedSliders[index] = value;
        }

        public static void Label(Rect position, string text)
        {
            labels.Add(text);
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            if (movedSliders.TryGetValue(sliderIndex++, out float moved))
            {
                return Math.Clamp(moved, leftValue, rightValue);
            }
            return value;
        }

        internal static void BeginFrame()
        {
            labels.Clear();
            sliderIndex = 0;
        }

        internal static void EndFrame()
        {
            movedSliders.Clear();
        }
    }
}
