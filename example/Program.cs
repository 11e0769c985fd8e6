// Host example: plays the Unity engine's part for the scripts of src/. It builds the scenes in code (no
// scene files, no art), runs frames at 60 a second and takes typed commands, one a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Runs before Main or a test's first Run call, so each level load at the end of Engine.Frame
	/// rebuilds the scene through Build.
	/// </summary>
	static Program() { Engine.OnLoad = Build; }

	public static void Main()
	{
		// This only requests the load; the Loading scene is built at the end of this frame and its
		// Start runs in the next.
		Run("load Loading");
		// Stops once Application.Quit has set Engine.quit, or when input ends.
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) Run(line);
	}

	static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null)
	{
		var g = new GameObject(name);
		// The parent is set before the position because the position setter stores it relative to
		// the parent.
		g.transform.parent = parent?.transform;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new() { return Obj(name, x, y).AddComponent<T>(); }

	static void Build(string scene)
	{
		Console.WriteLine("Scene: " + scene);
		switch (scene)
		{
		case "Loading":
			var loading = Add<Loading>("Loading");
			loading.FillingObj = Add<Image>("FillingObj").gameObject;
			loading.PercentText = Add<Text>("PercentText");
			break;
		case "Menu":
			var menu = Add<MenuScript>("Menu");
			menu.PlayBtn = Obj("PlayBtn");
			menu.MoreGames = Obj("MoreGames");
			menu.Settings = Obj("Settings");
			menu.Title = Obj("Title");
			menu.QuitOBj = Obj("QuitOBj");
			break;
		case "LevelSelection":
			var cam = Add<Camera>("Main Camera").gameObject;
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 0, -10);
			var picker = cam.AddComponent<LevelSelection>();
			picker.BlackImage = Add<GUITexture>("BlackImage");
			// Four levels to a world, worlds 22 units apart: i / 4 picks the column and i % 4 the
			// row, so Level6 (i = 5) sits at (24, 1).
			picker.Levels = Enumerable.Range(0, 16).Select(i => Add<Collider2D>("Level" + (i + 1), 22 * (i / 4) + 2, 3 - 2 * (i % 4)).gameObject).ToArray();
			picker.LockTex = Enumerable.Range(1, 16).Select(i => Obj("Lock" + i)).ToArray();
			picker.LeftBtn = Obj("LeftBtn");
			picker.RightBtn = Obj("RightBtn");
			break;
		case "Level":
			var vehicle = Add<Ontrig>("Vehicle");
			vehicle.CollectedObjetext = Add<Text>("CollectedText");
			vehicle.TargetCount = 3;
			for (int i = 1; i <= 3; i++) Add<Collider>("Coin" + i, 5 * i).gameObject.tag = "Collectable";
			// Barrier is made first, at x 20, so Crate at world x 20 gets local x 0 and is
			// inactive whenever Barrier is.
			Obj("Crate", 20, 0, Obj("Barrier", 20)).AddComponent<Collider>().gameObject.tag = "Destroy";
			break;
		default:
			Console.WriteLine("(" + scene + " has no script here: it is empty)");
			break;
		}
	}

	/// <summary>
	/// One typed command: click NAME, tap NAME, key Escape, touch NAME, wait SECONDS, load SCENE or show.
	/// Each runs in a frame, after the Start of a new scene's scripts; wait runs 60 frames a second.
	/// </summary>
	public static void Run(string line)
	{
		// At most two parts, so an argument such as Main Camera keeps its space.
		var words = line.Trim().Split(' ', 2);
		var arg = words.Length > 1 ? words[1] : "";
		Action input = null;
		switch (words[0])
		{
		case "click":
			input = () => {
				// Find sees only active objects; the level picker is tried only when no active
				// MenuScript exists.
				var menu = Engine.Find<MenuScript>();
				if (menu != null) menu.MenuBTnActions(arg);
				else Engine.Find<LevelSelection>()?.LevelSelFunction(arg);
			};
			break;
		case "tap":
		case "touch":
			var target = Engine.Find(arg);
			// A missing or hidden target prints a message and runs no frame.
			if (target == null || !target.activeInHierarchy) { Console.WriteLine("No " + arg + " here"); return; }
			if (words[0] == "touch") input = () => Engine.Call(Engine.Find<Ontrig>(), "OnTriggerEnter", target.GetComponent<Collider>());
			else input = () => { Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position); Input.mouseUp = true; };
			break;
		case "key":
			input = () => Enum.TryParse(arg, out Input.keyDown);
			break;
		case "wait":
			// Rounded to frames, so wait 0.4 runs 24; it stops early once quit is set.
			for (int i = (int)Math.Round(double.Parse(arg) * 60); i > 0 && !Engine.quit; i--) Engine.Frame();
			return;
		case "load":
			Application.LoadLevel(arg);
			break;
		case "show":
			input = () => {
				foreach (var g in Engine.objects.Where(g => g.activeInHierarchy))
				{
					var p = g.transform.position;
					var s = g.name + " at (" + p.x + ", " + p.y + ")";
					var text = g.GetComponent<Text>();
					var image = g.GetComponent<Image>();
					var overlay = g.GetComponent<GUITexture>();
					if (text != null) s += " text \"" + text.text + "\"";
					if (image != null) s += " fill " + image.fillAmount;
					if (overlay != null) s += " inset " + overlay.pixelInset.width + "x" + overlay.pixelInset.height + " alpha " + overlay.color.a;
					Console.WriteLine(s);
				}
			};
			break;
		default:
			Console.WriteLine("Commands: click NAME, tap NAME, key Escape, touch NAME, wait SECONDS, load SCENE, show");
			return;
		}
		// Every other command advances one frame, any input running after that frame's Start
		// calls.
		Engine.Frame(input);
	}
}
