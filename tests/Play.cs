/*
 * Base class for every test class. Its static constructor points HOME at a temp folder, fixes the
 * invariant culture and registers the levels, once for the run. The helpers start a level with
 * PlayerPrefs wiped, feed text commands to Program.Run, and parse Program.Show's key=value line
 * into values that tests compare as strings. Fly, Spawn, Gen and Enemy are shared shortcuts to a
 * flying game and to pooled enemy copies.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the example's levels with its own commands and reads its show line.
/// </summary>
public abstract class Play
{
	static Play ()
	{
		string home = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "spaceshooter-tests");
		System.IO.Directory.CreateDirectory(home);
		System.Environment.SetEnvironmentVariable("HOME", home);
		// The invariant culture keeps shown numbers such as 87.9 in dot form on every machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Levels.Register();
	}

	/// <summary>
	/// CurrentCulture is per thread, so it is set again for each test instance.
	/// </summary>
	protected Play () { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

	protected static void Start (string level)
	{
		PlayerPrefs.DeleteAll();
		Host.Start(level);
	}

	protected static void Run (params string[] commands)
	{
		// Program.Run returns an empty string on success, so any other text fails the test and
		// shows that text.
		foreach (string c in commands) Assert.Equal("", Program.Run(c));
	}

	protected static Dictionary<string, string> Show ()
	{
		// Each key is a word before =, and its value runs lazily up to the next space-word-= or
		// the end of the line. Values may therefore contain spaces: a=1 2 b=x gives a as 1 2 and b
		// as x. A repeated key makes ToDictionary throw.
		return Regex.Matches(Program.Show(), @"(\w+)=(.*?)(?= \w+=|$)").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
	}

	protected static string Get (string key) { return Show()[key]; }

	/// <summary>
	/// An empty panels value yields a list with one empty entry.
	/// </summary>
	protected static List<string> Panels () { return Get("panels").Split(',').ToList(); }

	protected static BackBone Bb { get { return BackBone.instance; } }
	protected static PlayerShip Ship { get { return Bb.ship.GetComponent<PlayerShip>(); } }

	/// <summary>
	/// Game_screen after Fly, with the waves stopped unless asked for.
	/// </summary>
	protected static void Fly (bool waves = false)
	{
		Start("Game_screen");
		// With waves off, the level spawns no enemies on its own, so each test controls every
		// enemy.
		if (!waves) {
			((RandomEG)Object.FindObjectOfType(typeof(RandomEG))).enabled = false;
			((FreqEG)Object.FindObjectOfType(typeof(FreqEG))).enabled = false;
		}
		Run("frames 2", "send BackBone Fly", "frames 2");
	}

	/// <summary>
	/// A copy from the pools, as the game spawns them.
	/// </summary>
	protected static GameObject Spawn (GameObject pref, Vector3 pos)
	{
		// The copy comes through the pools, so it may be a reused copy.
		return DepthSpawner.instance.Instantiate(pref, pos, Quaternion.identity);
	}
	protected static EnemyGen Gen<T> () where T : EnemyAbs
	{
		// Returns the first generator whose prefab carries a T, or null if there is none.
		return EnemyGenManager.instance.gen.Find(g => g.pref.GetComponent<T>() != null);
	}
	protected static GameObject Enemy<T> () where T : EnemyAbs { return Gen<T>().pref; }
}
