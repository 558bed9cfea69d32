using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the start's scene with fresh progress and runs its first frame. Positions are screen
/// pixels from the top left, as typed at the start.
/// </summary>
public abstract class SceneTest : IDisposable {
	public const float START_X = 1024, START_Y = 734;
	public const float FIRE_X = 1881, FIRE_Y = 1055;
	public const float RIGHT_FAST_X = 1898, RIGHT_SLOW_X = 1628, MOVE_Y = 1386;
	public const float BACK_X = 1024, BACK_Y = 1312;
	
	protected static readonly string prefsPath = Path.Combine(Path.GetTempPath(), "cannon-game-tests-prefs.txt");
	protected GameScene scene;
	
	protected SceneTest() {
		File.Delete(prefsPath);
		Open();
	}
	
	/// <summary>
	/// A new run of the program on the progress saved so far.
	/// </summary>
	protected void Open() {
		Host.Reset();
		PlayerPrefs.path = prefsPath;
		UnityEngine.Random.InitState(7);
		scene = GameScene.Build();
		Host.Frame();
	}
	
	public void Dispose() {
		Host.Reset();
		File.Delete(prefsPath);
	}
	
	protected GameState State {
		get {
			return scene.levelLogic.State;
		}
	}
	
	/// <summary>
	/// Waits for the main menu's buttons to land, opens the level grid and starts the level.
	/// </summary>
	protected void StartLevelFromGrid(int id) {
		Host.Run(2.5f);
		Program.Click(START_X, START_Y);
		Program.Click(86 + 390 * ((id - 1) % 5) + 167, 193 + 400 * ((id - 1) / 5) + 160);
	}
	
	protected static GameObject[] Targets() {
		return Host.Objects.Where(o => o.CompareTag("Target")).ToArray();
	}
	
	protected static string[] Labels() {
		return GUI.draws.Where(d => d.kind == "label").Select(d => d.content).ToArray();
	}
	
	protected static GUIDraw Label(string text) {
		return GUI.draws.First(d => d.kind == "label" && d.content == text);
	}
	
	/// <summary>
	/// Stands the first target right in front of the barrel and fires a short charge at it.
	/// </summary>
	protected GameObject HitTargetInFront() {
		GameObject target = Targets()[0];
		target.transform.position = new Vector3(0, 1, 5);
		Program.Click(FIRE_X, FIRE_Y);
		Host.Run(0.5f);
		return target;
	}
}
