// The engine's part on the engine stand-in: scene 0 (LoadingScreen), scene 1 (the game's root objects with their
// inspector values), the frame loop, and typed commands for the player's taps, swipes, keys and button clicks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>Host [--data-path DIR] [COMMAND-FILE]; commands come from the file or standard input.</summary>
	public static void Main(string[] args)
	{
		string dataPath = "save", file = null;
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--data-path") dataPath = args[++i];
			else if (args[i] == "--port") Scene.Port = int.Parse(args[++i]);
			else if (args[i] == "--broadcast-port") Scene.BroadcastPort = int.Parse(args[++i]);
			else file = args[i];
		Scene.Start(dataPath);
		using (TextReader input = file == null ? Console.In : new StreamReader(file))
			Scene.Run(input);
	}
}

/// <summary>Scene set-up and the command loop, shared by the host program and the tests.</summary>
public static class Scene
{
	/// <summary>The repository's data/ folder, found from the current folder or the program's upwards.</summary>
	public static string DataDir = FindData(Directory.GetCurrentDirectory()) ?? FindData(AppContext.BaseDirectory);

	static string FindData(string dir) => dir == null ? null
		: File.Exists(Path.Combine(dir, "data", "strings.txt")) ? Path.Combine(dir, "data") : FindData(Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar)));

	static Text lineTemplate;
	/// <summary>The multiplayer game's port and the port its discovery broadcasts to (the network manager's and discovery's inspector values).</summary>
	public static int Port = 7777, BroadcastPort = 47777;

	/// <summary>A fresh engine saving to dataPath, with scene 0; LoadingScreen loads scene 1.</summary>
	public static void Start(string dataPath)
	{
		EngineHost.Reset();
		Application.persistentDataPath = Path.GetFullPath(dataPath);
		EngineHost.SceneLoader = Load;
		EngineHost.PlaceholderValues = Values;
		Build0();
	}

	// A single-mode load: the previous scene's objects go.
	static void Load(int scene)
	{
		foreach (GameObject g in EngineHost.Roots) Object.Destroy(g);
		if (scene == 1) Build1();
	}

	public static void Build0()
	{
		new GameObject("LoadingScreen", typeof(LoadingScreen));
	}

	/// <summary>The root objects with the scripts no code adds; Awake runs once all hold their inspector values.</summary>
	public static void Build1()
	{
		var scene = new List<GameObject>();
		GameObject Root(string name, params Type[] scripts)
		{
			GameObject g = Inactive(name, scripts);
			scene.Add(g);
			return g;
		}

		Root("Debug_Log", typeof(Debug_Log), typeof(Debug_script));
		Root("Game", typeof(Game), typeof(Game_Settings), typeof(Game_NotificationsManager));
		Blank(Root("GUI_Manager", typeof(GUI_Manager), typeof(GUI_OnClick), typeof(GUI_OnSlider)).GetComponent<GUI_Manager>());

		Soccer soccer = Root("Soccer", typeof(Soccer)).GetComponent<Soccer>();
		soccer.strings = Data("strings.txt");
		soccer.clubData_2017 = Data("clubData_2017.csv");
		soccer.playerNames = Data("playerNames.csv");
		soccer.buildDateFile = Data("buildDate.txt");
		soccer.creditsFile = Data("credits.txt");
		GameObject player = Inactive("Prefab_Player", typeof(Player));
		// The model: Player.Start takes the player's renderers from its children.
		player.transform.Find("Rotation/Mesh").gameObject.AddComponent<MeshRenderer>();
		soccer.Prefab_Player = Asset<Player>(player);
		soccer.Prefab_Player_Text = Asset<Player_Text_Script>(Inactive("Prefab_Player_Text", typeof(Player_Text_Script)));
		soccer.Prefab_Shape = Asset<Shape_Script>(Inactive("Prefab_Shape", typeof(Shape_Script)));
		soccer.Prefab_ShapeDashed = Asset<ShapeDashed_Script>(Inactive("Prefab_ShapeDashed", typeof(ShapeDashed_Script)));
		soccer.Prefab_Ball = Asset<Ball>(Inactive("Prefab_Ball", typeof(Ball), typeof(Rigidbody), typeof(SphereCollider), typeof(NetworkIdentity), typeof(NetworkTransform)));
		// Ball.Update's roll-out loop (src/Ball.cs:149) ends only with drag > 0; the value is that comment's example.
		soccer.Prefab_Ball.GetComponent<Rigidbody>().drag = 2f;
		soccer.Prefab_Match_MP = Asset<MP_Match>(Inactive("Prefab_Match_MP", typeof(MP_Match), typeof(NetworkIdentity)));
		soccer.Prefab_Object_MP = Asset<MP_Object>(Inactive("Prefab_Object_MP", typeof(MP_Object), typeof(NetworkIdentity), typeof(NetworkTransform)));
		Blank(soccer);

		Root("Game_Controls", typeof(Game_Controls));
		Root("Tutorial_Manager", typeof(Tutorial_Manager));

		AudioManager audio = Root("AudioManager", typeof(AudioManager), typeof(AudioSource)).GetComponent<AudioManager>();
		audio.music = audio.GetComponent<AudioSource>();
		audio.musicArray = new[] { new AudioClip { name = "music", length = 60f } };
		audio.soundFX_kick_array = new[] { new AudioClip { name = "kick" } };

		Root("Event_Manager", typeof(Event_Manager));
		Root("DayNightCycle", typeof(DayNightCycle));
		MP_Manager mp = Root("MP_Manager", typeof(MP_Manager), typeof(MP_NetworkManager), typeof(MP_NetworkDiscovery), typeof(MP_NetworkManagerHUD)).GetComponent<MP_Manager>();
		mp.discovery = mp.GetComponent<MP_NetworkDiscovery>();
		mp.discovery.broadcastPort = BroadcastPort;
		MP_NetworkManager manager = mp.GetComponent<MP_NetworkManager>();
		manager.networkPort = Port;
		manager.playerPrefab = Asset<MP_Player>(Inactive("Prefab_Player_MP", typeof(MP_Player), typeof(NetworkIdentity))).gameObject;
		manager.spawnPrefabs.AddRange(new[] { soccer.Prefab_Match_MP.gameObject, soccer.Prefab_Object_MP.gameObject, soccer.Prefab_Ball.gameObject });
		Root("UNITY", typeof(UnityAds), typeof(UnityAnalytics), typeof(UnityIAP), typeof(Rate_App), typeof(Social_Manager));
		Root("Main Camera", typeof(Camera)).tag = "MainCamera";
		// The other match cameras (GUI_OnSlider.SetCamera enables the one chosen) are tagged as the main one is.
		foreach (string camera in new[] { "Camera Follow Isometric", "Camera Follow Overhead", "Camera Follow Side", "Camera Follow Behind",
			"Camera Follow Behind High", "Camera Isometric", "Camera Side", "Camera Behind", "Camera Corner", "Camera World", "Camera Follow Retro" })
			GameObject.Find(camera).tag = "MainCamera";
		// The goal nets: Ball scores when the ball is inside a net's collider bounds, so they stand where
		// Football's goal rects put them (Goal_01 is the down goal, Goal_02 the up goal).
		Net(Root("Goal_01"), Football.pitchGoalDown);
		Net(Root("Goal_02"), Football.pitchGoalUp);

		lineTemplate = Asset<Text>(Inactive("Text", typeof(Text)));
		foreach (GameObject g in scene) g.SetActive(true);
	}

	static void Net(GameObject goal, Rect r)
	{
		BoxCollider net = new GameObject("Net", typeof(BoxCollider)).GetComponent<BoxCollider>();
		net.transform.SetParent(goal.transform, false);
		net.isTrigger = true;
		net.center = new Vector3(r.x + r.width / 2f, r.height / 2f, r.y + r.height / 2f);
		net.size = new Vector3(r.width, r.height, r.height);
	}

	// The tutorial hands' inspector values, blank: a hand image and a marker.
	static void Values(Component c)
	{
		if (c is not Tutorial_Hand_Script hand) return;
		hand.gImage_01 = hand.transform.Find("Hand").GetComponent<Image>();
		hand.gMarker = hand.transform.Find("Marker").gameObject;
	}

	static TextAsset Data(string file) => new TextAsset(File.ReadAllText(Path.Combine(DataDir, file))) { name = Path.GetFileNameWithoutExtension(file) };

	// An object as loaded from a scene or prefab, not yet awake: inactive, its scripts' serialized fields filled.
	static GameObject Inactive(string name, params Type[] scripts)
	{
		var g = new GameObject(name);
		g.SetActive(false);
		foreach (Type t in scripts) g.AddComponent(t);
		foreach (MonoBehaviour m in g.GetComponentsInChildren<MonoBehaviour>(true)) Serialized(m);
		return g;
	}

	// A prefab asset (its scripts never run; clones are blank placeholders with the same scripts and values).
	static T Asset<T>(GameObject g) where T : Component
	{
		EngineHost.MakeAsset(g);
		return g.GetComponent<T>();
	}

	// What the engine's serializer leaves in a loaded object: no null string, array, list or gradient in a serialized field.
	static void Serialized(MonoBehaviour m)
	{
		for (Type t = m.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				Type ft = f.FieldType;
				if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.IsInitOnly || f.GetValue(m) != null) continue;
				if (ft == typeof(string)) f.SetValue(m, "");
				else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(m, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(m, Activator.CreateInstance(ft));
				else if (ft == typeof(Gradient)) f.SetValue(m, new Gradient());
			}
	}

	// Blank sprites and materials for a script's inspector fields of those types.
	static void Blank(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.FieldType == typeof(Sprite)) f.SetValue(c, new Sprite { name = f.Name });
			else if (f.FieldType == typeof(Material)) f.SetValue(c, new Material { name = f.Name });
	}

	/// <summary>Runs the commands until quit (false) or the end of the input (true).</summary>
	public static bool Run(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null)
			if (!Do(line)) return false;
		return true;
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public static string Run(string commands)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { Run(new StringReader(commands)); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	static bool Do(string line)
	{
		int comment = line.IndexOf(" #");
		string text = comment < 0 ? line : line.Substring(0, comment);
		string[] w = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		try
		{
			switch (w[0])
			{
				case "frames": for (int i = int.Parse(w[1]); i > 0; i--) Frame(); break;
				// The argument is the rest of the line (a name may hold spaces).
				case "click": Click(w[1], w.Length > 2 ? text.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)[2] : null); break;
				case "tap": Swipe(Point(w, 1), Point(w, 1), 0f); break;
				case "swipe": Swipe(Point(w, 1), Point(w, 3), Number(w[5])); break;
				case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1])); Frame(); Frame(); break;
				case "screen": ShowScreen(); break;
				case "pause": EngineHost.Broadcast("OnApplicationPause", true); break;
				case "resume": EngineHost.Broadcast("OnApplicationPause", false); break;
				case "quit": Application.Quit(); break;
				default: Console.Out.WriteLine("? unknown command: " + line); break;
			}
		}
		catch (Exception x) when (x is FormatException || x is OverflowException || x is IndexOutOfRangeException || x is ArgumentException)
		{
			Console.Out.WriteLine("? " + line + ": " + x.Message);
		}
		return !EngineHost.Quitted;
	}

	static void Frame()
	{
		EngineHost.Frame(1f / Game_GlobalVar.frameRate_target);
		// The scene's template line for the message lists, which sit on placeholder objects.
		foreach (GUIMessageScrollList_Script list in EngineHost.FindComponents(nameof(GUIMessageScrollList_Script)))
			if (list.TextToInstantiate == null) list.TextToInstantiate = lineTemplate;
		// The match message's inspector value: its exit raises the event the tutorials wait for (src/Tutorial_Manager.cs:125).
		if (GUI_Manager.Message_Match_Move != null) GUI_Manager.Message_Match_Move.callbackOnExit = true;
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
	static Vector3 Point(string[] w, int i) => new Vector3(Number(w[i]), Number(w[i + 1]), 0f);

	// Touch (and the mouse the engine makes of it) down at a, moving to b over the time given (a frame at least), up at b.
	static void Swipe(Vector3 a, Vector3 b, float seconds)
	{
		int n = Math.Max(1, (int)Math.Round(seconds * Game_GlobalVar.frameRate_target));
		for (int k = 0; k <= n; k++)
		{
			Vector3 p = Vector3.Lerp(a, b, k / (float)n);
			Input.SetTouches(new Touch(p, k == 0 ? TouchPhase.Began : k == n ? TouchPhase.Ended : TouchPhase.Moved));
			Input.SetMouse(p, k < n);
			Frame();
		}
		Input.SetTouches();
	}

	// Calls a public instance method of the Nth active component of that type (hierarchy order), as a button's onClick does:
	// with no argument or one int, float, bool, string or enum. A slider's handler moves its slider first, as a drag does:
	// the component's Slider named for the handler (guiSlider_Setting_Language for OnSlider_Setting_Language).
	static void Click(string target, string argument)
	{
		string[] parts = target.Split('.');
		string[] type = parts[0].Split('#');
		int n = type.Length > 1 ? int.Parse(type[1]) : 1;
		var found = new List<Component>();
		foreach (GameObject root in EngineHost.Roots)
			foreach (Component c in root.GetComponentsInChildren<Component>(false))
				if (c.GetType().Name == type[0]) found.Add(c);
		MethodInfo method = found.Count < n ? null : found[n - 1].GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == (argument == null ? 0 : 1) && (argument == null || Passable(m.GetParameters()[0].ParameterType)));
		if (method == null) { Console.Out.WriteLine("? no " + target + (argument == null ? "()" : "(argument)") + " in the scene"); return; }
		Type p = argument == null ? null : method.GetParameters()[0].ParameterType;
		object[] args = argument == null ? null : new[] { p.IsEnum ? Enum.Parse(p, argument) : Convert.ChangeType(argument, p, CultureInfo.InvariantCulture) };
		if (args != null && args[0] is float value && found[n - 1].GetType().GetField("gui" + method.Name.Substring(2))?.GetValue(found[n - 1]) is Slider slider)
			slider.value = value;
		try { method.Invoke(found[n - 1], args); }
		catch (TargetInvocationException x)
		{
			EngineHost.Errors.Add(x.InnerException);
			Console.Out.WriteLine(x.InnerException.GetType().Name + ": " + x.InnerException.Message + "\n" + x.InnerException.StackTrace);
		}
	}

	static bool Passable(Type t) => t == typeof(int) || t == typeof(float) || t == typeof(bool) || t == typeof(string) || t.IsEnum;

	// One line per active Text with text, in hierarchy order: "screen| path: text" (line breaks as \n).
	static void ShowScreen()
	{
		foreach (GameObject root in EngineHost.Roots)
			foreach (Text t in root.GetComponentsInChildren<Text>(false))
				if (t.enabled && t.text != "") Console.Out.WriteLine("screen| " + PathOf(t.transform) + ": " + t.text.Replace("\r", "").Replace("\n", "\\n"));
	}

	static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
}
