// The host's part of the three scenes: builds each level in code as its scene file would
// (placeholder cubes for the art, every field a scene sets). Levels in build order: 0 Loader,
// 1 Start, 2 Game_screen.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Levels
{
	public const int Player = 8, PlayerProj = 9, Enemy = 10, EnemyProj = 11, Collect = 12;

	/// <summary>
	/// Program.Main calls this before Host.Start, so each builder below is registered under its
	/// name before a level is loaded; the names are the ones Show compares with
	/// Application.loadedLevelName.
	/// </summary>
	public static void Register ()
	{
		// The Loader level is a single object carrying the Loader component, with nothing else
		// built.
		Host.AddLevel("Loader", () => new GameObject("Loader", typeof(Loader)));
		Host.AddLevel("Start", StartScreen);
		Host.AddLevel("Game_screen", GameScreen);
	}

	#region helpers
	/// <summary>
	/// The parent is set before localPosition, so pos is relative to the parent, or a world
	/// position when parent is null.
	/// </summary>
	static GameObject Go (string name, GameObject parent, Vector3 pos)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = pos;
		return g;
	}
	static GameObject Go (string name, GameObject parent) { return Go(name, parent, Vector3.zero); }

	/// <summary>
	/// A placeholder cube with its own material; the collider stays only for a tagged trigger.
	/// </summary>
	static GameObject Cube (string name, GameObject parent, Vector3 scale, string tag = null, int layer = 0)
	{
		// CreatePrimitive gives a cube mesh, a renderer and a BoxCollider; the steps below keep or
		// drop that collider.
		GameObject g = GameObject.CreatePrimitive(PrimitiveType.Cube);
		g.name = name;
		if (parent != null) g.transform.parent = parent.transform;
		// Every cube sits at its parent's origin; callers that need an offset parent it to an
		// object made by Go at that position.
		g.transform.localPosition = Vector3.zero;
		g.transform.localScale = scale;
		// The object's name doubles as the shader name, and each cube gets a new Material, so a
		// change to one placeholder's material does not reach any other.
		g.renderer.sharedMaterial = new Material(Shader.Find(name));
		// DestroyImmediate removes the collider now rather than at the end of the frame, so it is
		// already gone before the object becomes a prefab or is given a collider of its own, as
		// LaserHover is below.
		if (tag == null) Object.DestroyImmediate(g.collider);
		else {
			g.tag = tag;
			g.layer = layer;
			// Tagged cubes report overlaps as triggers instead of pushing each other, and the
			// layer decides which pairs meet under the IgnoreLayerCollision calls in GameScreen.
			g.collider.isTrigger = true;
		}
		return g;
	}

	/// <summary>
	/// Returns its argument, so a deactivation can wrap a Go call inline.
	/// </summary>
	static GameObject Inactive (GameObject g) { g.SetActive(false); return g; }

	/// <summary>
	/// Despite its name it works for any component: a new child at the parent's origin holding one
	/// T.
	/// </summary>
	static T Label<T> (string name, GameObject parent) where T : Component { return Go(name, parent).AddComponent<T>(); }

	/// <summary>
	/// What the scene file sets in a [SerializeField] private field.
	/// </summary>
	static void Set (object o, string field, object v)
	{
		// Looks up the field on the object's runtime type only, so a private field declared in a
		// base class is not found; a wrong name gives null and SetValue then throws
		// NullReferenceException.
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, v);
	}

	/// <summary>
	/// Both keys hold v, so the curve evaluates to v anywhere from 0 to 1.
	/// </summary>
	static AnimationCurve Flat (float v) { return AnimationCurve.Linear(0, v, 1, v); }
	#endregion

	static void StartScreen ()
	{
		// The UI camera sits 10000 units below the origin, so UI objects parented to it are far
		// from the world objects the main camera shows.
		GameObject ui = Go("UICamera", null, new Vector3(0, -10000, 0));
		ui.AddComponent<Camera>().orthographic = true;
		// orthographicSize is half the view height, so 360 shows 720 units top to bottom; UI
		// offsets such as y = 300 or y = -210 in GameScreen fall inside that.
		ui.camera.orthographicSize = 360;
		ui.AddComponent<UICamera>();
		start_gameeee s = Go("StartGame", ui).AddComponent<start_gameeee>();
		s.menu = Go("menu", ui);
		s.tab = Go("tab", s.menu);
		s.startButton = Go("startButton", s.menu);
		UIButtonMessage m = s.startButton.AddComponent<UIButtonMessage>();
		// A click on startButton sends StartGame to the start_gameeee object, passing the button's
		// GameObject as the argument.
		m.target = s.gameObject;
		m.functionName = "StartGame";
		s.startProgress = Label<UISlider>("progress", s.menu);
		// The stub UISlider starts full (1), so this sets the progress bar empty before loading
		// begins.
		s.startProgress.sliderValue = 0;
		Go("time_date", null).AddComponent<time_date>();
	}

	static void GameScreen ()
	{
		// The shot layers skip their own side, so enemy shots pass through enemies and player
		// shots through the ship; because every collider here is a trigger, this also stops the
		// trigger messages between those layers.
		Physics.IgnoreLayerCollision(EnemyProj, Enemy);
		Physics.IgnoreLayerCollision(PlayerProj, Player);

		#region UI
		GameObject ui = Go("UICamera", null, new Vector3(0, -10000, 0));
		ui.AddComponent<Camera>().orthographic = true;
		ui.camera.orthographicSize = 360;
		UICamera uicam = ui.AddComponent<UICamera>();

		// The HUD starts inactive, so everything under it (labels, touch pad, swipe button, target
		// lock) stays hidden, and components added under it get no Awake or Update until it is
		// activated; BackBone receives it as bb.hud.
		GameObject hud = Inactive(Go("hud", ui));
		UILabel pointsLabel = Label<UILabel>("pointsLabel", hud), coinsLabel = Label<UILabel>("coinsLabel", hud), livesLabel = Label<UILabel>("livesLabel", hud);
		// A chained assignment: all three labels start with the text "0".
		pointsLabel.text = coinsLabel.text = livesLabel.text = "0";
		GameObject wpTime = Go("wpTime", hud, new Vector3(500, 300, 0));
		UITweenDisableAfter tda = wpTime.AddComponent<UITweenDisableAfter>();
		tda.tween = wpTime.AddComponent<UITweener>();
		tda.tween.duration = 0.5f;
		// The tween is disabled so its Update does not run at load; in the stub, Play enables it
		// and it turns itself off again duration seconds later (here 0.5 s) of real time.
		tda.tween.enabled = false;
		UILabel wpTimeLabel = Label<UILabel>("wpTimeLabel", wpTime);
		// The star sits 60 units right of the weapon timer; the ship gets its transform as
		// wpStarTransform.
		GameObject wpStar = Go("wpStar", wpTime, new Vector3(60, 0, 0));

		UITouchPad pad = Go("TouchPad", hud, new Vector3(-490, -210, 0)).AddComponent<UITouchPad>();
		// The 200 by 200 box centred on the pad is the area touches can land in; thumb is the
		// child the pad moves, and radius 50 is assigned to the pad.
		pad.gameObject.AddComponent<BoxCollider>().size = new Vector3(200, 200, 1);
		pad.thumb = Go("thumb", pad.gameObject).transform;
		pad.radius = 50;

		UIButtonSwipe swipe = Go("SwipeBut", hud, new Vector3(490, -210, 0)).AddComponent<UIButtonSwipe>();
		UISwipeItem pulseItem = Go("pulseItem", swipe.gameObject).AddComponent<UISwipeItem>();
		// Both items are children of the swipe button; PlayerSecWp receives them as sonicPulseSI
		// and misLauncherSI, and the swipe button's target is set to the ship further down.
		UISwipeItem missileItem = Go("missileItem", swipe.gameObject).AddComponent<UISwipeItem>();

		TargetLock tl = Go("TargetLock", hud).AddComponent<TargetLock>();
		// The reticle is an untagged cube, so it has no collider.
		Cube("reticle", tl.gameObject, new Vector3(40, 40, 1));
		tl.targetLockSlider = Label<UISlider>("targetLockSlider", hud);
		tl.targetLockBG = Label<UIButtonMessage>("TargetLockBG", hud);
		tl.targetLockBG.target = tl.gameObject;
		// A click on the lock's background sends OnTGBClick to the TargetLock object.
		tl.targetLockBG.functionName = "OnTGBClick";
		tl.debug = false;

		GameObject mainMenu = Go("mainMenu", ui);
		GameObject pauseMenu = Go("pauseMenu", ui);
		UILabel gameOverLabel = Label<UILabel>("gameOverLabel", pauseMenu);
		GameObject cont = Go("continue", pauseMenu);
		UIButton continueButton = cont.AddComponent<UIButton>();
		cont.AddComponent<BoxCollider>();
		GameObject flyAgain = Inactive(Go("flyAgain", pauseMenu));
		GameObject livesMenu = Inactive(Go("livesMenu", ui));
		GameObject exitMenu = Inactive(Go("exitMenu", ui));
		GameObject settings = Go("settings", ui);
		// mainMenu, pauseMenu and settings start active; flyAgain, livesMenu, exitMenu and both
		// slice-off markers start hidden, and Show reports whichever of them is active at the
		// time.
		GameObject musicOff = Inactive(Go("musicOff", settings)), soundOff = Inactive(Go("soundOff", settings));

		// stats_value is added after its object is deactivated, so its Awake waits until statsMenu
		// is first shown.
		stats_value stats = Inactive(Go("statsMenu", ui)).AddComponent<stats_value>();
		stats.coin_slider = Label<UISlider>("coinSlider", stats.gameObject);
		stats.score_slider = Label<UISlider>("scoreSlider", stats.gameObject);
		stats.lives_slider = Label<UISlider>("livesSlider", stats.gameObject);
		foreach (UISlider sl in new UISlider[] { stats.coin_slider, stats.score_slider, stats.lives_slider })
			sl.gameObject.AddComponent<UISliderColors>().sprite = Label<UISprite>("bar", sl.gameObject);
		stats.coin_stats = Label<UILabel>("coinStats", stats.gameObject);
		stats.score_stats = Label<UILabel>("scoreStats", stats.gameObject);
		stats.live_stats = Label<UILabel>("liveStats", stats.gameObject);

		inapp shop = Inactive(Go("shop", ui)).AddComponent<inapp>();
		// The shop's own object is its In_aap_menu; shopMain starts shown while the power-up and
		// weapon panels start hidden.
		shop.In_aap_menu = shop.gameObject;
		shop.Main_panel = Go("shopMain", shop.gameObject);
		shop.power_up_panel = Inactive(Go("powerUps", shop.gameObject));
		shop.weapons_panel = Inactive(Go("weapons", shop.gameObject));
		shop.Main_menu = mainMenu;
		shop.pause_menu = pauseMenu;
		#endregion

		#region cameras, play area, scenery
		GameObject mainCam = Go("MainCamera", null);
		// The MainCamera tag is what Camera.main looks up; orthographicSize 50 shows 100 world
		// units top to bottom.
		mainCam.tag = "MainCamera";
		mainCam.AddComponent<Camera>().orthographic = true;
		mainCam.camera.orthographicSize = 50;
		// The listener starts disabled; sound_controller is handed it as Listener_sound.
		mainCam.AddComponent<AudioListener>().enabled = false;
		mainCam.AddComponent<audio_on>();
		mainCam.AddComponent<camera_checker>();
		mainCam.AddComponent<FullScreenOption>();
		Go("PlayArea", null).AddComponent<PlayArea>();

		GameObject scenery = Go("Scenery", null);
		Camera sceneryCam = Go("SceneryCamera", scenery).AddComponent<Camera>();
		// The scenery camera keeps the default perspective projection; a far plane of 2000 takes
		// in the tile layers set at depths 100 and 200.
		sceneryCam.farClipPlane = 2000;
		TilerManager tm = scenery.AddComponent<TilerManager>();
		tm.cam = sceneryCam;
		foreach (string group in new string[] { "City", "Hills" }) {
			Tiler tiler = Go(group, null).AddComponent<Tiler>();
			// For City the pieces are CityTile and CityTower, and each cube also finds its shader
			// under that name.
			tiler.pref = new GameObject[] {
				Host.Prefab(Cube(group + "Tile", null, new Vector3(20, 10, 5))),
				Host.Prefab(Cube(group + "Tower", null, new Vector3(10, 30, 10)))
			};
			tiler.layer.Add(new Tiler.Layer { z = 100 });
			tiler.layer.Add(new Tiler.Layer { z = 200, sparse = true, sparseDx = 80 });
			// The tiler object is made a prefab, so its group stores a template rather than a
			// tiler placed in the level.
			Host.Prefab(tiler.gameObject);
			// The City group gets yAnchor 0 and the Hills group 10.
			TilerManager.TilerGroup tg = new TilerManager.TilerGroup { yAnchor = group == "City" ? 0 : 10 };
			tg.tilerPrefs.Add(tiler);
			tm.groups.Add(tg);
		}
		#endregion

		#region Manager and its prefabs
		Manager man = Go("Manager", null).AddComponent<Manager>();
		man.debug = false;
		List<Manager.ProjPrefs> pp = new List<Manager.ProjPrefs>();
		// projPrefs is a private serialized field; the list is stored before it is filled, and
		// because Set stores the reference, the Adds below land in the Manager's own list.
		Set(man, "projPrefs", pp);
		// The Bullet entry holds two prefabs, the enemy's at index 0 and the player's at index 1;
		// the ship's PodDefault sets bulletType = 1.
		pp.Add(Proj(Manager.ProjectileType.Bullet, Shot<Bullet>("EnemyBullet", new Vector3(0.8f, 0.8f, 2), false), Shot<Bullet>("PlayerBullet", new Vector3(0.6f, 0.6f, 3), true)));
		pp.Add(Proj(Manager.ProjectileType.Bomb, Shot<Bomb>("Bomb", Vector3.one * 1.5f, false)));
		pp.Add(Proj(Manager.ProjectileType.Rocket, Shot<Rocket>("Rocket", new Vector3(1, 1, 3), true)));
		GameObject missile = Shot<Missile>("PlayerMissile", new Vector3(1, 1, 4), true);
		missile.GetComponent<Missile>().rotLerp = 8;
		missile.GetComponent<Missile>().damage = 20;
		pp.Add(Proj(Manager.ProjectileType.PlayerMissile, missile));
		// The laser is built by hand rather than with Shot, since it draws with a LineRenderer in
		// local space; it still takes the player-shot tag and layer, a trigger box and an
		// ElongateCollider.
		GameObject laser = new GameObject("PlayerLaser");
		laser.AddComponent<LineRenderer>().useWorldSpace = false;
		laser.renderer.sharedMaterial = new Material(Shader.Find("Laser"));
		laser.AddComponent<BoxCollider>().isTrigger = true;
		laser.tag = "Proj";
		laser.layer = PlayerProj;
		Laser l = laser.AddComponent<Laser>();
		l.hitPoint = laser.transform;
		l.damage = 5;
		laser.AddComponent<ElongateCollider>();
		pp.Add(Proj(Manager.ProjectileType.PlayerLaser, Host.Prefab(laser)));
		man.expSmallPref = Effect("ExpSmall", 2, 1);
		man.expMediumPref = Effect("ExpMedium", 3, 1);
		man.expLargePref = Effect("ExpLarge", 4, 1.5f);
		man.expHugePref = Effect("ExpHuge", 6, 2);
		// Only the huge explosion gets FixShaderQueue.
		man.expHugePref.AddComponent<FixShaderQueue>();
		man.sparksPref = Effect("Sparks", 1, 0.5f);
		// The extra step runs before the effect becomes a prefab, so EffectSettings and the Impact
		// child become part of it.
		man.laserStrikePref = Effect("LaserStrike", 1, 0.5f, g => {
			g.AddComponent<EffectSettings>();
			Go("Impact", g).AddComponent<OnStartSendCollision>();
		});
		#endregion

		#region collectables
		CollectableManager cm = Go("CollectableManager", null).AddComponent<CollectableManager>();
		// The two coin prefabs are worth 1 and 5 coins.
		cm.pref.Add(Coin("Coin1", 1));
		cm.pref.Add(Coin("Coin5", 5));
		cm.sparklePref = new GameObject[] { Effect("Sparkle", 1, 0.5f) };
		// StarPulse and StarMissile pass literal 0 as the primary weapon type, which converts to
		// the enum's zero value; their secType is 0 and 1 respectively.
		cm.starPref = new GameObject[] {
			Star("StarAuto", true, PlayerShip.WeaponType.Auto, 0), Star("StarLaser", true, PlayerShip.WeaponType.Laser, 0),
			Star("StarPulse", false, 0, 0), Star("StarMissile", false, 0, 1)
		};
		cm.guiStarPref = new GameObject[] { Host.Prefab(Cube("GuiStarAuto", null, Vector3.one * 20)), Host.Prefab(Cube("GuiStarLaser", null, Vector3.one * 20)) };
		#endregion

		#region enemies and their waves
		// Generators go into egm.gen in the order of the blocks below: Fish, Saucer, BigHover,
		// SmallHover, FishPO, SaucerPO, Container, FlipPlane.
		EnemyGenManager egm = Go("EnemyGenManager", null).AddComponent<EnemyGenManager>();

		// Fish: health 1, diffStd 1; its bout waits between 0 and 10.
		Fish fish = MakeEnemy<Fish>("Fish", new Vector3(3, 2, 6), 1, 1);
		fish.pod = Go("pod", fish.gameObject).AddComponent<BulletWP>();
		FishBout fb = Bout<FishBout>("FishBout", 10);
		fb.rateMul = 0.5f;
		Gen<FishGen>(egm, fish, fb);

		Saucer saucer = MakeEnemy<Saucer>("Saucer", new Vector3(6, 3, 6), 2, 1);
		saucer.pod = Go("pod", saucer.gameObject).AddComponent<BombWP>();
		saucer.deformMF = saucer.GetComponent<MeshFilter>();
		// The dented mesh copies the cube's vertices and triangles, so it has the same shape; it
		// is the mesh stored for healthRatio 0.5.
		Mesh dented = new Mesh { name = "SaucerDented", vertices = saucer.deformMF.sharedMesh.vertices, triangles = saucer.deformMF.sharedMesh.triangles };
		dented.RecalculateBounds();
		saucer.deformMesh.Add(new EnemyAbs.DeformMesh { mesh = dented, healthRatio = 0.5f });
		saucer.deathExp = EnemyAbs.DeathExp.Medium;
		SaucerBout sb = Bout<SaucerBout>("SaucerBout", 10);
		sb.rateMul = 0.4f;
		sb.nob = new Range(1, 3);
		Gen<SaucerGen>(egm, saucer, sb);

		BigHover big = MakeEnemy<BigHover>("BigHover", new Vector3(10, 6, 10), 10, 3);
		big.pod = Go("pod", big.gameObject).AddComponent<WideBombWP>();
		// The pod's forward axis points along the enemy's down axis (-Y), with its up along the
		// enemy's forward.
		big.pod.transform.localRotation = Quaternion.LookRotation(-Vector3.up, Vector3.forward);
		// The radius goes from 0.2 at time 0 up to 0.3 at 3 and back to 0.2 at 6.
		big.radius = new AnimationCurve(new Keyframe(0, 0.2f), new Keyframe(3, 0.3f), new Keyframe(6, 0.2f));
		big.deathExp = EnemyAbs.DeathExp.Large;
		big.nDeathExp = 3;
		big.dtDeathExp = 0.6f;
		GameObject sites = Go("DeathExpSites", big.gameObject);
		// Three sites at x = -1, 0 and 1 (i - 1 for i = 0, 1, 2), the same count as nDeathExp,
		// with explosions 0.6 s apart.
		for (int i = 0; i < 3; i++) Go("site" + i, sites, new Vector3(i - 1, 0, 0));
		Gen<BigHoverGen>(egm, big, Bout<BigHoverBout>("BigHoverBout", 20));

		SmallHover small = MakeEnemy<SmallHover>("SmallHover", new Vector3(5, 3, 5), 3, 2);
		small.pod = Go("pod", small.gameObject).AddComponent<BulletWP>();
		// LookRotation(-Vector3.right) turns the pod's forward axis to the enemy's -X.
		small.pod.transform.localRotation = Quaternion.LookRotation(-Vector3.right);
		small.radius = new AnimationCurve(new Keyframe(0, 0.15f), new Keyframe(2, 0.25f), new Keyframe(4, 0.15f));
		Gen<SmallHoverGen>(egm, small, Bout<SmallHoverBout>("SmallHoverBout", 15));

		FishPO fishPO = MakeEnemy<FishPO>("FishPO", new Vector3(3, 2, 6), 1, 1);
		FishPOBout fpb = Bout<FishPOBout>("FishPOBout", 10);
		Gen<FishPOGen>(egm, fishPO, fpb);

		SaucerPO saucerPO = MakeEnemy<SaucerPO>("SaucerPO", new Vector3(5, 3, 5), 1, 1);
		SaucerPOBout spb = Bout<SaucerPOBout>("SaucerPOBout", 10);
		spb.n = 3;
		Gen<SaucerPOGen>(egm, saucerPO, spb);

		Container cont1 = MakeEnemy<Container>("Container", new Vector3(24, 6, 6), 5, 4);
		cont1.x = AnimationCurve.Linear(0, 0, 1, 1);
		cont1.deathExp = EnemyAbs.DeathExp.Huge;
		// MakeEnemy has already added DieCollect, so GetComponent finds it here; the container is
		// worth 20 points.
		cont1.GetComponent<DieCollect>().points = 20;
		DeformDamage dd = cont1.gameObject.AddComponent<DeformDamage>();
		dd.DeformMeshes = new MeshFilter[] { cont1.GetComponent<MeshFilter>() };
		Gen<ContainerGen>(egm, cont1, Bout<ContainerBout>("ContainerBout", 15));

		FlipPlane flip = MakeEnemy<FlipPlane>("FlipPlane", new Vector3(4, 2, 10), 4, 3);
		flip.bombPods = new Transform[2];
		for (int i = 0; i < 2; i++) {
			// The pods sit at x = -1 and 1 (i * 2 - 1), each with a Tip child one unit ahead of
			// it.
			flip.bombPods[i] = Go("bombPod" + i, flip.gameObject, new Vector3(i * 2 - 1, 0, 0)).transform;
			Go("Tip", flip.bombPods[i].gameObject, new Vector3(0, 0, 1));
		}
		FlipBout flb = Bout<FlipBout>("FlipBout", 15);
		flb.bombSpeedFactor = 0.02f;
		Gen<FlipGen>(egm, flip, flb);

		RandomEG reg = Go("RandomEG", null).AddComponent<RandomEG>();
		reg.diff = AnimationCurve.Linear(0, 5, 1, 50);
		reg.timeMul = 300;
		reg.diffMul = 1;
		reg.peakFactor = 0.5f;
		reg.genRange = new Range(0, 4);
		reg.debug = false;
		FreqEG feg = Go("FreqEG", null).AddComponent<FreqEG>();
		feg.dt = Flat(1);
		feg.dtMul = 6;
		feg.genRange = new Range(4, 8);

		// LaserHover is not made with MakeEnemy: its cube is untagged and has no DieCollect, it is
		// on the default layer, and it is given a fresh, non-trigger BoxCollider; Show counts it
		// among the enemies separately.
		LaserHover lh = Cube("LaserHover", null, new Vector3(8, 4, 8)).AddComponent<LaserHover>();
		lh.gameObject.AddComponent<BoxCollider>();
		lh.radius = new AnimationCurve(new Keyframe(0, 0.2f), new Keyframe(4, 0.3f), new Keyframe(8, 0.2f));
		lh.y = 0.7f;
		// Both the beam and the shield start inactive; the shield's renderer is the one
		// flickerRend drives.
		lh.pod = Inactive(Go("beam", lh.gameObject)).AddComponent<LineRenderer>();
		lh.pod.sharedMaterial = new Material(Shader.Find("Beam"));
		lh.shield = Inactive(Cube("shield", lh.gameObject, Vector3.one * 1.5f));
		lh.flickerRend = lh.shield.GetComponent<MeshRenderer>();
		#endregion

		#region the ship
		GameObject ship = Go("Ship", null);
		ship.tag = "Player";
		ship.layer = Player;
		BoxCollider sc = ship.AddComponent<BoxCollider>();
		sc.isTrigger = true;
		// The ship's trigger box is 1 wide, narrower than the 2-wide body cube, and the body
		// itself has no collider.
		sc.size = new Vector3(1, 4, 8);
		PlayerShip ps = ship.AddComponent<PlayerShip>();
		GameObject body = Cube("Body", ship, new Vector3(2, 4, 8));
		ps.flicker = new Flicker { flickerRend = body.GetComponent<MeshRenderer>() };
		ps.wpDtLabel = wpTimeLabel;
		ps.wpStarTransform = wpStar.transform;
		ps.moveTP = pad;
		BulletWP podDefault = Go("PodDefault", ship, new Vector3(0, 0, 4)).AddComponent<BulletWP>();
		podDefault.bulletType = 1;
		podDefault.freq = 4;
		podDefault.speed = 0.8f;
		RocketWP podAuto = Go("PodAuto", ship, new Vector3(0, -1, 4)).AddComponent<RocketWP>();
		podAuto.speed = 0.6f;
		LaserWP podLaser = Go("PodLaser", ship, new Vector3(0, 0, 4)).AddComponent<LaserWP>();
		podLaser.mode = WeaponPod.Mode.Manual;
		// The order here matters: Show casts the index of the current pod in ps.wp to
		// PlayerShip.WeaponType, so index 0 (default), 1 (Auto) and 2 (Laser) must line up with
		// that enum.
		ps.wp.AddRange(new WeaponPod[] { podDefault, podAuto, podLaser });
		GameObject shield = Inactive(Cube("Shield", ship, Vector3.one * 12));
		Projector shadow = Go("Shadow", ship).AddComponent<Projector>();
		shadow.material = new Material(Shader.Find("Shadow"));
		shadow.gameObject.AddComponent<FixShaderQueue>();

		PlayerSecWp sec = ship.AddComponent<PlayerSecWp>();
		sec.sonicPulse = Go("SonicPulse", ship).AddComponent<SonicPulse>();
		sec.sonicPulseSI = pulseItem;
		sec.sonicPulseLabel = Label<UILabel>("pulseLabel", pulseItem.gameObject);
		sec.nPulses = 3;
		sec.misLauncher = Go("MissileLauncher", ship, new Vector3(0, 2, 0)).AddComponent<MissileLauncher>();
		// The launcher sits 2 above the ship and spawnPos 1 above the launcher, so missiles start
		// 3 above the ship's origin.
		sec.misLauncher.spawnPos = Go("spawnPos", sec.misLauncher.gameObject, new Vector3(0, 1, 0)).transform;
		sec.misLauncherSI = missileItem;
		sec.misLauncherLabel = Label<UILabel>("missileLabel", missileItem.gameObject);
		sec.nMis = 3;
		sec.targetLock = tl;
		sec.swipeBut = swipe;
		// SwipeForward is sent to the ship's object, and SendMessage reaches every component on
		// it, PlayerSecWp included.
		swipe.target = ship;
		#endregion

		#region BackBone, menus, sound, ads, purchases
		BackBone bb = Go("BackBone", null).AddComponent<BackBone>();
		bb.lives = 3;
		bb.uicam = uicam;
		bb.hud = hud;
		bb.pauseMenu = pauseMenu;
		bb.mainMenu = mainMenu;
		bb.buildings = scenery;
		bb.ship = ship;
		bb.stats_menu = stats.gameObject;
		bb.lives_menu = livesMenu;
		bb.inapp = shop.gameObject;
		bb.inapp_menu = shop;
		bb.pointsLabel = pointsLabel;
		bb.coins_label = coinsLabel;
		bb.livesLabel = livesLabel;
		bb.gameOverLabel = gameOverLabel;
		bb.continueButton = continueButton;
		bb.setting_panel = settings;
		bb.exit_menu = exitMenu;
		bb.fly_again_butt = flyAgain;
		bb.continue_butt = cont;
		// The music AudioSource lives on BackBone's object, and sound_controller is given the same
		// source as bgmusic.
		bb.bg_sound = bb.gameObject.AddComponent<AudioSource>();
		bb.bg_sound.clip = new AudioClip { name = "music" };
		bb.bg_sound.loop = true;
		stats.bonescript_caller = bb;

		bb.leaderboad_Script = Go("Leaderboard", null).AddComponent<menu>();
		GameObject ads = Go("Ads", null);
		// load_ads and ads_load_applovin share the Ads object; load_ads gets BackBone as
		// gameover_script.
		bb.banner_show = ads.AddComponent<load_ads>();
		bb.banner_show.gameover_script = bb;
		ads.AddComponent<ads_load_applovin>();

		sound_controller snd = Go("SoundController", null).AddComponent<sound_controller>();
		snd.bgmusic = bb.bg_sound;
		snd.Listener_sound = mainCam.GetComponent<AudioListener>();
		snd.music_slice_off = musicOff;
		snd.sound_slice_off = soundOff;

		Inapp_purchase_events ev = Go("InappEvents", null).AddComponent<Inapp_purchase_events>();
		ev.backbone_script = bb;
		ev.Camera_speed = tm;
		ev.powers = ps;
		ev.inapp_events = ev.gameObject;
		ev.weaopns = sec;
		// Slot 0 is the body's own material and slot 1 a new Invisible one; power_ups gets that
		// same slot-1 Material object as invisble_mat.
		ev.player_material = new Material[] { body.renderer.sharedMaterial, new Material(Shader.Find("Invisible")) };
		ev.player_render = body;
		ev.shield_renderer = shield;
		ev.Game_speed = 60;

		power_ups pu = Go("PowerUps", null).AddComponent<power_ups>();
		pu.mytiles = tm;
		pu.myship = ship;
		pu.ship_mesh = body;
		pu.invisble_mat = ev.player_material[1];
		#endregion

		// DepthSpawner is created last; weapon pods such as BombWP spawn shots through
		// DepthSpawner.instance.
		Go("DepthSpawner", null).AddComponent<DepthSpawner>();
	}

	#region prefabs
	static Manager.ProjPrefs Proj (Manager.ProjectileType type, params GameObject[] prefs)
	{
		Manager.ProjPrefs p = new Manager.ProjPrefs { projType = type };
		// The prefabs keep the order they were passed in.
		p.pref.AddRange(prefs);
		return p;
	}

	/// <summary>
	/// A shot. The player's ones reach across every depth slot, so their root keeps scale 1 (as
	/// ElongateCollider needs) and the cube is a child.
	/// </summary>
	static GameObject Shot<T> (string name, Vector3 scale, bool player) where T : Component
	{
		// For player shots, ElongateCollider needs scale 1 on the root, so the root keeps it. For
		// PlayerBullet (0.6, 0.6, 3), the root stays at scale 1, its box size becomes 0.6 by 0.6
		// by 3, and the child mesh is scaled to match, giving the same world size an enemy shot
		// gets from scaling its root.
		GameObject g = Cube(name, null, player ? Vector3.one : scale, player ? "Proj" : "EnemyProj", player ? PlayerProj : EnemyProj);
		Projectile p = g.AddComponent<T>() as Projectile;
		// T need not derive from Projectile; when it doesn't, p is null and hitPoint stays unset.
		if (p != null) p.hitPoint = g.transform;
		if (player) {
			// The root loses its renderer, so only the child mesh is drawn; that child is
			// untagged, so its collider is removed and the root's box is the only one.
			Object.DestroyImmediate(g.renderer);
			((BoxCollider)g.collider).size = scale;
			Cube("mesh", g, scale);
			g.AddComponent<ElongateCollider>();
		}
		return Host.Prefab(g);
	}

	static GameObject Effect (string name, float size, float dt, System.Action<GameObject> more = null)
	{
		GameObject g = Cube(name, null, Vector3.one * size);
		// The effect cube has no collider; ParticleDisableAfter gets the lifetime dt.
		g.AddComponent<ParticleDisableAfter>().dt = dt;
		Go("particles", g).AddComponent<ParticleEmitter>();
		if (more != null) more(g);
		return Host.Prefab(g);
	}

	static Collectable Coin (string name, float coins)
	{
		// Coins use the Collect tag and layer.
		Collectable c = Cube(name, null, Vector3.one * 1.5f, "Collect", Collect).AddComponent<Collectable>();
		c.coins = coins;
		Host.Prefab(c.gameObject);
		return c;
	}

	static GameObject Star (string name, bool primary, PlayerShip.WeaponType type, int secType)
	{
		// Stars take the PO tag but the Collect layer; each grants secN = 2 and spins through
		// Rotator.
		Star s = Cube(name, null, Vector3.one * 3, "PO", Collect).AddComponent<Star>();
		s.primary = primary;
		s.primType = type;
		s.secType = secType;
		s.secN = 2;
		s.gameObject.AddComponent<Rotator>().wsp = new Vector3(0, 90, 0);
		return Host.Prefab(s.gameObject);
	}

	/// <summary>
	/// The enemy is not made a prefab here; Gen does that. Each enemy is a trigger on the Enemy tag
	/// and layer, with a DieCollect.
	/// </summary>
	static T MakeEnemy<T> (string name, Vector3 scale, float health, float diff) where T : EnemyAbs
	{
		T e = Cube(name, null, scale, "Enemy", Enemy).AddComponent<T>();
		e.health = health;
		e.diffStd = diff;
		e.gameObject.AddComponent<DieCollect>();
		return e;
	}

	static T Bout<T> (string name, float dt) where T : Bout
	{
		T b = new GameObject(name).AddComponent<T>();
		// Each bout's dt range runs from 0 to the given value.
		b.dt = new Range(0, dt);
		Host.Prefab(b.gameObject);
		return b;
	}

	static void Gen<T> (EnemyGenManager egm, EnemyAbs pref, Bout bout) where T : EnemyGen
	{
		// Each generator is a child of the manager named after its type, such as FishGen, holding
		// the enemy prefab and one bout prefab.
		T g = Go(typeof(T).Name, egm.gameObject).AddComponent<T>();
		g.pref = Host.Prefab(pref.gameObject);
		g.boutPrefs.Add(bout.gameObject);
		egm.gen.Add(g);
	}
	#endregion
}
