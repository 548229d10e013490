// Stand-in for Unity's engine, not Unity's code: input and frame time as the host sets them, and Debug's rays written out.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        A,
        C,
        D,
        S,
        W,
        LeftShift
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        private static float mouseX, mouseY;

        // The host's: the keys held and the mouse's move in the new frame.
        public static void SetFrame(IEnumerable<KeyCode> keys, float mouseXMove, float mouseYMove)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
            mouseX = mouseXMove;
            mouseY = mouseYMove;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);

        /// <summary>
        /// Mouse axes return the host's number as given. Unity scales the mouse delta by the axis
        /// sensitivity.
        /// </summary>
        public static float GetAxis(string axisName) => axisName switch
        {
            "Mouse X" => mouseX,
            "Mouse Y" => mouseY,
            _ => throw new ArgumentException($"Input Axis {axisName} is not setup.")
        };
    }

    public static class Time
    {
        public static float deltaTime { get; set; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public static class Debug
    {
        // The stand-in's renderer: a line of text a ray.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
            Console.WriteLine($"DrawRay {start} {dir} {color}");
        }
    }
}
