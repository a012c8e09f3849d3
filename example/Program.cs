/*
 * Drives the scripts from the console: Main loads the prefs file and scene 0 through Engine.Start,
 * then passes each input line to Command. Command turns the line into a key press, a tap, a twist,
 * a wait or a reflective call on a scene behaviour, steps one second of frames and prints a status
 * line. Scenes are registered by build index from SceneNames: Menu uses BuildMenu, End a bare
 * camera and every other name BuildLevel, which lays out Map. The builders only create objects and
 * set fields; Engine sends Awake after a build returns, and Start and Update as frames step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part, and no more: builds the scenes in code, steps the frames, feeds typed
/// input to the stand-in and prints what happens.
/// </summary>
public static class Program
{
	/// <summary>
	/// The level every level index builds. Rows run from north (+z, W as the game starts) to south,
	/// columns from west to east (+x, D), cells 1.05 apart. See the README for the legend.
	/// </summary>
	static readonly string[] Map =
	{
		"..X.U",
		"g.HTL",
		".....",
		"BE.R.",
		"P.rr^",
	};

	/// <summary>
	/// Build index order is 0 Menu, 1 Level, 2 Tutorial, 3 to 12 Level1 to Level10, and 13 End.
	/// Application.LoadLevel and Status both index this array, so moving a name changes which scene
	/// an index loads; Level1, for instance, is index 3.
	/// </summary>
	static readonly string[] SceneNames = new[] { "Menu", "Level", "Tutorial" }.Concat(Enumerable.Range(1, 10).Select(i => "Level" + i)).Append("End").ToArray();

	static readonly Dictionary<string, KeyCode> Keys = new Dictionary<string, KeyCode>
	{
		{ "w", KeyCode.W }, { "a", KeyCode.A }, { "s", KeyCode.S }, { "d", KeyCode.D }, { "q", KeyCode.Q }, { "escape", KeyCode.Escape },
	};

	public static void Main()
	{
		Start("PlayerPrefs.txt");
		string line;
		while (!Engine.Quitted && (line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	public static void Start(string prefsFile)
	{
		Engine.Start(prefsFile, SceneNames.Select(name => (name, name == "Menu" ? BuildMenu : name == "End" ? (Action)(() => MakeCamera()) : BuildLevel)).ToArray());
		Status();
	}

	/// <summary>
	/// Plays one typed command, then one second of frames, then prints the status line.
	/// </summary>
	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Engine.Step clears the keys after the frame, so a typed key is held for exactly one
		// Update.
		if (words.Length == 1 && Keys.TryGetValue(words[0], out KeyCode key))
		{
			Engine.Press(key);
		}
		else if (words.Length == 3 && words[0] == "tap" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
		{
			// One finger for one frame, in pixels on the 800 by 480 screen. For "tap 700 300",
			// MobileInputs sees an offset of (300, 60) from the centre, so it sets the right flag.
			Engine.Touch(new Vector2(x, y));
		}
		else if (words.Length == 2 && words[0] == "twist" && (words[1] == "right" || words[1] == "left"))
		{
			Twist(words[1] == "right" ? -1 : 1);
		}
		else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			// Seconds become whole frames, truncated, and the second added below still follows:
			// "wait 1.5" runs 90 + 60 frames, and "wait 0" runs just 60.
			Frames((int)(seconds * 60));
		}
		else if (words.Length < 2 || words.Length > 3 || words[0] != "click" || !Click(words[1], words.Length == 3 ? words[2] : null))
		{
			Console.WriteLine("unknown: " + line);
			return;
		}
		// Every accepted command, twist and wait included, ends with 60 frames at DeltaTime 1/60,
		// so a move the command starts can finish before the status is read.
		Frames(60);
		Status();
	}

	static void Frames(int count)
	{
		for (int frame = 0; frame < count; frame++)
		{
			Engine.Step();
		}
	}

	/// <summary>
	/// Two fingers 200 pixels apart turn about the screen's centre, 10 degrees a frame, then lift.
	/// </summary>
	static void Twist(int anticlockwise)
	{
		for (int frame = 0; frame < 6; frame++)
		{
			double angle = anticlockwise * frame * 10 * Math.PI / 180;
			float dx = (float)(100 * Math.Cos(angle)), dy = (float)(100 * Math.Sin(angle));
			// The fingers sit at the two ends of a 200-pixel diameter through (400, 240); at frame
			// 0 they are at (300, 240) and (500, 240).
			Engine.Touch(new Vector2(Screen.width / 2f - dx, Screen.height / 2f - dy), new Vector2(Screen.width / 2f + dx, Screen.height / 2f + dy));
			// Each step clears the touches, so they are set anew every frame, and the frame after
			// the loop has none, which lifts both fingers.
			Engine.Step();
		}
	}

	/// <summary>
	/// Works a UI control: calls the public method of the scene's behaviour that has it.
	/// </summary>
	static bool Click(string name, string value)
	{
		// Every behaviour of every object is searched, active or not, in object order and then
		// component order; the first one that fits is called.
		foreach (MonoBehaviour behaviour in Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()))
		{
			// DeclaredOnly leaves out inherited members such as StartCoroutine, so only methods
			// that the script class itself declares can be clicked.
			MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			ParameterInfo[] parameters = method?.GetParameters();
			if (method != null && parameters.Length == (value == null ? 0 : 1))
			{
				try
				{
					// The text is converted to the parameter's type with the invariant culture, so
					// "0.5" reads as a float with a dot on any locale.
					method.Invoke(behaviour, value == null ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
					return true;
				}
				catch (FormatException)
				{
					return false;
				}
			}
		}
		return false;
	}

	static void Status()
	{
		var parts = new List<string> { SceneNames[Application.loadedLevel] };
		// This is null when the scene has no player, as on the menu; the implicit bool on Object
		// is false both for null and for destroyed objects.
		GameObject player = Engine.Objects.FirstOrDefault(o => o.tag == "Player");
		if (player)
		{
			parts.Add("player " + player.transform.position + " camera " + CameraMove.CameraDirection);
		}
		// Only enabled Text on active objects is listed, in build order. On a level that is Score,
		// Timer, Loading and Tutorial, which gives "0/2, 60" while Loading is disabled and
		// Tutorial inactive.
		parts.Add("texts: " + string.Join(", ", Engine.Objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<Text>()).Where(t => t.enabled).Select(t => t.text)));
		SoundMusic sound = Engine.Objects.Select(o => o.GetComponent<SoundMusic>()).FirstOrDefault(s => s);
		if (sound)
		{
			parts.Add("music " + sound.Music.volume.ToString("0.00", CultureInfo.InvariantCulture) + (sound.Music.mute ? " muted" : ""));
		}
		Console.WriteLine(string.Join(" | ", parts));
	}

	static void BuildMenu()
	{
		Sound(MakeCamera());
		UIManagerScript ui = new GameObject("UI").AddComponent<UIManagerScript>();
		ui.startButton = Animated("Start Button");
		ui.ResumeButton = Animated("Resume Button");
		ui.dialog = Animated("Settings Dialog", "ishiddendlgsettings");
		ui.contentPanel = Animated("Sliding Menu");
		ui.gearImage = Animated("Gear");
		ui.dialog_credits = Animated("Credits Dialog", "ishiddendlgcredtis");
		ui.dialog_newgame = Animated("New Game Dialog", "ishiddendlgnewgame");
	}

	static void BuildLevel()
	{
		GameObject camera = MakeCamera();
		camera.AddComponent<CameraMove>().pivot = new Vector3(2.1f, 0, 2.1f);
		Sound(camera);
		LevelVariables level = new GameObject("Level").AddComponent<LevelVariables>();
		level.presents = 2;
		level.floorheight = 3;
		Text score = Label("Score", "");
		score.gameObject.AddComponent<ScoreScript>().presentslabel = score;
		Label("Timer", "60").gameObject.AddComponent<TimerUpdate>();
		Label("Loading", "Loading...").gameObject.AddComponent<LoadLevelText>();
		GameObject touch = new GameObject("Touch");
		touch.AddComponent<MobileInputs>();
		RotateClockwise twist = touch.AddComponent<RotateClockwise>();
		twist.rotGestureWidth = 50;
		twist.rotAngleMinimum = 15;
		UIManagerInGame ui = new GameObject("UI").AddComponent<UIManagerInGame>();
		ui.Story = Animated("Story");
		ui.Mission = Animated("Mission");
		ui.Tutorial = Label("Tutorial", "Tutorial: walk with W A S D, twist to turn").gameObject;
		ui.Tutorial.SetActive(false);
		// This holds the last H met in the row-major scan, and each T reads it. In Map, an H must
		// therefore come before its T, as in "g.HTL", or the plate gets null.
		GameObject hole = null;
		for (int row = 0; row < Map.Length; row++)
		{
			for (int column = 0; column < Map[row].Length; column++)
			{
				// Row 0 is north, at the largest z: P at row 4, column 0 lands at (0, 0, 0), and X
				// at row 0, column 2 lands at (2.1, 0, 4.2).
				Vector3 at = new Vector3(column * 1.05f, 0, (Map.Length - 1 - row) * 1.05f);
				switch (Map[row][column])
				{
				case 'P':
					Tile("Cell", at);
					GameObject player = new GameObject("Player") { tag = "Player" };
					player.transform.position = at + new Vector3(0, 1.1f, 0);
					PlayerControl control = player.AddComponent<PlayerControl>();
					control.walkspeed = 3;
					control.turnspeed = 10;
					control.MainCamera = camera.GetComponent<Camera>();
					player.AddComponent<Animator>();
					Rigidbody body = player.AddComponent<Rigidbody>();
					// Kinematic with no gravity, so Engine.Step never moves the body. Its
					// Rigidbody still puts its collider into overlap checks, which only test pairs
					// where one side has a Rigidbody.
					body.isKinematic = true;
					body.useGravity = false;
					// This collider is a thin column. Against a 1 by 1 by 1 tile it overlaps only
					// when the centres are under 0.51 apart across and under 1.5 apart up.
					// Standing 1.1 above a tile therefore touches that tile and not its neighbours
					// 1.05 away.
					player.AddComponent<Collider>().size = new Vector3(0.02f, 2, 0.02f);
					break;
				case '.':
					Tile("Cell", at);
					break;
				case 'g':
					Tile("Cell", at);
					Present(at);
					break;
				case 'U':
					Tile("Cell", at + new Vector3(0, 3, 0));
					Present(at + new Vector3(0, 3, 0));
					break;
				case 'B':
					Tile("Banana", at).AddComponent<Banana>().gameObject.AddComponent<Animator>();
					break;
				case 'r':
					Tile("River", at);
					break;
				case '^':
					Tile("RiverCorner", at).AddComponent<RiverCorner>().FlowZ = 1.05f;
					break;
				case 'E':
					Tile("Enemy", at);
					break;
				case 'H':
					hole = Tile("Hole", at);
					hole.AddComponent<HoleCell>();
					hole.AddComponent<Animator>();
					break;
				case 'T':
					GameObject plate = Tile("Cell", at);
					plate.name = "Plate";
					plate.AddComponent<TriggerCloseHole>().HoleCell = new[] { hole };
					plate.AddComponent<Animator>();
					break;
				case 'L':
					Elevator lift = Tile("Elevator", at).AddComponent<Elevator>();
					lift.levelfrom = 0;
					lift.levelto = 1;
					lift.speed = 4;
					lift.MovesCounter = 2;
					lift.gameObject.AddComponent<Animator>();
					break;
				case 'R':
					Tile("Cell", at).AddComponent<TurnCellScript>();
					break;
				case 'X':
					Tile("Exit", at);
					break;
				}
			}
		}
		Tile("Bottom", new Vector3(2.1f, -5, 2.1f)).GetComponent<Collider>().size = new Vector3(100, 1, 100);
	}

	static GameObject MakeCamera()
	{
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(2.1f, 8, -4);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		return camera;
	}

	/// <summary>
	/// SoundMusic plays through the camera's AudioSource, with a blank clip named after each FX field.
	/// </summary>
	static void Sound(GameObject camera)
	{
		SoundMusic sound = new GameObject("Sound").AddComponent<SoundMusic>();
		sound.Music = camera.GetComponent<AudioSource>();
		// Every public AudioClip field gets a clip named after it, so a printed line such as "play
		// FXbanana" names the field that played.
		foreach (FieldInfo field in typeof(SoundMusic).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
		{
			field.SetValue(sound, new AudioClip { name = field.Name });
		}
	}

	static GameObject Tile(string tag, Vector3 at)
	{
		GameObject tile = new GameObject(tag) { tag = tag };
		tile.transform.position = at;
		tile.AddComponent<Collider>();
		return tile;
	}

	/// <summary>
	/// A present floats at the player's height over its cell, with a bow as its child.
	/// </summary>
	static void Present(Vector3 cell)
	{
		GameObject present = new GameObject("Present") { tag = "Pickup" };
		present.transform.position = cell + new Vector3(0, 1.1f, 0);
		present.AddComponent<Present>();
		present.AddComponent<Renderer>();
		present.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		// As the present's child, the bow is destroyed along with it, because Engine.Kill follows
		// transform children.
		new GameObject("Bow").transform.parent = present.transform;
	}

	static Text Label(string name, string text)
	{
		Text label = new GameObject(name).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The dialogs start hidden.
	/// </summary>
	static Animator Animated(string name, string hidden = null)
	{
		Animator animator = new GameObject(name).AddComponent<Animator>();
		if (hidden != null)
		{
			animator.SetBool(hidden, true);
		}
		return animator;
	}
}
