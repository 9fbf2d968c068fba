/*
 * Drives Host.Run with a scripted command session and checks its printed output: the scenes run
 * from the splash screen to StageTransition, exactly one stats line appears, and Prime 2 ends up
 * unlocked.
 */
using System.IO;
using System.Linq;
using Xunit;

public class HostTests : GameTest
{
    [Fact]
    public void PlaysFromTheSplashScreenThroughPrime1ToTheStageTransition()
    {
        var input = new StringReader(string.Join("\n",
            "wait 5", "click ButtonStart", "click buttonStory_1_1",
            "move 10", "enter Collectible1", "move 100", "enter NanoGate", "quit"));
        var output = new StringWriter();

        Host.Run(input, output, false);

        string[] lines = output.ToString().Split('\n').Select(l => l.TrimEnd()).ToArray();
        Assert.Equal(new[] { "scene: SplashScreen", "scene: StartMenu", "scene: GameMenu", "scene: Prime1", "scene: StageTransition" },
            lines.Where(l => l.StartsWith("scene: ")).ToArray());
        Assert.Single(lines, l => l.StartsWith("  Stats: Completion time: ") && l.EndsWith(" /  / Stage score: 2 /  / Tried 1 times"));
        // Clearing the cached config makes the check read back the profile that finishing Prime1
        // saved.
        GameSession.Config = null;
        Assert.False(GameSession.GetStoryStage("Prime 2").Locked);
    }
}
