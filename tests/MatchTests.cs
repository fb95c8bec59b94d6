/*
 * Integration tests for how a match ends and for its pause menu. They write pointHero and
 * pointEvil directly, let one frame or more apply them, and read the point bars and Engine.scene.
 * Scene 1 is the match, 2 follows a hero win, 3 follows an evil win, and 0 is the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
    [Fact]
    public void ScoresFillThePointBarsAndPastPointWinTheHeroWins()
    {
        Play.Match();
        GameManager game = Play.Game;
        (game.pointHero, game.pointEvil) = (15, 6);
        Play.Do("run 0.02");
        // Each bar is 1080 pixels at pointWin, so 15 points fill 1080 * 15 / pointWin pixels.
        Assert.Equal(1080 * 15 / game.pointWin, Play.Find<Image>("pointbarhero").rectTransform.sizeDelta.x, 2);
        Assert.Equal(1080 * 6 / game.pointWin, Play.Find<Image>("pointbarevil").rectTransform.sizeDelta.x, 2);
        // Only a score above pointWin ends the match, so pointWin + 1 is the least that wins.
        game.pointHero = (int)game.pointWin + 1;
        Play.Do("run 0.02");
        Assert.Equal(2, Engine.scene);
    }

    [Fact]
    public void AScoreEqualToPointWinDoesNotEndTheMatch()
    {
        Play.Match();
        GameManager game = Play.Game;
        (game.pointHero, game.pointEvil) = ((int)game.pointWin, (int)game.pointWin);
        Play.Do("run 1");
        Assert.Equal(1, Engine.scene);
        Assert.False(game.gameover);
    }

    [Fact]
    public void PastPointWinTheEvilSideExplodesTheHeroAndLoadsScene3TwoSecondsLater()
    {
        Play.Match();
        Play.Game.pointEvil = (int)Play.Game.pointWin + 1;
        Play.Do("run 0.02");
        Assert.Null(GameObject.Find("hero"));
        Assert.Single(Play.Named("explosion(Clone)"));
        // The hero is destroyed at once, but scene 3 loads only between 1.9 and 2.1 s later.
        Play.Do("run 1.9");
        Assert.Equal(1, Engine.scene);
        Play.Do("run 0.2");
        Assert.Equal(3, Engine.scene);
    }

    [Fact]
    public void EscapeFadesInRestartAndExitWhichLoadTheMatchAndTheMenu()
    {
        Play.Match();
        Play.Do("key escape", "run 0.02");
        Assert.Equal("FadeIn", Play.Find<Animator>("RestartButton").state);
        Assert.Equal("FadeIn", Play.Find<Animator>("ExitButton").state);
        Play.Game.pointHero = 5;
        Play.Do("click RestartButton", "run 0.02");
        // Restart reloads the match, which sets pointHero back to 0.
        Assert.Equal(0, Play.Game.pointHero);
        Play.Do("click ExitButton", "run 0.02");
        Assert.Equal(0, Engine.scene);
    }
}
