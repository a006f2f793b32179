/*
 * Runs one level. It spawns the fixed scene objects and counts down spawn timers for four enemy
 * types and for clouds. It also draws health, score, level, the mega cannon button and the music
 * button. After about 97 seconds it loads the shop, or it loads the lose scene once health reaches
 * 0. Its static fields carry health, score, level, spawn timers and purchases across scene loads,
 * and shopScript and loseScript read and reset them there.
 */
using UnityEngine;

public class gameScript : MonoBehaviour {

    public GameObject CB, newCB;
    public GameObject Enemy1, Enemy2, Enemy3, Enemy4, Castle;
    public GameObject powerBar, Launcher, Ground, MegaCannon, Clouds;
    public static int Health = 10;
    public static int currLevel = 1;
    /// <summary>
    /// currlevel, health and MaxHealth copy their sources when the class is initialised (1, 10 and
    /// 10); loseScript later restores from currlevel and health.
    /// </summary>
    public static int currlevel = currLevel;//reset level after lose
    public static int health = Health;
    public static int MaxHealth = Health;
    /// <summary>
    /// score is initialised before Score is assigned, so it holds 0.
    /// </summary>
    public static int score = Score;
    public static int spawnTimeE1 = 100; //default spawn time for enemies
    public static int spawnTimeE2 = 100;
    public static int spawnTimeE3 = 125;
    public static int spawnTimeE4 = 150;
    public static bool tripleShotButton;
    public static int Score;
    public int CloudSpawn = 380;
    int CloudReset = 380;
    /// <summary>
    /// These are the values each spawn countdown restarts from after a spawn; Awake works them out
    /// again every time a level scene loads.
    /// </summary>
    public static int resetE1; //store default enemy spawn time per level for new ammount
    public static int resetE2;
    public static int resetE3;
    public static int resetE4;
    public double LevelTime = 97f;
    double MegaCooldown;
    public static bool MegaBought;
    public static bool HealthUpg;

    void OnGUI() {
        GUI.Box(new Rect(655, 550, 35, 60), "\n" + Health + ""); //Health

        GUI.Box(new Rect(883, 550, 45, 60), "\n" + Score + ""); //Score

        GUI.Box(new Rect(1102, 550, 33, 60), "\n" + currLevel + ""); //Level

        // MegaCooldown starts at 0, so a bought mega cannon can be used at once and then again
        // every 45 seconds.
        if (MegaCooldown <= 0 && MegaBought == true) { /*display button after cooldown*/
            if (GUI.Button(new Rect(340, 540, 120, 80), "MEGA CANNON")) { //MEGA CANNON
                Debug.Log("MEGA CANNON");
                Instantiate(MegaCannon);
                MegaCooldown = 45;
            }
        }

        if (GUI.Button(new Rect(20, 20, 100, 25), "Music On/Off"))
        {
            if (GetComponent<AudioSource>().volume == 1)
            {
                GetComponent<AudioSource>().volume = 0;
            }
            else
            {
                GetComponent<AudioSource>().volume = 1;
            }
        }
    }

    void Start() {
        Instantiate(powerBar); //spawn in power bar, launcher, and castle
        Instantiate(Launcher);
        Instantiate(Castle);
        Instantiate(Ground);
        Instantiate(Clouds);

        if (HealthUpg == true) {
            // Once a max health upgrade has been bought, every later level starts with health at
            // MaxHealth.
            Health = MaxHealth;
        }
    }

    void Update() {
        // Subtracting a deltaTime under one second and truncating to int lowers the value by
        // exactly 1 per frame (380 - 0.016 becomes 379), so this timer and the spawn timers count
        // frames, not seconds.
        CloudSpawn = (int)(CloudSpawn - Time.deltaTime);

        if(CloudSpawn <= 0) {
            Instantiate(Clouds);
            CloudSpawn = CloudReset;
        }

        if (Health <= 0) { //load lose scene
            Application.LoadLevel("lose");
        }

        spawnTimeE1 = (int)(spawnTimeE1 - Time.deltaTime);
        spawnTimeE2 = (int)(spawnTimeE2 - Time.deltaTime);
        spawnTimeE3 = (int)(spawnTimeE3 - Time.deltaTime);
        spawnTimeE4 = (int)(spawnTimeE4 - Time.deltaTime);

        MegaCooldown -= Time.deltaTime;

        if (spawnTimeE1 <= 0) {
            Instantiate(Enemy1);
            spawnTimeE1 = resetE1;
        }

        if (spawnTimeE2 <= 0) {
            Instantiate(Enemy2);
            spawnTimeE2 = resetE2;
        }
        // Enemy3 spawns only from level 2 on and Enemy4 only from level 3 on; until then their
        // countdowns rest at or below 0, so one spawns as soon as the level allows it.
        if (spawnTimeE3 <= 0 && currLevel >= 2) {
            Instantiate(Enemy3);
            spawnTimeE3 = resetE3;
        }

        if (spawnTimeE4 <= 0 && currLevel >= 3) {
            Instantiate(Enemy4);
            spawnTimeE4 = resetE4;
        }

        // LevelTime is a double and is not truncated, so it counts real seconds.
        LevelTime -= Time.deltaTime;

        if(LevelTime <= 0) 
        {
            // Ending a level also cuts 5 off every spawn countdown before the shop loads, and the
            // next level's Awake builds its reset values from these lower numbers.
            currLevel += 1;
            spawnTimeE1 -= 5;
            spawnTimeE2 -= 5;
            spawnTimeE3 -= 5;
            spawnTimeE4 -= 5;
            Application.LoadLevel("shop");
        }
    }
    void Awake()
    {
        // The integer Random.Range excludes its upper bound; with spawnTimeE1 at 100 this gives a
        // reset between 125 and 249 frames.
        resetE1 = spawnTimeE1 + Random.Range(25, 150);
        resetE2 = spawnTimeE2 + Random.Range(25, 150);
        resetE3 = spawnTimeE3 + Random.Range(25, 200);
        resetE4 = spawnTimeE4 + Random.Range(50, 400);
    }
}
