/*
 * Checks the progress store through its static API. It covers stars and best points per level,
 * achievement progress with its one-time coin reward, and a game-wide counter folded in when a
 * level ends. It also covers the adaptive complexity setting, the statistics file and the review
 * prompt's schedule. Calls that act on "the current level" read whatever
 * GameLogic.SetLevelLocationNumber last chose.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests {
	public class ProgressTests : EngineTest {
		public ProgressTests() {
			MelriRo_Progress.Init();
			// The achievement table is static: start each test from no progress.
			MelriRo_Progress.Reset();
			// Parameter counters and the list of newly completed achievements are shared state
			// too, so they are emptied as well.
			MelriRo_Progress.ResetParamAll();
			MelriRo_Progress.newAchievements.Clear();
		}

		[Fact]
		public void StarsComeFromPointsAndOnlyABetterScoreIsKept() {
			// Arguments are level then location, so the (location, level) getters below read this
			// level as (1, 3).
			GameLogic.SetLevelLocationNumber(3, 1);
			Assert.False(MelriRo_Progress.WasPlayed(1, 3));
			// AddPoints scores the current level and returns true only when the score beats the
			// stored best; 500 is worth one star.
			Assert.True(MelriRo_Progress.AddPoints(500));
			Assert.Equal(1, MelriRo_Progress.GetLevelStars(1, 3));
			// 400 is below the best of 500, so it is refused and the best stays 500.
			Assert.False(MelriRo_Progress.AddPoints(400));
			Assert.Equal(500, MelriRo_Progress.GetLevelPoints(1, 3));
			// Threshold of the third star (index 2) for location 1, level 3; scoring exactly it
			// gives three stars.
			int third = CONST.STAR_PRICE[1, 3, 2];
			Assert.True(MelriRo_Progress.AddPoints(third));
			Assert.Equal(3, MelriRo_Progress.GetLevelStars(1, 3));
			// Only one level has been played, so total points, location stars and star count all
			// equal that level's values.
			Assert.Equal(third, MelriRo_Progress.GetPoints());
			Assert.Equal(3, MelriRo_Progress.GetLocationStars(1));
			Assert.Equal(3, MelriRo_Progress.GetStarCount());
			Assert.True(MelriRo_Progress.WasPlayed(1, 3));
		}

		[Fact]
		public void AchievementProgressOnlyRisesAndPaysItsRewardOnce() {
			int coins = Upgrade.GetCoins();
			// The second argument is partial progress in percent: 50 raises it, then 30 is lower
			// and is refused.
			Assert.True(MelriRo_Progress.UnlockAchievement(ACHIEVEMENT.HURRY, 50));
			Assert.False(MelriRo_Progress.UnlockAchievement(ACHIEVEMENT.HURRY, 30));
			Assert.Equal(50f, MelriRo_Progress.GetAchievementProgress((int)ACHIEVEMENT.HURRY));
			// Partial progress pays no coins.
			Assert.Equal(coins, Upgrade.GetCoins());
			// With no amount the achievement completes; a repeat returns false, so the reward is
			// paid once.
			Assert.True(MelriRo_Progress.UnlockAchievement(ACHIEVEMENT.HURRY));
			Assert.False(MelriRo_Progress.UnlockAchievement(ACHIEVEMENT.HURRY));
			Assert.Equal(coins + CONST.COINS_ACHIEVEMENT[(int)ACHIEVEMENT.HURRY], Upgrade.GetCoins());
			// Only the completion is listed, not the earlier partial rise.
			Assert.Equal(new[] { (int)ACHIEVEMENT.HURRY }, MelriRo_Progress.newAchievements);
			// Completion is also written to PlayerPrefs as 100.
			Assert.Equal(100f, PlayerPrefs.GetFloat(MelriRo_Progress.PREFIX_KEY + "ach_" + MelriRo_Platform.prefix + ".speshka_p"));
		}

		[Fact]
		public void GameAchievementAddsEachWonLevelsCount() {
			// THRILLER counts over the whole game to 10.
			for (int i = 0; i < 3; i++) {
				// IncParam only counts; progress stays 0 until a level ends.
				MelriRo_Progress.IncParam(ACHIEVEMENT.THRILLER);
			}
			Assert.Equal(0f, MelriRo_Progress.GetAchievementProgress((int)ACHIEVEMENT.THRILLER));
			// A won level adds the 3 counted to the game total: 3 of 10 gives 30 percent.
			MelriRo_Progress.EndLevel(true, 1000);
			Assert.Equal(30f, MelriRo_Progress.GetAchievementProgress((int)ACHIEVEMENT.THRILLER), 3);
		}

		[Fact]
		public void ComplexityRisesAfterCleanLevelsAndFallsAfterLosses() {
			// Level 13 of the first location; 12 is skipped as an ignored level, so 11 and 10 are
			// the previous ones, with no losses and no bags lost.
			GameLogic.SetLevelLocationNumber(13, 0);
			// The two previous levels are clean, so complexity starts at 1.
			MelriRo_Progress.CalculateComplexity();
			Assert.Equal(1, MelriRo_Progress.complexity);
			// Each win with no bags lost is recorded for this level; after two, complexity rises
			// to 2.
			MelriRo_Progress.SaveComplexityStatistic(true, 0);
			MelriRo_Progress.CalculateComplexity();
			MelriRo_Progress.SaveComplexityStatistic(true, 0);
			MelriRo_Progress.CalculateComplexity();
			Assert.Equal(2, MelriRo_Progress.complexity);
			// Two losses on this level bring it down one step.
			MelriRo_Progress.SaveComplexityStatistic(false, 0);
			MelriRo_Progress.SaveComplexityStatistic(false, 0);
			MelriRo_Progress.CalculateComplexity();
			Assert.Equal(1, MelriRo_Progress.complexity);
			// Ignored levels always play at 0.
			GameLogic.SetLevelLocationNumber(12, 0);
			// Setting the level alone updates complexity, with no CalculateComplexity call.
			Assert.Equal(0, MelriRo_Progress.complexity);
		}

		[Fact]
		public void StatisticsFileCountsAWinAndALossForALevel() {
			string path = Path.Combine(saveDir, "ApplicationStatistics.json");
			// The statistics file is pointed into the test's save directory, so the file read back
			// is the one just written.
			DataManager.Instance.path = path;
			ApplicationStatistics.StartLevel();
			// Level argument 34 is stored as level 35; the win and the loss merge into one entry
			// for that level.
			ApplicationStatistics.WinLoseLevel(true, 34, false, 1, 2, 5, 40);
			ApplicationStatistics.StartLevel();
			ApplicationStatistics.WinLoseLevel(false, 34, false, 6, 2, 5, 40);
			// Read back from the file alone.
			GameData data = JsonPersistentHelper.Load<GameData>(path);
			Levels level = Assert.Single(data.Levels);
			Assert.Equal(35, level.Level);
			Assert.Equal(1, level.WinCount);
			Assert.Equal(1, level.LoseCount);
			// Each StartLevel counts one Level_Start event.
			Assert.Equal(2, data.EventCounts.Find(e => e.Id == "Level_Start").Count);
			Assert.Equal(35, DataManager.Instance.GetMaxLevel());
		}

		[Fact]
		public void ReviewPromptAtConfiguredLevelsLaterWaitsRateStops() {
			// Level number 3 comes before the first configured level, so no alert opens.
			Review_MelriRo.Leave(3);
			Assert.Null(AMAlerts.openCallback);
			// Level 5 (number 4) is the first configured level; the RATE_US text's two parts are
			// the prompt's title and message.
			TextWriter console = Console.Out;
			// The alert prints its title and message to the console, so output is captured and
			// then restored.
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			Review_MelriRo.Leave(4);
			Console.SetOut(console);
			Assert.Contains("[AMAlerts] Rate us: Do you enjoy the game? Please rate it!", log.ToString());
			Assert.Equal(new[] { "Later", "Rate" }, AMAlerts.openButtons);
			// Button 0 is Later.
			Assert.True(AMAlerts.Answer(0));
			// After Later, the same level does not ask again.
			Review_MelriRo.Leave(4);
			Assert.Null(AMAlerts.openCallback);
			Review_MelriRo.Leave(11);
			// Choosing Rate at the next prompt stores 0 under the review key, and no prompt opens
			// after that at 24.
			Assert.True(AMAlerts.Answer(1));
			Assert.Equal(0, PlayerPrefs.GetInt("MelriRo_Reviw"));
			Review_MelriRo.Leave(24);
			Assert.Null(AMAlerts.openCallback);
		}
	}
}
