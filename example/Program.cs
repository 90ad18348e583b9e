// The engine's part, played by a short program on the engine's stand-in: it builds the levels
// (engine scenes are not written; art and sound are blank placeholders with names) and runs frames
// from typed input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Levels {
	/// <summary>
	/// The height that the player, the action zone and every beast stand at, so their boxes line up
	/// on y and only x and z decide a trigger overlap.
	/// </summary>
	private const float Ground = 2.06f;

	/// <summary>
	/// Application keeps builders in a dictionary by name, so calling this again, as each test's
	/// constructor does, replaces them rather than adding duplicates.
	/// </summary>
	public static void Register () {
		// The opening and closing slides share one builder; only the flag and the texture names
		// differ.
		Application.AddLevel("Opening", () => Slides(true, "opening1", "opening2", "opening3"));
		Application.AddLevel("Sea", Sea);
		Application.AddLevel("Closing", () => Slides(false, "closing1", "closing2"));
	}

	private static void Slides (bool opening, params string[] names) {
		GameObject slides = Thing("Slides", 0, 0, 0);
		// Print and the tests read the slide shown from this renderer's texture, which starts as
		// none.
		slides.AddComponent<MeshRenderer>();
		Opening script = slides.AddComponent<Opening>();
		script.opening = opening;
		script.textures = new List<Texture2D>();
		foreach (string name in names) {
			script.textures.Add(Blank(name));
		}
	}

	private static void Sea () {
		GameObject player = Thing("Player", -27.3f, Ground, 30.73f);
		player.tag = "Player";
		// A solid box, not a trigger. CheckTriggers only looks at pairs where at least one box is
		// a trigger, so this box meets the ActionZone.
		player.AddComponent<Collider>().size = new Vector3(1, 2, 1);
		Player playerScript = player.AddComponent<Player>();
		// The order matters: index 0, the "story" image, is the one put on the Action object
		// below.
		playerScript.actionImages = new List<Texture2D> { Blank("story"), Blank("calm"), Blank("getout") };
		GameObject action = Thing("Action", 0, 0, 0);
		// Setting the parent keeps the world position, so the offset has to be set after it: the
		// Action object then sits 3 units above the player and moves with it.
		action.transform.parent = player.transform;
		action.transform.localPosition = new Vector3(0, 3, 0);
		action.AddComponent<MeshRenderer>().material.mainTexture = playerScript.actionImages[0];

		SoundManager sound = Thing("SoundManager", 0, 0, 0).AddComponent<SoundManager>();
		// Each clip's length is the number of seconds that the stub's AudioSource plays it before
		// stopping.
		sound.story = new[] { Clip("story1", 2), Clip("story2", 3) };
		sound.calm = new[] { Clip("calm1", 2), Clip("calm2", 1) };
		sound.getout = new[] { Clip("getout1", 1) };

		TextManager text = Thing("TextManager", 0, 0, 0).AddComponent<TextManager>();
		text.allDialogs = Dialogs("dialog", 4);
		text.moshDialogs = Dialogs("mosh", 3);
		GameObject bubble = Thing("speechBubble", 0, 0, 0);
		// The three lines are named "1" to "3" and stacked one unit apart, so Transform.Find can
		// reach each one by its number.
		for (int i = 1; i <= 3; i++) {
			GameObject line = Thing(i.ToString(), 0, i, 0);
			line.transform.parent = bubble.transform;
			line.AddComponent<TextMesh>();
		}
		// The Transform stays usable after its object leaves the scene; Instantiate copies its
		// GameObject with all three lines.
		text.speechBubble = bubble.transform;
		// A prefab: kept out of the scene, copied for each bubble.
		UnityEngine.Object.Destroy(bubble);

		Beast("Beast1", -20, 25, false, false);
		Beast("Beast2", -35, 45, false, false);
		Beast("Beast3", 10, 60, false, false);
		Beast("Mosh1", -5, -20, true, false);
		Beast("Mosh2", 5, -30, true, false);
		playerScript.wally = new List<Transform> {
			Beast("Wally1", 0, 50, false, true).transform,
			Beast("Wally2", 30, 10, false, true).transform
		};

		// The zone is 4 units along x from the player. With box widths 1 and 4, an overlap needs
		// an x gap under (1+4)/2 = 2.5, so the player starts outside it.
		GameObject zone = Thing("ActionZone", -23.3f, Ground, 30.73f);
		Collider box = zone.AddComponent<Collider>();
		box.size = new Vector3(4, 4, 4);
		box.isTrigger = true;
		zone.AddComponent<ChangeAction>();

		GameObject paper = Thing("Paper", 0, -1, 0);
		paper.AddComponent<MeshRenderer>().material.mainTexture = Blank("paper");
		paper.AddComponent<PaperBackground>();

		GameObject scenery = Thing("Scenery", 0, 10, 90);
		scenery.AddComponent<MeshRenderer>();
		scenery.AddComponent<Scenic>().textures = new Texture[] { Blank("scenery1"), Blank("scenery2"), Blank("scenery3") };

		Rotator sun = Thing("Sun", 0, 40, 100).AddComponent<Rotator>();
		sun.RotationSpeed = new Vector3(0, 0, 20);
		sun.useMaxRotation = true;

		// The first waypoint is the boat's own start position.
		FollowWaypoints boat = Thing("Boat", -40, 0, 80).AddComponent<FollowWaypoints>();
		boat.WayPoints = new[] { Thing("Waypoint1", -40, 0, 80), Thing("Waypoint2", 0, 0, 80), Thing("Waypoint3", 0, 10, 80) };
	}

	/// <summary>
	/// Each beast shows a texture named after itself, so its Print line names it twice.
	/// </summary>
	private static Beast Beast (string name, float x, float z, bool inMosh, bool isWally) {
		GameObject gameObject = Thing(name, x, Ground, z);
		gameObject.AddComponent<MeshRenderer>().material.mainTexture = Blank(name);
		gameObject.AddComponent<NavMeshAgent>().speed = 1;
		Beast beast = gameObject.AddComponent<Beast>();
		beast.active = true;
		beast.inMosh = inMosh;
		beast.isWally = isWally;
		return beast;
	}

	/// <summary>
	/// For example, Dialogs("mosh", 3) gives "mosh 1 line A" through "mosh 3 line C", one Dialog of
	/// three lines per number.
	/// </summary>
	private static List<Dialog> Dialogs (string kind, int count) {
		List<Dialog> dialogs = new List<Dialog>();
		for (int i = 1; i <= count; i++) {
			string line = kind + " " + i + " line ";
			dialogs.Add(new Dialog { lineA = line + "A", lineB = line + "B", lineC = line + "C" });
		}
		return dialogs;
	}

	/// <summary>
	/// The GameObject constructor adds the object to Scene.objects, so everything made here belongs
	/// to the level being built and is printed.
	/// </summary>
	private static GameObject Thing (string name, float x, float y, float z) {
		GameObject thing = new GameObject(name);
		thing.transform.position = new Vector3(x, y, z);
		return thing;
	}

	private static Texture2D Blank (string name) {
		return new Texture2D { name = name };
	}

	private static AudioClip Clip (string name, float length) {
		return new AudioClip { name = name, length = length };
	}
}

