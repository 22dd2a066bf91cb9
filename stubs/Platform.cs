// Stand-in for the UnityEngine core platform module (not the engine): time, input, screen, application, quality, debug, resources, Android bridge.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Time
	{
		internal static double frameTime;
		internal static long fixedSteps;
		internal static float frameDelta;
		internal static bool inFixed;
		internal static double levelLoadTime;
		public static float time => inFixed ? fixedTime : (float)frameTime;
		public static float fixedTime => (float)(fixedSteps * 0.02);
		public static float fixedDeltaTime => 0.02f;
		public static float deltaTime => inFixed ? 0.02f : frameDelta;
		public static float timeSinceLevelLoad => (float)(frameTime - levelLoadTime);
	}

	public struct Touch
	{
		public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Host-fed input: the host or a test sets the state between frames; edges (Down/Up) last one frame.</summary>
	public sealed class Input
	{
		static Touch[] touchList = new Touch[0];
		static readonly bool[] mouse = new bool[3], mousePrev = new bool[3], mouseNext = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysPrev = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>(), taps = new HashSet<KeyCode>();

		public static void SetTouches(params Touch[] t) { touchList = t; }
		public static void SetMouse(Vector3 position, bool down) { mousePosition = position; mouseNext[0] = down; }
		public static void SetMouseButton(int button, bool down) { mouseNext[button] = down; }
		public static void SetKey(KeyCode key, bool down) { if (down) keysNext.Add(key); else keysNext.Remove(key); }
		/// <summary>Key goes down in the next frame and up in the one after.</summary>
		public static void PressKey(KeyCode key) { taps.Add(key); }

		// Called by EngineHost at the start of every frame.
		internal static void NextFrame()
		{
			for (int i = 0; i < 3; i++) { mousePrev[i] = mouse[i]; mouse[i] = mouseNext[i]; }
			keysPrev.Clear(); keysPrev.UnionWith(keys);
			keys.Clear(); keys.UnionWith(keysNext); keys.UnionWith(taps);
			taps.Clear();
		}
		internal static void Clear()
		{
			touchList = new Touch[0]; mousePosition = Vector3.zero;
			Array.Clear(mouse); Array.Clear(mousePrev); Array.Clear(mouseNext);
			keys.Clear(); keysPrev.Clear(); keysNext.Clear(); taps.Clear();
		}

		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButton(int button) => mouse[button];
		public static bool GetMouseButtonDown(int button) => mouse[button] && !mousePrev[button];
		public static bool GetMouseButtonUp(int button) => !mouse[button] && mousePrev[button];
		/// <summary>
		/// Only "Fire1" is mapped, and only to the left mouse button; any other name gives false,
		/// whereas Unity throws for a button that is not set up.
		/// </summary>
		public static bool GetButton(string buttonName) => buttonName == "Fire1" && GetMouseButton(0);
		public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && GetMouseButtonDown(0);
		public static bool GetButtonUp(string buttonName) => buttonName == "Fire1" && GetMouseButtonUp(0);
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !keysPrev.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && keysPrev.Contains(key);
		public static bool anyKeyDown
		{
			get
			{
				foreach (KeyCode k in keys) if (!keysPrev.Contains(k)) return true;
				for (int i = 0; i < 3; i++) if (GetMouseButtonDown(i)) return true;
				return false;
			}
		}
		/// <summary>
		/// Returns 0 for every axis name, and acceleration is always zero.
		/// </summary>
		public static float GetAxis(string axisName) => 0f;
		public static Vector3 acceleration => Vector3.zero;
		public static int touchCount => touchList.Length;
		public static Touch GetTouch(int index) => touchList[index];
		public static Touch[] touches => (Touch[])touchList.Clone();
	}

	public sealed class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
		public static float dpi { get; set; } = 400f;
		/// <summary>
		/// Does nothing here, so width and height stay as set, unlike Unity, which changes the
		/// resolution.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public enum SystemLanguage { English }

	public sealed class Application
	{
		static string dataDir;
		/// <summary>Save folder; the host may point it elsewhere. Created on first read.</summary>
		public static string persistentDataPath
		{
			get { dataDir ??= Path.Combine(Path.GetTempPath(), "football-data"); Directory.CreateDirectory(dataDir); return dataDir; }
			set { dataDir = value; }
		}
		public static string dataPath { get; set; } = AppContext.BaseDirectory;
		/// <summary>
		/// Fixed values: the platform is always LinuxPlayer, the language English, and the editor
		/// check false.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static bool isEditor => false;
		public static string identifier => "com.example.football";
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>The last URL src asked to open.</summary>
		public static string lastOpenedURL;
		/// <summary>
		/// Records the URL instead of opening it.
		/// </summary>
		public static void OpenURL(string url) { lastOpenedURL = url; }
		/// <summary>As on a device: the quit message goes out, then the program ends (the host stops at EngineHost.Quitted).</summary>
		public static void Quit()
		{
			EngineHost.Broadcast("OnApplicationQuit");
			EngineHost.Quitted = true;
		}
	}

	public sealed class SystemInfo
	{
		public static int systemMemorySize => 4096;
		public static int graphicsMemorySize => 1024;
	}

	public sealed class QualitySettings : Object
	{
		static int level = 2;
		public static int vSyncCount { get; set; }
		public static int antiAliasing { get; set; }
		public static int GetQualityLevel() => level;
		/// <summary>
		/// Stores the index without changing any other setting, and ignores the flag.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}

	public sealed class Debug
	{
		/// <summary>
		/// Warnings and errors go to standard output like plain logs, without log levels or stack
		/// traces.
		/// </summary>
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine(message); }
		public static void LogError(object message) { Console.Out.WriteLine(message); }
		public static void Break() { }
	}

	public sealed class WWW
	{
		public static string EscapeURL(string s) => Uri.EscapeDataString(s);
	}

	public sealed class Resources
	{
		static readonly Dictionary<string, Object> builtins = new Dictionary<string, Object>();
		public static Object GetBuiltinResource(Type type, string path)
		{
			// Makes one empty instance of the type per path instead of loading Unity's built-in
			// asset.
			if (!builtins.TryGetValue(path, out Object o)) builtins[path] = o = (Object)Activator.CreateInstance(type, true);
			return o;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }
		/// <summary>
		/// Unlike Unity, these reach no Java class; calls do nothing and return default or a new
		/// empty object.
		/// </summary>
		public ReturnType Call<ReturnType>(string methodName, params object[] args) => Blank<ReturnType>();
		public void Call(string methodName, params object[] args) { }
		public FieldType GetStatic<FieldType>(string fieldName) => Blank<FieldType>();
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => Blank<ReturnType>();
		static T Blank<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum KeyCode { Space = 32, Escape = 27, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, PageUp = 280, PageDown = 281, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
	public enum CameraClearFlags { Skybox = 1, Color = 2, Depth = 3, Nothing = 4 }
	public enum DepthTextureMode { None = 0, Depth = 1 }
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum LightType { Spot, Directional, Point }
	public enum LightShadows { None, Hard, Soft }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	public abstract class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}
