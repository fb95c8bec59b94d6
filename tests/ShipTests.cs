/*
 * Integration tests for the four enemy ship types and the hero's shots. Ships are copied from the
 * evil prefabs with Play.Spawn, turned 180 degrees as a placed unit is. Some tests call
 * Engine.Step with 1/60 s frames to see single-frame effects. Scoring is read from GameManager,
 * HeroController and EvilController.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShipTests
{
    [Fact]
    public void Ship1FallsSpinningAndScoresWhenKilledWhenItRamsAndPastTheBottom()
    {
        Play.Match();
        (HeroController hero, GameManager game, EvilController evil) = (Play.Hero, Play.Game, Play.Evil);
        // A cooldown of 1000 s stops any further hero shots, so none can hit the spawned ships.
        hero.shotcd = 1000;
        // Each ship has its own role: one at x -4.4 falls clear of the hero, one at y -4.8 rams
        // the hero at (0, -7), and one is killed at once.
        GameObject falling = Play.Spawn(0, -4.4f, 0), ramming = Play.Spawn(0, 0, -4.8f), killed = Play.Spawn(0, 3, 0);
        EvilShipController ship = killed.GetComponent<EvilShipController>();
        ship.hp = 0;
        Play.Do("run 1");
        // The killed ship scores its xp for the hero, and the ram scores the same xp for the evil
        // side while costing the hero ship.damage.
        Assert.Equal((ship.xp, ship.xp), (game.pointHero, hero.xp));
        Assert.Equal(hero.maxhp - ship.damage, hero.hp);
        Assert.Equal((ship.xp, ship.xp), (game.pointEvil, evil.xp));
        Assert.DoesNotContain(killed, Engine.objects);
        Assert.DoesNotContain(ramming, Engine.objects);
        // After one second the falling ship has turned angspeed degrees past 180 and dropped speed
        // units from y 0.
        Assert.Equal(180 + ship.angspeed, falling.transform.rotation.eulerAngles.z, 1);
        Play.Near(-4.4f, -ship.speed, falling.transform.position);
        Play.Do("run 4");
        Assert.DoesNotContain(falling, Engine.objects);
        // Leaving past the bottom scores for the evil side a second time.
        Assert.Equal((2 * ship.xp, 2 * ship.xp), (game.pointEvil, evil.xp));
    }

    [Fact]
    public void Ship2FiresEveryShootcdAndAShotThatHitsTheHeroScoresForTheEvilSide()
    {
        Play.Match();
        HeroController hero = Play.Hero;
        hero.shotcd = 1000;
        EvilShip2Controller ship = Play.Spawn(1, 0, 2).GetComponent<EvilShip2Controller>();
        // The first shot comes between 1.4 and 1.6 s, and it reaches the hero within the next
        // second.
        Play.Do("run 1.4");
        Assert.Empty(Play.Named("evilshot(Clone)"));
        Play.Do("run 0.2");
        EvilShotController shot = Assert.Single(Play.Named("evilshot(Clone)")).GetComponent<EvilShotController>();
        Play.Do("run 1");
        Assert.DoesNotContain(shot.gameObject, Engine.objects);
        // The hero loses the ship's damage, and the evil side scores the shot's xp.
        Assert.Equal(hero.maxhp - ship.damage, hero.hp);
        Assert.Equal((shot.xp, shot.xp), (Play.Game.pointEvil, Play.Evil.xp));
    }

    [Fact]
    public void Ship3SwitchesToBoostspeedAfterBoostdelay()
    {
        Play.Match();
        EvilShip3Controller ship = Play.Spawn(2, 3, 5).GetComponent<EvilShip3Controller>();
        Play.Do("run 1.4");
        // Until boostdelay, which falls between 1.4 and 1.6 s here, the ship moves down at speed,
        // and after it at boostspeed.
        Assert.Equal(-ship.speed, ship.GetComponent<Rigidbody2D>().velocity.y);
        Play.Do("run 0.2");
        Assert.Equal(-ship.boostspeed, ship.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void Ship4SplitsIntoShardsAtItsAnchorsAfterSplitdelay()
    {
        Play.Match();
        GameObject ship = Play.Spawn(3, 3, 5);
        // The anchors are looked up while the ship still exists.
        List<Transform> anchors = Enumerable.Range(1, 3).Select(i => GameObject.Find("shardpos" + i).transform).ToList();
        Play.Do("run 1.9");
        Assert.Empty(Play.Named("shard(Clone)"));
        // Frame-by-frame steps stop at the first frame without the ship, so the shards can be
        // checked where they appeared.
        while (Engine.objects.Contains(ship))
        {
            Engine.Step(1 / 60f);
        }
        List<GameObject> shards = Play.Named("shard(Clone)");
        Assert.Equal(ship.GetComponent<EvilShip4Controller>().shards, shards.Count);
        for (int i = 0; i < shards.Count; i++)
        {
            // Shard i sits on anchor shardpos(i+1), in order, and the middle one sits above the
            // ship's last position.
            Play.Near(anchors[i].position.x, anchors[i].position.y, shards[i].transform.position);
        }
        Assert.True(shards[1].transform.position.y > ship.transform.position.y);
        Assert.Single(Play.Named("explosion(Clone)"));
    }

    [Fact]
    public void AHitShipFlashesWhiteForOneFrameEvenUnderTwoHitsAtOnceAndAShotGoesAfterItsLifetime()
    {
        Play.Match();
        Play.Do("run 0.5");
        GameObject shot = Assert.Single(Play.Named("heroshot(Clone)"));
        // A shot still exists 2.3 s into the match and is gone by 2.5 s.
        Play.Do("run 1.8");
        Assert.Contains(shot, Engine.objects);
        Play.Do("run 0.2");
        Assert.DoesNotContain(shot, Engine.objects);
        GameObject ship = Play.Spawn(0, 0, 3);
        (SpriteRenderer sprite, EvilShipController controller) = (ship.GetComponent<SpriteRenderer>(), ship.GetComponent<EvilShipController>());
        (Color color, float hp) = (sprite.color, controller.hp);
        // The loop steps at most 120 frames, which is 2 s, and stops on the frame where the ship
        // first loses hp.
        for (int frame = 0; frame < 120 && controller.hp == hp; frame++)
        {
            Engine.Step(1 / 60f);
        }
        Assert.Equal(Color.white, sprite.color);
        // The white lasts one frame only.
        Engine.Step(1 / 60f);
        Assert.Equal(color, sprite.color);
        sprite = Play.Spawn(1, 3, 3).GetComponent<SpriteRenderer>();
        color = sprite.color;
        Object.Instantiate(Play.Hero.sshot, new Vector3(3, 3, 0), Quaternion.identity);
        Object.Instantiate(Play.Hero.sshot, new Vector3(3, 3, 0), Quaternion.identity);
        // Two shots hitting in the same frame still give only one white frame.
        Engine.Step(1 / 60f);
        Assert.Equal(Color.white, sprite.color);
        Engine.Step(1 / 60f);
        Assert.Equal(color, sprite.color);
    }
}