public static class Program {
	/// <summary>
	/// Twenty frames to the second; Play turns its seconds into a count of these frames.
	/// </summary>
	public const float FrameLength = 0.05f;

	public static void Main () {
		Levels.Register();
		// This only asks for the level. The frame below, on an empty scene, runs no scripts and
		// ends by building the Opening objects.
		Application.LoadLevel("Opening");
		Scene.Frame(0);
		// Null differs from every level name, so the first pass prints the header and runs the
		// zero-length frame.
		string level = null;
		do {
			if (Application.loadedLevelName != level) {
				level = Application.loadedLevelName;
				Console.WriteLine("== " + level);
				// A frame of no length starts the new level's scripts, so the screen shows what they set.
				Scene.Frame(0);
			}
			Print();
		} while (Play(Console.ReadLine()));
	}

	/// <summary>
	/// Holds the inputs that the line names ("x1=0.5" moves that axis) for the seconds that it gives,
	/// or one frame, then lets go of them for a frame. False at the end of the input.
	/// </summary>
	public static bool Play (string line) {
		// Console.ReadLine gives null at the end of input, which ends Main's loop.
		if (line == null) {
			return false;
		}
		List<string> held = new List<string>();
		List<string[]> axes = new List<string[]>();
		float seconds = 0;
		// A word with '=' sets an axis, a word that parses as a number gives the seconds, and any
		// other word is an input name. For example, "Down Right 1" holds Down and Right for one
		// second.
		foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			if (word.Contains('=')) {
				axes.Add(word.Split('='));
			} else if (!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				held.Add(word);
			}
		}
		// Hold clears every axis, so the axes are set after it, not before.
		Input.Hold(held.ToArray());
		foreach (string[] axis in axes) {
			Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
		}
		// The count is rounded and is at least one: "Right 1" runs 20 frames, while 0.01 seconds
		// rounds to 0 frames and still runs one.
		for (int frame = 0; frame < Math.Max(1, (int)Math.Round(seconds / FrameLength)); frame++) {
			Scene.Frame(FrameLength);
		}
		// The frame after letting go is where GetKeyUp and GetMouseButtonUp see the release,
		// because NextFrame compares that frame with the held one. So "mouse0" alone makes a full
		// click.
		Input.Hold();
		Scene.Frame(FrameLength);
		return true;
	}

	private static void Print () {
		foreach (GameObject gameObject in Scene.objects) {
			string line = "  " + gameObject.name + " " + gameObject.transform.position;
			Renderer renderer = gameObject.GetComponent<Renderer>();
			if (renderer != null) {
				Material material = renderer.material;
				line += " texture " + (material.mainTexture == null ? "none" : material.mainTexture.name);
				// The offset is printed only when it differs from (0, 0).
				if (material.mainTextureOffset.x != 0 || material.mainTextureOffset.y != 0) {
					line += " offset " + material.mainTextureOffset;
				}
				line += renderer.enabled ? "" : " hidden";
			}
			// A unit rotation has w equal to 1 only when it is the identity, so only turned
			// objects get a rotation printed.
			if (gameObject.transform.rotation.w != 1) {
				line += " rotation " + gameObject.transform.rotation;
			}
			TextMesh text = gameObject.GetComponent<TextMesh>();
			if (text != null) {
				line += " \"" + text.text + "\"";
			}
			// Every playing source on the object is listed with its clip and volume; stopped
			// sources are left out.
			foreach (AudioSource source in gameObject.GetComponents<AudioSource>()) {
				if (source.isPlaying) {
					line += " plays " + source.clip.name + " at volume " + source.volume.ToString(CultureInfo.InvariantCulture);
				}
			}
			Console.WriteLine(line);
		}
	}
}
