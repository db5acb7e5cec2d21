/*
 * Walks the screen flow from the splash level through the start screen, main menu, pause, HUD,
 * game over and saved records. It mostly sends messages to BackBone and shop and reads the level,
 * scale, panels, labels and prefs keys of the show line. Panels returns the open panels in their
 * reported order, so the equality assertions fix both which panels are open and their order.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>
/// Splash, start screen, menus, pause, HUD, game over, records and stats.
/// </summary>
public class FlowTests : Play
{
	[Fact]
	public void SplashLoadsTheStartScreenAfterASecond ()
	{
		Start("Loader");
		// Loader is still the level at 0.9 s and has switched to Start by 1.2 s, with the start
		// flag True.
		Run("seconds 0.9");
		Assert.Equal("Loader", Get("level"));
		Run("seconds 0.3");
		Assert.Equal("Start", Get("level"));
		Assert.Equal("True", Get("start"));
	}

	[Fact]
	public void StartGameShowsProgressThenLoadsTheGame ()
	{
		Start("Start");
		// After the click, start is False and progress begins with shown. The game level has
		// loaded one frame later.
		Run("frames 1", "send startButton OnClick");
		Assert.Equal("False", Get("start"));
		Assert.StartsWith("shown", Get("progress"));
		Run("frames 1");
		Assert.Equal("Game_screen", Get("level"));
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void MainMenuHoldsTheGameUntilFly ()
	{
		Start("Game_screen");
		Run("frames 2");
		// Until Fly, the time scale is 0, only the main menu is open and the ship is inactive.
		Assert.Equal("0", Get("scale"));
		Assert.Equal(new[] { "mainMenu" }, Panels());
		Assert.False(Bb.ship.activeSelf);
		Run("send BackBone Fly", "seconds 20");
		Assert.Equal("1", Get("scale"));
		Assert.Equal(new[] { "hud" }, Panels());
		Assert.True(Bb.ship.activeSelf && Bb.buildings.activeSelf);
		// After 20 s of flying, the enemies key must not consist of a single laser hover.
		Assert.NotEqual("LaserHover:1", Get("enemies"));
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void EscapePausesAndContinueResumes ()
	{
		Fly();
		// The first Escape pauses: scale drops to 0, the pause menu opens, the game camera turns
		// off and the UI camera stays on. The second Escape resumes.
		Run("key Escape", "frames 1");
		Assert.Equal("0", Get("scale"));
		Assert.Contains("pauseMenu", Panels());
		Camera cam = GameObject.FindGameObjectsWithTag("MainCamera")[0].camera;
		Assert.False(cam.enabled);
		Assert.True(Bb.uicam.camera.enabled);
		Run("key Escape", "frames 1");
		Assert.Equal("1", Get("scale"));
		Assert.True(cam.enabled);
		// Continue from the pause menu also resumes, leaving only the HUD.
		Run("key Escape", "frames 1", "send BackBone Continue");
		Assert.Equal("1", Get("scale"));
		Assert.Equal(new[] { "hud" }, Panels());
	}

	[Fact]
	public void EscapeIsIgnoredOnMenusAndAfterGameOver ()
	{
		Start("Game_screen");
		// On the main menu, stats and shop screens, Escape leaves the panels unchanged. After the
		// last life is lost, the scale reads 0 and the pause menu is among the panels.
		Run("frames 2", "key Escape", "frames 1");
		Assert.Equal(new[] { "mainMenu" }, Panels());
		Run("send BackBone Stats_on", "key Escape", "frames 1");
		Assert.Equal(new[] { "statsMenu" }, Panels());
		Run("send BackBone Stats_off", "send BackBone inapp_on", "key Escape", "frames 1");
		Assert.Equal(new[] { "shop", "shopMain" }, Panels());
		Run("send shop ui_exit", "send BackBone Fly", "frames 1");
		Bb.lives = 1;
		Bb.RemoveLife();
		Run("frames 2", "key Escape", "frames 1");
		Assert.Equal("0", Get("scale"));
		Assert.Contains("pauseMenu", Panels());
	}

	[Fact]
	public void MenusOpenAndCloseAndQuitEndsTheRun ()
	{
		Start("Game_screen");
		Run("frames 2", "send BackBone Setting");
		Assert.Contains("settings", Panels());
		// A second Setting closes settings. Two Quit_menu sends in a row still leave the exit menu
		// open beside the main menu.
		Run("send BackBone Setting", "send BackBone Onlive_purchase");
		Assert.Equal(new[] { "mainMenu", "livesMenu" }, Panels());
		Run("send BackBone Onlive_purchase_cancel", "send BackBone Quit_menu", "send BackBone Quit_menu");
		Assert.Equal(new[] { "mainMenu", "exitMenu" }, Panels());
		Run("send BackBone Quit_no");
		Assert.Equal(new[] { "mainMenu" }, Panels());
		Run("send BackBone inapp_on", "frames 1", "send shop weapon");
		Assert.Equal(new[] { "shop", "weapons" }, Panels());
		Run("send shop weapons_panel_exit", "send shop power_up");
		Assert.Equal(new[] { "shop", "powerUps" }, Panels());
		Run("send shop power_up_exit", "send shop ui_exit");
		Assert.Equal(new[] { "mainMenu" }, Panels());
		Run("send BackBone Quit");
		// Quit is observed through Host.quit.
		Assert.True(Host.quit);
	}

	[Fact]
	public void HudLabelsShowPointsCoinsAndLivesRounded ()
	{
		Fly();
		// A 1-damage hit kills the fish 50 units ahead, and a copy of the second coin prefab is
		// placed on the ship.
		GameObject fish = Spawn(Enemy<Fish>(), Ship.transform.position + Vector3.right * 50);
		fish.SendMessage("Hit", new HitInfo(1));
		Spawn(CollectableManager.instance.pref[1].gameObject, Ship.transform.position);
		Run("frames 2");
		Assert.Equal("1/5/3//", Get("labels"));
		// Adding 7.6 coins turns the middle label from 5 to 13, because 5 + 7.6 = 12.6 is shown
		// rounded.
		Bb.coins += 7.6f;
		Run("frames 1");
		Assert.Equal("1/13/3//", Get("labels"));
	}

	[Fact]
	public void LosingEveryLifeEndsTheGameAndRestartReloads ()
	{
		Fly(true);
		PlayerPrefs.SetFloat("Most_coins", 50);
		Bb.points = 40;
		Bb.coins = 12;
		GameObject shot = Manager.instance.getProjPref(Manager.ProjectileType.Bullet, 0);
		// Three motionless bullets placed on the ship, 2.2 s apart, take all three lives.
		for (int i = 0; i < 3; i++) {
			Spawn(shot, Ship.transform.position).GetComponent<Bullet>().speed = 0;
			Run("seconds 2.2");
		}
		Assert.Equal("0", Get("lives"));
		Assert.Equal("True", Get("over"));
		Assert.Equal("Game Over", Bb.gameOverLabel.text);
		Assert.Equal(new[] { "pauseMenu", "flyAgain" }, Panels());
		Assert.False(Bb.continueButton.collider.enabled);
		// The prefs key reads highscore, most coins and lives, so 40/50/0 means the 40 points are
		// stored while the saved 50 beats this run's 12 coins.
		Assert.Equal("40/50/0", Get("prefs"));
		Assert.Equal("40", Get("board"));
		Assert.Equal(1, InterstitialAd.shown);
		// Restart returns to the main menu with the over flag cleared.
		Run("send BackBone Restart", "frames 2");
		Assert.Equal("False", Get("over"));
		Assert.Equal(new[] { "mainMenu" }, Panels());
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void HighScoreKeepsTheBestAndAddsPurchasedLives ()
	{
		Fly(true);
		PlayerPrefs.SetFloat("Highscore", 30);
		PlayerPrefs.SetInt("Lives", 7);
		PlayerPrefs.SetInt("purchased1", 1);
		PlayerPrefs.SetInt("purchased5", 5);
		Bb.points = 20;
		Bb.coins = 9;
		Bb.lives = 1;
		Bb.RemoveLife();
		Assert.Equal("True", Get("over"));
		// The highscore of 30 beats this run's 20, coins are stored as 9, and lives are 7 + 1 + 5
		// = 13 from the purchase counts.
		Assert.Equal("30/9/13", Get("prefs"));
		// Another RemoveLife after game over leaves lives at 0.
		Bb.RemoveLife();
		Assert.Equal("0", Get("lives"));
	}

	[Fact]
	public void ResetAllWipesRecordsAndPurchases ()
	{
		Start("Game_screen");
		PlayerPrefs.SetFloat("Highscore", 30);
		PlayerPrefs.SetInt("purchased3", 3);
		Bb.reset_all = true;
		Run("frames 1");
		// After reset_all the records read 0/0/7, and every purchased count is 0.
		Assert.Equal("0/0/7", Get("prefs"));
		Assert.Equal(0, PlayerPrefs.GetInt("purchased1") + PlayerPrefs.GetInt("purchased3") + PlayerPrefs.GetInt("purchased5"));
	}

	[Fact]
	public void StatsScreenShowsTheSavedRecords ()
	{
		Start("Game_screen");
		PlayerPrefs.SetFloat("Most_coins", 2500);
		PlayerPrefs.SetFloat("Highscore", 250);
		PlayerPrefs.SetInt("Lives", 7);
		PlayerPrefs.SetInt("purchased3", 3);
		Run("frames 2", "send BackBone Stats_on", "frames 2");
		stats_value s = Bb.stats_menu.GetComponent<stats_value>();
		// The sliders show 2500 coins and 250 score as 0.25 each, and 7 + 3 = 10 lives as 0.10.
		Assert.Equal(0.25f, s.coin_slider.sliderValue, 4);
		Assert.Equal(0.25f, s.score_slider.sliderValue, 4);
		Assert.Equal(0.10f, s.lives_slider.sliderValue, 4);
		Assert.Equal("2500/250/10", s.coin_stats.text + "/" + s.score_stats.text + "/" + s.live_stats.text);
	}
}
