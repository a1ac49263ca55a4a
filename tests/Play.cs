using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in has one world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The example's game from a fresh start, driven by its own commands; keeps what it prints.
public class Play {
	public readonly List<string> lines = new List<string>();

	public Play() {
		Host.Reset();
		typeof(SoundManager).GetField("objSound", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		MainMenuUI.isgoogleAnalytics = false;
		Screen.sleepTimeout = 0;
		Host.Output = lines.Add;
		Game.Start();
	}

	// After the menu's first run, starts a level the way level selection does.
	public Play(int level) : this() {
		PlayerPrefs.SetInt("SelectedLevels", level);
		Application.LoadLevel("GamePlay");
		Do("wait 0.07");
	}

	public Play Do(params string[] commands) {
		foreach (string command in commands) {
			Game.Command(command);
		}
		return this;
	}

	public Play Shoot(string target) { return Do("aim " + target, "GamePlayUI FireBtn"); }

	public int Count(string text) { return lines.Count(l => l.Contains(text)); }

	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	public static GamePlayManager Manager { get { return Object.FindObjectOfType<GamePlayManager>(); } }

	public static GamePlayUI UI { get { return Object.FindObjectOfType<GamePlayUI>(); } }

	public static void SetHealth(float health) { typeof(GamePlayManager).GetField("playerHealth", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Manager, health); }
}
