/*
 * Registers the five scenes with Engine, and holds GaugeClip, a script that acts as an animation
 * clip. Each builder makes new GameObjects through the small helpers below and fills in the
 * scripts' fields. It returns only the objects that Engine.Load should enter and wake. Objects
 * that are built but left out of that list are never updated, moved or clicked; they serve as
 * prefabs that the scripts copy. Load runs the builder again on every visit, so a scene always
 * starts from new objects. Register must run before the first Engine.Load, or the name lookup in
 * Load throws.
 */
using System;
using UnityEngine;

/// <summary>The five scenes, built in code as the scene and prefab files would hold them; art and sound are blank
/// placeholders.</summary>
public static class Scenes {
    public static void Register() {
        Engine.Scenes["title"] = () => {
            var title = Obj("title", 0, 0);
            var script = title.AddComponent<titleScript>();
            script.logo = Obj("logo", 0, 1.5f);
            script.playButton = Obj("Play", 0, -0.5f, 2, 0.6f);
            script.playButton.AddComponent<startButton>();
            script.helpButton = Obj("Help", 0, -1.5f, 2, 0.6f);
            script.helpButton.AddComponent<helpButton>().CLICK = Sound(script.helpButton, "CLICK");
            // The camera comes first in each list because Camera.main takes the first camera in
            // Engine.Objects. The logo is not returned, so it exists only through the script's
            // field.
            return new[] { Camera(), title, script.playButton, script.helpButton };
        };
        Engine.Scenes["HelpScreen"] = () => {
            var help = Obj("HelpScreen", 0, 0);
            var script = help.AddComponent<HelpSrcipt>();
            script.backButton = script.BackButton = Back();
            // Gauge starts set on the help bar, so its GaugeClip sends a rising charge from the
            // first frame; in cannonCastle it starts cleared.
            return new[] { Camera(), help, script.backButton, PowerBar<HelpPB>("HelpPB", true) };
        };
        Engine.Scenes["cannonCastle"] = () => {
            var level = Obj("level", 0, 0);
            Sound(level, "music");
            var game = level.AddComponent<gameScript>();
            game.powerBar = PowerBar<powerBarScript>("powerBar", false);
            game.Launcher = Obj("launcher", -3.25f, -0.06f);
            var launcher = game.Launcher.AddComponent<launcher2>();
            Sound(game.Launcher, "fire");
            // The ball is not returned, so it is a prefab. CB points at the ball itself, and
            // Engine.Copy redirects such a field to the copy, so each fired ball refers to its own
            // object.
            launcher.newCB = Body("cannonball", -3.25f, -0.06f, 0.2f, "cannonball");
            launcher.newCB.AddComponent<cannonball>().CB = launcher.newCB;
            game.Castle = Obj("castle", -4.75f, -1.25f, 2.5f, 1.5f, "castle");
            game.Ground = Obj("ground", 0, -2.5f, 14, 1, "ground");
            game.Clouds = Obj("cloud", 13, 2);
            game.Clouds.AddComponent<CloudScript>();
            game.Enemy1 = Enemy<Enemy1>("Enemy1").gameObject;
            game.Enemy2 = Enemy<Enemy2>("Enemy2").gameObject;
            var jumper = Enemy<Enemy3>("Enemy3");
            jumper.jumpHeight = 3;
            jumper.jumpTime = 2;
            game.Enemy3 = jumper.gameObject;
            game.Enemy4 = Enemy<Enemy4>("Enemy4").gameObject;
            // With gravity scale 0, Engine.Physics adds no falling speed to this enemy.
            game.Enemy4.GetComponent<Rigidbody2D>().gravityScale = 0;
            game.MegaCannon = Obj("MegaCannon", -3.25f, -1.2f);
            var mega = game.MegaCannon.AddComponent<MegaCannonScript>();
            mega.newMegaCB = Body("megaBall", -3.2f, -1.8f, 0.4f, "MegaCannonball");
            mega.newMegaCB.AddComponent<MegaCB>().megaCB = mega.newMegaCB;
            var sounds = Obj("soundPlayer", 0, 0).AddComponent<soundPlayer>();
            sounds.hit1 = Sound(sounds.gameObject, "hit1");
            sounds.hit2 = Sound(sounds.gameObject, "hit2");
            sounds.hit3 = Sound(sounds.gameObject, "hit3");
            sounds.hit4 = Sound(sounds.gameObject, "hit4");
            sounds.maxShot = Sound(sounds.gameObject, "maxShot");
            sounds.HitCastle = Sound(sounds.gameObject, "HitCastle");
            return new[] { Camera(), level, sounds.gameObject };
        };
        Engine.Scenes["shop"] = () => {
            var shop = Obj("shop", 0, 0);
            var script = shop.AddComponent<shopScript>();
            script.DSImg = Obj("DSImg", -0.176f, 1.922f);
            script.TSImg = Obj("TSImg", 2, 1.922f);
            script.MegaC = Obj("MegaC", -0.176f, 0.3f);
            script.purchase = Sound(shop, "purchase");
            script.healed = Sound(shop, "healed");
            var next = Obj("NextLevel", 4, -2.5f, 2, 0.6f);
            next.AddComponent<NextLvlButton>().CLICK = Sound(next, "CLICK");
            return new[] { Camera(), shop, script.DSImg, script.TSImg, script.MegaC, next };
        };
        Engine.Scenes["lose"] = () => {
            var lose = Obj("lose", 0, 0);
            lose.AddComponent<loseScript>();
            return new[] { Camera(), lose, Back() };
        };
    }

