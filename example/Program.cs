// Plays Unity's part: builds each scene that the game loads by name, as its scene files would, runs the
// stand-in engine's frames and reads a player's commands, one a line. After each command it prints what
// a player would see change on the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Invector.vCharacterController;
using Invector.vShooter;
using Tapdaq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// The last snapshot Show printed, keyed by object path and component. Show prints only entries
	/// that differ from it, and Build resets it, so a freshly built scene is not printed in full.
	/// </summary>
	static Dictionary<string, string> shown;

	public static void Main()
	{
		Start();
		Play(Console.In);
	}

	public static void Start()
	{
		// Must be set before the first load, because Engine.Load hands every scene name to this
		// callback to create the scene's objects.
		Engine.build = Build;
		// Marks the interstitial tag as ready. Showing it removes the tag, so it shows once until
		// loaded again.
		AdManager.LoadInterstitial("staticAd");
		Command(new[] { "load", "Main" });
		Show();
	}

	public static void Play(TextReader input)
	{
		// Reads until the input ends. A failing command prints one "cannot" line and the run goes
		// on, and Show runs after every line, whether the command failed or not.
		for (string line; (line = input.ReadLine()) != null;)
		{
			// Dropping empty entries turns a blank line into an empty array, which the null case
			// ignores.
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				Command(words);
			}
			catch (Exception e)
			{
				Console.WriteLine("cannot " + line + ": " + e.Message);
			}
			Show();
		}
	}

	static void Command(string[] words)
	{
		switch (words.FirstOrDefault())
		{
			case null:
				break;
			case "load":
				Engine.Load(words[1]);
				// One frame after loading lets the new scene's scripts run Awake and Start before
				// the changes are shown.
				Engine.Frame();
				break;
			case "wait":
				// Seconds become whole frames at the fixed step: "wait 3.1" gives Round(3.1 /
				// 0.02) = 155 frames, "wait 0.06" gives 3, and zero or negative seconds run none.
				for (int frames = (int)Math.Round(float.Parse(words[1]) / Time.deltaTime); frames > 0; frames--) Engine.Frame();
				break;
			case "enter":
				// A frame runs first. Then every MonoBehaviour on the named object gets
				// OnTriggerEnter with the Player's Collider, enabled or not.
				Engine.Frame();
				var player = Find("Player").GetComponent<Collider>();
				foreach (var script in Find(words[1]).components.OfType<MonoBehaviour>()) Engine.Call(script, "OnTriggerEnter", player);
				break;
			case "destroy":
				UnityEngine.Object.Destroy(Find(words[1]));
				// Destroyed objects drop out of Look, and Show prints nothing for keys that
				// vanish, so this line is the only sign of the removal.
				Console.WriteLine(words[1] + ": destroyed");
				break;
			default:
				// Any other first word names a method and the rest must be integers: "SelectLevel
				// 3" passes 3, and a non-number throws, which Play reports.
				var args = words.Skip(1).Select(w => (object)int.Parse(w)).ToArray();
				// Only scripts on active objects that have a public method of that name answer,
				// and each of them is called, disabled ones included.
				var scripts = Engine.Scripts().Where(s => s.GetType().GetMethod(words[0]) != null).ToList();
				if (scripts.Count == 0) Console.WriteLine("nothing answers " + words[0]);
				foreach (var s in scripts) Engine.Call(s, words[0], args);
				break;
		}
	}

	/// <summary>
	/// Only active objects are found, so a hidden or destroyed name throws and the command is
	/// reported as failed.
	/// </summary>
	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("nothing named " + name + " is shown");

	static Dictionary<string, string> Look()
	{
		// Keys are the object's path for shown or hidden, the path plus " rotation", and the path
		// plus the component's type name. Components with nothing visible map to null and are
		// never printed.
		var seen = new Dictionary<string, string>();
		foreach (var o in Engine.objects)
		{
			string path = Path(o.transform);
			seen[path] = o.activeSelf ? "shown" : "hidden";
			seen[path + " rotation"] = o.transform.rotation.ToString();
			foreach (var c in o.components)
			{
				// The UI cases come before Behaviour because they are Behaviours too. A second
				// component of one type on the same object, or a second object with the same path,
				// overwrites the earlier entry.
				seen[path + " " + c.GetType().Name] = c switch
				{
					Text t => $"\"{t.text}\" {t.color}",
					Image i => i.color.ToString(),
					Button b => b.interactable ? "interactable" : "not interactable",
					Slider s => s.value.ToString("0.##"),
					CanvasGroup g => "alpha " + g.alpha.ToString("0.##"),
					Behaviour b => b.enabled ? "enabled" : "disabled",
					_ => null
				};
			}
		}
		return seen;
	}

	static void Show()
	{
		var seen = Look();
		// Prints new or changed non-null entries; keys that disappeared print nothing.
		foreach (var pair in seen.Where(p => p.Value != null && (!shown.TryGetValue(p.Key, out var was) || was != p.Value))) Console.WriteLine(pair.Key + ": " + pair.Value);
		shown = seen;
	}

	/// <summary>
	/// Builds the slash path from the root down, for example Levels/Level1/Ring3.
	/// </summary>
	static string Path(Transform t) => t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;

	static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		var o = new GameObject(name);
		o.transform.SetParent(parent);
		o.SetActive(active);
		return o;
	}

	static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	// Each scene holds what its scene file would: the objects, components and field values that the scripts use.
	static void Build(string scene)
	{
		if (scene == "Main")
		{
			var menu = Add<MainMenu>("MainMenu");
			menu.gameObject.AddComponent<AudioSource>();
			menu.gameObject.AddComponent<Banner>();
			menu.gameObject.AddComponent<CrossPromotion>();
			menu.LoadingDailog = Make("LoadingDialog", null, false).transform;
			menu.loadingSlider = Add<Slider>("LoadingSlider", menu.LoadingDailog);
		}
		else if (scene == "LevelSelection")
		{
			var select = Add<LevelSelection>("LevelSelection");
			select.gameObject.AddComponent<AudioSource>();
			// Panel1 starts shown and Panel2 hidden. i / 5 puts levels 1 to 5 on Panel1 and levels
			// 6 to 10 on Panel2.
			select.pannel = new[] { Make("Panel1"), Make("Panel2", null, false) };
			select.levels = new Transform[10];
			for (int i = 0; i < 10; i++)
			{
				var button = Add<Button>("Level" + (i + 1), select.pannel[i / 5].transform);
				button.interactable = false;
				Add<Text>("Text", button.transform).text = (i + 1).ToString();
				select.levels[i] = button.transform;
			}
			select.leftButton = Add<Button>("LeftButton").gameObject;
			select.leftButton.GetComponent<Button>().interactable = false;
			select.rightButton = Add<Button>("RightButton").gameObject;
			select.freeKillButton = Add<Button>("FreeKillButton");
			select.freeKillButton.interactable = false;
			select.freeKillButton.gameObject.AddComponent<Image>();
			select.LoadingDailog = Make("LoadingDialog", null, false).transform;
			select.loadingBar = Add<Slider>("LoadingBar", select.LoadingDailog);
			select.canves = Make("Canvas", null, false);
		}
		else if (scene == "GamePlay")
		{
			var game = Add<GameManager>("GameManager");
			game.gameObject.AddComponent<Timer>().timerText = Add<Text>("TimerText");
			Panels(game.gameObject.AddComponent<UIManager1>());
			game.gameObject.AddComponent<AudioSource>();
			game.player = Player();
			game.player.gameObject.AddComponent<vShooterMeleeInput>();
			game.player.gameObject.AddComponent<EnableDisableComponents>().player = game.player.gameObject;
			game.player.gameObject.AddComponent<Animator>();
			game.player.gameObject.AddComponent<MagicScript>().magicEffect = Make("MagicEffect", game.player, false);
			game.mainCam = Add<Camera>("MainCam");
			game.mainCam.enabled = false;
			game.mainCam.gameObject.AddComponent<AudioSource>();
			Make("CameraRig", game.mainCam.transform);
			Add<AudioSource>("RescueMusic", game.mainCam.transform).enabled = false;
			game.instructionText = Add<Text>("Instruction");
			game.initialInstruction = game.instructionText.gameObject;
			game.initialInstruction.AddComponent<AudioSource>();
			game.controlles = Make("Controls", null, false);
			game.webBulletButton = Make("WebBulletButton");
			Add<CanvasGroup>("Fader").gameObject.AddComponent<Fader>();
			game.levels = Make("Levels").transform;
			// Ten hidden levels under Levels, each 60 seconds long. Level 2 holds the rescue,
			// level 3 the robbers, and every other level a row of rings.
			for (int i = 1; i <= 10; i++)
			{
				var stats = Add<LevelStats>("Level" + i, game.levels, false);
				stats.levelTime = 60;
				stats.animeInvokeTime = 2;
				stats.playerPos = Make("PlayerStart", stats.transform).transform;
				stats.animationObject = Make("Intro", stats.transform);
				stats.levelInstruction = i == 2 ? "Carry the injured girl to the doctor" : i == 3 ? "Kill the robbers" : "Fly through the rings";
				stats.levelObjectives = i == 2 ? Rescue(stats.transform, game.player) : i == 3 ? Robbers(stats.transform) : RingRow(stats.transform);
			}
		}
		else if (scene == "FreeKillMode")
		{
			var manager = Add<FreeKillManager>("FreeKillManager");
			Panels(manager.gameObject.AddComponent<UIManager1>());
			manager.player = Player();
			manager.spawnPoints = Make("SpawnPoints").transform;
			for (int k = 0; k < 3; k++)
			{
				var point = Make("Spawn" + k, manager.spawnPoints).transform;
				// Spawn points stand at x = -10, 0 and 10, 20 units ahead, each turned half a turn
				// about the vertical axis by the quaternion (0, 1, 0, 0).
				point.position = new Vector3(k * 10 - 10, 0, 20);
				point.rotation = new Quaternion(0, 1, 0, 0);
			}
			manager.enemySpawn = new[] { Prefab("Zombie"), Prefab("Robber") };
		}
		// Snapshots the built scene so that only what its scripts change afterwards is printed.
		shown = Look();
	}

	static void Panels(UIManager1 ui)
	{
		ui.winPanel = Make("WinPanel", null, false);
		ui.losePanel = Make("LosePanel", null, false);
	}

	static Transform Player()
	{
		var player = Make("Player");
		player.tag = "Player";
		player.AddComponent<Collider>();
		player.AddComponent<vThirdPersonController>().currentHealth = 100;
		Add<ArrowLookAt>("Arrow", player.transform);
		return player.transform;
	}

	static GameObject Prefab(string name)
	{
		var prefab = Make(name);
		prefab.AddComponent<Collider>();
		// Taken out of the scene list so it is never found, run or shown, while Instantiate can
		// still copy it.
		Engine.objects.Remove(prefab);
		return prefab;
	}

	static GameObject[] RingRow(Transform level)
	{
		var rings = new GameObject[3];
		for (int k = 0; k < 3; k++)
		{
			var ring = Add<Rings>("Ring" + (k + 1), level, false);
			ring.ringSound = new AudioClip { name = "ring" };
			// The rings stand at x = 5, 10 and 15, 10 units ahead.
			ring.transform.position = new Vector3(k * 5 + 5, 0, 10);
			rings[k] = ring.gameObject;
		}
		return rings;
	}

	static GameObject[] Rescue(Transform level, Transform player)
	{
		var girl = Add<InjurePickUp>("InjuredGirl", level, false);
		girl.gameObject.tag = "pickUp";
		girl.transform.position = new Vector3(-10, 0, 5);
		girl.injuredGroundGirl = Make("GroundGirl", level);
		// The carried girl hangs under the Player, hidden at first. The drop point below shares
		// this same object.
		girl.injuredShoulderGirl = Make("ShoulderGirl", player, false);
		var drop = Add<InjurePickUp>("DropPoint", level, false);
		drop.gameObject.tag = "dropPoint";
		drop.transform.position = new Vector3(10, 0, -5);
		drop.injuredShoulderGirl = girl.injuredShoulderGirl;
		var gift = drop.gameObject.AddComponent<GiftGrabShow>();
		gift.gift = Make("Gift", level, false);
		gift.guy = Make("Doctor", level);
		gift.guy.AddComponent<Animator>();
		return new[] { girl.gameObject, drop.gameObject };
	}

	static GameObject[] Robbers(Transform level)
	{
		// The robbers' group starts hidden along with its level; its two children are what the
		// destroy commands remove.
		var robbers = Make("Robbers", level, false);
		robbers.transform.position = new Vector3(0, 5, 30);
		Make("Robber1", robbers.transform);
		Make("Robber2", robbers.transform);
		return new[] { robbers };
	}
}
