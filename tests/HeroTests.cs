/*
 * Integration tests for the hero and for pickups. Each test starts a match in which the hero
 * stands at (0, -7). Taps steer the hero, runs let it fire and move, and public fields are set
 * directly to check the HP and XP rules. The pickups come from the pup array on an enemy unit's
 * DropPowerup, and are copied onto the hero or dropped by a killed ship.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeroTests
{
    [Fact]
    public void ATouchBelowSixtyPercentSetsTheTargetAndTheHeroMovesTowardItAtSpeed()
    {
        Play.Match();
        HeroController hero = Play.Hero;
        // Tap (900, 300) maps to the world point (3.6, -6.6). That is 3.6 across and 0.4 up from
        // the hero, so after 0.5 s the hero has moved speed * 0.5 along that slope.
        Play.Do("tap 900 300", "run 0.5");
        Vector3 p = hero.transform.position;
        Assert.Equal(hero.speed * 0.5f, (float)System.Math.Sqrt(p.x * p.x + (p.y + 7) * (p.y + 7)), 3);
        Assert.Equal(0.4f / 3.6f, (p.y + 7) / p.x, 3);
        Play.Do("run 1");
        // A further second is enough to reach the target, and the hero stays there.
        Play.Near(3.6f, -6.6f, hero.transform.position);
    }

    [Fact]
    public void ATouchAtSixtyPercentDoesNotSteer()
    {
        Play.Match();
        // A tap on the sixty-percent line (y 1152) does not steer. One pixel below it (1151) does,
        // and moves the hero up.
        Play.Do("tap 540 1152", "run 0.5");
        Play.Near(0, -7, Play.Hero.transform.position);
        Play.Do("tap 540 1151", "run 0.5");
        Assert.True(Play.Hero.transform.position.y > -7);
    }

    [Fact]
    public void TheHeroFiresEveryShotcdFromSspawnAndAShotDamagesTheShipItHits()
    {
        Play.Match();
        // In one second two shots appear, both on the hero's line x = 0 and above sspawn.
        Play.Do("run 1");
        List<GameObject> shots = Play.Named("heroshot(Clone)");
        Assert.Equal(2, shots.Count);
        Assert.All(shots, s => Assert.True(s.transform.position.x == 0 && s.transform.position.y > GameObject.Find("sspawn").transform.position.y));
        // A ship placed at (0, 3) lies in the path of the next shots. Within 0.3 s it loses
        // exactly one shot of hero damage, and the first shot has been removed.
        EvilShipController ship = Play.Spawn(0, 0, 3).GetComponent<EvilShipController>();
        float hp = ship.hp;
        Play.Do("run 0.3");
        Assert.Equal(hp - Play.Hero.damage, ship.hp);
        Assert.DoesNotContain(shots[0], Engine.objects);
    }

    [Fact]
    public void HpFillsTheBarAndIsCappedXpPastLevelreqLevelsUpAndNoHpEndsTheMatch()
    {
        Play.Match();
        HeroController hero = Play.Hero;
        hero.hp = 5;
        Play.Do("run 0.02");
        // At hp 5 the HP bar is 540 pixels wide.
        Assert.Equal(540, Play.Find<Image>("hpbar").rectTransform.sizeDelta.x, 2);
        (hero.hp, hero.xp) = (12, 5);
        (float shotcd, float speed) = (hero.shotcd, hero.speed);
        // One frame caps hp 12 at maxhp and levels up from xp 5. After the level-up levelreq is
        // 7.5, shotcd is divided by rewardscale and speed is multiplied by it.
        Play.Do("run 0.02");
        Assert.Equal(hero.maxhp, hero.hp);
        Assert.Equal(0, hero.xp);
        Assert.Equal(7.5f, hero.levelreq);
        Assert.Equal(shotcd / hero.rewardscale, hero.shotcd);
        Assert.Equal(speed * hero.rewardscale, hero.speed);
        Assert.Equal("LevelUp", Play.Find<Animator>("leveluphero").state);
        hero.hp = 0;
        // At 0 hp the match is over and the hero object is gone.
        Play.Do("run 0.02");
        Assert.True(Play.Game.gameover);
        Assert.Null(GameObject.Find("hero"));
    }
}

public class PickupTests
{
    [Fact]
    public void AKilledShipMayDropAPickupAndAnHpPickupIsCappedAtMaxhp()
    {
        Play.Match();
        GameObject ship = Play.Spawn(0, 3, 0);
        // chance 1 makes the drop certain, and hp 0 kills the ship on the next frame.
        ship.GetComponent<DropPowerup>().chance = 1;
        ship.GetComponent<EvilShipController>().hp = 0;
        Play.Do("run 0.02");
        GameObject[] pup = ship.GetComponent<DropPowerup>().pup;
        // Exactly one pickup copy lies at the ship's x of 3, whichever pup entry was chosen.
        Assert.Single(Engine.objects, o => System.Array.Exists(pup, p => o.name == p.name + "(Clone)") && o.transform.position.x == 3);
        HeroController hero = Play.Hero;
        hero.hp = hero.maxhp - 1;
        // pup[0] is copied onto the hero at maxhp - 1, and its heal stops at maxhp.
        Object.Instantiate(pup[0], hero.transform.position, Quaternion.identity);
        Play.Do("run 0.05");
        Assert.Equal(hero.maxhp, hero.hp);
    }

    [Fact]
    public void FasterAndThreeWayFireEndAfterTheirDuration()
    {
        Play.Match();
        HeroController hero = Play.Hero;
        GameObject[] pup = Play.Evil.units[0].GetComponent<DropPowerup>().pup;
        float shotcd = hero.shotcd;
        // pup[1] and pup[2] are copied onto the hero together.
        Object.Instantiate(pup[1], hero.transform.position, Quaternion.identity);
        Object.Instantiate(pup[2], hero.transform.position, Quaternion.identity);
        Play.Do("run 1");
        // While boosted, shotcd is divided by shootboostreward, and side shots start at sspawnl.
        Assert.Equal(shotcd / hero.shootboostreward, hero.shotcd);
        Assert.Contains(Engine.objects, o => o.name == "heroshot(Clone)" && o.transform.position.x == GameObject.Find("sspawnl").transform.position.x);
        // The extra run brings the total time to the boost's duration + 0.1 s, and by then shotcd
        // is back to normal.
        Play.Do("run " + (pup[1].GetComponent<pupshootboost>().duration - 0.9f));
        Assert.Equal(shotcd, hero.shotcd);
        Play.Do("run 2.1");
        // 2.1 s later, no shot off the x = 0 line remains, so the three-way fire has ended as
        // well.
        Assert.DoesNotContain(Engine.objects, o => o.name == "heroshot(Clone)" && o.transform.position.x != 0);
    }
}
