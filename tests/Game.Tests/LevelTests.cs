/*
 * Plays the level flow on a freshly built scene with empty progress. Each test opens a level
 * through its grid slot, advances simulated time with Host.Run and checks the state, labels,
 * targets and statistics. Hits come from HitTargetInFront.
 * LevelOverSavesHighscoreMedalAndUnlocksTheNext calls Open again to confirm that saved progress
 * survives a restart. The last test drives GameStatistics directly, without the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest {
	[Fact]
	public void LevelStartsFromTheGridWithFullTimeAndTargets() {
		StartLevelFromGrid(1);
		Assert.Equal(GameState.InProgress, State);
		Assert.Contains("1:00", Labels());
		Assert.Equal(3, Targets().Length);
		// Level 1 weighs the third kind 0, so it never stands.
		Assert.DoesNotContain(Targets(), t => t.name.StartsWith(TargetType.ALL_TYPES[2]));
		// After 5.5 simulated seconds of the 60-second round, the clock label reads 0:55.
		Host.Run(5.5f);
		Assert.Contains("0:55", Labels());
	}
	
	[Fact]
	public void GridOnATallerScreenStartsTheLevelUnderThePointer() {
		// The grid sits in the menu background, 256 pixels down on a 2048x2048 screen.
		UnityEngine.Screen.height = 2048;
		Host.Run(2.5f);
		Program.Click(START_X, START_Y + 256);
		// StartLevelFromGrid's formula puts slot 1 at (86 + 167, 193 + 160) = (253, 353), shifted
		// down by the same 256 pixels as the start button.
		Program.Click(253, 353 + 256);
		Assert.Equal(GameState.InProgress, State);
	}
	
	[Fact]
	public void HitTargetScoresItsDistanceAndStandsANewOne() {
		StartLevelFromGrid(1);
		GameObject target = HitTargetInFront();
		// A destroyed GameObject converts to false, so this checks that the hit target was
		// removed.
		Assert.False(target);
		Assert.Contains(Host.Reports, r => r.StartsWith("explosion at"));
		Assert.Equal(3, Targets().Length);
		Assert.Equal(50, scene.levelLogic.GetStatistics().GetScore());
		Assert.Contains("50", Labels());
		Assert.Equal(1, scene.levelLogic.GetStatistics().GetTargetHits());
	}
	
	[Fact]
	public void LevelOverSavesHighscoreMedalAndUnlocksTheNext() {
		// With these tiers, a 50-point result plus a 50-point bonus makes a total of 100, which
		// meets the second requirement and gives medal 2.
		scene.levelLogic.levels[0].scoringRequirements = new int[] { 50, 100, 1000 };
		StartLevelFromGrid(1);
		HitTargetInFront();
		// Sixty seconds uses up the whole round.
		Host.Run(60);
		Assert.Equal(GameState.GameOver, State);
		Assert.Empty(Targets());
		GameStatistics statistics = scene.levelLogic.GetStatistics();
		// 50 points, all shots hit: the bonus doubles the score.
		Assert.Equal(new int[] { 50, 50, 100, 2 }, new int[] { statistics.GetResultScore(), statistics.GetAccuracyBonus(), statistics.GetTotalScore(), statistics.GetMedal() });
		Assert.True(statistics.IsHighscore());
		// Eight seconds lets the summary finish counting: score, clock, result score, bonus and
		// total.
		Host.Run(8);
		Assert.Equal(new string[] { "50", "0:00", "50", "50", "100" }, Labels());
		// The last draw is at full alpha here, and at 0.4 in FailedLevelKeepsTheNextLocked, where
		// the next level stays locked.
		Assert.Equal(1f, GUI.draws.Last().alpha);
		Assert.True(scene.levelLogic.NextLevelAvailable());
		// Open does not delete the prefs file, so the rebuilt scene loads the highscore and medal
		// just saved.
		Open();
		Host.Run(2.5f);
		Program.Click(START_X, START_Y);
		Assert.Equal(new string[] { "1", "Best", "100", "2", "", "" }, Labels().Take(6).ToArray());
		// The silver medal on the open slot.
		Assert.Contains(GUI.draws, d => d.texCoords.x == 1455f / 2048 && d.texCoords.y == 0.328125f);
	}
	
	[Fact]
	public void FailedLevelKeepsTheNextLocked() {
		StartLevelFromGrid(1);
		// No shots are fired, so the round ends with a score of 0 and no medal.
		Host.Run(60);
		GameStatistics statistics = scene.levelLogic.GetStatistics();
		Assert.Equal(0, statistics.GetMedal());
		Assert.False(scene.levelLogic.NextLevelAvailable());
		Host.Run(8);
		Assert.Equal(0.4f, GUI.draws.Last().alpha);
		Assert.Equal(1, statistics.GetGamesPlayed());
		Assert.Equal(0, statistics.GetLastLevelCompleted());
	}
	
	[Fact]
	public void PauseStopsTheClockUntilResumed() {
		StartLevelFromGrid(1);
		// Tap returns false while the level runs because no Resum button is offered yet.
		Assert.False(Program.Tap("Resum"));
		Assert.True(Program.Tap("Puse"));
		Assert.Equal(GameState.Paused, State);
		Host.Run(5);
		// Five paused seconds leave the remaining time at the full 60.
		Assert.Equal(60, scene.levelLogic.GetRemainingTime());
		Assert.True(Program.Tap("Resum"));
		Assert.Equal(GameState.InProgress, State);
		Host.Run(5.5f);
		Assert.Equal(55, scene.levelLogic.GetRemainingTime());
	}
	
	[Fact]
	public void EverySummaryCountsUp() {
		// A 5-second round lets two complete rounds run within one test.
		scene.levelLogic.levels[0].roundTime = 5;
		StartLevelFromGrid(1);
		HitTargetInFront();
		Host.Run(12);
		// This click lands on a summary button that starts the level again, as the next assert
		// shows.
		Program.Click(333, 1266);
		Assert.Equal(GameState.InProgress, State);
		HitTargetInFront();
		// Stepping frame by frame stops exactly when the round ends, so the 2.5 seconds below are
		// timed from the start of the summary.
		while (State != GameState.GameOver) {
			Host.Frame();
		}
		// Score and bonus take 2.1 s, then the total counts up over a second.
		Host.Run(2.5f);
		// Label 4 is the total. At 2.5 seconds it is still counting toward the final value.
		int total = int.Parse(Labels()[4]);
		Assert.True(total < scene.levelLogic.GetStatistics().GetTotalScore());
	}
	
	[Fact]
	public void ResultRulesForMedalBonusAndHighscore() {
		CannonLevel level = scene.levelLogic.levels[0];
		level.scoringRequirements = new int[] { 100, 150, 200 };
		GameStatistics statistics = new GameStatistics();
		int[][] runs = {
			// hits of 50 points, misses, then the bonus, the medal and 1 for a new highscore
			new int[] { 2, 2, 50, 2, 1 },
			new int[] { 3, 0, 150, 3, 1 },
			new int[] { 1, 0, 50, 1, 0 },
			new int[] { 3, 0, 150, 3, 0 },
			new int[] { 0, 0, 0, 0, 0 }
		};
		foreach (int[] run in runs) {
			statistics.LevelStarted();
			for (int i = 0; i < run[0] + run[1]; i++) {
				statistics.ShotMade();
			}
			for (int i = 0; i < run[0]; i++) {
				statistics.TargetHit(new CannonShot(TargetType.ALL_TYPES[0], 5, 50));
			}
			statistics.LevelOver(1, level);
			Assert.Equal(new int[] { run[2], run[3], run[4] }, new int[] { statistics.GetAccuracyBonus(), statistics.GetMedal(), statistics.IsHighscore() ? 1 : 0 });
		}
		// The best total and the best medal are kept even after the later, weaker runs.
		Assert.Equal(300, statistics.GetLevelHighscore(1));
		Assert.Equal(3, statistics.GetLevelMedal(1));
	}
}
