// The player: builds the named scene, then runs the engine loop at 50 frames a second on commands
// typed one a line (see the README for the commands and options).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

public class Player
{
	public const float FrameSeconds = 0.02f;
	public TextWriter Out = Console.Out;
	public bool Paced = true;
	public float Seconds = -1f;
	public string Scene = "HopRace";
	readonly Dictionary<string, string> options = new Dictionary<string, string>();
	DateTime nextFrame = DateTime.UtcNow;

	/// <summary>
	/// Exit code 2 means the arguments were rejected and nothing ran; any run that gets as far as
	/// the loop returns 0.
	/// </summary>
	public static int Main(string[] args)
	{
		Player player;
		try { player = new Player(args); }
		catch (ArgumentException e) { Console.Error.WriteLine(e.Message); return 2; }
		catch (FormatException e) { Console.Error.WriteLine(e.Message); return 2; }
		player.Run(Console.In);
		return 0;
	}

	public Player(string[] args)
	{
		for (int i = 0; i < args.Length; i++)
		{
			// A bare argument names the scene, and the last one given wins.
			if (!args[i].StartsWith("--")) { Scene = args[i]; continue; }
			string name = args[i].Substring(2);
			// Only --verbose takes no value; every other option takes the next argument, even one
			// that starts with "--".
			if (name == "verbose") { options[name] = "1"; continue; }
			if (i + 1 >= args.Length) throw new ArgumentException("option --" + name + " needs a value");
			options[name] = args[++i];
		}
		// Names are checked only after all arguments are read, so an option that is later rejected
		// has already consumed its value.
		foreach (string name in options.Keys)
			if (Array.IndexOf(new[] { "prefs", "seconds", "verbose", "bluetooth-listen", "bluetooth-connect", "login-server", "broadcast", "master-server" }, name) < 0)
				throw new ArgumentException("unknown option --" + name);
		EngineLoop.Reset();
		PlayerPrefs.FilePath = Option("prefs", "prefs.txt");
		Seconds = float.Parse(Option("seconds", "-1"), CultureInfo.InvariantCulture);
		AudioSource.Verbose = options.ContainsKey("verbose");
		BluetoothManager.ListenPort = int.Parse(Option("bluetooth-listen", "0"));
		BluetoothManager.ConnectPort = int.Parse(Option("bluetooth-connect", "0"));
		BluetoothManager.Reset();
		string url = Option("login-server", null);
		if (url != null) GameInfo.urlHeader = url.EndsWith("/") ? url : url + "/";
		HopRaceScene.BroadcastAddress = Option("broadcast", null);
		HopRaceScene.MasterServerAddress = Option("master-server", "127.0.0.1");
		Scenes.Build(Scene);
	}

	string Option(string name, string fallback) { string v; return options.TryGetValue(name, out v) ? v : fallback; }

	// One frame; paced to real time unless a test drives the loop.
	public void Frame()
	{
		if (Paced)
		{
			TimeSpan wait = nextFrame - DateTime.UtcNow;
			if (wait > TimeSpan.Zero) Thread.Sleep(wait);
			// A lag under a second keeps the old schedule, so the next frames run unslept until
			// they catch up. A lag over a second restarts the schedule from now instead of
			// bursting frames.
			nextFrame = (wait < TimeSpan.FromSeconds(-1) ? DateTime.UtcNow : nextFrame) + TimeSpan.FromSeconds(FrameSeconds);
		}
		EngineLoop.Step(FrameSeconds);
	}

	/// <summary>
	/// 0.05 seconds is 2.5 frames, which Math.Round makes 2. A zero or negative time gives no
	/// frames.
	/// </summary>
	public void Frames(float seconds) { for (int n = (int)Math.Round(seconds / FrameSeconds); n > 0 && !EngineLoop.QuitRequested; n--) Frame(); }

