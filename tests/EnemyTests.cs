/*
 * Exercises enemy waves, enemy kinds, damage, coins, pooling and scrolling scenery. Each test
 * starts a level through Play, steps it with text commands and asserts on live objects and on keys
 * of the show line. Most tests call Fly with waves off, so the random and frequency generators
 * stay disabled. In those tests enemies appear only when a test schedules a bout with Wave or
 * takes a copy from the DepthSpawner pools. Pooled copies are reached through
 * DepthSpawner.instance.dictPref, keyed by prefab name, and Active narrows a pool to the copies
 * currently live in the hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Waves, enemy kinds, damage, coins, pools and scenery.
/// </summary>
public class EnemyTests : Play
{
	/// <summary>
	/// Schedules the generator's bout prefab from now on, as RandomEG and FreqEG do.
	/// </summary>
	static void Wave (EnemyGen gen)
	{
		// Only the generator's first bout prefab is used. The new bout's window starts now and
		// keeps the prefab's own length b.dt.d, so a prefab window of, say, 0..4 becomes
		// Time.time..Time.time+4.
		Bout b = ((GameObject)Object.Instantiate(gen.boutPrefs[0])).GetComponent<Bout>();
		b.dt = new Range(Time.time, Time.time + b.dt.d);
		b.RandomSettings();
		// Parenting under the generator and adding the bout to gen.bout put it where the later
		// assertions over gen.bout and the bout's children look for it.
		b.transform.parent = gen.transform;
		gen.bout.Add(b);
	}

	static List<GameObject> Active (GameObject pref)
	{
		// Pools keep inactive copies in their lists, so only copies that are activeInHierarchy
		// count as spawned.
		return DepthSpawner.instance.dictPref[pref.name].lg.FindAll(g => g.activeInHierarchy);
	}

	[Fact]
	public void WavesSpawnEveryKindWithinAMinute ()
	{
		// Waves stay on here, and the shield is forced on so that contact with enemies does not
		// take lives during the sixty one-second steps.
		Fly(true);
		Ship.shield_on = true;
		HashSet<string> seen = new HashSet<string>();
		for (int i = 0; i < 60; i++) {
			Run("seconds 1");
			// Class names are collected after every second, so a kind only needs to be alive at
			// one sampled moment to count toward the eight expected.
			foreach (EnemyAbs e in Object.FindObjectsOfType(typeof(EnemyAbs))) seen.Add(e.GetType().Name);
		}
		Assert.Equal(8, seen.Count);
		// By the end, every generator must also have scheduled at least one bout.
		Assert.All(EnemyGenManager.instance.gen, g => Assert.NotEmpty(g.bout));
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void RandomEGWidensItsWindowUntilABoutFitsUpToMaxDt ()
	{
		Start("Game_screen");
		RandomEG reg = (RandomEG)Object.FindObjectOfType(typeof(RandomEG));
		((FreqEG)Object.FindObjectOfType(typeof(FreqEG))).enabled = false;
		// With FreqEG off and a linear difficulty curve from 0 to 45, every scheduled bout must
		// have a difficulty of at most 3 at its own start time. At least one bout must also start
		// more than a second from now, rather than every bout starting at once.
		reg.diff = AnimationCurve.Linear(0, 0, 1, 45);
		Run("frames 2");
		List<Bout> bouts = EnemyGenManager.instance.gen.SelectMany(g => g.bout).ToList();
		Assert.NotEmpty(bouts);
		Assert.All(bouts, b => Assert.True(b.GetDiff(b.dt.v0, b.GetComponentInParent<EnemyGen>().pref.GetComponent<EnemyAbs>()) <= 3));
		Assert.Contains(bouts, b => b.dt.v0 > Time.time + 1);

		// A fresh level with the curve flattened to 0..1. After Fly and two seconds, the first
		// four generators must have scheduled nothing.
		Start("Game_screen");
		reg = (RandomEG)Object.FindObjectOfType(typeof(RandomEG));
		reg.diff = AnimationCurve.Linear(0, 0, 1, 1);
		Run("frames 2", "send BackBone Fly", "seconds 2");
		Assert.Empty(EnemyGenManager.instance.gen.Take(4).SelectMany(g => g.bout));
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void BoutDifficultyCountsLiveAndComingEnemies ()
	{
		Fly();
		EnemyGen fishGen = Gen<Fish>(), bigGen = Gen<BigHover>();
		EnemyAbs fish = fishGen.pref.GetComponent<EnemyAbs>(), big = bigGen.pref.GetComponent<EnemyAbs>();
		RateBout rate = fishGen.boutPrefs[0].GetComponent<RateBout>();
		// The RateBout prefab already reports a difficulty of 6 for a fish at time 0. The same 6
		// is expected again once the live bout has spawned one child, so enemies still to come and
		// enemies alive count alike.
		Assert.Equal(6, rate.GetDiff(0, fish));
		Wave(fishGen);
		Wave(bigGen);
		RateBout rb = (RateBout)fishGen.bout[0];
		PrimaryBout pb = (PrimaryBout)bigGen.bout[0];
		Assert.Equal(3, pb.GetDiff(Time.time, big));
		Run("frames 2");
		Assert.Equal(1, rb.transform.childCount);
		Assert.Equal(6, rb.GetDiff(Time.time, fish));
		Assert.Equal(3, pb.GetDiff(Time.time, big));
		// A 100-damage hit kills the big hover. A second later the primary bout's difficulty has
		// fallen from 3 to 0.
		pb.GetComponentInChildren<EnemyAbs>().SendMessage("Hit", new HitInfo(100));
		Run("seconds 1");
		Assert.Equal(0, pb.GetDiff(Time.time, big));
	}

	/// <summary>
	/// Each row gives the enemy class, the only shot type its wave may fire (empty for none), and
	/// the seconds to wait until every copy has left.
	/// </summary>
	[Theory]
	[InlineData(typeof(Fish), "Bullet", 12)]
	[InlineData(typeof(FishPO), "", 12)]
	[InlineData(typeof(Saucer), "Bomb", 12)]
	[InlineData(typeof(SaucerPO), "", 12)]
	[InlineData(typeof(BigHover), "Bomb", 30)]
	[InlineData(typeof(SmallHover), "Bullet", 30)]
	[InlineData(typeof(Container), "", 25)]
	[InlineData(typeof(FlipPlane), "Bomb", 20)]
	public void EachEnemyKindMovesFiresAndLeaves (Type kind, string shot, float leave)
	{
		Fly();
		// Invisibility keeps the ship from being hit, so the enemies can fly their whole path.
		Ship.invisible_on = true;
		EnemyGen gen = EnemyGenManager.instance.gen.Find(g => g.pref.GetComponent(kind) != null);
		// The second round reuses the first one's pooled copies.
		for (int round = 0; round < 2; round++) {
			DepthSpawner.instance.dictPref[gen.pref.name].ilg = 0;
			Wave(gen);
			Run("frames 3");
			// Both rounds keep the first live copy, so the movement and parent checks below follow
			// one pooled object.
			List<GameObject> live = Active(gen.pref);
			Assert.NotEmpty(live);
			Vector3 p0 = live[0].transform.position;
			HashSet<string> shots = new HashSet<string>();
			for (int i = 0; i < 8; i++) {
				Run("seconds 0.5");
				// The shots key is read as comma-separated type:count pairs, and only the type is
				// kept. An empty key yields one empty entry, which is removed below.
				foreach (string s in Get("shots").Split(',')) shots.Add(s.Split(':')[0]);
			}
			Assert.NotEqual(p0, live[0].transform.position);
			shots.Remove("");
			// Across the four sampled seconds, exactly the row's shot type must have appeared, or
			// nothing when the row's shot is empty.
			Assert.Equal(shot == "" ? new string[0] : new[] { shot }, shots);
			Run("seconds " + leave);
			Assert.Empty(Active(gen.pref));
			// After leaving, the copy sits under the DepthSpawner again, which is where pooled
			// copies are parked.
			Assert.Equal(DepthSpawner.instance.transform, live[0].transform.parent);
		}
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void SaucerSpreadsItsBombsAlongItsPath ()
	{
		Fly();
		Ship.invisible_on = true;
		GameObject g = DepthSpawner.instance.Instantiate(Enemy<Saucer>(), false);
		// With nob pinned to the range 3..3, the saucer must drop exactly three bombs, each more
		// than ten frames after the last.
		g.GetComponent<Saucer>().nob = new Range(3, 3);
		g.SetActive(true);
		GameObject bomb = Manager.instance.getProjPref(Manager.ProjectileType.Bomb, 0);
		List<int> fired = new List<int>();
		// The frame index is recorded whenever the count of live bombs rises, until the saucer
		// deactivates. A falling count from bombs expiring is not treated as a shot.
		for (int i = 0, n = 0; g.activeSelf; i++) {
			Run("frames 1");
			int m = Active(bomb).Count;
			if (m > n) fired.Add(i);
			n = m;
		}
		Assert.Equal(3, fired.Count);
		Assert.True(fired[1] - fired[0] > 10 && fired[2] - fired[1] > 10);
	}

	[Fact]
	public void SaucerFormationRowsSwingInOppositePhase ()
	{
		Fly();
		EnemyGen gen = Gen<SaucerPO>();
		Wave(gen);
		Run("frames 3");
		// Child 0 and child n are compared, with n read from the SaucerPOBout.
		Transform a = gen.bout[0].transform.GetChild(0), b = gen.bout[0].transform.GetChild(((SaucerPOBout)gen.bout[0]).n);
		float ya = a.position.y, yb = b.position.y;
		Run("seconds 0.3");
		Assert.NotEqual(ya, a.position.y);
		// The two children must move by equal amounts in opposite vertical directions, to two
		// decimal places.
		Assert.Equal(ya - a.position.y, b.position.y - yb, 2);
	}

	[Fact]
	public void LaserHoverTurnsFiresItsBeamAndShields ()
	{
		Fly();
		LaserHover lh = (LaserHover)Object.FindObjectOfType(typeof(LaserHover));
		Vector3 p0 = lh.transform.position;
		bool beam = false, shield = false;
		// Over 600 frames, the hover must face within 5 degrees of world +X whenever its pod
		// object is active. The pod and the shield must each be seen active at least once.
		for (int i = 0; i < 600; i++) {
			Run("frames 1");
			if (lh.pod.gameObject.activeSelf) {
				beam = true;
				Assert.True(Vector3.Angle(lh.transform.forward, Vector3.right) <= 5);
			}
			shield |= lh.shield.activeSelf;
		}
		Assert.True(beam && shield);
		Assert.NotEqual(p0, lh.transform.position);
	}

	[Fact]
	public void HitsDamageSwapMeshesAndKillForPointsExplosionsAndCoins ()
	{
		Fly();
		Saucer s = Spawn(Enemy<Saucer>(), Vector3.zero).GetComponent<Saucer>();
		s.speed = 0.001f;
		Mesh m0 = s.deformMF.sharedMesh;
		// The first 1-damage hit at the saucer's position leaves health 1, swaps in the
		// SaucerDented mesh and spawns one spark. The second hit kills it for 2 points, one medium
		// explosion and some coins to collect.
		s.SendMessage("Hit", new HitInfo(1, s.transform.position, Vector3.up));
		Assert.Equal(1, s.health);
		Assert.Equal("SaucerDented", s.deformMF.sharedMesh.name);
		Assert.Single(Active(Manager.instance.sparksPref));
		s.SendMessage("Hit", new HitInfo(1));
		Assert.False(s.gameObject.activeSelf);
		Assert.Equal("2", Get("points"));
		Assert.Single(Active(Manager.instance.expMediumPref));
		Assert.NotEqual("0", Get("collect"));
		// Reactivating the pooled saucer must restore the original mesh and the full health of 2.
		s.gameObject.SetActive(true);
		Assert.Same(m0, s.deformMF.sharedMesh);
		Assert.Equal(2, s.health);

		Fish f = Spawn(Enemy<Fish>(), Vector3.zero).GetComponent<Fish>();
		// Even a 0.1-damage hit deactivates a fish.
		f.SendMessage("Hit", new HitInfo(0.1f));
		Assert.False(f.gameObject.activeSelf);

		BigHover b = Spawn(Enemy<BigHover>(), Vector3.zero).GetComponent<BigHover>();
		// Two lethal hits on the big hover give one large explosion at once and three by 0.7 s
		// later. By then the points total 13 across the saucer, fish and big hover kills.
		b.SendMessage("Hit", new HitInfo(100));
		b.SendMessage("Hit", new HitInfo(100));
		Assert.Single(Active(Manager.instance.expLargePref));
		Run("seconds 0.7");
		Assert.Equal(3, Active(Manager.instance.expLargePref).Count);
		Assert.False(b.gameObject.activeSelf);
		Assert.Equal("13", Get("points"));
	}

	[Fact]
	public void ExplosionsLastTheirTimeEachTheyAreUsed ()
	{
		Fly();
		GameObject pref = Manager.instance.expSmallPref;
		// Fifty-five rounds through the small-explosion pool. Whichever reused copy is handed out
		// must still be active at 0.9 s and gone by 1.1 s.
		for (int k = 0; k < 55; k++) {
			GameObject g = Spawn(pref, Vector3.zero);
			Run("seconds 0.9");
			Assert.True(g.activeSelf);
			Run("seconds 0.2");
			Assert.False(g.activeSelf);
		}
	}

	[Fact]
	public void SpilledCoinsAreCollectedWithASparkleOrPooledWhenTheyFall ()
	{
		Fly();
		Ship.canControl = false;
		// With controls off, 25 coins' worth is spilled at the ship. The pickups must total 23 to
		// 27 and use exactly two distinct coin values.
		CollectableManager.instance.AddCollectables(25, Ship.gameObject);
		List<Collectable> coins = Object.FindObjectsOfType(typeof(Collectable)).Cast<Collectable>().ToList();
		float value = coins.Sum(c => c.coins);
		Assert.InRange(value, 23, 27);
		Assert.Equal(2, coins.Select(c => c.coins).Distinct().Count());
		Run("frames 2");
		// Two frames later every pickup has been added to Bb.coins, and each has one active
		// sparkle.
		Assert.Equal(value, Bb.coins);
		Assert.Equal(coins.Count, Active(CollectableManager.instance.sparklePref[0]).Count);

		GameObject g = new GameObject("faller");
		g.transform.position = new Vector3(50, 40, 0);
		// A spill from a point at (50, 40) is never collected: after six seconds the collect key
		// is back to 0 and the coin total is unchanged.
		CollectableManager.instance.AddCollectables(5, g);
		Run("seconds 6");
		Assert.Equal("0", Get("collect"));
		Assert.Equal(value, Bb.coins);

		// A spill of 1000 activates exactly 50 copies of the second coin prefab.
		CollectableManager.instance.AddCollectables(1000, g);
		Assert.Equal(50, Active(CollectableManager.instance.pref[1].gameObject).Count);
	}

	[Fact]
	public void DepthSpawnerReusesInTurnAtOwnDepthsAndReportsMisses ()
	{
		Fly();
		DepthSpawner ds = DepthSpawner.instance;
		DepthSpawner.SpPref sp = ds.dictPref["Bomb"];
		// The bomb copies occupy 50 distinct depths, and small explosions sit at a lower z than
		// fish.
		Assert.Equal(50, sp.lg.Select(g => g.transform.position.z).Distinct().Count());
		Assert.True(ds.dictPref["ExpSmall"].lg[0].transform.position.z < ds.dictPref["Fish"].lg[0].transform.position.z);
		// Instantiate keeps the requested x and y, but z becomes the copy's own pooled depth.
		GameObject a = ds.Instantiate(sp.pref, new Vector3(1, 2, 3), Quaternion.identity);
		float z = a.transform.position.z;
		Assert.Equal(new Vector3(1, 2, z), a.transform.position);
		ds.Disable(a);
		// Even after a is disabled, the next request returns a different copy, so copies are
		// handed out in turn rather than reusing the latest one freed.
		GameObject b = ds.Instantiate(sp.pref, Vector3.zero, Quaternion.identity);
		Assert.NotSame(a, b);
		// Requests are repeated until the pool returns null. Once the pool is drained, the
		// overload taking true also returns null.
		while (ds.Instantiate(sp.pref) != null) {}
		Assert.Null(ds.Instantiate(sp.pref, true));

		GameObject stranger = new GameObject("stranger");
		// A prefab with no pool is still instantiated, under the spawner, while instOnError is
		// true. Once it is false, the same request returns null.
		GameObject made = ds.Instantiate(stranger, Vector3.one, Quaternion.identity);
		Assert.NotNull(made);
		Assert.Equal(ds.transform, made.transform.parent);
		ds.instOnError = false;
		Assert.Null(ds.Instantiate(stranger, Vector3.one, Quaternion.identity));
	}

	[Fact]
	public void SpawnerAddsReplacesAndRecyclesItsPools ()
	{
		Fly();
		GameObject pref = new GameObject("thing");
		Spawner sp = Spawner.instance;
		// AddPref adds to an existing pool, so 3 then 2 give 5 copies. Passing true replaces the
		// pool with 2 new copies, and the old last copy compares equal to null after a frame
		// through Unity's object equality.
		sp.AddPref(pref, 3);
		sp.AddPref(pref, 2);
		Assert.Equal(5, sp.dictPref["thing"].lg.Count);
		GameObject last = sp.dictPref["thing"].lg[4];
		sp.AddPref(pref, 2, true);
		Run("frames 1");
		Assert.Equal(2, sp.dictPref["thing"].lg.Count);
		Assert.True(last == null);
		// With two copies, the third request wraps back to the first. A prefab never added still
		// yields a copy.
		GameObject a = sp.Instantiate(pref), b = sp.Instantiate(pref), c = sp.Instantiate(pref);
		Assert.NotSame(a, b);
		Assert.Same(a, c);
		Assert.NotNull(sp.Instantiate(new GameObject("other")));
	}

	[Fact]
	public void SceneryScrollsMakesAndDropsTilesAndChangesGroups ()
	{
		Fly();
		TilerManager tm = Bb.buildings.GetComponent<TilerManager>();
		foreach (TilerManager.TilerGroup g in tm.groups) {
			// Every group's dt and dtRange are pinned to 10, so the switch of tilers checked after
			// eleven seconds falls at a known time.
			g.dt = 10;
			g.dtRange = new Range(10, 10);
		}
		float x0 = tm.cam.transform.position.x;
		Run("seconds 5");
		Assert.True(tm.cam.transform.position.x > x0 + 100);
		Tiler t = (Tiler)Object.FindObjectOfType(typeof(Tiler));
		Tiler.Layer dense = t.layer[0], sparse = t.layer[1];
		float cx = tm.cam.transform.position.x;
		// Dense tiles must start no more than 200 units behind the starting camera and reach at
		// least range.v1 ahead of the current camera. Neighbouring dense tiles meet edge to edge,
		// while sparse tiles leave gaps of at least 0.9 × sparseDx, less a 0.01 tolerance.
		Assert.True(dense.tile[0].x0 > x0 - 200 && dense.tile.Last().x1 >= cx + dense.range.v1);
		for (int i = 1; i < dense.tile.Count; i++) Assert.Equal(dense.tile[i - 1].x1, dense.tile[i].x0, 3);
		for (int i = 1; i < sparse.tile.Count; i++) Assert.True(sparse.tile[i].x0 - sparse.tile[i - 1].x1 >= 0.9f * sparse.sparseDx - 0.01f);
		string name = t.name;
		Run("seconds 6");
		// By eleven seconds the first tiler has stopped and another, differently named tiler is
		// running.
		Assert.True(t.stop);
		Assert.Contains((Tiler[])Object.FindObjectsOfType(typeof(Tiler)), o => o.name != name && !o.stop);
		// With the first group disabled, after 30 more seconds every remaining tiler is either
		// stopped or named with the prefix Hills.
		tm.groups[0].enabled = false;
		Run("seconds 30");
		Assert.All((Tiler[])Object.FindObjectsOfType(typeof(Tiler)), o => Assert.True(o.stop || o.name.StartsWith("Hills")));
	}
}
