/*
 * Tests the player ship: movement inside the play area, primary weapon pods and pickups, being
 * hit, and the secondary weapons with their target lock and swipe selector. Saucer places a nearly
 * motionless pooled saucer at a point, and ShipX reads the ship's x. Inputs are given as axis,
 * press, touch, key and send commands, and results are read from the show line or from component
 * fields.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Flying, primary weapons, stars, getting hit, pulse, missile, swipe.
/// </summary>
public class ShipTests : Play
{
	static GameObject Saucer (Vector3 at)
	{
		GameObject g = Spawn(Enemy<Saucer>(), at);
		g.GetComponent<Saucer>().speed = 0.001f;
		// SetZ keeps the depth the pool gave the saucer while x and y move to the target point.
		g.transform.position = at.SetZ(g.transform.position.z);
		return g;
	}

	static float ShipX { get { return Ship.transform.position.x; } }

	[Fact]
	public void AxesAndTouchPadFlyTheShipInsideThePlayArea ()
	{
		Fly();
		float x0 = ShipX;
		// Holding both axes moves the ship right and tilts its first child. Three seconds later it
		// is held at the corner 87.9,56.0.
		Run("axis Horizontal 1", "axis Vertical 1", "seconds 0.3");
		Assert.True(ShipX > x0 + 20);
		Assert.NotEqual(Quaternion.identity, Ship.transform.GetChild(0).localRotation);
		Run("seconds 3");
		Assert.Equal("87.9,56.0", Get("ship"));
		// Pressing the touch pad at screen point 100,150 draws the ship to the left of 0. Once
		// released, the ship is at rest within half a second.
		Run("axis Horizontal 0", "axis Vertical 0", "touch 100 150", "send TouchPad OnPress true", "seconds 1");
		Assert.True(ShipX < 0);
		Run("send TouchPad OnPress false", "seconds 0.5");
		float x1 = ShipX;
		Run("seconds 0.5");
		Assert.Equal(x1, ShipX, 1);
	}

	[Fact]
	public void PlayAreaEdgesWrapAndMapToTheWorld ()
	{
		Fly();
		PlayArea pa = PlayArea.instance;
		// Edge positions wrap between edges: Up at -1.5 lands on Right at 0.5, and Down at -0.5 on
		// Left at 1.5. The third argument offsets the point, so Right at 0.5 with 2 gives x 90.9.
		Assert.Equal(new Vector3(-88.9f, 50, 0), pa.getPointOnEdge(PlayArea.EdgeDir.Up, 1, 0), new Near());
		Assert.Equal(pa.getPointOnEdge(PlayArea.EdgeDir.Right, 0.5f, 2), pa.getPointOnEdge(PlayArea.EdgeDir.Up, -1.5f, 2), new Near());
		Assert.Equal(pa.getPointOnEdge(PlayArea.EdgeDir.Down, -0.5f, 0), pa.getPointOnEdge(PlayArea.EdgeDir.Left, 1.5f, 0), new Near());
		Assert.Equal(new Vector3(90.9f, 25, 0), pa.getPointOnEdge(PlayArea.EdgeDir.Right, 0.5f, 2), new Near());
		// PlayAreaToWorld maps the centre 0.5,0.5 to the world origin while keeping z, and
		// WorldToPlayArea inverts it.
		Assert.Equal(new Vector3(0.5f, 0.5f, 7), pa.WorldToPlayArea(pa.PlayAreaToWorld(new Vector3(0.5f, 0.5f, 7))), new Near());
		Assert.Equal(new Vector3(0, 0, 3), pa.PlayAreaToWorld(new Vector3(0.5f, 0.5f, 3)), new Near());
		// For size 4, RestrictInBounds clamps into x -86.9..86.9 and y -40..56. Contains still
		// accepts x 90 but rejects 92.
		Assert.Equal(new Vector3(-86.9f, -40, 0), pa.RestrictInBounds(new Vector3(-200, -200, 0), new Vector3(4, 4, 4)), new Near());
		Assert.Equal(new Vector3(86.9f, 56, 0), pa.RestrictInBounds(new Vector3(200, 200, 0), new Vector3(4, 4, 4)), new Near());
		Assert.True(pa.Contains(new Vector3(90, 0, 0), new Vector3(4, 4, 4)));
		Assert.False(pa.Contains(new Vector3(92, 0, 0), new Vector3(4, 4, 4)));
	}

	[Fact]
	public void EachPodFiresItsWay ()
	{
		Fly();
		// Two presses on consecutive frames leave the shots key at Bullet:1, and a one-second hold
		// leaves it at Bullet:4.
		Run("press Fire1", "frames 1", "press Fire1", "frames 1");
		Assert.Equal("Bullet:1", Get("shots"));
		Run("send Ship FirePress", "seconds 1", "send Ship FireRel");
		Assert.Equal("Bullet:4", Get("shots"));
		// An Auto pickup switches to rockets and a Laser pickup to one beam, which clears after
		// release. Holding through six more seconds outlasts the 5 s pickup, and the weapon is
		// Default again.
		Ship.AddPO(PlayerShip.WeaponType.Auto, 5);
		Run("seconds 2", "send Ship FirePress", "seconds 1", "send Ship FireRel");
		Assert.Equal("Rocket:2", Get("shots"));
		Ship.AddPO(PlayerShip.WeaponType.Laser, 5);
		Run("seconds 2", "press Fire1", "frames 2");
		Assert.Equal("Laser:1", Get("shots"));
		Run("release Fire1", "frames 1", "send Ship FirePress", "frames 1");
		Assert.Equal("Laser:1", Get("shots"));
		Run("send Ship FireRel", "frames 1");
		Assert.Equal("", Get("shots"));
		Run("send Ship FirePress", "seconds 6");
		Assert.Equal("Default", Get("weapon"));
		Assert.DoesNotContain("Laser", Get("shots"));
	}

	[Fact]
	public void BulletIntervalIsTheLongerOfSpacingAndRate ()
	{
		Fly();
		BulletWP pod = (BulletWP)Ship.wp[0];
		// A very slow pod gives one bullet in a second. Speed 0.8 with freq 10 gives ten.
		pod.speed = 0.01f;
		Run("send Ship FirePress", "seconds 1", "send Ship FireRel");
		Assert.Equal("Bullet:1", Get("shots"));
		pod.speed = 0.8f;
		pod.freq = 10;
		Run("seconds 2", "send Ship FirePress", "seconds 1", "send Ship FireRel");
		Assert.Equal("Bullet:10", Get("shots"));
	}

	[Fact]
	public void FormationStarGivesAWeaponUntilItsTimeRunsOut ()
	{
		Fly();
		// A ten-second FishPO bout is scheduled directly, and killing all of its fish leaves one
		// star.
		Gen<FishPO>().AddNewBout(new Range(Time.time, Time.time + 10));
		Run("frames 2");
		foreach (FishPO f in Object.FindObjectsOfType(typeof(FishPO))) f.SendMessage("Hit", new HitInfo(1));
		Star star = (Star)Object.FindObjectOfType(typeof(Star));
		Assert.Equal("1", Get("stars"));
		star.primary = true;
		star.primType = PlayerShip.WeaponType.Laser;
		star.primDt = 3;
		// Placed 30 units ahead, the star stays ahead while fire is held for 8 frames. Moved onto
		// the ship, it grants the laser for primDt 3 s, with the timer label and a star icon.
		star.transform.position = (Ship.transform.position + Vector3.right * 30).SetZ(star.transform.position.z);
		Run("send Ship FirePress", "frames 8", "send Ship FireRel");
		Assert.True(star.transform.position.x > Ship.transform.position.x + 24);
		star.transform.position = Ship.transform.position.SetZ(star.transform.position.z);
		Run("frames 1");
		Assert.Equal("Laser", Get("weapon"));
		Assert.Equal("3", Ship.wpDtLabel.text);
		Assert.True(Ship.wpDtLabel.transform.parent.gameObject.activeSelf);
		Assert.Equal("GuiStarLaser (Clone)", Ship.wpStarTransform.GetChild(0).name);
		Run("seconds 3.1");
		Assert.Equal("Default", Get("weapon"));
		Assert.False(Ship.wpDtLabel.transform.parent.gameObject.activeSelf);
		Assert.False(Ship.wpStarTransform.GetChild(0).gameObject.activeInHierarchy);
	}

	[Fact]
	public void WeaponTypeChangesOnlyUnderControlAndPickupsStackTime ()
	{
		Fly();
		Ship.AddPO(PlayerShip.WeaponType.Auto, 5);
		Ship.AddPO(PlayerShip.WeaponType.Laser, 5);
		// Two 5 s pickups stack to 10.0. With control off, a further Auto pickup leaves the laser
		// pod selected.
		Assert.Equal("10.0", Get("wpDt"));
		Assert.Equal("Laser", Get("weapon"));
		Assert.Equal(1, Ship.wpStarTransform.childCount);
		Ship.canControl = false;
		Ship.AddPO(PlayerShip.WeaponType.Auto, 5);
		Assert.Equal("Laser", Get("weapon"));
		Assert.True(Ship.wp[2].gameObject.activeSelf && !Ship.wp[1].gameObject.activeSelf);
		Ship.canControl = true;
		// Setting curWpType to Default hides the timer label.
		Ship.curWpType = PlayerShip.WeaponType.Default;
		Assert.Equal("Default", Get("weapon"));
		Assert.False(Ship.wpDtLabel.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void HitsTakeALifeUnlessShieldedOrInvisible ()
	{
		Fly();
		// A saucer on the ship takes a life, leaving 2, removes the saucer and takes control away.
		// Control returns after 1.1 s while the respawn flicker shows, and by 2.1 s respawning
		// ends with a tint alpha of 0.5.
		GameObject e = Saucer(Ship.transform.position);
		Run("frames 1");
		Assert.Equal("2", Get("lives"));
		Assert.False(e.activeSelf);
		Assert.Equal("False", Get("control"));
		Assert.NotEqual("0", Get("effects"));
		Assert.False(Ship.flicker.flickerRend.gameObject.activeSelf);
		Run("seconds 1.1");
		Assert.Equal("True", Get("control"));
		Assert.True(Ship.respawning && Ship.flicker.flickerRend.gameObject.activeSelf);
		Run("seconds 1");
		Assert.False(Ship.respawning);
		Assert.Equal(0.5f, Ship.flicker.flickerRend.sharedMaterial.GetColor("_TintColor").a, 3);
		// While shielded, a colliding saucer is destroyed and no life is lost.
		Run("send InappEvents shield", "frames 2");
		e = Saucer(Ship.transform.position);
		Run("frames 2");
		Assert.False(e.activeSelf);
		Assert.Equal("2", Get("lives"));
		Run("seconds 20", "send InappEvents invisibility", "frames 2");
		// While invisible, neither the saucer nor a motionless bullet hurts the ship, and control
		// stays on.
		e = Saucer(Ship.transform.position);
		Spawn(Manager.instance.getProjPref(Manager.ProjectileType.Bullet, 0), Ship.transform.position).GetComponent<Bullet>().speed = 0;
		Run("frames 2");
		Assert.True(e.activeSelf);
		Assert.Equal("2", Get("lives"));
		Assert.Equal("True", Get("control"));
	}

	[Fact]
	public void SonicPulseSpinsLasersThatDamageEnemies ()
	{
		Fly();
		// A 60-unit swipe selects the sonic pulse. Fire2 then leaves the pulses key at 2 with ten
		// lasers live.
		Run("send SwipeBut OnPress true", "send SwipeBut OnDrag 60,0", "send SwipeBut OnPress false");
		GameObject e = Saucer(Ship.transform.position + Vector3.right * 30);
		EnemyAbs ea = e.GetComponent<EnemyAbs>();
		Run("press Fire2", "frames 2");
		Assert.Equal("2", Get("pulses"));
		Assert.Equal("Laser:10", Get("shots"));
		Quaternion q0 = ((Laser)Object.FindObjectOfType(typeof(Laser))).transform.rotation;
		Run("seconds 1");
		Assert.NotEqual(q0, ((Laser)Object.FindObjectOfType(typeof(Laser))).transform.rotation);
		// The spinning lasers wound the saucer within a second and destroy it by 2.5 s, after
		// which the pulse object is off.
		Assert.True(ea.health < 2);
		Run("seconds 1.5");
		Assert.False(e.activeSelf);
		Assert.Equal("", Get("shots"));
		Assert.False(Ship.secWp.sonicPulse.gameObject.activeSelf);
	}

	[Fact]
	public void MissileLocksSlowsTimeAndHitsEvenAcrossAPause ()
	{
		Fly();
		GameObject e = Saucer(new Vector3(60, 20, 0));
		// Fire2 with the missile selected slows time to 0.4 and locks the only enemy. After 1.1 s
		// the launcher is open and the missiles key reads 2.
		Run("press Fire2", "frames 1");
		Assert.Equal("0.4", Get("scale"));
		Assert.Equal(e.GetComponent<EnemyAbs>(), Ship.secWp.targetLock.curTargetLocked);
		Run("seconds 1.1");
		MissileLauncher ml = Ship.secWp.misLauncher;
		Assert.True(ml.gameObject.activeSelf);
		Assert.Equal("2", Get("missiles"));
		// Pausing and resuming twice in flight does not stop the hit. Three seconds later the
		// saucer is gone, scale is back to 1 and 2 points are scored.
		Run("key Escape", "frames 5", "key Escape", "seconds 0.5", "key Escape", "frames 5", "key Escape", "seconds 3");
		Assert.False(e.activeSelf);
		Assert.False(ml.gameObject.activeSelf);
		Assert.Equal("1", Get("scale"));
		Assert.Equal("2", Get("points"));

		GameObject f = Saucer(new Vector3(60, 20, 0));
		Run("press Fire2", "frames 1", "seconds 1.1");
		// The missile still in the launcher keeps f as its target even while a saucer hits the
		// ship. The next Fire2 launches it into f.
		Missile held = ml.GetComponentInChildren<Missile>();
		Saucer(Ship.transform.position);
		Run("seconds 3");
		Assert.Equal("2", Get("lives"));
		Assert.Equal("1", Get("scale"));
		Run("press Fire2", "frames 1");
		Assert.Equal("0.4", Get("scale"));
		Run("seconds 1.1", "seconds 3");
		Assert.Equal(f.transform, held.target);
		Assert.False(f.activeSelf);
	}

	[Fact]
	public void PauseDuringTargetingStopsTheClockAndContinueLocksAgain ()
	{
		Fly();
		GameObject e = Saucer(new Vector3(60, 20, 0));
		// Pausing while targeting sets the scale to 0. After Continue the lock still lands and one
		// missile is spent.
		Run("press Fire2", "frames 1", "key Escape", "frames 1");
		Assert.Equal("0", Get("scale"));
		Run("send BackBone Continue", "seconds 1.1");
		Assert.Equal(e.GetComponent<EnemyAbs>(), Ship.secWp.targetLock.curTargetLocked);
		Assert.Equal("2", Get("missiles"));
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void ATapOnAnEnemyLocksItAndAMissClearsTheLock ()
	{
		Fly();
		GameObject a = Saucer(new Vector3(60, 20, 0)), b = Saucer(new Vector3(-40, -30, 0));
		Run("press Fire2", "frames 1");
		// Tapping at b's screen point locks b rather than a. The reticle's screen size then
		// matches b's screen bounds to one decimal.
		Vector3 p = Camera.main.WorldToScreenPoint(b.transform.position);
		Run(string.Format("touch {0} {1}", p.x, p.y), "send TargetLockBG OnClick");
		TargetLock tl = Ship.secWp.targetLock;
		Assert.Equal(b.GetComponent<EnemyAbs>(), tl.curTargetLocked);
		Camera ui = tl.GetComponentInParent<UICamera>().camera;
		Bounds rb = Util.getWorldBounds(tl.gameObject), eb = Util.getWorldBounds(b);
		Vector3 rs = ui.WorldToScreenPoint(rb.max) - ui.WorldToScreenPoint(rb.min), es = Camera.main.WorldToScreenPoint(eb.max) - Camera.main.WorldToScreenPoint(eb.min);
		Assert.Equal(es.x, rs.x, 1);
		Assert.Equal(es.y, rs.y, 1);
		// A tap at 5,5 clears the lock, so nothing launches, missiles stay at 3 and both saucers
		// survive.
		Run("touch 5 5", "send TargetLockBG OnClick");
		Assert.Null(Ship.secWp.targetLock.curTargetLocked);
		Run("seconds 1.1");
		Assert.False(Ship.secWp.misLauncher.gameObject.activeSelf);
		Assert.Equal("3", Get("missiles"));
		Assert.True(a.activeSelf && b.activeSelf);
	}

	[Fact]
	public void AFireBeforeTheLauncherOpensIsKeptUntilItOpens ()
	{
		Fly();
		GameObject e = Saucer(new Vector3(60, 20, 0));
		MissileLauncher ml = Ship.secWp.misLauncher;
		// Firing the launcher directly: the missile is its child within two frames, has left it
		// after 0.8 s, and is still aimed at e.
		ml.target = e.transform;
		ml.enabled = true;
		ml.gameObject.SetActive(true);
		ml.Fire();
		Run("frames 2");
		Missile m = ml.GetComponentInChildren<Missile>();
		Assert.NotNull(m);
		Run("seconds 0.8");
		Assert.Null(ml.GetComponentInChildren<Missile>());
		Assert.Equal(e.transform, m.target);
	}

	[Fact]
	public void SwipeMovesTheSelectionBetweenHeldWeapons ()
	{
		Fly();
		PlayerSecWp sec = Ship.secWp;
		Assert.True(sec.misLauncherSI.gameObject.activeSelf && !sec.sonicPulseSI.gameObject.activeSelf);
		// A 10-unit drag does not switch. A 40-unit drag right selects the pulse, and a 40-unit
		// drag down selects the missile again.
		Run("send SwipeBut OnPress true", "send SwipeBut OnDrag 10,0", "send SwipeBut OnPress false");
		Assert.True(sec.misLauncherSI.gameObject.activeSelf);
		Run("send SwipeBut OnPress true", "send SwipeBut OnDrag 40,0", "send SwipeBut OnPress false");
		Assert.True(sec.sonicPulseSI.gameObject.activeSelf && !sec.misLauncherSI.gameObject.activeSelf);
		Run("send SwipeBut OnPress true", "send SwipeBut OnDrag 0,-40", "send SwipeBut OnPress false");
		Assert.True(sec.misLauncherSI.gameObject.activeSelf);
		// With the launcher disabled, a swipe still selects the pulse. Spending the last pulse
		// hides the swipe button, and AddPO(1, 2) shows it again with missiles at 5.
		sec.misLauncher.enabled = false;
		Run("send SwipeBut OnPress true", "send SwipeBut OnDrag 40,0", "send SwipeBut OnPress false");
		Assert.True(sec.sonicPulseSI.gameObject.activeSelf);
		sec.nPulses = 1;
		Run("press Fire2", "frames 1", "seconds 3");
		Assert.False(sec.swipeBut.gameObject.activeSelf);
		sec.AddPO(1, 2);
		Assert.True(sec.swipeBut.gameObject.activeSelf && sec.misLauncherSI.gameObject.activeSelf);
		Assert.Equal("5", Get("missiles"));
	}
}

/// <summary>
/// Compares vectors as equal when they lie within 0.1 of each other. Every vector hashes to 0, so
/// two vectors that compare equal never fall into different hash buckets.
/// </summary>
class Near : System.Collections.Generic.IEqualityComparer<Vector3>
{
	public bool Equals (Vector3 a, Vector3 b) { return (a - b).magnitude < 0.1f; }
	public int GetHashCode (Vector3 v) { return 0; }
}
