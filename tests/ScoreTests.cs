using UnityEngine.UI;
using Xunit;

public class ScoreTests : EngineTest
{
    [Fact]
    public void ThePanelShowsCountsScoresAndReactionTime()
    {
        Load("Game");
        VariablesUpdater counts = VariablesUpdater.Instance;
        counts.HitNumberLeft = 2;
        counts.ErrorNumberLeft = 1;
        counts.MissedNumberAll = 0;
        counts.ReactionTime = 1.2345f;

        Assert.Equal(new[] { "2", "1", "67", "67" }, Texts("hitMushroomsLeft", "errorsLeft", "scoreLeft", "GPScoreLeft"));
        // Nothing counted yet for all hands: no score, but a number in the GP field.
        Assert.Equal(new[] { "0", "-", "0" }, Texts("missedMushroomsAll", "scoreAll", "GPScoreAll"));
        Assert.Equal(new[] { "1.23", "1.23" }, Texts("reactionTime", "GPReactionTime"));

        // A new Game scene's session counts from zero.
        Load("Game");
        VariablesUpdater.Instance.HitNumberLeft++;
        Assert.Equal(new[] { "1", "100" }, Texts("hitMushroomsLeft", "scoreLeft"));
        Assert.Equal(0, Variables.ReactionTime);
    }

    static string[] Texts(params string[] names) => System.Array.ConvertAll(names, name => SceneKit.Get<Text>(name).text);
}
