/*
 * Checks purchase effects, sound toggles, leaderboard posting and interstitial ads, and a set of
 * small effect components, by driving levels through Play and reading the show line. Purchases are
 * triggered either by sending messages such as send InappEvents shield, or by setting flags on the
 * Inapp_purchase_events component and letting frames run. Events searches the scene on every read,
 * so it always returns the current level's instance.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Purchase effects, sound, leaderboard and ads, and the small parts.
/// </summary>
public class ExtrasTests : Play
{
	static Inapp_purchase_events Events { get { return (Inapp_purchase_events)Object.FindObjectOfType(typeof(Inapp_purchase_events)); } }

	[Fact]
	public void PurchasedEffectsLastAboutNineteenSeconds ()
	{
		Fly();
		// Invisibility and the booster together switch the ship to the Invisible material and
		// raise speed from 30 to 60. Both are still on at 18.5 s and off by 19.5 s.
		Run("send InappEvents invisibility", "send InappEvents booster", "frames 1");
		Assert.Equal("True", Get("invisible"));
		Assert.Equal("Invisible", Ship.flicker.flickerRend.sharedMaterial.name);
		Assert.Equal("60", Get("speed"));
		Run("seconds 18.5");
		Assert.Equal("True", Get("invisible"));
		Run("seconds 1");
		Assert.Equal("False", Get("invisible"));
		Assert.Equal("Body", Ship.flicker.flickerRend.sharedMaterial.name);
		Assert.Equal("30", Get("speed"));
		// The shield renderer is on one frame after the purchase and off 19.5 s later.
		Run("send InappEvents shield", "frames 1");
		Assert.True(Events.shield_renderer.activeSelf);
		Run("seconds 19.5");
		Assert.Equal("False", Get("shield"));
		Assert.False(Events.shield_renderer.activeSelf);
		// Setting coins to 21 brings speed back to 60 within a frame, and counter then reads 40.
		Bb.coins = 21;
		Run("frames 1");
		Assert.Equal("60", Get("speed"));
		Assert.Equal(40, Events.counter);
	}

	[Fact]
	public void PurchaseFlagsGrantLivesAndWeaponsOnce ()
	{
		Fly();
		Inapp_purchase_events ev = Events;
		// With all four flags set at once, lives reach 11 and are stored under purchased5,
		// missiles reach 23 and pulses 8. The live3 and missile flags are cleared afterwards.
		ev.live3_purchased = ev.live5_purchased = ev.weapons_missiles = ev.weapons_Sonic_pulse = true;
		Run("frames 2");
		Assert.Equal("11", Get("lives"));
		Assert.Equal(11, PlayerPrefs.GetInt("purchased5"));
		Assert.Equal("23", Get("missiles"));
		Assert.Equal("8", Get("pulses"));
		Assert.False(ev.live3_purchased || ev.weapons_missiles);
	}

	[Fact]
	public void PowerUpsSpeedUpAndHideTheShip ()
	{
		Fly();
		power_ups pu = (power_ups)Object.FindObjectOfType(typeof(power_ups));
		// Raising flag makes power_ups set speed to 100, turn off the ship's collider and clear
		// flag, all within one frame.
		pu.flag = true;
		Run("frames 1");
		Assert.Equal("100", Get("speed"));
		Assert.False(Ship.collider.enabled);
		Assert.False(pu.flag);
	}

	[Fact]
	public void SoundAndMusicToggleWithTheirSlices ()
	{
		Start("Game_screen");
		Run("frames 3");
		sound_controller s = (sound_controller)Object.FindObjectOfType(typeof(sound_controller));
		Assert.True(s.Listener_sound.enabled);
		// Each message toggles its setting once. The first pair turns listener and music off and
		// shows both off slices, and the second pair turns them back on.
		Run("send SoundController sound", "send SoundController Music_on_off");
		Assert.False(s.Listener_sound.enabled || s.bgmusic.enabled);
		Assert.True(s.music_slice_off.activeSelf && s.sound_slice_off.activeSelf);
		Run("send SoundController sound", "send SoundController Music_on_off");
		Assert.True(s.Listener_sound.enabled && s.bgmusic.enabled);
		Assert.False(s.music_slice_off.activeSelf || s.sound_slice_off.activeSelf);
	}

	[Fact]
	public void GameOverPostsTheScoreAndShowsOneInterstitial ()
	{
		Start("Game_screen");
		Run("frames 2");
		// The local user is authenticated, and the ads key reads 0/1 before flying. It is still
		// 0/1 at 29 s and becomes 0/2 by 30.5 s.
		Assert.True(Social.localUser.authenticated);
		Assert.Equal("0/1", Get("ads"));
		Run("send BackBone Fly", "seconds 29");
		Assert.Equal("0/1", Get("ads"));
		Run("seconds 1.5");
		Assert.Equal("0/2", Get("ads"));
		Bb.points = 77;
		Bb.lives = 1;
		// Removing the last life posts the 77 points to the board and shows exactly one
		// interstitial, with no second one a second later.
		Bb.RemoveLife();
		Run("frames 3");
		Assert.Equal("77", Get("board"));
		Assert.Equal(1, InterstitialAd.shown);
		Run("seconds 1");
		Assert.Equal(1, InterstitialAd.shown);
	}

	[Fact]
	public void ScreenCameraDateAndListenerParts ()
	{
		Start("Game_screen");
		Run("frames 1");
		// The main camera's AudioListener is off on the first frame and on by the second.
		Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
		Run("frames 1");
		Assert.True(Camera.main.GetComponent<AudioListener>().enabled);
		// F5 switches to fullscreen at 1920x1080, and pressing it again returns to windowed
		// 1280x720.
		Run("key F5", "frames 1");
		Assert.True(Screen.fullScreen && Screen.width == 1920 && Screen.height == 1080);
		Run("key F5", "frames 1");
		Assert.False(Screen.fullScreen || Screen.width != 1280 || Screen.height != 720);
		// A second object tagged MainCamera and carrying camera_checker destroys the first camera
		// within a frame. The first camera then compares equal to null.
		GameObject first = Camera.main.gameObject, second = new GameObject("SecondCamera");
		second.tag = "MainCamera";
		second.AddComponent<camera_checker>();
		Run("frames 1");
		Assert.True(first == null);
		Start("Start");
		Run("frames 1");
		// The Start level's time_date component holds today's date in MM/dd/yyyy form.
		Assert.Equal(DateTime.Now.ToString("MM/dd/yyyy"), ((time_date)Object.FindObjectOfType(typeof(time_date))).thedate);
	}

	[Fact]
	public void EffectsPartsRotateColourQueueAndCollide ()
	{
		Start("Game_screen");
		Run("frames 2", "send BackBone Stats_on", "frames 2");
		stats_value st = Bb.stats_menu.GetComponent<stats_value>();
		// With the slider at 0.75, the bar colour must be halfway between yellow and green in red
		// and green, while its own alpha of 0.3 is kept.
		st.coin_slider.sliderValue = 0.75f;
		UISprite bar = st.coin_slider.GetComponentInChildren<UISprite>();
		bar.color = new Color(0, 0, 0, 0.3f);
		Run("frames 1");
		Color c = Color.Lerp(Color.yellow, Color.green, 0.5f);
		Assert.Equal(c.r, bar.color.r, 3);
		Assert.Equal(c.g, bar.color.g, 3);
		Assert.Equal(0.3f, bar.color.a, 3);

		Run("send BackBone Stats_off", "send BackBone Fly", "frames 2");
		GameObject star = Spawn(CollectableManager.instance.starPref[0], Vector3.zero);
		Run("frames 1");
		float y0 = star.transform.rotation.eulerAngles.y;
		Run("seconds 0.5");
		// The pooled star turns 45 degrees of yaw in half a second, compared modulo 360.
		Assert.Equal(45, Mathf.Repeat(star.transform.rotation.eulerAngles.y - y0, 360), 0);
		Rotator r = new GameObject("r").AddComponent<Rotator>();
		// With compensateTimeScale on, half a second at time scale 0.5 still turns the rotator the
		// full 45 degrees that 90 per second gives. At time scale 0 it does not turn at all.
		r.compensateTimeScale = true;
		r.wsp = new Vector3(0, 0, 90);
		Time.timeScale = 0.5f;
		Run("seconds 0.5");
		Assert.Equal(45, r.transform.rotation.eulerAngles.z, 0);
		Time.timeScale = 0;
		Run("frames 2");
		Assert.Equal(45, r.transform.rotation.eulerAngles.z, 0);
		Time.timeScale = 1;

		Run("seconds 0.2");
		// The ship's projector material and the huge explosion's shared material both end up at
		// render queue 2001.
		Assert.Equal(2001, Ship.GetComponentInChildren<Projector>().material.renderQueue);
		Spawn(Manager.instance.expHugePref, Vector3.zero);
		Run("frames 2");
		Assert.Equal(2001, Manager.instance.expHugePref.renderer.sharedMaterial.renderQueue);

		GameObject strike = Spawn(Manager.instance.laserStrikePref, Vector3.zero);
		Run("frames 2");
		EffectSettings es = strike.GetComponent<EffectSettings>();
		// EffectSettings counts one collision after spawning and a second after a deactivate and
		// reactivate.
		Assert.Equal(1, es.collisions);
		strike.SetActive(false);
		strike.SetActive(true);
		Assert.Equal(2, es.collisions);

		Run("press Fire1", "frames 2");
		Bullet b = (Bullet)Object.FindObjectOfType(typeof(Bullet));
		// A fired bullet's collider spans the DepthSpawner's whole depth range in z, to one
		// decimal.
		Assert.Equal(DepthSpawner.instance.depthRange.v0, b.collider.bounds.min.z, 1);
		Assert.Equal(DepthSpawner.instance.depthRange.v1, b.collider.bounds.max.z, 1);
	}

	[Fact]
	public void DeformDamageDentsNearVerticesWithinItsLimits ()
	{
		Fly();
		GameObject g = Spawn(Enemy<Container>(), Vector3.zero);
		Run("frames 1");
		DeformDamage dd = g.GetComponent<DeformDamage>();
		MeshFilter mf = dd.DeformMeshes[0];
		Vector3[] v0 = mf.sharedMesh.vertices;
		Vector3 end = mf.transform.TransformPoint(v0[0]);
		// With noise off, a dent at vertex 0's world position with force up*2 moves that vertex by
		// exactly 2 and leaves vertex 7 where it was. The filter's mesh is named Cube Instance.
		dd.deformNoise = 0;
		dd.DeformMesh(end, Vector3.up * 2);
		Vector3[] v1 = mf.sharedMesh.vertices;
		Assert.Equal("Cube Instance", mf.sharedMesh.name);
		Assert.Equal(2, (mf.transform.TransformPoint(v1[0]) - end).magnitude, 2);
		Assert.Equal(v0[7], v1[7]);
		Mesh m1 = mf.sharedMesh;
		// A force of 50 destroys the previous mesh instance after a frame. Vertex 0 then moves
		// only maxDeform from its last place, not the full 50.
		dd.DeformMesh(end, Vector3.up * 50);
		Run("frames 1");
		Assert.True(m1 == null);
		Assert.Equal(dd.maxDeform, (mf.transform.TransformPoint(mf.sharedMesh.vertices[0]) - mf.transform.TransformPoint(v1[0])).magnitude, 2);
		Assert.Equal("Cube Instance", mf.sharedMesh.name);

		Vector3[] before = mf.mesh.vertices;
		// The collisions are built by hand. A relative speed of 0.5 leaves the vertices untouched,
		// while a speed of 100 dents them.
		Collision slow = new Collision { relativeVelocity = Vector3.up * 0.5f, contacts = new[] { new ContactPoint { point = end } } };
		g.SendMessage("OnCollisionEnter", slow);
		Assert.Equal(before, mf.mesh.vertices);
		Collision hard = new Collision { relativeVelocity = Vector3.up * 100, contacts = new[] { new ContactPoint { point = end } } };
		g.SendMessage("OnCollisionEnter", hard);
		Assert.NotEqual(before, mf.mesh.vertices);
	}
}
