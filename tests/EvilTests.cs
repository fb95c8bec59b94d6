using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EvilTests
{
    [Fact]
    public void ATouchReleasedInTheBandPlacesTheSelectedUnitTurnedOnlyWithAFullCharge()
    {
        // Play.Match leaves the match scene loaded, with the evil side at level 0 and only unit 1
        // available.
        Play.Match();
        EvilController evil = Play.Evil;
        // The first tap is too early, because the unit has no charge yet and so nothing is placed.
        Play.Do("click Toggle1", "tap 540 1400", "run 0.04");
        Assert.Empty(Play.Named("unit1(Clone)"));
        Play.Do("run 2", "tap 540 1400", "run 0.04");
        GameObject ship = Assert.Single(Play.Named("unit1(Clone)"));
        // A tap at screen (540, 1400) lands in the world at (0, 4.4), and the unit is turned 180
        // degrees to face down the screen.
        Play.Near(0, 4.4f, ship.transform.position);
        Assert.Equal(180, ship.transform.rotation.eulerAngles.z);
        Assert.Equal("0", Play.Find<Text>("unit1text").text);
        // The bar shows the charge that is still missing, at 250 pixels wide for a whole cooldown.
        Assert.Equal(250 * (evil.unitcd[0] - evil.unittimer[0]) / evil.unitcd[0], Play.Find<RectTransform>("Cdbar1").sizeDelta.x, 2);
    }

    [Fact]
    public void ChargesStopAtUnitmaxAndAPlacementSpendsOne()
    {
        Play.Match();
        EvilController evil = Play.Evil;
        Play.Do("run 10");
        // unittimer counts charge in seconds and stops at unitmax cooldowns, which the label shows
        // as 3 charges.
        Assert.Equal(evil.unitcd[0] * evil.unitmax[0], evil.unittimer[0]);
        Assert.Equal("3", Play.Find<Text>("unit1text").text);
        // Unit 2 is still locked, so its timer never starts.
        Assert.Equal(0, evil.unittimer[1]);
        Play.Do("tap 540 1400", "run 0.04");
        Assert.Equal("2", Play.Find<Text>("unit1text").text);
    }

    [Fact]
    public void OnlyTouchesInsideTheBandPlace()
    {
        Play.Match();
        // Screen y 1152 and 1728 are the edges of the placement band and are left out, while 1153
        // and 1727 are inside it. So only two ships appear, in tap order.
        Play.Do("run 10", "tap 540 1152", "tap 540 1728", "tap 540 1153", "tap 540 1727", "run 0.04");
        List<GameObject> ships = Play.Named("unit1(Clone)");
        Assert.Equal(2, ships.Count);
        Play.Near(0, 1.93f, ships[0].transform.position);
        Play.Near(0, 7.67f, ships[1].transform.position);
    }

    [Fact]
    public void XpPastLevelreqShortensCooldownsUnlocksUnit2AndShowsTheLevelUp()
    {
        Play.Match();
        EvilController evil = Play.Evil;
        float[] cooldowns = (float[])evil.unitcd.Clone();
        // One frame applies the raised xp: xp goes back to 0, levelreq becomes 7.5, and every
        // cooldown is divided by rewardscale.
        evil.xp = 5;
        Play.Do("run 0.02");
        Assert.Equal(1, evil.level);
        Assert.Equal(0, evil.xp);
        Assert.Equal(7.5f, evil.levelreq);
        Assert.Equal(cooldowns.Select(c => c / evil.rewardscale), evil.unitcd);
        Assert.Equal("Level Up! \nUnit 2 Unlocked!", Play.Find<Text>("levelupevil").text);
        Assert.Equal("LevelUp", Play.Find<Animator>("levelupevil").state);
        // At the shortened cooldown, 4 seconds gives unit 2 a charge.
        Play.Do("click Toggle2", "run 4", "tap 540 1400", "run 0.04");
        Assert.Single(Play.Named("unit2(Clone)"));
    }

    [Fact]
    public void LevelsThreeAndFiveUnlockUnitsThreeAndFourAndSevenAndEightUpgradeUnitOne()
    {
        Play.Match();
        EvilController evil = Play.Evil;
        var seen = new List<string>();
        for (int level = 1; level <= 8; level++)
        {
            // Setting xp to the rounded-up levelreq gives exactly one level per frame, so each
            // pass records one level's text, toggles and unit 1 prefab name.
            evil.xp = (int)System.Math.Ceiling(evil.levelreq);
            Play.Do("run 0.02");
            seen.Add(level + " " + Play.Find<Text>("levelupevil").text + " " + Play.Find<Toggle>("Toggle3").interactable + " " + Play.Find<Toggle>("Toggle4").interactable + " " + evil.units[0].name);
        }
        Assert.Equal(new[]
        {
            "1 Level Up! \nUnit 2 Unlocked! False False unit1",
            "2 Level Up! False False unit1",
            "3 Level Up! \nUnit 3 Unlocked! True False unit1",
            "4 Level Up! True False unit1",
            "5 Level Up! \nUnit 4 Unlocked! True True unit1",
            "6 Level Up! True True unit1",
            "7 Level Up! \nUnit 1 Upgraded! True True unit1x1",
            "8 Level Up! \nUnit 1 Upgraded! True True unit1x2",
        }, seen);
        // After the loop, no unit is still marked disabled.
        Assert.DoesNotContain(true, evil.unitdisabled);
    }
}
