/*
 * Checks that the first read of GameSession.Config writes a default profile with 9 story and 30
 * challenge stages, and that values saved with SaveConfig come back after the cached profile is
 * cleared.
 */
using System.IO;
using Xunit;

public class ProfileTests : GameTest
{
    [Fact]
    public void ReadingConfigCreatesTheFactoryProfileAndSavedChangesAreReadBack()
    {
        Assert.False(File.Exists("RGBverse.bin"));

        var created = GameSession.Config;

        Assert.True(File.Exists("RGBverse.bin"));
        Assert.Equal(9, created.StoryStages.Count);
        Assert.Equal(30, created.ChallengeStages.Count);
        created.ChallengeScore = 42;
        created.StoryStages[1].TimesTried = 3;
        GameSession.SaveConfig();
        // Clearing the cached profile makes the next read load it again from the file.
        GameSession.Config = null;

        var loaded = GameSession.Config;
        Assert.NotSame(created, loaded);
        Assert.Equal(42, loaded.ChallengeScore);
        Assert.Equal(3, loaded.StoryStages[1].TimesTried);
    }
}
