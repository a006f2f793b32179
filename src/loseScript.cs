/*
 * When the lose scene loads, this puts the statics of gameScript, launcher2 and shopScript back to
 * their start-of-run values. The next run then starts with default health, score, level, spawn
 * timers, upgrades and shop prices.
 */
using UnityEngine;

public class loseScript : MonoBehaviour {


    public int resetHealth;
    public int resetScore;
    public int resetLevel;

    void Awake()
    {
        // These copies were taken when gameScript was first initialised, so they hold 10 health, 0
        // score and level 1.
        resetHealth = gameScript.health;
        resetScore = gameScript.score;
        resetLevel = gameScript.currlevel;
        gameScript.Health = resetHealth;
        gameScript.MaxHealth = resetHealth;
        gameScript.spawnTimeE1 = 100;
        gameScript.spawnTimeE2 = 100;
        gameScript.spawnTimeE3 = 125;
        gameScript.spawnTimeE4 = 150;
        gameScript.Score = resetScore;
        gameScript.currLevel = resetLevel;
        gameScript.MegaBought = false;
        launcher2.doubleShot = false;
        gameScript.tripleShotButton = false;
        launcher2.tripleShot = false;
        gameScript.HealthUpg = false;
        shopScript.remove1 = false;
        shopScript.remove2 = false;
        shopScript.remove3 = false;
        shopScript.HealCost = 1;
        shopScript.MaxCost = 1;
    }
}
