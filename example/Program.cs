// The start: plays Unity's part for the game's scripts, as Unity cannot run here. It holds the build list,
// builds each scene's objects with the game's own components wired as the scene would wire them, runs the
// frame loop and takes typed commands, one a line (see README.md). It is the host, not part of the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game's scripts in a console. Main loads the saved prefs, opens scene 0, runs one frame,
/// then turns each input line into a command. Most commands set one-frame input (GUI.click,
/// Input.keyDown), call a method or switch scene, and then run Frame. Frame delivers messages to
/// every active object in the shared objects list and clears that input again. A scene change that
/// a script asks for through Application.levelToLoad waits until the frame ends. Open then rebuilds
/// objects and empties started, so every object of the new scene gets Start on the next Frame.
/// </summary>
public class Host
{
	/// <summary>
	/// A relative path: Main passes it to PlayerPrefs.Open, which loads any earlier prefs and also
	/// makes it the file that Save writes.
	/// </summary>
	public static string PrefsFile = "PlayerPrefs.txt"; // setting: where PlayerPrefs live, in the working folder
	/// <summary>
	/// An index into this array is a scene number. Open builds 0, 7, 8 and 9 specially, and every
	/// other index as a level, so the command "load Game Over" gives 8.
	/// </summary>
	public static readonly string[] BuildList = { "Menu", "level1", "level2", "level3", "level4", "level5", "level6", "level_Selection", "Game Over", "Level Comp" };
	/// <summary>
	/// Objects of the current scene in creation order, which is also the order in which every
	/// message reaches them.
	/// </summary>
	public readonly List<GameObject> objects = new List<GameObject>();
	/// <summary>
	/// Objects that have already had Start; HashSet.Add is true only the first time, so Start runs
	/// once per scene.
	/// </summary>
	readonly HashSet<GameObject> started = new HashSet<GameObject>();

	public static void Main()
	{
		PlayerPrefs.Open(PrefsFile);
		// Quit saves the prefs and then raises this event, so the process ends without reaching
		// the read loop's end.
		Application.quitting += () => Environment.Exit(0);
		var host = new Host();
		host.Open(0);
		host.Frame();
		string line;
		// At end of input the loop stops and the prefs are saved. A command that throws (a bad
		// number, a missing word, an unknown name in Find) is only reported.
		while ((line = Console.ReadLine()) != null)
			try { host.Command(line); }
			catch (Exception e) { Console.WriteLine("cannot do '" + line + "': " + e.Message); }
		PlayerPrefs.Save();
	}

