/*
 * Checks the scoring and save rules of CompletedLevel and PlayerProgress directly, without loading
 * a level; files go into the test's own folder.
 */
using System.IO;
using Xunit;

public class ProgressTests : Game
{
	[Fact]
	public void ScoreIsCompletedLessOneAndAHalfPerMistakeAndOnlyAPositiveOneIsPassed()
	{
		// Score is completed minus 1.5 per mistake: 10 - 2 × 1.5 = 7. A score of 3 - 1.5 = 1.5
		// passes, while 3 - 3 = 0 does not.
		Assert.Equal(7f, CompletedLevel.CalculateScore(10, 2));
		Assert.True(new CompletedLevel(1, 3, 1).passed);
		Assert.False(new CompletedLevel(1, 3, 2).passed);
	}

	[Fact]
	public void OnlyABetterScoreReplacesTheStoredOne()
	{
		PlayerProgress p = new PlayerProgress();
		p.CompleteLevel(1, 5, 1);
		// This gives 3.5 then 2.5, so the lower second try is dropped; the later 8 replaces it.
		p.CompleteLevel(1, 4, 1);
		Assert.Equal(3.5f, p.GetCompletedLevelStats(1).score);
		p.CompleteLevel(1, 8, 0);
		Assert.Equal(8, p.GetCompletedLevelStats(1).completedcomputers);
		Assert.Null(p.GetCompletedLevelStats(2));
	}

	[Fact]
	public void HighestLevelCompletedIsTheHighestDayPlayed()
	{
		PlayerProgress p = new PlayerProgress();
		p.CompleteLevel(2, 5, 0);
		p.CompleteLevel(1, 5, 0);
		Assert.Equal(2, p.GetHighestLevelCompleted());
		PlayerProgress low = new PlayerProgress();
		low.CompleteLevel(1, 1, 1);
		// A failed day, 1 - 1.5 = -0.5, is not counted as completed; passing it afterwards is.
		Assert.Equal(0, low.GetHighestLevelCompleted());
		low.CompleteLevel(1, 5, 0);
		Assert.Equal(1, low.GetHighestLevelCompleted());
	}

	[Fact]
	public void SaveThenLoadGivesTheSameProgressAndAMissingFileGivesNone()
	{
		PlayerProgress p = new PlayerProgress();
		p.CompleteLevel(3, 9, 2);
		PlayerProgress.Save("player.dat", p);
		PlayerProgress back = PlayerProgress.Load("player.dat");
		Assert.Equal(3, back.GetHighestLevelCompleted());
		Assert.Equal(6f, back.GetCompletedLevelStats(3).score);
		Assert.Equal(2, back.GetCompletedLevelStats(3).mistakes);
		Assert.Empty(PlayerProgress.Load("missing.dat").progress);
		File.WriteAllText("bad.dat", "not xml");
		Assert.Equal(0, PlayerProgress.Load("bad.dat").GetHighestLevelCompleted());
	}
}
