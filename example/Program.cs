// The start: plays the Unity engine's part. It builds each scene in code, as its scene file
// would, calls the scripts' Start and Update, and turns typed commands into button presses.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using MadLevelManager;

public class Program
{
	// The scene's script, whose public methods are its buttons.
	static MonoBehaviour script;

	/// <summary>
	/// --android is applied before the first Load, so every Start already sees that platform. The
	/// loop ends at the end of input or once a script has called Application.Quit.
	/// </summary>
	public static void Main(string[] args)
	{
		if (args.Contains("--android"))
		{
			Application.platform = RuntimePlatform.Android;
		}
		Load("Menu");
		System.Console.WriteLine(Show());
		string line;
		while (!Application.quit && (line = System.Console.ReadLine()) != null)
		{
			Command(line.Trim());
			System.Console.WriteLine(Show());
		}
	}

	public static void Command(string command)
	{
		// DeclaredOnly leaves out inherited members such as GetComponent, and only parameterless
		// methods match. As a result only the script's own methods act as buttons, and names are
		// case-sensitive. If there is no script, button is null.
		MethodInfo button = script == null ? null : script.GetType().GetMethod(command, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, new System.Type[0], null);
		// Escape is tested first, so it wins over a button of the same name. It sets both the held
		// key and the key-down for one frame.
		if (command == "Escape")
		{
			Input.held = Input.down = KeyCode.Escape;
		}
		else if (Application.loadedLevelName == "Madlevel" && Enumerable.Range(1, 10).Any(n => command == "L" + n))
		{
			MadLevel.arguments = command;
			Application.LoadLevel("Level");
		}
		else if (button != null)
		{
			button.Invoke(script, null);
		}
		else
		{
			System.Console.WriteLine("unknown command: " + command);
			// An unknown command returns before Frame, so no Update runs and the state stays
			// unchanged.
			return;
		}
		Frame();
	}

	// Builds the scene, calls each Start, then runs its first frame.
	public static void Load(string name)
	{
		// Any name other than the three below gives an empty scene with no script, as "Madlevel"
		// does.
		Object.scene.Clear();
		Application.loadedLevelName = name;
		script = null;
		if (name == "Menu")
		{
			Menu();
		}
		else if (name == "inappurchase")
		{
			Shop();
		}
		else if (name == "Level")
		{
			Level();
		}
		Call("Start");
		// Frame may call Load again if Start or Update asked for a level.
		Frame();
	}

	// Each Update, then the LoadLevel asked for in this frame.
	public static void Frame()
	{
		Call("Update");
		// Clearing after Update makes a key last exactly one frame.
		Input.held = Input.down = KeyCode.None;
		string next = Application.levelToLoad;
		// The request is cleared before Load, because Load runs its own Frame, which would
		// otherwise see the same request and load without end.
		Application.levelToLoad = null;
		if (next != null)
		{
			Load(next);
		}
	}

	static void Call(string name)
	{
		// ToList takes a snapshot, because a Start or Update may create GameObjects, which changes
		// the scene list during the loop. Only active objects are visited, and a component's
		// enabled flag is not checked.
		foreach (MonoBehaviour behaviour in Object.scene.Where(go => go.activeSelf).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList())
		{
			// NonPublic is included so that private Start and Update methods are found too.
			MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
			if (method != null)
			{
				method.Invoke(behaviour, null);
			}
		}
	}

	static void Menu()
	{
		mainmenu menu = new GameObject("mainmenu").AddComponent<mainmenu>();
		menu.exitscreen = new GameObject("exitscreen").AddComponent<Canvas>();
		new GameObject("fbads").AddComponent<InterstitialAdTest>();
		script = menu;
	}

	static void Shop()
	{
		GameObject shop = new GameObject("gameplay");
		shop.AddComponent<AudioSource>();
		gameplay select = shop.AddComponent<gameplay>();
		select.bikes = new GameObject[4];
		select.Canvases = new Canvas[4];
		for (int i = 0; i < 4; i++)
		{
			select.bikes[i] = new GameObject("vehicle" + i);
			select.Canvases[i] = new GameObject("vehiclecanvas" + i).AddComponent<Canvas>();
		}
		select.prices = new GameObject("prices");
		// The price Text sits on the prices object, so Show lists it as "prices=…".
		select.carprice = select.prices.AddComponent<Text>();
		select.score = new GameObject("score").AddComponent<Text>();
		select.buycar = new GameObject("buycar").AddComponent<Canvas>();
		select.maincanvas = new GameObject("maincanvas").AddComponent<Canvas>();
		select.notEnoughscr = new GameObject("notEnoughscr").AddComponent<Canvas>();
		select.notavail = new GameObject("notavail").AddComponent<Canvas>();
		select.buy = new GameObject("buy").AddComponent<Button>();
		select.play = new GameObject("play").AddComponent<Button>();
		select.sound_touch = new AudioClip();
		select.fbads = new GameObject("fbads").AddComponent<InterstitialAdTest>();
		script = select;
	}

	// A level of the level select: the targets lie in ten distinct directions around the arrow.
	static void Level()
	{
		lookAt look = new GameObject("compass").AddComponent<lookAt>();
		look.arow = new GameObject("arrow");
		// Substring(1) drops the "L", so "L3" gives s = 3.
		look.s = int.Parse(MadLevel.arguments.Substring(1));
		look.enemy = new Transform[10];
		for (int i = 0; i < 10; i++)
		{
			look.enemy[i] = new GameObject("enemy" + i).transform;
			// Target i lies on the unit circle at 0.6·(i+1) rad, from 0.6 to 6.0, below 2π. Its
			// position is therefore already the unit direction from the origin; for example i = 0
			// gives about (0.56, 0, 0.83).
			look.enemy[i].position = new Vector3((float)System.Math.Sin(0.6 * (i + 1)), 0, (float)System.Math.Cos(0.6 * (i + 1)));
		}
		script = look;
	}

	// What the screen shows: the scene, its active objects, enabled canvases, texts and arrow.
	public static string Show()
	{
		// Objects that carry a Canvas are left out here and listed by their enabled flag instead.
		// Texts are taken only from active objects.
		var active = Object.scene.Where(go => go.activeSelf && go.GetComponent<Canvas>() == null);
		var canvases = Object.scene.Select(go => go.GetComponent<Canvas>()).Where(canvas => canvas != null && canvas.enabled);
		var texts = active.Select(go => go.GetComponent<Text>()).Where(text => text != null);
		string screen = "scene: " + Application.loadedLevelName
			+ "\n  active: " + string.Join(", ", active.Select(go => go.name))
			+ "\n  canvases: " + string.Join(", ", canvases.Select(canvas => canvas.gameObject.name))
			+ "\n  texts: " + string.Join(", ", texts.Select(text => text.gameObject.name + "=" + text.text));
		lookAt look = script as lookAt;
		if (look != null)
		{
			screen += "\n  level " + MadLevel.arguments + ", arrow: " + (look.arow.activeSelf ? "facing " + look.transform.forward : "hidden");
		}
		if (Application.loadedLevelName == "Madlevel")
		{
			screen += "\n  levels: L1 to L10";
		}
		return screen;
	}
}