	public void Run(TextReader input)
	{
		Queue<string> lines = new Queue<string>();
		bool ended = false;
		// Input is read on its own thread so frames keep running while no line arrives. It is a
		// background thread so a blocked ReadLine cannot keep the process alive.
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = input.ReadLine()) != null) lock (lines) lines.Enqueue(line);
			lock (lines) ended = true;
		}) { IsBackground = true };
		reader.Start();
		Frame();
		while (!EngineLoop.QuitRequested)
		{
			string line = null;
			bool done;
			// done is true only once input has ended and every queued line has been taken.
			lock (lines) { if (lines.Count > 0) line = lines.Dequeue(); done = ended && lines.Count == 0 && line == null; }
			// Queued commands run back to back; each steps only the frames it needs itself.
			if (line != null) { if (!Execute(line)) break; continue; }
			// With the default of -1 the player stops as soon as input is used up. A positive
			// value keeps stepping frames until that much real time has passed.
			if (done && Time.realtimeSinceStartup >= Seconds) break;
			Frame();
		}
		// Reached on every way out: the quit command, a quit request from the game, or the end of
		// input.
		Quit();
	}

	public void Quit()
	{
		EngineLoop.SendToAll("OnApplicationQuit", null);
		PlayerPrefs.Save();
		BluetoothManager.CloseSession();
	}

	// Runs one command, with the frames it takes; false when it ends the player.
	public bool Execute(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		// rest keeps inner spaces, so names and labels with spaces still match.
		string rest = line.Trim().Substring(w[0].Length).Trim();
		Out.WriteLine("> " + line.Trim());
		switch (w[0])
		{
			case "screen": PrintScreen(); break;
			case "tap":
				Vector2 p;
				if (!Point(w, rest, out p)) break;
				Input.TouchDown(p);
				Frame();
				// A tap takes two frames, one with the finger down and one for the release.
				Release();
				break;
			case "hold":
				if (!Point(w, rest, out p)) break;
				Input.TouchDown(p);
				Frame();
				break;
			case "drag":
				if (w.Length != 3 || !Point(w, rest, out p)) { Out.WriteLine("drag X Y"); break; }
				Input.TouchMove(p);
				Frame();
				break;
			case "release": Release(); break;
			case "click":
				// The label must match exactly a button or toggle from the last OnGUI pass.
				if (!GUI.LastPass.Exists(d => d.text == rest && (d.kind == "button" || d.kind == "toggle"))) { Out.WriteLine("no button \"" + rest + "\" on the screen"); break; }
				GUI.PressLabel(rest);
				Frame();
				break;
			case "type":
				if (!GUI.Type(rest)) Out.WriteLine("no text field on the screen");
				Frame();
				break;
			case "key":
				KeyCode key;
				// Key names ignore case.
				try { key = (KeyCode)Enum.Parse(typeof(KeyCode), rest, true); }
				catch (ArgumentException) { Out.WriteLine("unknown key " + rest); break; }
				Input.KeyPress(key);
				Frame();
				break;
			case "tilt":
				if (w.Length < 4) { Out.WriteLine("tilt X Y Z"); break; }
				try { Input.acceleration = new Vector3(Num(w[1]), Num(w[2]), Num(w[3])); }
				catch (FormatException) { Out.WriteLine("tilt X Y Z"); break; }
				Frame();
				break;
			case "wait":
				float s;
				if (w.Length < 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out s)) { Out.WriteLine("wait SECONDS"); break; }
				Frames(s);
				break;
			case "quit": return false;
			default: Out.WriteLine("unknown command " + w[0] + " (screen, tap, hold, drag, release, click, type, key, tilt, wait, quit)"); break;
		}
		return !EngineLoop.QuitRequested;
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// The held finger comes up where it is; as in Unity, an OnGUI button there fires on the release.
	void Release()
	{
		Vector3 p = Input.mousePosition;
		// OnGUI rects count y down from the top while mousePosition counts up from the bottom. On
		// a 480-high screen, y 100 becomes 380.
		if (Input.IsTouching) GUI.PressAt(new Vector2(p.x, Screen.height - p.y));
		Input.TouchUp();
		Frame();
	}

	bool Point(string[] w, string rest, out Vector2 p)
	{
		float x, y;
		// Two numbers are a point; any other argument is taken as an object name.
		if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
		{
			p = new Vector2(x, y);
			return true;
		}
		p = Vector2.zero;
		GameObject go = GameObject.Find(rest);
		GUIElement e = go != null ? go.GetComponent(typeof(GUIElement)) as GUIElement : null;
		if (e == null) { Out.WriteLine("nothing named \"" + rest + "\" on the screen"); return false; }
		p = e.GetScreenRect().center;
		return true;
	}

	// Every active GUITexture and GUIText, what the last OnGUI pass drew, and the camera's background.
	public void PrintScreen()
	{
		Camera cam = Camera.main;
		if (cam != null) Out.WriteLine("camera background " + cam.backgroundColor);
		foreach (GameObject go in EngineLoop.AllObjects())
		{
			if (!go.activeInHierarchy) continue;
			foreach (Component c in go.GetComponents(typeof(GUIElement)))
			{
				GUIElement e = (GUIElement)c;
				if (!e.enabled) continue;
				GUIText t = e as GUIText;
				GUITexture g = e as GUITexture;
				string shows = g != null && g.texture != null && !go.name.StartsWith(g.texture.name) ? " showing " + g.texture.name : "";
				Out.WriteLine((t != null ? "text    " : "texture ") + go.name + (t != null ? " \"" + t.text.Replace("\n", "\\n") + "\"" : "") + " " + Show(e.GetScreenRect()) + shows);
			}
		}
		foreach (GameObject go in EngineLoop.AllObjects())
			if (go.activeInHierarchy && go.transform.parent == null && go.name.EndsWith("(Clone)") && (go.GetComponent<Renderer>() != null || go.GetComponent<Rigidbody>() != null))
				Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "object  {0} at ({1:0.#}, {2:0.#}, {3:0.#}) scale {4:0.##}", go.name, go.transform.position.x, go.transform.position.y, go.transform.position.z, go.transform.localScale.x));
		foreach (GUI.Drawn d in GUI.LastPass)
		{
			Rect r = d.rect;
			// Flipped to bottom-up y like the elements above: y 0 with height 50 on a 480 screen
			// prints y 430.
			Out.WriteLine("gui " + d + " " + Show(new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height)));
		}
	}

	static string Show(Rect r) { return string.Format(CultureInfo.InvariantCulture, "at ({0:0.#}, {1:0.#}) size {2:0.#}x{3:0.#}", r.x, r.y, r.width, r.height); }
}
