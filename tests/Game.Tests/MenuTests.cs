/*
 * Tests the main menu and the screens around it: the start layout and the sound toggle, the level
 * grid and Back, the statistics and options screens. It also tests UIGraphic's button states and
 * CannonLevel's weighted target pick. Program.Click presses at screen pixels. Program.Tap presses
 * a button by name and returns whether one was found.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {
	[Fact]
	public void StartShowsMainMenuWithSoundOnAndStartOpensTheLevelGrid() {
		Assert.Equal(GameState.MainMenu, State);
		Assert.Contains(GUI.draws, d => d.content == "menuTexture");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("SoundON", scene.gui.SoundSprite.sprite.name);
		// The start button begins above the screen with a negative y. It slides to y 457 within
		// 2.5 seconds, which is why other tests wait that long before clicking.
		float startButtonY = GUI.draws.First(d => d.content == "guiAtlas3").rect.y;
		Host.Run(2.5f);
		Assert.True(startButtonY < 0);
		Assert.Equal(457, GUI.draws.First(d => d.content == "guiAtlas3").rect.y, 0);
		Program.Click(START_X, START_Y);
		Assert.Equal(GameState.LevelSelection, State);
		// Level 1 is open, 2 and 3 are closed, and the slots past the last level are empty.
		Assert.Equal(new string[] { "1", "", "", "2", "3" }, Labels().Take(5).ToArray());
		Assert.True(GameObject.Find("LevelMenuBG"));
	}
	
	[Fact]
	public void BackLeavesTheLevelGrid() {
		Host.Run(2.5f);
		Program.Click(START_X, START_Y);
		Assert.True(Program.Tap("Back"));
		Assert.Equal(GameState.MainMenu, State);
		Assert.False(GameObject.Find("LevelMenuBG"));
		// Once the grid is closed, no Back button remains, so Tap returns false.
		Assert.False(Program.Tap("Back"));
	}
	
	[Fact]
	public void SoundButtonTogglesTheListener() {
		Program.Tap("Sound");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("SoundOF", scene.gui.SoundSprite.sprite.name);
		Program.Tap("Sound");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("SoundON", scene.gui.SoundSprite.sprite.name);
	}
	
	[Fact]
	public void ButtonReportsUpThenPressedDownReleased() {
		UIGraphic button = new UIGraphic(new System.Collections.Generic.Dictionary<string, UITexture> { { "normal", new UISimpleTexture(new Texture2D(100, 100)) } });
		button.Align = new GraphicAlign(AlignPattern.TopLeft);
		// Holding the mouse over the button goes from Up to Pressed on the first frame, Down while
		// still held, then Released on the frame it lets go.
		bool[] mouseDown = { false, true, true, false };
		ButtonResultState[] expected = { ButtonResultState.Up, ButtonResultState.Pressed, ButtonResultState.Down, ButtonResultState.Released };
		for (int i = 0; i < mouseDown.Length; i++) {
			// The mouse y counts up from the bottom, so Screen.height - 50 puts the pointer 50
			// pixels inside the top-left 100x100 button.
			Input.SetMouse(50, UnityEngine.Screen.height - 50, mouseDown[i]);
			Assert.Equal(expected[i], button.DrawButton().state);
		}
		// Held down but outside the button, the state falls back to Up.
		Input.SetMouse(500, UnityEngine.Screen.height - 50, true);
		Assert.Equal(ButtonResultState.Up, button.DrawButton().state);
	}
	
	[Fact]
	public void WeightedPickFollowsTheLevelsWeights() {
		CannonLevel level = new GameObject("Level").AddComponent<CannonLevel>();
		level.probalilitiesArray = new float[] { 0, 1, 0 };
		// With weights { 0, 1, 0 } summing to 1, every pick must be type 1.
		level.probabilitiesSum = 1;
		for (int i = 0; i < 50; i++) {
			Assert.Equal(TargetType.ALL_TYPES[1], level.TargetToBeSpawned());
		}
		// With a sum of 10 but weights adding to only 1, a pick can fall past every weight and
		// return null. Fifty draws are expected to produce that at least once.
		level.probabilitiesSum = 10;
		Assert.Contains(null, Enumerable.Range(0, 50).Select(i => level.TargetToBeSpawned()));
	}
	
	[Fact]
	public void StatisticsScreenShowsTheTotals() {
		StartLevelFromGrid(1);
		HitTargetInFront();
		Host.Run(2);
		// The second shot misses, giving 2 balls, 1 hit and 50% accuracy in the totals below.
		Program.Click(FIRE_X, FIRE_Y);
		Host.Run(66);
		Program.Click(927, 1266);
		Host.Run(2.5f);
		Program.Click(340, 1267);
		Assert.Equal(GameState.StatsMenu, State);
		Assert.Contains("Games Played:\t\t1\nCannonballs Fired:\t\t2\nTarget Hits:\t\t1\nAccuracy:\t\t50%", Labels());
		Program.Click(BACK_X, BACK_Y);
		Assert.Equal(GameState.MainMenu, State);
	}
	
	[Fact]
	public void TrashButtonResetsProgress() {
		// One shot gives the reset a nonzero count to clear.
		scene.levelLogic.GetStatistics().ShotMade();
		Host.Run(2.5f);
		Program.Click(1664, 1285);
		Assert.Equal(GameState.OptionsMenu, State);
		// Opening options at (1664, 1285) and then pressing (1024, 798) resets the progress.
		Program.Click(1024, 798);
		Assert.Contains("Game progress was reset", Labels());
		Assert.Equal(0, scene.levelLogic.GetStatistics().GetBallsFired());
		Assert.False(PlayerPrefs.HasKey("BallsFired"));
	}
}
