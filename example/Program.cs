// Plays the engine's part for the game: builds the scenes "menu" and "level" in code with blank,
// named placeholder art, runs frames at 60 a second and feeds the pointer from typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static bool debug;

	public static void Main(string[] args) {
		// Passed on to the level's main component in Level, so it takes effect each time the level
		// scene is built.
		debug = args.Contains("debug");
		Start();
		string line;
		// The loop ends when input runs out or when Application.Quit has set Engine.quit; each
		// line holds one command.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			// Any failure of a command lands here and prints the usage line, after which the loop
			// goes on. This includes an unknown word, a number that does not parse, too few
			// numbers, an empty line, or hint outside a level.
			try { Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception) { Console.WriteLine("commands: tap X Y, drag X1 Y1 X2 Y2, wait SECONDS, hint, show"); }
		}
	}

	/// <summary>Registers the scenes and opens the menu.</summary>
	public static void Start() {
		Engine.Scene("menu", Menu);
		Engine.Scene("level", Level);
		// LoadLevel only records the name, and the scene is built at the end of the next frame.
		// The Wait then runs more frames so the scene's behaviours get their Start call. Calling
		// Start again overwrites the two scene entries and rebuilds the menu.
		Application.LoadLevel("menu");
		Wait(0.1f);
	}

	static void Run(string[] word) {
		// Every word after the command is read as a number in the invariant culture, so the
		// decimal mark is a dot. Spare numbers are ignored, and missing ones fail on the index
		// below. For "drag 0 0 10 0", n is {0, 0, 10, 0}.
		float[] n = word.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
		switch (word[0]) {
			case "tap": Tap(n[0], n[1]); break;
			case "drag": Drag(n[0], n[1], n[2], n[3]); break;
			case "wait": Wait(n[0]); break;
			// Finds the board through its object name, which is only present in the level scene.
			// One frame follows so the hint shows before the next command.
			case "hint": GameObject.Find("grid").GetComponent<main>().hint(); Engine.Frame(); break;
			case "show": Show(); break;
			default: throw new FormatException();
		}
	}

	/// <summary>The pointer goes down at a screen point for a frame, then up for a tenth of a second.</summary>
	public static void Tap(float x, float y) {
		// Pointer raises the press flag only on the change from up to down, and Frame clears it at
		// its end, so the press is seen for exactly this one frame.
		Engine.Pointer(x, y, true);
		Engine.Frame();
		Engine.Pointer(x, y, false);
		Wait(0.1f);
	}

	/// <summary>Down at the first point, moved to the second over ten frames, up there for a tenth of a second.</summary>
	public static void Drag(float x1, float y1, float x2, float y2) {
		// Eleven frames run, with i from 0 to 10. The first is at the start point, where the press
		// is seen, and the last is at the end point. From (0, 0) to (10, 0) the pointer steps one
		// unit a frame.
		for (int i = 0; i <= 10; i++) {
			Engine.Pointer(x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10, true);
			Engine.Frame();
		}
		Engine.Pointer(x2, y2, false);
		Wait(0.1f);
	}

	public static void Wait(float seconds) {
		// Steps of one sixtieth of a second while t stays under the total, so 0.1 seconds runs
		// about six frames, and float rounding can add one. A time of zero or less runs no frame.
		for (float t = 0; t < seconds; t += Engine.frame) Engine.Frame();
	}

	static void Show() {
		Vector3 c = Camera.main.transform.position;
		Console.WriteLine("scene " + Application.loadedLevelName + ", camera at " + c);
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) {
			SpriteRenderer s = t.GetComponent<SpriteRenderer>();
			TextMesh m = t.GetComponent<TextMesh>();
			// Lists only objects that show a sprite or a text and lie within 7 units of the camera
			// across, roughly the menu page in view. When an object has both a sprite renderer and
			// a text mesh, the sprite renderer wins.
			if ((s == null && m == null) || Math.Abs(t.position.x - c.x) > 7) continue;
			string look = s != null ? (s.sprite == null ? "-" : s.sprite.name) + " " + s.color : "\"" + m.text + "\" " + m.color;
			Console.WriteLine("  " + t.name + " " + t.position + " " + look);
		}
	}

	static GameObject Make(string name, float x, float y, GameObject parent = null, string sprite = null) {
		var g = new GameObject(name);
		// The parent is set while the new object still sits at the origin, and the position is set
		// afterwards, so x and y are relative to the parent.
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		// The sprite is a blank one that carries only the given name, which Show prints.
		if (sprite != null) g.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
		return g;
	}

	static GameObject Button(string name, float x, float y, GameObject parent) {
		GameObject g = Make(name, x, y, parent, name);
		// The box is one unit square at the object's world scale, and it is what the pointer's
		// raycasts test against.
		g.AddComponent<BoxCollider2D>();
		return g;
	}

	static page_butt Arrow(string name, float x, GameObject cam) {
		// A child of the camera at y 0.6, so the arrow moves with the camera as the pages slide.
		page_butt arrow = Button(name, x, 0.6f, cam).AddComponent<page_butt>();
		arrow.CameraObject = cam;
		return arrow;
	}

	static GameObject MainCamera() {
		GameObject cam = Make("Main Camera", 0, 0);
		// Set after Make, which placed it at z 0. Camera.main is the first active Camera found.
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		return cam;
	}

	static void Menu() {
		GameObject cam = MainCamera();
		camera_menu slide = cam.AddComponent<camera_menu>();
		// With these values the tests find the camera at x 10 after one page, and at 30 at most,
		// for pages 0 to 3.
		slide.distant = 10;
		slide.max_page = 4;
		slide.speed = 0.05f;
		Arrow("right", 4, cam).rigth = true;
		Arrow("left", -4, cam).left = true;
		volumeControl volume = Button("volume", 4, -3.5f, cam).AddComponent<volumeControl>();
		volume.OnSprite = new Sprite("sound_on");
		volume.off = new Sprite("sound_off");

		// This button and the page text are built once and turned into prefabs below. Prefab takes
		// them and their children out of the scene, so only gen_level's copies are found, updated
		// or hit.
		GameObject button = Button("level_but", 0, 0, null);
		GameObject text = Make("text", 0, 0, button);
		text.AddComponent<MeshRenderer>();
		text.AddComponent<TextMesh>();
		button.AddComponent<level_butt>().text = text;
		GameObject info = Make("page_info", 0, 0);
		info.AddComponent<TextMesh>();
		gen_level levels = Make("levels", 0, 0).AddComponent<gen_level>();
		levels.level_but = Engine.Prefab(button);
		levels.page_info = Engine.Prefab(info);

		Make("music", 0, 0).AddComponent<AudioSource>().Play();
		Make("logo", 0, 0, null, "logo").AddComponent<logoback>();
		Make("ValraTia", 0, -3.5f, null, "valratia").AddComponent<valratia>();
		Make("tester", 0, 0).AddComponent<ShowHideTester>();
		CGoogleAnalytics ga = Make("analytics", 0, 0).AddComponent<CGoogleAnalytics>();
		ga.appname = "puzzle";
		ga.profileId = "UA-0000000-1";
		Make("sample", 0, 0).AddComponent<Sample>().ga = ga;
	}

	static void Level() {
		GameObject cam = MainCamera();
		// The board object is named grid. The hint command and the tests reach main through that
		// name.
		main m = Make("grid", -6, 8).AddComponent<main>();
		m.cam = cam;
		// Nineteen entries each, named block1 to block19 and particles1 to particles19.
		m.sp_block = Enumerable.Range(1, 19).Select(i => new Sprite("block" + i)).ToArray();
		m.m_part = Enumerable.Range(1, 19).Select(i => new Material("particles" + i)).ToArray();
		m.grid = new Sprite("grid");
		m.key_egypt = new Sprite("key");
		m.anim = new RuntimeAnimatorController("block");
		m.anim_hint = new RuntimeAnimatorController("hint");
		m.a_in = new[] { new AudioClip("in") };
		m.a_out = new[] { new AudioClip("out") };
		m.a_err = new[] { new AudioClip("error") };
		m.a_ballom = new[] { new AudioClip("balloon") };
		m.a_level_suc = new AudioClip("success");
		m.arial = new Font("arial");
		m.fontmat = new Material("font");
		m.debug = debug;
		GameObject particles = Make("particles", 0, 0);
		particles.AddComponent<AudioSource>();
		particles.AddComponent<MeshRenderer>();
		// As prefabs, the particles and fx objects only appear in the scene once copied.
		m.particeles = Engine.Prefab(particles);
		m.fx = Engine.Prefab(Make("fx", 0, 0, null, "fx"));

		// The completion dialog hangs under the camera and starts hidden, as does the rate prompt.
		// Inactive objects are skipped by Find, updates and raycasts until they are set active.
		m.comleted = Make("DIALOG", 0, 0, cam, "dialog");
		Button("next", 0, -2, m.comleted).AddComponent<next>();
		m.comleted.SetActive(false);
		m.rateme = Button("rateme", 4.5f, 5, cam);
		m.rateme.AddComponent<rateme>().url = "https://example.com/rate";
		m.rateme.SetActive(false);
		Button("hint", -4.5f, 5, cam);
	}
}
