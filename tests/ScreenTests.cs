/*
 * Tests that the menu, help and end screens load the right scenes. Each one restarts the program
 * with Play.Start, which opens the menu (scene 0). Program.Do returns false once the program
 * should quit.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void MenuPlaysTheMatchOrHelpAndQuitOrEscapeQuits()
    {
        Play.Start();
        Play.Do("click PlayButton", "run 0.02");
        Assert.Equal(1, Engine.scene);
        Play.Start();
        Play.Do("click HelpButton", "run 0.02");
        Assert.Equal(4, Engine.scene);
        Play.Start();
        Assert.False(Program.Do("click QuitButton"));
        Play.Start();
        // Escape only asks to quit. The program stops on the next run command.
        Play.Do("key escape");
        Assert.False(Program.Do("run 0.02"));
    }

    [Fact]
    public void HelpButtonLoadsTheMenu()
    {
        Play.Start();
        Play.Do("click HelpButton", "run 0.02", "click BackButton", "run 0.02");
        Assert.Equal(0, Engine.scene);
        Assert.NotNull(GameObject.Find("MenuManager"));
    }

    [Fact]
    public void EndScreenExplodesAtAnchorsEveryBoomtimeAndItsButtonsLoadScenes()
    {
        Play.Start();
        // Scene 2 is loaded directly, without playing a match.
        Engine.Load(2);
        // The first explosion comes between 0.45 and 0.55 s, and it sits on one of the expos
        // anchors.
        Play.Do("run 0.45");
        Assert.Empty(Play.Named("explosion(Clone)"));
        Play.Do("run 0.1");
        GameObject boom = Assert.Single(Play.Named("explosion(Clone)"));
        Assert.Contains(Play.Find<AfterPartyManager>("AfterPartyManager").expos, t => t.position.x == boom.transform.position.x && t.position.y == boom.transform.position.y);
        Play.Do("click RetryButton", "run 0.02");
        Assert.Equal(1, Engine.scene);
        Engine.Load(3);
        Play.Do("click MenuButton", "run 0.02");
        Assert.Equal(0, Engine.scene);
    }
}
