// The host: starts at level 0 (or the named one), reads commands from standard input, one a line,
// until the input ends or the game quits, and prints the state for `show`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	public static void Main (string[] args)
	{
		// Invariant culture makes float parsing and the F1 and F2 output in Show use a dot
		// whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Levels.Register();
		// The first argument names the starting level; without one the game starts at Loader.
		Host.Start(args.Length > 0 ? args[0] : "Loader");
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			// Blank lines are skipped, so Run always gets at least one token.
			string res = line.Trim().Length > 0 ? Run(line) : "";
			if (res.Length > 0) Console.WriteLine(res);
		}
	}

	/// <summary>
	/// Runs one command; answers what it prints (empty for most).
	/// </summary>
	public static string Run (string line)
	{
		// RemoveEmptyEntries lets commands use several spaces; a missing argument throws
		// IndexOutOfRangeException, and a bad number throws FormatException.
		string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (a[0]) {
		case "frames": Host.Frames(int.Parse(a[1])); break;
		// A frame is 0.02 s, so "seconds 1.5" runs 75 frames.
		case "seconds": Host.Frames((int)Math.Round(float.Parse(a[1], CultureInfo.InvariantCulture) / 0.02f)); break;
		// The key name must match a KeyCode member exactly, for example Escape.
		case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); break;
		case "press": Host.Button(a[1], true); break;
		case "release": Host.Button(a[1], false); break;
		case "axis": Host.Axis(a[1], float.Parse(a[2], CultureInfo.InvariantCulture)); break;
		case "touch":
			Vector2 p = new Vector2(float.Parse(a[1], CultureInfo.InvariantCulture), float.Parse(a[2], CultureInfo.InvariantCulture));
			UICamera.currentTouch.pos = p;
			UICamera ui = (UICamera)Object.FindObjectOfType(typeof(UICamera));
			// Only the touch position and the world point of the last hit are set; the command
			// itself sends no event.
			UICamera.lastHit.point = ui.camera.ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
			break;
		case "send":
			GameObject g = Find(a[1]);
			if (g == null) return "no active object " + a[1];
			// With a fourth token the message gets one argument parsed by Arg; any tokens after it
			// are ignored.
			if (a.Length > 3) g.SendMessage(a[2], Arg(a[3]));
			else g.SendMessage(a[2]);
			break;
		case "show": return Show();
		default: return "unknown command " + a[0];
		}
		return "";
	}

	/// <summary>
	/// Tried in order: "true" gives a bool, "3,4" gives Vector2(3, 4), and anything else is parsed
	/// as a float, so "2" gives 2f.
	/// </summary>
	static object Arg (string s)
	{
		bool b;
		if (bool.TryParse(s, out b)) return b;
		string[] xy = s.Split(',');
		if (xy.Length == 2) return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Several objects share a name (every enemy has a "pod"), and the first one found is returned.
	/// </summary>
	static GameObject Find (string name)
	{
		foreach (Transform t in Object.FindObjectsOfType(typeof(Transform)))
			if (t.name == name) return t.gameObject;
		return null;
	}

	/// <summary>
	/// Groups the found components by runtime type name in sorted order, giving for example
	/// "Fish:2,Saucer:1".
	/// </summary>
	static string Count<T> (Func<T, bool> which = null) where T : Component
	{
		return string.Join(",", Object.FindObjectsOfType(typeof(T)).Cast<T>().Where(o => which == null || which(o))
			.GroupBy(o => o.GetType().Name).OrderBy(k => k.Key).Select(k => k.Key + ":" + k.Count()));
	}

	public static string Show ()
	{
		string s = string.Format("level={0} t={1:F2} scale={2}", Application.loadedLevelName, Time.time, Time.timeScale);
		BackBone bb = BackBone.instance;
		if (Application.loadedLevelName == "Start") {
			start_gameeee sg = (start_gameeee)Object.FindObjectOfType(typeof(start_gameeee));
			s += string.Format(" progress={0}/{1:F2} start={2}", sg.startProgress.gameObject.activeInHierarchy ? "shown" : "hidden",
				sg.startProgress.sliderValue, sg.startButton.activeInHierarchy && sg.tab.activeInHierarchy);
		}
		// The Loader and Start levels have no BackBone, so only the level line (and on Start the
		// progress) is shown there.
		if (bb == null) return s;
		PlayerShip ps = bb.ship.GetComponent<PlayerShip>();
		PlayerSecWp sec = ps.secWp;
		TilerManager tm = bb.buildings.GetComponent<TilerManager>();
		inapp shop = bb.inapp_menu;
		GameObject[] panels = { bb.mainMenu, bb.pauseMenu, bb.hud, bb.stats_menu, bb.lives_menu, bb.inapp, shop.Main_panel, shop.power_up_panel,
			shop.weapons_panel, bb.setting_panel, bb.exit_menu, bb.fly_again_butt, bb.continue_butt };
		sound_controller snd = (sound_controller)Object.FindObjectOfType(typeof(sound_controller));
		PlayGamesPlatform pg = PlayGamesPlatform.Instance;
		s += string.Format(" points={0} coins={1} lives={2} over={3}", bb.points, bb.coins, bb.lives, bb.gameOver);
		s += " labels=" + string.Join("/", new UILabel[] { bb.pointsLabel, bb.coins_label, bb.livesLabel, bb.gameOverLabel, ps.wpDtLabel }.Select(l => l.text));
		s += string.Format(" ship={0:F1},{1:F1} control={2} weapon={3} wpDt={4:F1} pulses={5} missiles={6} shield={7} invisible={8} speed={9}",
			ps.transform.position.x, ps.transform.position.y, ps.canControl, (PlayerShip.WeaponType)ps.wp.IndexOf(ps.curWp), ps.wpDt,
			sec.nPulses, sec.nMis, ps.shield_on, ps.invisible_on, tm.normalSpeed);
		s += " panels=" + string.Join(",", panels.Concat(new GameObject[] { snd.music_slice_off, snd.sound_slice_off })
			.Where(g => g.activeInHierarchy).Select(g => g.name));
		s += " enemies=" + Count<MonoBehaviour>(o => o is EnemyAbs || o is LaserHover);
		s += " shots=" + Count<MonoBehaviour>(o => o is Projectile || o is Bomb);
		s += string.Format(" collect={0} stars={1} effects={2}", Object.FindObjectsOfType(typeof(Collectable)).Length,
			Object.FindObjectsOfType(typeof(Star)).Length, Object.FindObjectsOfType(typeof(ParticleDisableAfter)).Length);
		// The ad counts come from the stub ad classes, and board shows one reported leaderboard
		// score, or "-" when none has been reported.
		s += string.Format(" prefs={0}/{1}/{2} board={3} ads={4}/{5}", PlayerPrefs.GetFloat("Highscore"), PlayerPrefs.GetFloat("Most_coins"),
			PlayerPrefs.GetInt("Lives"), pg != null && pg.scores.Count > 0 ? pg.scores.Values.Last().ToString() : "-",
			InterstitialAd.shown, AppLovin.shown);
		return s;
	}
}