	public void Command(string line)
	{
		// An empty or all-space line gives an empty array, so FirstOrDefault is null and nothing
		// happens.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case null: break;
			case "frames": for (int i = int.Parse(words[1]); i > 0; i--) Frame(); break;
			// Invariant culture makes "900.5" parse the same in every locale. The click lasts
			// exactly one frame.
			case "click": GUI.click = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)); Frame(); break;
			case "key": Input.keyDown = Enum.Parse<KeyCode>(words[1]); Frame(); break;
			case "press": Find(words[1]).SendMessage(words[2]); Frame(); break;
			// A number is taken as the index. Otherwise all remaining words form the name, so
			// "load Level Comp" finds 9; an unknown name gives -1.
			case "load": Open(int.TryParse(words[1], out var index) ? index : Array.IndexOf(BuildList, string.Join(" ", words.Skip(1)))); Frame(); break;
			// Only changes the flag; no frame runs, so scripts see it on the next one.
			case "set": Find(words[1]).SetActive(words[2] == "on"); break;
			case "pref": PlayerPrefs.SetString(words[1], string.Join(" ", words.Skip(2))); break;
			case "show": Show(); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	// One frame: Start once, Update, coroutines, then OnGUI, for each active object; a load takes effect at the end.
	public void Frame()
	{
		// Each skips inactive objects, so an object that starts out hidden gets Start in the first
		// frame it is active.
		Each(o => { if (started.Add(o)) o.SendMessage("Start"); });
		Each(o => o.SendMessage("Update"));
		Each(o => o.SendMessage("StepCoroutines"));
		// Cleared before OnGUI, so after Frame it holds only this frame's draws, which Show and
		// the tests read.
		GUI.drawn.Clear();
		// Reset per object so one object's RotateAroundPivot doesn't tilt the next object's draws.
		Each(o => { GUI.rotation = 0; o.SendMessage("OnGUI"); });
		GUI.click = null;
		Input.keyDown = KeyCode.None;
		// Advances by 0.1 × timeScale; with timeScale 0 time stands still and waiting coroutines
		// never resume.
		Time.time += Time.deltaTime;
		// levelToLoad is an int or a name. For example, LoadLevel("Menu") is looked up in
		// BuildList and gives 0.
		if (Application.levelToLoad is object next)
			Open(next as int? ?? Array.IndexOf(BuildList, next));
	}

	void Each(Action<GameObject> message)
	{
		// A snapshot, so messages that add objects don't break the loop.
		foreach (var o in objects.ToArray())
			if (o.activeInHierarchy)
				message(o);
	}

	public void Open(int index)
	{
		objects.Clear();
		started.Clear();
		// Cleared so a pending load isn't carried out again after this one.
		Application.levelToLoad = null;
		Application.loadedLevelName = BuildList[index];
		// Tests match this line, for example "load 3 level3".
		Console.WriteLine("load " + index + " " + BuildList[index]);
		switch (index)
		{
			case 0: Menu(); break;
			case 7: Selection(); break;
			case 8: EndScreen<Game_Over>("GameOver"); break;
			case 9: EndScreen<Level_Complete>("LevelComp"); break;
			default: Level(); break;
		}
	}

	/// <summary>
	/// Throws if no object has the name; with duplicate names it returns the first one added.
	/// </summary>
	public GameObject Find(string name) => objects.First(o => o.name == name);

	public void Show()
	{
		foreach (var o in objects)
			Console.WriteLine(o.name + (o.activeSelf ? " on " : " off ") + o.tag + " " + o.transform.position
				+ (o.GetComponent<Text>() is Text label ? " text \"" + label.text + "\"" : "")
				+ (o.GetComponent<MeshRenderer>() is MeshRenderer renderer ? " renderer " + (renderer.enabled ? "on" : "off") : ""));
		foreach (var texture in GUI.drawn)
			Console.WriteLine("drawn " + texture);
		foreach (var pref in PlayerPrefs.values)
			Console.WriteLine("pref " + pref.Key + " " + pref.Value);
		Console.WriteLine("Menu_GUI.LevelNo " + Menu_GUI.LevelNo + ", GlobalVariables.levelNo " + GlobalVariables.levelNo + ", Time.timeScale " + Time.timeScale);
	}

	public GameObject Add(string name, bool active = true, GameObject parent = null, string tag = "Untagged", Vector3 at = default)
	{
		var o = new GameObject(name) { tag = tag };
		o.SetActive(active);
		o.transform.position = at;
		if (parent != null)
			o.transform.SetParent(parent.transform);
		objects.Add(o);
		return o;
	}

	// Adds a component as the scene holds it: its textures are blank placeholders named after their fields.
	public static T Attach<T>(GameObject o) where T : Component, new()
	{
		var component = o.AddComponent<T>();
		foreach (var field in typeof(T).GetFields())
			if (field.FieldType == typeof(Texture2D))
				field.SetValue(component, new Texture2D { name = field.Name });
		return component;
	}

	public void Menu()
	{
		var menu = Add("Menu");
		var gui = Attach<Menu_GUI>(menu);
		Attach<AudioSource>(menu);
		gui.soundText = Attach<Text>(Add("SoundText"));
		gui.audioBg = Add("AudioBg");
		gui.menuObj = Add("MenuPanel");
		gui.loadingObj = Add("Loading", false);
		gui.exitDialog = Add("ExitDialog", false);
		gui.ad = Attach<GoogleMobileAdsDemoScript>(Add("Ads"));
	}

	public void Level()
	{
		var ui = Attach<Pause_Scene>(Add("GameUI"));
		ui.pauseScene = Add("PausePanel", false);
		ui.compScene = Add("CompletePanel", false);
		ui.levelMenu = Add("LevelMenu");
		ui.gunView = Add("GunView");
		ui.levelFailed = Add("FailedPanel", false);
		ui.loadingObj = Add("Loading", false);
		ui.levelText = Attach<Text>(Add("LevelText"));
		var levels = Add("Levels");
		// Six children, Level1 to Level6, all inactive under an active Levels object.
		Attach<LevelControllerScript>(levels).levels = Enumerable.Range(1, 6).Select(i => Add("Level" + i, false, levels)).ToArray();
		var player = Add("Player");

		// The exit is 100 units along x; at speed 20 and 0.1 s per frame that is 2 units a frame,
		// about 50 frames.
		var heli = Attach<HeliAIReturn>(Add("Heli", at: new Vector3(0, 20, 0)));
		heli.target = Add("HeliExit", at: new Vector3(100, 20, 0)).transform;
		heli.maxMovementSpeed = 20;

		// Descends from y 30 toward a landing point at z 10, with the player left at the origin.
		var parachutist = Add("Parachutist", at: new Vector3(0, 30, 10));
		Add("Chute", parent: parachutist);
		Attach<MeshRenderer>(parachutist);
		Attach<Animation>(parachutist);
		var descent = Attach<ParachuteMovement>(parachutist);
		descent.target = Add("LandingPoint", at: new Vector3(0, 0, 10)).transform;
		descent.player = player;
		descent.maxMovementSpeed = 20;
		descent.bottomPoint = 2;

		var parachuteUp = Add("ParachuteUp", at: new Vector3(5, 0, 5));
		Attach<MeshRenderer>(parachuteUp);
		var rise = Attach<ParachuteUPMovement>(parachuteUp);
		rise.target = Add("Pickup", at: new Vector3(5, 40, 5)).transform;
		rise.maxMovementSpeed = 15;
		rise.bottomPoint = 10;
	}

	public void Selection()
	{
		var selection = Add("LevelSelection");
		var script = Attach<Level_Selection_Script>(selection);
		Attach<AudioSource>(selection);
		script.audioBg = Add("AudioBg");
		script.herdle = Add("Herdle");
		// The names and tags pair by index, for example "Tank1" with "tank1".
		string[] names = { "Player", "Tank1", "Tank2", "Bullet", "Body", "Heli" };
		string[] tags = { "Player", "tank1", "tank2", "Bullet", "body", "heli" };
		for (int i = 0; i < names.Length; i++)
			Add(names[i], parent: script.herdle, tag: tags[i]);
	}

	public void EndScreen<T>(string name) where T : Component, new()
	{
		var screen = Add(name);
		Attach<T>(screen);
		Attach<AudioSource>(screen);
	}
}
