/*
 * Runs the game's top-level flow: the main menu, flying, pausing, stats, settings, quitting and
 * game over. It also keeps the HUD labels in step with the points, coins and lives fields. Awake
 * freezes time and shows the main menu. Fly starts play and gathers the gameplay cameras that
 * Pause later switches off and on. RemoveLife counts down lives and, at zero, runs GameOver, which
 * saves best scores to PlayerPrefs, posts to the leaderboard and pauses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BackBone : MonoBehaviour {
    static BackBone _instance;
    /// <summary>
    /// Finds the scene's BackBone on first access and caches it.
    /// </summary>
    public static BackBone instance
    {
        get
        {
            if (_instance != null)
                return _instance;
            else
            {
                _instance = FindObjectOfType(typeof(BackBone)) as BackBone;
                return _instance;
            }
        }
    }
    public float points = 0;
    public float coins = 0.00f;
    public int lives = 0;
    public float Highpoints = 0;
    public float Highcoins = 0.00f;
    public int Highlives = 0;
	public UICamera uicam;
    public GameObject hud, pauseMenu, mainMenu, buildings, ship ,stats_menu,lives_menu,inapp;
    public UILabel pointsLabel, coins_label, livesLabel, gameOverLabel;
    public UIButton continueButton;
    private bool paused;
    List<Camera> cam;
    public inapp inapp_menu;
    public load_ads banner_show;
    public GameObject setting_panel;
    public bool reset_all;
    public int High_score;
    public int Most_coins;
    public int lives_get;
    private bool setting_on = true;
    public bool quit_flag = true;
    public menu leaderboad_Script;
    public bool gameOver = false;
    public AudioSource bg_sound;
    public GameObject exit_menu;
    public GameObject fly_again_butt, continue_butt;
    /// <summary>
    /// Last values written to the labels, so Update rewrites text only when a value changes.
    /// </summary>
    float lastPoints, lastcoins;
    int lastLives;
    void Awake() {
        setting_panel.SetActive(false);
        // Time stays frozen on the main menu until Fly sets it back to 1.
        Time.timeScale = 0f;
        mainMenu.SetActive(true);
        buildings.SetActive(false);
        ship.SetActive(false);
    }
    void Start () {
        // Shows the stored Lives value; since lives and lastLives both start at 0, Update leaves
        // this text alone until lives changes.
        livesLabel.text = PlayerPrefs.GetInt("Lives").ToString();
        hud.SetActive(false);
        mainMenu.SetActive(true);
        pauseMenu.SetActive(false);
        // Writes default progress: zero best scores, 7 lives and cleared purchase counters.
        if(reset_all==true)
        {
            PlayerPrefs.SetFloat("Highscore",0f);
            PlayerPrefs.SetFloat("Most_coins",0f);
            PlayerPrefs.SetInt("Lives",7);
            PlayerPrefs.SetInt("purchased1", 0);  
            PlayerPrefs.SetInt("purchased3", 0);
            PlayerPrefs.SetInt("purchased5", 0);
            PlayerPrefs.SetInt("soomla_initalised", 0);
           
        }
        
        
        
    }
    void Update () {
        // After game over, Escape and label refreshes are ignored.
        if (gameOver) { return; }
        // Escape toggles pause only while the in-app, main and stats menus are all hidden.
        if (!(inapp_menu.In_aap_menu.activeInHierarchy) && !mainMenu.activeInHierarchy &&!stats_menu.activeInHierarchy&& Input.GetKeyDown(KeyCode.Escape)) {
            Pause(!paused);
        }
        if (lastPoints != points) {
            pointsLabel.text = points.ToString("F0");
            lastPoints = points;
        }
        if (lastcoins != coins)
        {
            coins_label.text = coins.ToString("F0");
            lastcoins = coins;
        }
        if (lastLives != lives) {
            livesLabel.text = lives.ToString("F0");
            lastLives = lives;
        }
    }
    void High_score_setter()
    {
        // Stored bests are only ever raised; the <= branches write back the value already stored.
        if(coins>PlayerPrefs.GetFloat("Most_coins"))
        {
            PlayerPrefs.SetFloat("Most_coins", coins);
            PlayerPrefs.Save();
        }
        if(coins<=PlayerPrefs.GetFloat("Most_coins"))
        {
            float most = PlayerPrefs.GetFloat("Most_coins");
            PlayerPrefs.SetFloat("Most_coins", most);
        }
        if(points>PlayerPrefs.GetFloat("Highscore"))
        {
            PlayerPrefs.SetFloat("Highscore", points);
            PlayerPrefs.Save();
        }
        if(points<=PlayerPrefs.GetFloat("Highscore"))
        {
            float highscore= PlayerPrefs.GetFloat("Highscore");
            PlayerPrefs.SetFloat("Highscore", highscore);
        }
        // Adds the three purchase counters onto stored Lives, e.g. Lives 7 with purchased3 at 3
        // gives 10; the counters themselves are left unchanged.
        int tmp_lives=PlayerPrefs.GetInt("Lives")+PlayerPrefs.GetInt("purchased1")+PlayerPrefs.GetInt("purchased3")+PlayerPrefs.GetInt("purchased5");
        PlayerPrefs.SetInt("Lives", tmp_lives);
      }
    /// <summary>
    /// Pausing stops music, freezes time and disables every camera gathered by Fly; resuming undoes
    /// each step, so Fly must have run first to fill cam.
    /// </summary>
    void Pause(bool p) {
        paused = p;
        if (paused) {
            mainMenu.SetActive(false);
            bg_sound.Stop();
            // Hiding the HUD disables a running TargetLock, whose OnDisable sets timeScale to 1,
            // so the clock stops after it.
            hud.SetActive(false);
            Time.timeScale = 0f;
            pauseMenu.SetActive(true);
            foreach(Camera i in cam)
            {
                i.enabled = false;
            }
        } else {
            Time.timeScale = 1.0f;
            bg_sound.Play();
            pauseMenu.SetActive(false);
            mainMenu.SetActive(false);
            foreach (Camera i in cam)
            {
                i.enabled = true;
            }
            // After the cameras: a TargetLock shown again reads Camera.main in its OnEnable.
            hud.SetActive(true);
        }
    }
    public void Fly()
    {
        mainMenu.SetActive(false);
        ship.SetActive(true);
        Time.timeScale = 1.0f;
        hud.SetActive(true);
        pauseMenu.SetActive(false);
        buildings.SetActive(true);
		// Gathers all cameras except the UI camera, so pausing hides the game view while the pause
		// menu is still drawn.
		cam = new List<Camera>((Camera[])FindObjectsOfType(typeof(Camera)));
        cam.Remove(uicam.camera);
    }
    void Setting()
    {
        // setting_on holds what the next call does: true opens the panel, false closes it.
        if (setting_on)
        {
            setting_panel.SetActive(true);
            setting_on = false;
        }
        else
        {
            setting_panel.SetActive(false);
            setting_on = true;
        }
    }
    void Onlive_purchase()
    {
        lives_menu.SetActive(true);
    }
    void Onlive_purchase_cancel()
    {
        lives_menu.SetActive(false);
    }
    void Continue()
    { 
        bg_sound.Play();
        Pause(false);
    }
    void Stats_on()
    {
        stats_menu.SetActive(true);
        pauseMenu.SetActive(false);
        hud.SetActive(false);
        mainMenu.SetActive(false);
    }
    void Stats_off()
    {
        stats_menu.SetActive(false);
        mainMenu.SetActive(true);
    }
    void Restart()
    {
        Time.timeScale = 1.0f;
        // Reloads the game scene with time running again, then sets the soomla_initalised
        // preference to 1.
        Application.LoadLevel("Game_screen");
        PlayerPrefs.SetInt("soomla_initalised", 1);
    }
    void inapp_on()
    {
        inapp.SetActive(true);
        mainMenu.SetActive(false);
    }
    void Quit_menu()
    {
        // Opens the exit prompt only if it is not already showing.
        if(!exit_menu.activeInHierarchy)
        exit_menu.SetActive(true);
    }
    void Quit_no()
    {
        exit_menu.SetActive(false);
    }
    void Quit()
    {
        Application.Quit();
    }
    /// <summary>
    /// Lives never go below zero; reaching zero starts the GameOver coroutine.
    /// </summary>
    public void RemoveLife() {
        if (lives > 0) {
            lives--;
        }
        if (lives == 0)
        {
            StartCoroutine(GameOver());

        }

    }

    /// <summary>
    /// Saves bests and posts the leaderboard score, then swaps the continue button for fly-again
    /// and disables its collider so it cannot be pressed.
    /// </summary>
    IEnumerator GameOver() {
        High_score_setter();
        leaderboad_Script.postscore_leaderboard();
        fly_again_butt.SetActive(true);
        continue_butt.SetActive(false);
        gameOver = true;
        gameOverLabel.text = "Game Over";
        continueButton.collider.enabled = false;
        // Pause(true) runs one frame later, after the game-over label and buttons are set.
        yield return null;
        Pause(true);
    }
}
