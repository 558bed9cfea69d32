using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Totals and progress, kept with PlayerPrefs, and the shots of the running level. LevelOver
/// works out the level's result once its time is up.
/// </summary>
public class GameStatistics {
	private const string GAMES_PLAYED = "GamesPlayed";
	private const string BALLS_FIRED = "BallsFired";
	private const string TARGET_HITS = "TargetHits";
	private const string LAST_LEVEL_COMPLETED = "LastLevelCompleted";
	
	private List<CannonShot> levelHits = new List<CannonShot>();
	private int levelShots;
	
	private int resultScore;
	private int accuracyBonus;
	private int totalScore;
	private bool isHighscore;
	private int medal;
	
	public void LevelStarted() {
		levelHits.Clear();
		levelShots = 0;
	}
	
	public void ShotMade() {
		levelShots++;
		Increase(BALLS_FIRED);
	}
	
	public void TargetHit(CannonShot shot) {
		levelHits.Add(shot);
		Increase(TARGET_HITS);
	}
	
	/// <summary>
	/// Score of the running level: the sum of its hits.
	/// </summary>
	public int GetScore() {
		int score = 0;
		foreach (CannonShot shot in levelHits) {
			score += shot.score;
		}
		return score;
	}
	
	/// <summary>
	/// The bonus is the score times the share of shots that hit, so 400 points with 2 hits of 4
	/// shots give 200. The medal is the number of requirements the total reaches; a medal of 1 or
	/// more completes the level and unlocks the next.
	/// </summary>
	public void LevelOver(int levelId, CannonLevel level) {
		resultScore = GetScore();
		accuracyBonus = levelShots > 0 ? resultScore * levelHits.Count / levelShots : 0;
		totalScore = resultScore + accuracyBonus;
		medal = 0;
		foreach (int requirement in level.scoringRequirements) {
			if (totalScore >= requirement) {
				medal++;
			}
		}
		isHighscore = totalScore > GetLevelHighscore(levelId);
		if (isHighscore) {
			PlayerPrefs.SetInt(HighscoreKey(levelId), totalScore);
		}
		if (medal > GetLevelMedal(levelId)) {
			PlayerPrefs.SetInt(MedalKey(levelId), medal);
		}
		if (medal > 0 && levelId > GetLastLevelCompleted()) {
			PlayerPrefs.SetInt(LAST_LEVEL_COMPLETED, levelId);
		}
		Increase(GAMES_PLAYED);
		PlayerPrefs.Save();
	}
	
	public int GetResultScore() {
		return resultScore;
	}
	
	public int GetAccuracyBonus() {
		return accuracyBonus;
	}
	
	public int GetTotalScore() {
		return totalScore;
	}
	
	public bool IsHighscore() {
		return isHighscore;
	}
	
	public int GetMedal() {
		return medal;
	}
	
	public int GetGamesPlayed() {
		return PlayerPrefs.GetInt(GAMES_PLAYED, 0);
	}
	
	public int GetBallsFired() {
		return PlayerPrefs.GetInt(BALLS_FIRED, 0);
	}
	
	public int GetTargetHits() {
		return PlayerPrefs.GetInt(TARGET_HITS, 0);
	}
	
	public int GetLastLevelCompleted() {
		return PlayerPrefs.GetInt(LAST_LEVEL_COMPLETED, 0);
	}
	
	public int GetLevelHighscore(int levelId) {
		return PlayerPrefs.GetInt(HighscoreKey(levelId), 0);
	}
	
	public int GetLevelMedal(int levelId) {
		return PlayerPrefs.GetInt(MedalKey(levelId), 0);
	}
	
	public void ResetGameProgress() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
	
	private void Increase(string key) {
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + 1);
	}
	
	private static string HighscoreKey(int levelId) {
		return "Level" + levelId + "Highscore";
	}
	
	private static string MedalKey(int levelId) {
		return "Level" + levelId + "Medal";
	}
}
