// The console host: it does the engine player's part. It builds the game's scenes in code, runs
// frames and takes typed mouse and key commands from standard input, one a line, printing what
// the screen shows as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {
	/// <summary>
	/// The lines printed last. Print prints again only when a frame's lines differ from these, and
	/// Start empties this so that each run prints its first screen.
	/// </summary>
	private static List<string> lastScreen = new List<string>();

	public static void Main() {
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	public static void Start() {
		// Engine.Load calls the loader, so the loader is set first. Quit and mouseHeld are reset
		// so that each call to Start begins a fresh run.
		Engine.sceneLoader = Build;
		Engine.quit = false;
		Input.mouseHeld = false;
		lastScreen.Clear();
		Engine.Load("MainMenu");
		// One frame runs the new scene's Start and OnGUI methods, which fills Engine.gui before
		// the print.
		Frames(1);
		Print();
	}

	public static void Command(string line) {
		// The remaining words, joined again with single spaces, name the target, so "click New
		// game" points at "New game".
		var words = line.Trim().Split(' ');
		var rest = string.Join(" ", words.Skip(1));
		switch (words[0]) {
			case "click":
				// Holding for one frame makes GetMouseButtonDown true. The first frame after the
				// release fires GetMouseButtonUp and GUI.Button, and the second lets a scene
				// loaded on that release start and draw.
				Point(rest);
				Input.mouseHeld = true;
				Frames(1);
				Input.mouseHeld = false;
				Frames(2);
				break;
			case "hover":
				Point(rest);
				Frames(1);
				break;
			case "drag":
				Drag(words[1], words[2]);
				break;
			case "mouse":
				// Pixels counted from the bottom left, so "mouse 1199 300" is the right edge at
				// mid height.
				Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
				Frames(1);
				break;
			case "key":
				// Input.EndFrame clears keyDown, so only the first of the two frames sees the key.
				Input.keyDown = rest;
				Frames(2);
				break;
			case "wait":
				// Frames last 0.02 s each, so "wait 1" runs 50 frames, and "wait 0.001" rounds to
				// 0 and is raised to 1.
				Frames(Math.Max(1, (int)Math.Round(Number(rest) / Time.deltaTime)));
				break;
			case "show":
				Show(rest);
				Frames(1);
				break;
			case "":
				return;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
		Print();
	}

	private static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	private static void Frames(int count) {
		for (int i = 0; i < count && !Engine.quit; i++) {
			Engine.Frame();
		}
	}

	/// <summary>Moves the pointer onto an active object, the first found, or onto a drawn button.</summary>
	private static void Point(string target) {
		// An active object with that name wins over a button, but it needs a main camera.
		// Engine.gui holds the buttons drawn in the last frame.
		var found = GameObject.Find(target);
		var button = Engine.gui.FirstOrDefault(call => call.kind == "button" && call.text == target);
		if (found && Camera.main) {
			Input.mousePosition = Camera.main.WorldToScreenPoint(found.transform.position);
		} else if (button != null) {
			// GUI y counts down from the top and mouse y counts up from the bottom, so a button at
			// y 100 that is 50 high gets mouse y 600 - 100 - 25 = 475.
			Input.mousePosition = new Vector3(button.rect.x + button.rect.width / 2, Screen.height - button.rect.y - button.rect.height / 2, 0);
		} else {
			Console.WriteLine("nothing called " + target);
		}
	}

	/// <summary>The button goes down on the object, the pointer moves onto the target in small steps, and the button goes up.</summary>
	private static void Drag(string name, string target) {
		Point(name);
		var from = Input.mousePosition;
		// One held frame on the object makes it the pressed collider, which the later OnMouseDrag
		// calls go to.
		Input.mouseHeld = true;
		Frames(1);
		Point(target);
		var offset = Input.mousePosition - from;
		// One step for every 20 pixels, plus one, so a distance of 100 pixels gives 6 steps.
		int steps = (int)(Math.Sqrt(offset.x * offset.x + offset.y * offset.y) / 20) + 1;
		for (int step = 1; step <= steps; step++) {
			// The target is found again at each step because it or the camera can move. Going
			// step/steps of the way puts the pointer on the target at the last step.
			Point(target);
			Input.mousePosition = from + (Input.mousePosition - from) * ((float)step / steps);
			Frames(1);
		}
		Input.mouseHeld = false;
		Frames(1);
	}

	private static void Show(string name) {
		// false sorts before true, so active objects come first. An inactive object that
		// GameObject.Find misses, such as a picked-up item, can still be shown.
		var found = Engine.objects.OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => o.name == name);
		if (found == null) {
			Console.WriteLine(name + ": none");
			return;
		}
		var sprite = found.GetComponent<SpriteRenderer>();
		Console.WriteLine(name + ": " + (found.activeInHierarchy ? "active" : "inactive") + ", position " + found.transform.position + ", scale " + found.transform.localScale
			+ (sprite ? ", sprite " + sprite.sprite.name + " of " + sprite.sprite.texture.name + ", colour " + sprite.material.color : ""));
	}

	/// <summary>Prints each label's, text area's and button's text and each texture drawn, where the screen differs from the last print.</summary>
	private static void Print() {
		var screen = Engine.gui.Select(call => call.kind + ": " + call.text).ToList();
		if (!screen.SequenceEqual(lastScreen)) {
			lastScreen = screen;
			Console.WriteLine(screen.Count == 0 ? "screen: empty" : "screen:\n  " + string.Join("\n  ", screen));
		}
	}

	private static void Build(string scene) {
		Console.WriteLine("scene: " + scene);
		if (scene == "MainMenu") {
			new GameObject("MainMenu").AddComponent<MainMenuScript>();
		} else if (scene == "EndingScene") {
			new GameObject("Outro").AddComponent<OutroScript>();
		} else if (scene == "MainScene") {
			BuildMainScene();
		}
	}

	/// <summary>The room: the objects that the scripts look up, and the components that they use.</summary>
	private static void BuildMainScene() {
		// Made first, so that its OnGUI, which hides the dialog box, runs after the dialog's.
		new GameObject("BlackForeground").AddComponent<BlackForegroundScript>();
		// An orthographicSize of 4 makes the 600 pixels span 8 units, 75 pixels a unit, so the 16
		// by 8 box matches the view. A collider takes the pointer only if its z is above -10.
		var camera = Make("Main Camera", "MainCamera", 0, 0, -10, 16, 8, true);
		camera.AddComponent<Camera>().orthographicSize = 4;
		camera.AddComponent<AudioSource>();
		camera.AddComponent<DialogScript>().textAreaTexture = new Texture { name = "DialogBox" };
		camera.AddComponent<InventoryScript>().ItemFrameObject = new Texture { name = "ItemFrame" };
		camera.AddComponent<MainCameraScript>();

		// At z 1 the hero lies behind the props at z 0, so the pointer picks the prop wherever the
		// two overlap.
		var hero = Make("Hero", "Untagged", 0, 0, 1, 1, 2, false);
		hero.AddComponent<Animator>();
		// With a drag of 2 the hero keeps 1 - 2 × 0.02 = 0.96 of its speed each frame.
		hero.AddComponent<Rigidbody2D>().drag = 2;
		var heroScript = hero.AddComponent<HeroScript>();
		heroScript.MaxMovementVelocity = 4;
		heroScript.MovementForceH = 20;
		var skin = hero.AddComponent<ReSkinAnimationScript>();
		skin.SkinSheetNameIdle = "idle1";
		skin.SkinSheetNameWalk = "walk1";
		// Needs an image file in Resources/SpriteSheets/idle1 beside the program. The files sort
		// by name and the first one is used.
		hero.AddComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("SpriteSheets/idle1")[0];
		Make("Face", "Untagged", 0, 0.5f, 1, 0.6f, 0.6f, true).transform.parent = hero.transform;
		Make("Door", "Door", -6.3f, 2.5f, 0, 1, 1, true).AddComponent<DoorScript>();
		// Borders 1 wide at x -9 and 9 have inner faces at ±8.5, so the 1-wide hero is pushed back
		// to x ±8.
		foreach (var side in new[] { -9, 9 }) {
			Make("Border", "Border", side, 0, 0, 1, 10, false);
		}

		var bookPc = Prop("BookPc", "Untagged", -4.9f, 2.5f, "It still has my save files.", "Best computer ever.");
		var burn = bookPc.AddComponent<BookPcScript>();
		burn.BurnedSprite = new Sprite { name = "BookPcBurned", texture = new Texture2D { name = "BookPcBurned" } };
		burn.FireSound = new AudioClip { name = "FireSound" };
		burn.ComputerSound = new AudioClip { name = "ComputerSound" };
		Particles(bookPc);
		Prop("Key", "Key", -3.5f, 2.5f).GetComponent<InteractScript>().IsPickable = true;
		Prop("Soap", "Untagged", -2.1f, 2.5f).AddComponent<SoapScript>();
		var items = new[] { "Noodles", "Sock", "Sock", "Shoe", "Shoe", "Bag", "Manga", "Manga", "CatFood", "Cat", "MP3", "Husbando" };
		// Five items sit at y 2.5 from x -0.7, and seven at y -2.5 from x -6.3, each 1.4 apart.
		// Find sees only active objects, so the second Sock is found once the first is picked up
		// and made inactive.
		for (int i = 0; i < items.Length; i++) {
			Prop(items[i], items[i], i < 5 ? -0.7f + 1.4f * i : -6.3f + 1.4f * (i - 5), i < 5 ? 2.5f : -2.5f);
		}
		var sink = Prop("Sink", "Sink", 3.5f, -2.5f, "The water is cold.");
		sink.AddComponent<SinkScript>();
		sink.AddComponent<AudioSource>();
		Particles(sink);
		var extinguisher = Prop("Extinguisher", "Extinguisher", 4.9f, -2.5f);
		extinguisher.AddComponent<ExtinguisherScript>().GesinimoGarsas = new AudioClip { name = "ExtinguisherSound" };
		Particles(extinguisher);
		foreach (var draggable in new[] { "Soap", "Extinguisher" }) {
			GameObject.Find(draggable).GetComponent<InteractScript>().IsDragable = true;
		}
	}

	private static GameObject Make(string name, string tag, float x, float y, float z, float width, float height, bool trigger) {
		var made = new GameObject(name) { tag = tag };
		made.transform.position = new Vector3(x, y, z);
		var collider = made.AddComponent<Collider2D>();
		collider.size = new Vector2(width, height);
		collider.isTrigger = trigger;
		return made;
	}

	/// <summary>A prop that the player clicks, with a blank sprite and texture named like it.</summary>
	private static GameObject Prop(string name, string tag, float x, float y, params string[] clickText) {
		var prop = Make(name, tag, x, y, 0, 1, 1, true);
		prop.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name, texture = new Texture2D { name = name } };
		var interact = prop.AddComponent<InteractScript>();
		interact.YourSound = new AudioClip { name = "PickUpSound" };
		// randomText is not null here because AddComponent fills in null public List fields.
		interact.randomText.AddRange(clickText);
		return prop;
	}

	private static void Particles(GameObject owner) {
		var particles = new GameObject(owner.name + "Particles");
		particles.transform.parent = owner.transform;
		particles.AddComponent<ParticleSystem>();
	}
}
