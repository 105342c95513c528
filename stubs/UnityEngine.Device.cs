// Stand-in of Unity's player and device (UnityEngine): a plain monitor and graphics device that the
// host sets up, the player's folders and settings, and the assets in the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer, LinuxPlayer
    }

    public static class Application
    {
        public static string dataPath = Path.Combine(AppContext.BaseDirectory, Assembly.GetEntryAssembly().GetName().Name + "_Data");
        public static string persistentDataPath = Directory.GetCurrentDirectory();

        /// <summary>
        /// Always LinuxPlayer, whatever the machine, where Unity reports the platform the player
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static void Quit()
        {
            Host.Running = false;
        }
    }

    public enum FullScreenMode
    {
        ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    // The monitor: the host sets its size and resolutions; the player's window resize changes the size.
    public static class Screen
    {
        public static int width;
        public static int height;
        public static Resolution[] resolutions = new Resolution[0];
        public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;

        public static bool fullScreen
        {
            get { return fullScreenMode != FullScreenMode.Windowed; }
        }

        /// <summary>
        /// Ignores fullscreen, so fullScreenMode stays as it was, where Unity also switches the
        /// window's mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            SetResolution(width, height, fullscreen);
        }
    }

    public class Display
    {
        public static Display[] displays = { new Display() };
    }

    public static class SystemInfo
    {
        /// <summary>
        /// These are fixed values, unlike Unity, which reports the machine's own device.
        /// </summary>
        public static GraphicsDeviceType graphicsDeviceType
        {
            get { return GraphicsDeviceType.OpenGLCore; }
        }

        public static string graphicsDeviceVendor
        {
            get { return "NVIDIA"; }
        }

        public static int graphicsMemorySize
        {
            get { return 4096; }
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and lost when the process ends, unlike Unity's PlayerPrefs, which
        /// are saved to disk.
        /// </summary>
        static Dictionary<string, int> Values = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static int GetInt(string key)
        {
            return Values.GetValueOrDefault(key);
        }
    }

    // An asset is a file of that name in the Resources folder beside the program.
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(Folder) || Directory.GetFiles(Folder, path + ".*").Length == 0)
            {
                return null;
            }
            Object Asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
            Asset.name = path;
            if (Asset is GameObject Prefab)
            {
                Host.Scene.Remove(Prefab);
            }
            return Asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static bool operator ==(Vector2 a, Vector2 b)
        {
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Vector2 a, Vector2 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector2 v && v == this;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y);
        }
    }
}
