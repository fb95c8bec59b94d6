// The five scenes as the Unity editor would hold them, built in code: the objects that the scripts
// look up by name, their values, the prefabs, and the wiring of buttons and toggles. Art is left
// blank: a sprite is only its colour.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load after the old scene is cleared. Every new GameObject joins
/// the loaded scene unless Engine.Prefab takes it out.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// By build index: the menu, the match, the hero has won, the evil side has won, help.
    /// </summary>
    public static readonly Action[] All = { Menu, Match, () => AfterParty("The hero wins!"), () => AfterParty("The evil side wins!"), Help };

    static void Menu()
    {
        var menu = new GameObject("MenuManager").AddComponent<MenuManager>();
        // The numbers are build indexes into All: 1 is the match, 4 is help.
        Button("PlayButton", () => menu.Play(1));
        Button("HelpButton", () => menu.Play(4));
        Button("QuitButton", menu.Quit);
    }

    static void Help()
    {
        var help = new GameObject("HelpManager").AddComponent<HelpManager>();
        Label("helptext", "The hero steers with touches low on the screen and fires by itself. The evil player picks a unit and taps in the band above to place it once it is charged.");
        Button("BackButton", () => help.Level(0));
    }

    static void AfterParty(string title)
    {
        // Explosion() is a prefab, so the party copies it rather than showing it.
        var party = new GameObject("AfterPartyManager").AddComponent<AfterPartyManager>();
        party.explosions = new[] { Explosion() };
        // The points expos1..expos3 are at x -3, 0, 3 and y = 3 - 3i, giving (-3, 3), (0, 0) and
        // (3, -3).
        party.expos = new[] { -3f, 0f, 3f }.Select((x, i) => At(new GameObject("expos" + (i + 1)), x, 3 - 3 * i).transform).ToArray();
        party.boomtime = 0.5f;
        Label("title", title);
        Button("MenuButton", () => party.Level(0));
        // Retry reloads index 1, a fresh match.
        Button("RetryButton", () => party.Level(1));
    }

    static void Match()
    {
        // Camera.main finds this object by its tag. At the origin, the 1080×1920 screen at 100 px
        // a unit spans x -5.4..5.4 and y -9.6..9.6.
        At(new GameObject("Main Camera") { tag = "MainCamera" }, 0, 0).AddComponent<Camera>();
        // A 20×1 box centred at y -10.5 covers -11..-10, just below the bottom edge of the screen
        // at -9.6.
        At(new GameObject("bottom") { tag = "bottom" }, 0, -10.5f).AddComponent<Collider2D>().size = new Vector2(20, 1);

        // One explosion prefab is shared by every ship and by the GameManager.
        GameObject explosion = Explosion();
        var puphp = Pickup<puphpcontroller>("puphp");
        var pupshootboost = Pickup<pupshootboost>("pupshootboost");
        var puptrishot = Pickup<puptrishotcontroller>("puptrishot");
        (puphp.hp, pupshootboost.duration, puptrishot.duration) = (3, 5, 5);
        // The same array goes to every ship's DropPowerup.
        GameObject[] pickups = { puphp.gameObject, pupshootboost.gameObject, puptrishot.gameObject };

        // Shard: hp 1, speed 3, 180° turn rate, damage 1, xp 1; its box is then shrunk from the
        // default 1×1.
        GameObject shard = Ship1("shard", 1, 3, 180, 1, 1, explosion, pickups);
        shard.GetComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);

        var unit2 = Ship("unit2", new Color(0.6f, 0.2f, 0.8f), pickups).AddComponent<EvilShip2Controller>();
        (unit2.hp, unit2.speed, unit2.damage, unit2.xp, unit2.shootcd) = (3, 1.5f, 1, 2, 1.5f);
        unit2.gameObject.AddComponent<AudioSource>();
        // A 0.2×0.5 prefab that is destroyed 4 s after it is copied.
        GameObject evilshot = Body("evilshot", 0.2f, 0.5f, 4);
        var shot = evilshot.AddComponent<EvilShotController>();
        (shot.speed, shot.xp) = (6, 1);
        // These fields are private, so they are set through reflection as the editor would.
        Serialize(unit2, "explosion", explosion);
        Serialize(unit2, "shot", evilshot);
        Serialize(unit2, "shootsound", new AudioClip());

        var unit3 = Ship("unit3", new Color(1, 0.6f, 0.1f), pickups).AddComponent<EvilShip3Controller>();
        (unit3.hp, unit3.speed, unit3.boostspeed, unit3.boostdelay, unit3.damage, unit3.xp, unit3.explosion) = (2, 1, 6, 1.5f, 2, 2, explosion);

        var unit4 = Ship("unit4", new Color(0.2f, 0.8f, 0.3f), pickups).AddComponent<EvilShip4Controller>();
        (unit4.hp, unit4.speed, unit4.shards, unit4.splitdelay, unit4.damage, unit4.xp) = (4, 1.5f, 3, 2, 2, 3);
        Serialize(unit4, "explosion", explosion);
        Serialize(unit4, "shard", shard);
        // Shard points at local (-0.8, -0.3), (0, -0.5) and (0.8, -0.3) with no turn.
        Serialize(unit4, "shardpos", new[] { -0.8f, 0f, 0.8f }.Select((x, i) => Child(unit4.gameObject, "shardpos" + (i + 1), x, x == 0 ? -0.5f : -0.3f, 0)).ToArray());
        // Needed again because Ship made the object a prefab before these children existed. The
        // new children had joined the scene, and this call takes them out.
        Engine.Prefab(unit4.gameObject);

        // The hero is a live scene object, not a prefab.
        var hero = At(new GameObject("hero") { tag = "hero" }, 0, -7).AddComponent<HeroController>();
        hero.gameObject.AddComponent<Collider2D>();
        hero.gameObject.AddComponent<AudioSource>();
        hero.gameObject.AddComponent<SpriteRenderer>().color = new Color(0.3f, 0.6f, 1);
        Child(hero.gameObject, "sspawn", 0, 0.8f, 0);
        // The side muzzles are turned 15° outward: positive z turns anticlockwise, so the left one
        // leans left.
        Child(hero.gameObject, "sspawnl", -0.4f, 0.6f, 15);
        Child(hero.gameObject, "sspawnr", 0.4f, 0.6f, -15);
        (hero.speed, hero.hp, hero.maxhp, hero.damage, hero.levelreq, hero.levelscale, hero.rewardscale) = (5, 10, 10, 1, 5, 1.5f, 1.1f);
        (hero.shotcd, hero.shootboostreward, hero.shootsound, hero.explosionsound) = (0.4f, 2, new AudioClip(), new AudioClip());
        hero.sshot = Body("heroshot", 0.2f, 0.5f, 2);
        hero.sshot.AddComponent<HeroShotController>().speed = 10;

        var manager = new GameObject("GameManager");
        // GameManager and EvilController share one object.
        var game = manager.AddComponent<GameManager>();
        (game.pointWin, game.explosion) = (30, explosion);
        var evil = manager.AddComponent<EvilController>();
        // Indexes 0..3 match Toggle1..Toggle4 and the entries of unitcd and unitmax.
        evil.units = new[] { Ship1("unit1", 2, 2, 90, 1, 1, explosion, pickups), unit2.gameObject, unit3.gameObject, unit4.gameObject };
        evil.unit1x1 = Ship1("unit1x1", 3, 2.5f, 120, 2, 2, explosion, pickups);
        evil.unit1x2 = Ship1("unit1x2", 4, 3, 150, 2, 3, explosion, pickups);
        (evil.unitcd, evil.unitmax) = (new float[] { 2, 4, 5, 8 }, new[] { 3, 2, 2, 2 });
        (evil.levelreq, evil.levelscale, evil.rewardscale) = (5, 1.5f, 1.1f);

        // Full screen width, 1080.
        Bar("hpbar", 1080, 70);
        foreach (string bar in new[] { "xpbarhero", "xpbarevil", "pointbarhero", "pointbarevil" })
        {
            // Width 0 at the start.
            Bar(bar, 0, 40);
        }
        new GameObject("leveluphero").AddComponent<Animator>();
        Label("levelupevil", "").gameObject.AddComponent<Animator>();
        for (int i = 0; i < 4; i++)
        {
            // A copy per pass: the lambda would otherwise capture the shared loop variable and see
            // 4 for every toggle.
            int unit = i;
            Bar("Cdbar" + (i + 1), 250, 30);
            Label("unit" + (i + 1) + "text", "0");
            var toggle = new GameObject("Toggle" + (i + 1)).AddComponent<Toggle>();
            toggle.onClick = () => evil.SelectUnit(unit);
            // Only the first unit can be picked at the start.
            toggle.interactable = i == 0;
        }
        Button("RestartButton", () => game.Level(1)).gameObject.AddComponent<Animator>();
        // Exit loads the menu, index 0.
        Button("ExitButton", () => game.Level(0)).gameObject.AddComponent<Animator>();
    }

    static GameObject At(GameObject o, float x, float y)
    {
        // Sets the world position; the object is returned so calls can chain.
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    static Transform Child(GameObject parent, string name, float x, float y, float turn)
    {
        Transform child = new GameObject(name).transform;
        // The parent is set first, so the local values below are relative to it.
        child.parent = parent.transform;
        (child.localPosition, child.localRotation) = (new Vector3(x, y, 0), Quaternion.Euler(0, 0, turn));
        return child;
    }

    static Button Button(string name, Action click)
    {
        var button = new GameObject(name).AddComponent<Button>();
        button.onClick = click;
        return button;
    }

    static Text Label(string name, string text)
    {
        var label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Bar(string name, float width, float height)
    {
        var bar = new GameObject(name);
        // Adding the RectTransform replaces the object's Transform at index 0; sizeDelta is the
        // drawn width and height.
        bar.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        bar.AddComponent<Image>();
    }

    /// <summary>
    /// Prefabs: a moving box that goes after its lifetime, and the explosion.
    /// </summary>
    static GameObject Body(string name, float width, float height, float lifetime)
    {
        // Kept out of the scene until Instantiate copies it; the Rigidbody2D starts at rest.
        var body = Engine.Prefab(new GameObject(name));
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Collider2D>().size = new Vector2(width, height);
        body.AddComponent<DestroyTime>().lifetime = lifetime;
        return body;
    }

    static GameObject Explosion()
    {
        var explosion = Engine.Prefab(new GameObject("explosion"));
        // Each copy removes itself half a second after it appears.
        explosion.AddComponent<DestroyTime>().lifetime = 0.5f;
        return explosion;
    }

    /// <summary>
    /// A pickup drifts down to the hero's side of the screen.
    /// </summary>
    static T Pickup<T>(string name) where T : Component, new()
    {
        GameObject pickup = Body(name, 0.6f, 0.6f, 12);
        // The velocity is copied with the prefab, so each pickup falls 1.5 units a second, 18
        // units over its 12 s lifetime.
        pickup.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1.5f);
        return pickup.AddComponent<T>();
    }

    static GameObject Ship(string name, Color color, GameObject[] pickups)
    {
        var ship = Engine.Prefab(new GameObject(name));
        ship.AddComponent<Rigidbody2D>();
        // Default 1×1 box.
        ship.AddComponent<Collider2D>();
        ship.AddComponent<SpriteRenderer>().color = color;
        ship.AddComponent<FlashOnHit>();
        var drop = ship.AddComponent<DropPowerup>();
        (drop.pup, drop.chance) = (pickups, 0.25f);
        return ship;
    }

    static GameObject Ship1(string name, float hp, float speed, float angspeed, float damage, int xp, GameObject explosion, GameObject[] pickups)
    {
        // Red ships driven by EvilShipController: unit1, its upgrades unit1x1 and unit1x2, and the
        // shard.
        var ship = Ship(name, new Color(0.9f, 0.2f, 0.2f), pickups).AddComponent<EvilShipController>();
        (ship.hp, ship.speed, ship.angspeed, ship.damage, ship.xp) = (hp, speed, angspeed, damage, xp);
        Serialize(ship, "explosion", explosion);
        return ship.gameObject;
    }

    /// <summary>
    /// Sets a [SerializeField] field, as the editor does.
    /// </summary>
    static void Serialize(object script, string field, object value)
    {
        // Finds a non-public instance field by name. A misspelt name makes GetField return null,
        // and the call then throws.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
