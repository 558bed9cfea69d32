/*
 * Drives a started level with Program's clicks, holds and axis keys and Host's frame steps, then
 * checks the cannon's and main camera's angles, the balls fired, the reported sounds, the spawned
 * dust and the GUI draw records. Angles read back in the 0 to 360 range, so a pitch of -15 degrees
 * shows as 345.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CannonTests : SceneTest {
	private Transform Cannon {
		get {
			return scene.cannon.transform;
		}
	}
	
	/// <summary>
	/// Local angles of the main camera, checked against the cannon's world angles below.
	/// </summary>
	private static Vector3 CameraAngles {
		get {
			return Camera.main.transform.localEulerAngles;
		}
	}
	
	[Fact]
	public void ButtonsAndKeysAimTheCannonAndCamera() {
		scene.levelLogic.targetCount = 0;
		StartLevelFromGrid(1);
		// The fire button has its own graphic, not the fast-left one's.
		Assert.NotEqual(GUI.draws.Last(d => d.rect.Contains(new Vector2(150, MOVE_Y))).texCoords.x, GUI.draws.Last(d => d.rect.Contains(new Vector2(FIRE_X, FIRE_Y))).texCoords.x);
		Program.Hold(RIGHT_FAST_X, MOVE_Y, 1);
		// One second on the fast-right button turns the cannon about 30 degrees of yaw, and the
		// camera follows to two decimal places.
		float fast = Cannon.eulerAngles.y;
		Assert.InRange(fast, 29, 32);
		Assert.Equal(fast, CameraAngles.y, 2);
		Program.Hold(RIGHT_SLOW_X, MOVE_Y, 1);
		// One second on the slow button adds half the fast turn, so the total is 1.5 times fast:
		// with fast at 30, the yaw ends at 45.
		Assert.InRange(Cannon.eulerAngles.y - fast * 1.5f, -0.01f, 0.01f);
		// Up for 3 s from 15 degrees stops at 30; the camera tilts a quarter of it.
		Program.Hold(264, 1028, 3);
		// 330 is -30 degrees; the camera's 352.5 is -7.5, a quarter of that.
		Assert.Equal(330, Cannon.eulerAngles.x, 2);
		Assert.Equal(352.5f, CameraAngles.x, 2);
		Program.Key("Vertical", -1, 3);
		// Three seconds of Vertical at -1 bring the pitch to 350, or -10, and the camera to 357.5,
		// or -2.5.
		Assert.Equal(350, Cannon.eulerAngles.x, 2);
		Assert.Equal(357.5f, CameraAngles.x, 2);
	}
	
	[Fact]
	public void LongerChargeFiresFarther() {
		scene.levelLogic.targetCount = 0;
		StartLevelFromGrid(1);
		Program.Click(FIRE_X, FIRE_Y);
		Assert.Contains("sound fire volume 4.00", Host.Reports);
		Assert.Equal(1, scene.levelLogic.GetStatistics().GetBallsFired());
		// The recharge overlay blocks the button.
		Program.Click(FIRE_X, FIRE_Y);
		Assert.Equal(1, scene.levelLogic.GetStatistics().GetBallsFired());
		// Three seconds let the first ball land and leave its dust, which sets the near distance.
		Host.Run(3);
		Vector3 nearDust = GameObject.Find("Dust(Clone)").transform.position;
		// A one-second hold charges the next shot, and the force scale reads 0 again once the hold
		// ends.
		Program.Hold(FIRE_X, FIRE_Y, 1);
		Assert.Equal(0, scene.inputControl.GetForceScale());
		Host.Run(6);
		// GameObject.Find returns the first active match in scene order, so the second shot's dust
		// is taken as the last match in Host.Objects instead.
		Vector3 farDust = Host.Objects.Last(o => o.name == "Dust(Clone)").transform.position;
		Assert.InRange(nearDust.z, 3, 15);
		Assert.True(farDust.z > nearDust.z + 20);
		Assert.Equal(0, farDust.x, 2);
		Assert.DoesNotContain(Host.Objects, o => o.name == "Shell(Clone)");
	}
	
	[Fact]
	public void CameraSettlesOnTheAimAfterAShake() {
		scene.levelLogic.targetCount = 0;
		StartLevelFromGrid(1);
		ShakeEffect shake = Camera.main.GetComponent<ShakeEffect>();
		Program.Click(FIRE_X, FIRE_Y);
		// Firing starts the camera shake, and turning for 0.1 s does not cut it short.
		Assert.True(shake.isPlaying());
		Program.Hold(RIGHT_FAST_X, MOVE_Y, 0.1f);
		Assert.True(shake.isPlaying());
		Host.Run(1);
		// Within a second the shake ends and the camera is back on the aim: its pitch of 356.25 is
		// -3.75, a quarter of the cannon's -15.
		Assert.False(shake.isPlaying());
		Assert.InRange(Cannon.eulerAngles.y, 3, 6);
		Assert.Equal(Cannon.eulerAngles.y, CameraAngles.y, 2);
		Assert.Equal(356.25f, CameraAngles.x, 2);
	}
	
	[Fact]
	public void HitPulsesTheScore() {
		StartLevelFromGrid(1);
		Targets()[0].transform.position = new Vector3(0, 1, 5);
		Program.Click(FIRE_X, FIRE_Y);
		// Steps single frames until the hit scores, so the frame counts below start from the
		// scoring frame.
		while (scene.levelLogic.GetStatistics().GetScore() == 0) {
			Host.Frame();
		}
		FieldInfo enlarged = typeof(GUIScript).GetField("scoreIsEnlarged", BindingFlags.NonPublic | BindingFlags.Instance);
		// The score stays enlarged for four checks after the scoring frame and has shrunk by the
		// fifth frame.
		for (int i = 0; i < 4; i++) {
			Assert.True((bool)enlarged.GetValue(scene.gui));
			Host.Frame();
		}
		Host.Frame();
		Assert.False((bool)enlarged.GetValue(scene.gui));
		// A blue channel strictly between 0 and 1 shows the score colour still changing; after 1.5
		// s it is back at 1.
		Assert.InRange(Label("50").textColor.b, 0.01f, 0.99f);
		Host.Run(1.5f);
		Assert.Equal(1f, Label("50").textColor.b);
	}
	
	[Fact]
	public void LowTimePulsesAndBeeps() {
		// With a 12 s round, the pulse is absent after 1 s of play and present after 2 s.
		scene.levelLogic.levels[0].roundTime = 12;
		StartLevelFromGrid(1);
		Host.Run(1);
		Assert.DoesNotContain(GUI.draws, IsTimePulse);
		float[] alphas = new float[60];
		Host.Run(1);
		// Each of the 60 frames draws exactly one pulse, and its alpha has to sweep from near 0 to
		// near 1 across them.
		for (int i = 0; i < alphas.Length; i++) {
			Host.Frame();
			alphas[i] = GUI.draws.Single(IsTimePulse).alpha;
		}
		Assert.InRange(alphas.Min(), 0, 0.2f);
		Assert.InRange(alphas.Max(), 0.8f, 1);
		Assert.Contains("sound beep volume 1.00", Host.Reports);
		// Leaving the summary for the main menu stops the pulse and its beep.
		Host.Run(18);
		Assert.Equal(GameState.GameOver, State);
		Program.Click(927, 1266);
		Assert.Equal(GameState.MainMenu, State);
		Host.Reports.Clear();
		Host.Run(3);
		Assert.DoesNotContain("sound beep volume 1.00", Host.Reports);
	}
	
	/// <summary>
	/// Selects the guiAtlas draw at texture x 0 with y below 0.1, the graphic these tests treat as
	/// the time pulse.
	/// </summary>
	private static bool IsTimePulse(GUIDraw draw) {
		return draw.content == "guiAtlas" && draw.texCoords.x == 0 && draw.texCoords.y < 0.1f;
	}
}
