/*
 * Tests that drive the game's scenes through Engine: each test loads a scene, steps frames with a
 * pointer position and button state, then checks static game fields, live objects, drawn HUD items
 * and the sounds in Engine.Played. Because nearly all game state is static, tests run one at a
 * time and the constructor resets that state before each test. Frames, Click and ClickButton turn
 * intents into pointer input; Named and The find objects by exact name. Level loads the castle
 * scene and returns its gameScript, whose prefab fields the tests spawn directly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of shared/JOBS.md through the example's scenes and the stand-in's frames; loading `lose` is the
/// game's own reset between tests.</summary>
public class JobTests {
    /// <summary>
    /// xUnit builds a new instance per test, so this runs before every test; Played is cleared
    /// after the load so sounds from loading never reach a test's sound assertions.
    /// </summary>
    public JobTests() {
        Scenes.Register();
        cannonball.combo = 0;
        launcher2.ShotPower = 0;
        Engine.Load("lose");
        Engine.Played.Clear();
    }

    /// <summary>
    /// Each iteration is one Engine.Frame with the pointer at screen point (x, y), which defaults
    /// to (640, 360) with the button up.
    /// </summary>
    static void Frames(int n, float x = 640, float y = 360, bool held = false) {
        for (int i = 0; i < n; i++) {
            Engine.Frame(new Vector3(x, y), held);
        }
    }

    /// <summary>
    /// A held frame followed by a released frame at the same point, so code acting on press and
    /// code acting on release both see the click.
    /// </summary>
    static void Click(float x, float y) {
        Frames(1, x, y, true);
        Frames(1, x, y);
    }

    static void ClickButton(string text) {
        // Single fails the test when no button, or more than one, carries that exact text.
        var r = Engine.Drawn.Single(d => d.button && d.text == text).rect;
        // The drawn rect's y counts down from the top while pointer y counts up from the bottom,
        // so the centre is flipped against 720; a rect at y 100 with height 40 is clicked at 720 -
        // 100 - 20 = 600.
        Click(r.x + r.width / 2, 720 - r.y - r.height / 2);
    }

    static GameObject[] Named(string name) => Engine.Objects.Where(o => o.name == name).ToArray();

    /// <summary>
    /// Throws unless exactly one object has the name.
    /// </summary>
    static T The<T>(string name) => Named(name).Single().GetComponent<T>();

    static GameObject Spawn(GameObject prefab, float x, float y) => (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity);

    /// <summary>
    /// The one frame after loading lets the scene's objects run their first update before the test
    /// inspects them.
    /// </summary>
    static gameScript Level() {
        Engine.Load("cannonCastle");
        Frames(1);
        return The<gameScript>("level");
    }

    [Fact]
    public void TitleSpawnsOneLogoAndItsButtonsLoadTheirScenes() {
        Engine.Load("title");
        Frames(3);
        Assert.Single(Named("logo"));
        // This point hits the help button, which changes scene at once and plays a single CLICK.
        Click(640, 196);
        Assert.Equal("HelpScreen", Engine.Scene);
        Assert.Equal(new[] { "CLICK" }, Engine.Played);
        Engine.Load("title");
        Click(640, 305);
        Assert.Equal("cannonCastle", Engine.Scene);
    }

    [Fact]
    public void HelpBarHandsItsGaugeToShotPowerAndBackReturnsToTitle() {
        Engine.Load("HelpScreen");
        // After 11 frames the gauge reads 10, but after 111 it reads 70 rather than 110, so it
        // stops rising at 70.
        Frames(11);
        Assert.Equal(10, launcher2.ShotPower);
        Frames(100);
        Assert.Equal(70, launcher2.ShotPower);
        Click(149, 644);
        // Back does not load the title at once; 60 frames are allowed for the change.
        Frames(60);
        Assert.Equal("title", Engine.Scene);
        Assert.Equal(new[] { "CLICK" }, Engine.Played);
    }

    [Fact]
    public void LevelStartsWithItsObjectsAndHudAndMusicSwitches() {
        gameScript.HealthUpg = true;
        // With the upgrade flag set, the first frame raises Health from 3 to MaxHealth 15.
        gameScript.MaxHealth = 15;
        gameScript.Health = 3;
        Engine.Load("cannonCastle");
        // The load draws the first spawn timers within these ranges, so only bounds can be
        // checked.
        Assert.InRange(gameScript.resetE1, 125, 249);
        Assert.InRange(gameScript.resetE4, 200, 549);
        Frames(1);
        Assert.Equal(15, gameScript.Health);
        Assert.All(new[] { "powerBar", "launcher", "castle", "ground", "cloud" }, name => Assert.Single(Named(name)));
        // The non-button labels are health, score and level in that order, each starting with a
        // newline.
        Assert.Equal(new[] { "\n15", "\n0", "\n1" }, Engine.Drawn.Where(d => !d.button).Select(d => d.text));
        var music = The<AudioSource>("level");
        ClickButton("Music On/Off");
        Assert.Equal(0, music.volume);
        ClickButton("Music On/Off");
        Assert.Equal(1, music.volume);
    }

    [Fact]
    public void HoldingChargesTheGaugeAndReleaseFiresTowardThePointer() {
        Level();
        // Holding for 80 frames reaches the 70 cap; the launcher turns toward the pointer while
        // held.
        Frames(80, 900, 400, true);
        Assert.Equal(70, launcher2.ShotPower);
        Assert.True(The<Animator>("powerBar").GetBool("Gauge"));
        var launcher = Named("launcher").Single().transform;
        var aim = Camera.main.ScreenToWorldPoint(new Vector3(900, 400)) - launcher.position;
        var facing = launcher.rotation * new Vector3(1, 0);
        // Slopes y/x are compared, so the launcher's local x axis must point along the line to the
        // pointer.
        Assert.Equal(aim.y / aim.x, facing.y / facing.x, 3);
        Frames(1, 900, 400);
        Assert.False(The<Animator>("powerBar").GetBool("Gauge"));
        var shot = The<Rigidbody2D>("cannonball").velocity;
        // A full-power shot leaves at speed 14 along the aim.
        Assert.Equal(14, MathF.Sqrt(shot.x * shot.x + shot.y * shot.y), 1);
        Assert.Equal(aim.y / aim.x, shot.y / shot.x, 1);
        Frames(1);
        Assert.Equal(new[] { "maxShot" }, Engine.Played);

        launcher2.doubleShot = launcher2.tripleShot = true;
        // With both upgrades, a 31-frame hold fires at power 30 and spawns three balls.
        Frames(31, 900, 400, true);
        Frames(1, 900, 400);
        // Skip(1) drops the first full-power ball; each x velocity is divided by its x velocity
        // and scaled by 70/30, so a ball fired at power 30 with no slowdown gives exactly 1.
        var speeds = Named("cannonball").Skip(1).Select(b => b.GetComponent<Rigidbody2D>().velocity.x / shot.x * 70 / 30);
        // The three balls come out at 100, 95 and 90 percent of that speed.
        Assert.Equal(new[] { 1, 0.95f, 0.9f }, speeds, (a, b) => Math.Abs(a - b) < 0.01);
        Assert.Contains("fire", Engine.Played);
    }

    [Fact]
    public void QuickTapFiresNothing() {
        Level();
        // A 4-frame hold is too short to spawn a ball.
        Frames(4, 900, 400, true);
        Frames(1, 900, 400);
        Assert.Empty(Named("cannonball"));
    }

    [Fact]
    public void EachKillScoresCountsAComboShortensItsTimerAndPlaysItsSound() {
        var game = Level();
        var ball = The<launcher2>("launcher").newCB;
        var enemies = new[] { game.Enemy1, game.Enemy2, game.Enemy3, game.Enemy4 };
        var points = new[] { 5, 8, 12, 15 };
        var cuts = new[] { 5, 8, 10, 15 };
        Func<int>[] timers = { () => gameScript.spawnTimeE1, () => gameScript.spawnTimeE2, () => gameScript.spawnTimeE3, () => gameScript.spawnTimeE4 };
        for (int i = 0; i < 4; i++) {
            // Score, combo and this enemy's timer are read just before the kill so each round
            // checks only its own changes.
            int score = gameScript.Score, combo = cannonball.combo, timer = timers[i]();
            Spawn(enemies[i], i - 2, 0);
            Spawn(ball, i - 2, 0);
            Frames(1);
            Assert.Equal(score + points[i], gameScript.Score);
            Assert.Equal(combo + 1, cannonball.combo);
            // The frame's own countdown also takes 1, so an Enemy2 timer of 120 becomes 120 - 8 -
            // 1 = 111.
            Assert.Equal(timer - cuts[i] - 1, timers[i]());
            Assert.Equal(new[] { "hit" + (i + 1) }, Engine.Played);
            Engine.Played.Clear();

            Spawn(enemies[i], i - 2, 2);
            // A mega ball kill scores the same points again but leaves the combo as it was.
            Spawn(game.MegaCannon.GetComponent<MegaCannonScript>().newMegaCB, i - 2, 2);
            Frames(1);
            Assert.Equal(score + 2 * points[i], gameScript.Score);
            Assert.Equal(combo + 1, cannonball.combo);
            Assert.Equal(new[] { "hit" + (i + 1) }, Engine.Played);
            Engine.Played.Clear();
            Frames(1);
            // The killed enemy is gone one frame after the hit.
            Assert.Empty(Named(enemies[i].name));
        }
    }

    [Fact]
    public void EnemiesWalkJumpAndDiveAndEachReachingTheCastleTakesOneHealth() {
        var game = Level();
        // High timers keep random Enemy1 and Enemy2 spawns out, so only the three placed enemies
        // reach the castle.
        gameScript.spawnTimeE1 = gameScript.spawnTimeE2 = 100000;
        var log = new StringWriter();
        // Console output is captured so the castle-hit log line can be checked.
        Console.SetOut(log);
        var walker = Spawn(game.Enemy1, 0, -1.75f).transform;
        var jumper = Spawn(game.Enemy3, 2, -1.75f).transform;
        var flyer = Spawn(game.Enemy4, -2, 0).transform;
        Frames(2);
        Assert.InRange(flyer.position.y, 1.25f, 2.5f);
        walker.GetComponent<Enemy1>().speed = 1;
        jumper.GetComponent<Enemy3>().speed = 1.2;
        flyer.GetComponent<Enemy4>().speed = 1.15;
        Frames(100);
        Assert.InRange(walker.position.x, -3.1f, -1.3f);
        Assert.True(jumper.position.y < -1.7f);
        Frames(25);
        // The jumper is on the ground after 100 frames and above it 25 frames later.
        Assert.True(jumper.position.y > -1.6f);
        Frames(600);
        // Health starts at 10, and each of the three enemies reaching the castle takes one,
        // leaving 7.
        Assert.Equal(7, gameScript.Health);
        Assert.DoesNotContain(Engine.Objects, o => o.tag == "enemy" && o.transform.position.x < 3);
        Assert.Equal(3, Engine.Played.Count(s => s == "HitCastle"));
        Assert.Contains("Enemy4 hit castle", log.ToString());
    }

    [Fact]
    public void EnemiesSpawnWhenTheirTimersRunOutEnemy3FromLevel2Enemy4FromLevel3() {
        foreach (var level in new[] { 1, 2, 3 }) {
            gameScript.currLevel = level;
            Level();
            // Timers of 1 make each enemy type due on the next frame, so only the level decides
            // which ones appear.
            gameScript.spawnTimeE1 = gameScript.spawnTimeE3 = gameScript.spawnTimeE4 = 1;
            Frames(1);
            Assert.Single(Named("Enemy1"));
            Assert.Equal(level >= 2, Named("Enemy3").Any());
            Assert.Equal(level >= 3, Named("Enemy4").Any());
        }
    }

    [Fact]
    public void BallLandingAfterTwoKillsAddsComboBonusAndOneKillAddsNone() {
        foreach (var kills in new[] { 2, 1 }) {
            var game = Level();
            for (int i = 0; i < kills; i++) {
                Spawn(game.Enemy1, 0, -1.75f);
            }
            Spawn(The<launcher2>("launcher").newCB, 0, -1.75f);
            Frames(1);
            Assert.Equal(kills, cannonball.combo);
            Frames(20);
            // Two kills score 5 each plus a 20 bonus when the ball lands, 30 in all; one kill
            // scores only its 5.
            Assert.Equal(kills == 2 ? 30 : 5, gameScript.Score);
            Assert.Equal(0, cannonball.combo);
            Assert.Empty(Named("cannonball"));
            // Score is cleared so the next round's total is checked from zero.
            gameScript.Score = 0;
        }
        // A kill still counted when the level is loaded again is cleared by the next landing, not restored by it.
        var reloaded = Level();
        Spawn(reloaded.Enemy1, 0, -1.75f);
        Spawn(The<launcher2>("launcher").newCB, 0, -1.75f);
        Frames(1);
        // Reloading while the combo still counts one kill.
        reloaded = Level();
        Spawn(The<launcher2>("launcher").newCB, 0, -1.75f);
        Frames(20);
        Assert.Equal(0, cannonball.combo);
        gameScript.Score = 0;
        Spawn(reloaded.Enemy1, 0, -1.75f);
        Spawn(The<launcher2>("launcher").newCB, 0, -1.75f);
        Frames(20);
        Assert.Equal(5, gameScript.Score);
        // A ball that kills at the edge and leaves the screen takes its kill with it.
        Spawn(reloaded.Enemy1, 5.9f, 0);
        Spawn(The<launcher2>("launcher").newCB, 5.9f, 0);
        // A second ball starts near the left edge, and both are gone after two frames.
        Spawn(The<launcher2>("launcher").newCB, -5.9f, 3);
        Frames(2);
        Assert.Empty(Named("cannonball"));
        Assert.Equal(0, cannonball.combo);
    }

    [Fact]
    public void MegaCannonFiresOneBallThroughTheEnemiesAndWaitsOutItsCooldown() {
        // Set before loading, so the level draws the MEGA CANNON button.
        gameScript.MegaBought = true;
        var game = Level();
        // Health is raised so enemies reaching the castle cannot end the level.
        gameScript.Health = 1000;
        Spawn(game.Enemy2, 1, -1.75f);
        ClickButton("MEGA CANNON");
        Assert.Single(Named("MegaCannon"));
        Assert.Single(Named("megaBall"));
        Assert.DoesNotContain(Engine.Drawn, d => d.text == "MEGA CANNON");
        Frames(100);
        Assert.Empty(Named("megaBall"));
        // 8 is the Enemy2 kill score, so the ball hit the enemy once.
        Assert.Equal(8, gameScript.Score);
        Frames(20);
        Assert.Empty(Named("MegaCannon"));
        Frames(2570);
        // The button is still hidden 2692 frames after the click began and is back within the next
        // 10 frames.
        Assert.DoesNotContain(Engine.Drawn, d => d.text == "MEGA CANNON");
        Frames(10);
        Assert.Contains(Engine.Drawn, d => d.text == "MEGA CANNON");
    }

    [Fact]
    public void LevelEndsAfter97SecondsIntoTheShopAndNoHealthLoses() {
        var game = Level();
        gameScript.Health = 1000;
        int frames = 1;
        // Counts frames until less than one frame of level time is left; 5820 frames over 97
        // seconds is 60 frames a second.
        for (; game.LevelTime > Time.deltaTime; frames++) {
            Frames(1);
        }
        Assert.InRange(frames, 5819, 5821);
        gameScript.spawnTimeE1 = gameScript.spawnTimeE2 = gameScript.spawnTimeE3 = gameScript.spawnTimeE4 = 1000;
        Frames(1);
        Assert.Equal("shop", Engine.Scene);
        Assert.Equal(2, gameScript.currLevel);
        // The end frame takes each timer from 1000 to 994.
        Assert.Equal(new[] { 994, 994, 994, 994 }, new[] { gameScript.spawnTimeE1, gameScript.spawnTimeE2, gameScript.spawnTimeE3, gameScript.spawnTimeE4 });

        Level();
        // Zero health sends the level to the lose scene on the next frame.
        gameScript.Health = 0;
        Frames(1);
        Assert.Equal("lose", Engine.Scene);
    }

    [Fact]
    public void ShopSellsEachItemOnlyWhenTheScoreCoversItsPrice() {
        gameScript.Score = 499;
        Engine.Load("shop");
        Frames(1);
        Assert.Contains(Engine.Drawn, d => d.text == "\n499");
        // 499 is below the 500 price, so nothing is bought and the score is unchanged.
        ClickButton("500");
        Assert.False(launcher2.doubleShot);
        Assert.Equal(499, gameScript.Score);

        gameScript.Score = 5000;
        ClickButton("500");
        Assert.True(launcher2.doubleShot);
        Assert.False(launcher2.tripleShot);
        Assert.Empty(Named("DSImg"));
        ClickButton("1000");
        Assert.True(launcher2.tripleShot);
        Assert.Empty(Named("TSImg"));
        ClickButton("750");
        Assert.True(gameScript.MegaBought);
        Assert.Empty(Named("MegaC"));
        // 5000 - 500 - 1000 - 750 = 2750.
        Assert.Equal(2750, gameScript.Score);
        ClickButton("Max Health +\n1000");
        Assert.Equal(15, gameScript.MaxHealth);
        ClickButton("Restore HP\n250");
        ClickButton("Restore HP\n500");
        // Max health costs 1000 and the heals 250 then 500, leaving 1000; health is filled to the
        // new maximum of 15.
        Assert.Equal(15, gameScript.Health);
        Assert.Equal(1000, gameScript.Score);
        Assert.Contains(Engine.Drawn, d => d.text == "Max Health +\n2000");
        // The max-health purchase plays healed, not purchase.
        Assert.Equal(new[] { "purchase", "purchase", "purchase", "healed", "healed", "healed" }, Engine.Played);

        Click(1076, 87);
        Assert.Equal("CLICK", Engine.Played.Last());
        Frames(57);
        // The shop waits before leaving: still here after 58 frames and in the level after 60.
        Assert.Equal("shop", Engine.Scene);
        Frames(2);
        Assert.Equal("cannonCastle", Engine.Scene);
    }

    [Fact]
    public void LoseRestoresTheStartAndClearsEveryPurchaseAndPrice() {
        (gameScript.Health, gameScript.MaxHealth, gameScript.Score, gameScript.currLevel) = (2, 20, 900, 4);
        (gameScript.spawnTimeE1, gameScript.spawnTimeE2, gameScript.spawnTimeE3, gameScript.spawnTimeE4) = (1, 2, 3, 4);
        gameScript.MegaBought = launcher2.doubleShot = launcher2.tripleShot = gameScript.tripleShotButton = gameScript.HealthUpg = true;
        shopScript.remove1 = shopScript.remove2 = shopScript.remove3 = true;
        shopScript.HealCost = shopScript.MaxCost = 3;
        Engine.Load("lose");
        Assert.Equal((10, 10, 0, 1), (gameScript.Health, gameScript.MaxHealth, gameScript.Score, gameScript.currLevel));
        Assert.Equal((100, 100, 125, 150), (gameScript.spawnTimeE1, gameScript.spawnTimeE2, gameScript.spawnTimeE3, gameScript.spawnTimeE4));
        Assert.False(gameScript.MegaBought || launcher2.doubleShot || launcher2.tripleShot || gameScript.tripleShotButton || gameScript.HealthUpg);
        Assert.False(shopScript.remove1 || shopScript.remove2 || shopScript.remove3);
        Assert.Equal((1, 1), (shopScript.HealCost, shopScript.MaxCost));
        // The lose scene's return button sits where the help screen's back button does.
        Click(149, 644);
        Frames(60);
        Assert.Equal("title", Engine.Scene);
    }

    [Fact]
    public void SoundPlayerPlaysEachRaisedFlagOnceAndClearsIt() {
        Level();
        soundPlayer.enemy1Play = soundPlayer.enemy2Play = soundPlayer.enemy3Play = soundPlayer.enemy4Play = true;
        soundPlayer.maxShotPlay = soundPlayer.hitCastle = true;
        Frames(2);
        // Flags raised before the frames each sound once, in this order, and are not played again
        // on the second frame.
        Assert.Equal(new[] { "hit1", "hit2", "hit3", "hit4", "maxShot", "HitCastle" }, Engine.Played);
    }

    [Fact]
    public void CloudsStartAtX13DriftLeftAndAnotherComesEvery380Ticks() {
        Level();
        Frames(1);
        var cloud = Named("cloud").Single().transform;
        // The cloud starts at x 13 and has moved one step of its speed after one frame.
        Assert.Equal(13 - The<CloudScript>("cloud").speed, cloud.position.x, 4);
        Assert.InRange(cloud.position.y, 0.9f, 2.5f);
        Assert.InRange(cloud.localScale.x, 1, 2);
        Frames(376);
        Assert.Single(Named("cloud"));
        Frames(2);
        // One cloud after 378 frames since loading and two after 380.
        Assert.Equal(2, Named("cloud").Length);
    }
}
