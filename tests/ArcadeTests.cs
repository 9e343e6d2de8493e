using Xunit;

public class ArcadeTests
{
    [Fact]
    public void AGoalScoresAndAMissCostsABall()
    {
        Game.Start();
        Game.StartRound();
        Assert.Contains("balls 5", Game.Run("show"));
        string goal = Game.Run(Game.Score, "wait 4", "show");
        Assert.Contains("score 50", goal);
        string miss = Game.Run("wait 4", Game.Miss, "wait 2", "show");
        Assert.Contains("GoalMiss", miss);
        Assert.Contains("balls 4", miss);
    }
}
