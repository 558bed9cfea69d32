using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the game: the state every screen follows, the levels and their clock, the targets on the
/// field and the statistics. Sits on the Controller object beside GUIScript, InputControl and
/// FireScript.
/// </summary>
public class LevelLogic : MonoBehaviour {
	/// <summary>
	/// Level ids start at 1, so level id n is levels[n - 1].
	/// </summary>
	public CannonLevel[] levels;
	/// <summary>
	/// One prefab per entry of TargetType.ALL_TYPES, in the same order.
	/// </summary>
	public Transform[] targetPrefabs;
	public Transform cannon;
	public int targetCount = 3;
	/// <summary>
	/// Targets stand between these distances from the cannon, at most targetAngle degrees to
	/// either side of the field's forward direction.
	/// </summary>
	public float minimumTargetDistance = 15f;
	public float maximumTargetDistance = 50f;
	public float targetAngle = 60f;
	/// <summary>
	/// Distance at which a distant sound can no longer be heard.
	/// </summary>
	public float hearingDistance = 100f;
	
	private GameState state = GameState.MainMenu;
	private GameStatistics statistics = new GameStatistics();
	private GUIScript guiScript;
	private ShakeEffect shakeEffect;
	private int currentLevel;
	private float levelEndTime;
	private Dictionary<GameObject, string> targets = new Dictionary<GameObject, string>();
	
	/// <summary>
	/// Paused and GameOver stop the world by setting the time scale to 0; every other state runs it.
	/// </summary>
	public GameState State {
		get {
			return state;
		}
		set {
			state = value;
			Time.timeScale = (state == GameState.Paused || state == GameState.GameOver) ? 0f : 1f;
		}
	}
	
	public int LevelCount {
		get {
			return levels.Length;
		}
	}
	
	// Use this for initialization
	private void Start () {
		guiScript = GetComponent<GUIScript>();
		shakeEffect = Camera.main.GetComponent<ShakeEffect>();
	}
	
	// Update is called once per frame
	private void Update () {
		if (state == GameState.InProgress && Time.time >= levelEndTime) {
			LevelOver();
		}
	}
	
	public GameStatistics GetStatistics() {
		return statistics;
	}
	
	public void StartLevel(int levelId, bool restarted) {
		ClearTargets();
		currentLevel = levelId;
		CannonLevel level = levels[levelId - 1];
		State = GameState.InProgress;
		statistics.LevelStarted();
		levelEndTime = Time.time + level.roundTime;
		level.LevelStarted();
		guiScript.ResetAll();
		for (int i = 0; i < targetCount; i++) {
			SpawnTarget();
		}
	}
	
	public void RestartLevel() {
		StartLevel(currentLevel, true);
	}
	
	public void NextLevel() {
		StartLevel(currentLevel + 1, false);
	}
	
	public bool NextLevelAvailable() {
		return currentLevel < LevelCount && statistics.GetLastLevelCompleted() >= currentLevel;
	}
	
	/// <summary>
	/// Whole seconds left, rounded up, so a new level shows its full time. Never below 0.
	/// </summary>
	public int GetRemainingTime() {
		return Mathf.Max(0, Mathf.CeilToInt(levelEndTime - Time.time));
	}
	
	public void ShotMade() {
		statistics.ShotMade();
		shakeEffect.Shake();
	}
	
	/// <summary>
	/// Scores a hit by its distance from the cannon, 10 points a whole unit, and stands a new
	/// target in place of the hit one.
	/// </summary>
	public void TargetDestroyed(GameObject target, GameObject shell) {
		string targetType;
		if (state != GameState.InProgress || !targets.TryGetValue(target, out targetType)) {
			return;
		}
		float distance = Vector3.Distance(target.transform.position, cannon.position);
		statistics.TargetHit(new CannonShot(targetType, distance, 10 * (int)distance));
		targets.Remove(target);
		Destroy(target);
		SpawnTarget();
		guiScript.UpdateScore();
	}
	
	/// <summary>
	/// Full volume at the cannon, fading to nothing at hearingDistance.
	/// </summary>
	public void PlayDistantSound(AudioClip clip, Transform source) {
		float distance = Vector3.Distance(source.position, cannon.position);
		GetComponent<AudioSource>().PlayOneShot(clip, Mathf.Clamp01(1 - distance / hearingDistance));
	}
	
	private void LevelOver() {
		CannonLevel level = levels[currentLevel - 1];
		statistics.LevelOver(currentLevel, level);
		level.LevelOver();
		ClearTargets();
		State = GameState.GameOver;
	}
	
	private void SpawnTarget() {
		string targetType = levels[currentLevel - 1].TargetToBeSpawned();
		if (targetType == null) {
			return;
		}
		Transform prefab = targetPrefabs[System.Array.IndexOf(TargetType.ALL_TYPES, targetType)];
		float angle = Random.Range(-targetAngle, targetAngle) * Mathf.Deg2Rad;
		float distance = Random.Range(minimumTargetDistance, maximumTargetDistance);
		Vector3 position = new Vector3(cannon.position.x + Mathf.Sin(angle) * distance, prefab.position.y, cannon.position.z + Mathf.Cos(angle) * distance);
		Transform target = Instantiate(prefab, position, Quaternion.identity) as Transform;
		targets.Add(target.gameObject, targetType);
	}
	
	private void ClearTargets() {
		foreach (GameObject target in targets.Keys) {
			Destroy(target);
		}
		targets.Clear();
	}
}