    /// <summary>
    /// A collider is added only for a positive width, so a zero-size object can't be clicked, stops
    /// no body and raises no collision.
    /// </summary>
    static GameObject Obj(string name, float x, float y, float width = 0, float height = 0, string tag = "Untagged") {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(x, y);
        if (width > 0) {
            obj.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        }
        return obj;
    }

    /// <summary>
    /// The body gets a square box of side size and a Rigidbody2D at gravity scale 1, so Physics
    /// lets it fall and stops it at boxes that have no body.
    /// </summary>
    static GameObject Body(string name, float x, float y, float size, string tag) {
        var body = Obj(name, x, y, size, size, tag);
        body.AddComponent<Rigidbody2D>();
        return body;
    }

    /// <summary>
    /// All four enemies start at (6.2, -1.75) with a 0.5 box and the "enemy" tag. The script is
    /// returned so that the caller can set its fields.
    /// </summary>
    static T Enemy<T>(string name) where T : MonoBehaviour, new() {
        var enemy = Body(name, 6.2f, -1.75f, 0.5f, "enemy");
        enemy.AddComponent<Animator>();
        return enemy.AddComponent<T>();
    }

    /// <summary>
    /// Each source gets its own named clip. AudioSource.Play records that name in Engine.Played,
    /// which Program prints after each input line.
    /// </summary>
    static AudioSource Sound(GameObject obj, string clip) {
        var source = obj.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    /// <summary>
    /// With orthographicSize 3.3, one world unit is 360 / 3.3 ≈ 109.1 pixels. The launcher at x =
    /// -3.25 therefore shows at about pixel 640 - 354.5 = 285.5. The z of -10 plays no part in the
    /// x, y mapping.
    /// </summary>
    static GameObject Camera() {
        var camera = Obj("Main Camera", 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 3.3f;
        return camera;
    }

    static GameObject Back() {
        var back = Obj("Back", -4.5f, 2.6f, 1.5f, 0.6f);
        back.AddComponent<backButton>().CLICK = Sound(back, "CLICK");
        return back;
    }

    static GameObject PowerBar<T>(string name, bool gauge) where T : MonoBehaviour, new() {
        var bar = Obj(name, 0, 2.8f);
        bar.AddComponent<T>();
        bar.AddComponent<Animator>().SetBool("Gauge", gauge);
        bar.AddComponent<GaugeClip>();
        return bar;
    }
}

/// <summary>The gauge's animation clip: in each frame in which Gauge is set, it sends PrintFloat the charge, which starts
/// at 0 and rises by 1 a frame up to 70.</summary>
public class GaugeClip : MonoBehaviour {
    float charge;

    /// <summary>
    /// While Gauge is set, frame 1 sends 0, frame 2 sends 1, and frame 71 and every later frame
    /// send 70. One frame with Gauge clear sends nothing and restarts the count at 0.
    /// </summary>
    void Update() {
        if (!GetComponent<Animator>().GetBool("Gauge")) {
            charge = 0;
            return;
        }
        SendMessage("PrintFloat", charge);
        charge = Math.Min(charge + 1, 70);
    }
}
