// Stand-in for the Unity engine, written for this project: input that the host sets, time, logging,
// the screen, cursor and quality settings, quitting and the immediate-mode GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, E, F, I, P, Q, R, T, Escape, LeftShift, F1, F2, F3, F8
    }

    /// <summary>
    /// The host sets the keys pressed this frame and held, the axes and the left mouse button
    /// before each frame.
    /// </summary>
    public class Input
    {
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool mouseDown, mouseUp, mouseHeld;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key) || keysDown.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }
    }

    public class Time
    {
        public static float deltaTime = 1f / 60f;
        public static float time;
        public static int frameCount;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Debug
    {
        /// <summary>
        /// One line on standard output.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static bool fullScreen = true;
        public static int refreshRate = 60;

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
            refreshRate = preferredRefreshRate;
        }
    }

    public enum CursorLockMode
    {
        None, Locked, Confined
    }

    public class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState = CursorLockMode.None;
    }

    public enum AnisotropicFiltering
    {
        Disable, Enable, ForceEnable
    }

    public class QualitySettings
    {
        public static int qualityLevel = 3;
        public static int antiAliasing = 0;
        public static AnisotropicFiltering anisotropicFiltering = AnisotropicFiltering.Enable;
        public static int maxQueuedFrames = 2;

        public static int GetQualityLevel()
        {
            return qualityLevel;
        }

        public static void SetQualityLevel(int index)
        {
            qualityLevel = index;
        }
    }

    public class Application
    {
        /// <summary>
        /// Set by Quit; the host ends the program when it sees it.
        /// </summary>
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    /// <summary>
    /// Keeps what OnGUI drew in the last frame, for the host to print.
    /// </summary>
    public class GUI
    {
        public static List<(string kind, Rect rect, string content)> drawn = new List<(string, Rect, string)>();

        public static void Box(Rect position, string text)
        {
            drawn.Add(("Box", position, text));
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add(("Texture", position, image.name));
        }
    }
}
