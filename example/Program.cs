// The start: the host that plays Unity's part, building the scenes that Unity would load and running frames on commands.
using System;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Game scene, and delivers touches, keys, clicks and frames, one command a line.
/// </summary>
public static class Host {

	public static GameObject rider;
	public static Popwindows popup;
	static GameObject[] bikes;
	static Text target;

	static Host() {
		Application.levels = new[] { "MainMenu", "MadLevel", "Game" };
		Application.build = Build;
	}

	public static void Main() {
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine(Run(line));
		}
	}

	// Makes the Game scene; MainMenu and MadLevel are empty.
	public static void Build(string scene) {
		if (scene != "Game") {
			return;
		}
		GameObject window = new GameObject("Popwindows");
		window.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		popup = window.AddComponent<Popwindows>();
		popup.sound_touch = new AudioClip { name = "touch" };
		popup.clip = new AudioClip { name = "pickup" };
		popup.win = new AudioClip { name = "win" };
		popup.success = Panel("Success", "FinalScore");
		popup.fail = Panel("FAil", "Score");
		popup.pause = new GameObject("Pause").AddComponent<Canvas>();
		new GameObject("terrain");
		rider = new GameObject("Rider") { tag = "Player" };
		rider.AddComponent<Rigidbody>();
		GameController game = rider.AddComponent<GameController>();
		game.Player = rider.transform;
		game.playerPos = Objects("Spawn", 6).Select(g => g.transform).ToArray();
		for (int i = 0; i < 6; i++) {
			game.playerPos[i].position.x = 100 * i;
		}
		game.checkPoints = Objects("Checkpoint", 6);
		game.coins = new GameObject("coins").AddComponent<Text>();
		target = game.target = new GameObject("target").AddComponent<Text>();
		rider.AddComponent<GenrateCoins>().pointsTxt = new GameObject("points").AddComponent<Text>();
		// The rider starts on the terrain, as the physics reports on its first step.
		rider.SendMessage("OnCollisionEnter", new Collision());
		dogsactive choice = new GameObject("dogsactive").AddComponent<dogsactive>();
		bikes = choice.bikes = Objects("Bike", 3);
		choice.Cams = Objects("Cam", 3);
	}

	static GameObject[] Objects(string name, int count) {
		return Enumerable.Range(0, count).Select(i => new GameObject(name + " " + i)).ToArray();
	}

	// A canvas with its Panel, and the panel's score Text.
	static Canvas Panel(string name, string score) {
		GameObject canvas = new GameObject(name), panel = new GameObject("Panel");
		panel.transform.parent = canvas.transform;
		new GameObject(score).AddComponent<Text>().transform.parent = panel.transform;
		return canvas.AddComponent<Canvas>();
	}

	// The rider touches a new object with that tag.
	static void Touch(string tag) {
		rider.SendMessage("OnTriggerEnter", new GameObject(tag) { tag = tag }.AddComponent<Collider>());
	}

	// One command, then its frames of 0.1 s; gives the status line.
	public static string Run(string line) {
		string[] words = line.Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1] : "";
		int frames = 1;
		switch (words[0]) {
			case "bike": gameplay.count = int.Parse(arg); break;
			case "level": MadLevel.LoadLevelByName(arg); break;
			case "flag": Touch("Flag"); break;
			case "coin": Touch("Coins"); break;
			case "water": Touch("Water"); break;
			case "air": rider.SendMessage("OnCollisionExit", new Collision()); break;
			case "land": rider.SendMessage("OnCollisionEnter", new Collision()); break;
			case "escape": Input.heldKey = KeyCode.Escape; break;
			case "click": popup.gameObject.SendMessage(arg, null); break;
			case "wait": frames = (int)Math.Round(double.Parse(arg) * 10); break;
			case "iphone": Application.platform = RuntimePlatform.IPhonePlayer; break;
			default: return "unknown command: " + line;
		}
		for (int i = 0; i < frames; i++) {
			MonoBehaviour.RunFrame(0.1f);
		}
		string status = Application.levels[Application.loadedLevel] + " | score " + PlayerPrefs.GetInt("TotalScore") + " | time " + Time.timeScale;
		if (status.StartsWith("Game")) {
			Canvas[] panels = { popup.success, popup.fail, popup.pause };
			status += " | flags " + target.text + " | panels " + string.Join(",", panels.Where(p => p.enabled).Select(p => p.gameObject.name))
				+ " | bike " + Array.FindIndex(bikes, b => GameObject.Find(b.name) != null);
		}
		return status;
	}
}
