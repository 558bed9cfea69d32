// The start, a host example standing in for the engine's editor and scene file: builds the game's
// scene in code, as the engine would load it, with blank placeholder assets.
using UnityEngine;
using UnityEngine.UI;

public class GameScene {
	public GameObject camera;
	public GameObject controller;
	public GameObject cannon;
	public LevelLogic levelLogic;
	public GUIScript gui;
	public InputControl inputControl;
	public FireScript fireScript;
	public Transform shell;
	
	public static GameScene Build() {
		GameScene scene = new GameScene();
		// Unity's Screen.width and Screen.height are read-only, but this host assigns them to fix
		// a 2048 by 1536 screen.
		Screen.width = 2048;
		Screen.height = 1536;
		
		scene.camera = new GameObject("Main Camera");
		scene.camera.tag = "MainCamera";
		scene.camera.transform.position = new Vector3(0, 3, -8);
		scene.camera.AddComponent<Camera>();
		scene.camera.AddComponent<CameraScript>();
		scene.camera.AddComponent<ShakeEffect>();
		scene.camera.AddComponent<AudioListener>();
		
		GameObject terrain = new GameObject("Terrain");
		terrain.tag = "Terrain";
		terrain.transform.position = new Vector3(0, -0.5f, 0);
		terrain.AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);
		
		scene.cannon = new GameObject("Cannon");
		scene.cannon.transform.position = new Vector3(0, 1, 0);
		GameObject muzzle = new GameObject("Muzzle");
		muzzle.transform.parent = scene.cannon.transform;
		muzzle.transform.localPosition = new Vector3(0, 0, 2);
		
		scene.shell = BuildShell();
		Transform[] targetPrefabs = new Transform[TargetType.ALL_TYPES.Length];
		for (int i = 0; i < targetPrefabs.Length; i++) {
			GameObject target = new GameObject(TargetType.ALL_TYPES[i]);
			target.tag = "Target";
			target.transform.position = new Vector3(0, 1, 0);
			target.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			target.AddComponent<Renderer>();
			// A prefab here is a scene object taken out of the scene list, so it gets no frames or
			// collisions, whereas Unity keeps prefabs as assets outside any scene.
			Host.Prefab(target);
			targetPrefabs[i] = target.transform;
		}
		
		scene.controller = new GameObject("Controller");
		scene.controller.tag = "Controller";
		scene.controller.AddComponent<AudioSource>();
		scene.levelLogic = scene.controller.AddComponent<LevelLogic>();
		scene.levelLogic.levels = new CannonLevel[] {
			BuildLevel(scene.controller, 1, 60, new int[] { 500, 1000, 1500 }, new float[] { 1, 1, 0 }),
			BuildLevel(scene.controller, 2, 90, new int[] { 1000, 2000, 3000 }, new float[] { 1, 1, 1 }),
			BuildLevel(scene.controller, 3, 120, new int[] { 1500, 3000, 4500 }, new float[] { 0, 1, 2 })
		};
		scene.levelLogic.targetPrefabs = targetPrefabs;
		scene.levelLogic.cannon = scene.cannon.transform;
		scene.gui = scene.controller.AddComponent<GUIScript>();
		scene.inputControl = scene.controller.AddComponent<InputControl>();
		scene.fireScript = scene.controller.AddComponent<FireScript>();
		scene.fireScript.shell = scene.shell;
		scene.fireScript.fireSound = BlankClip("fire");
		scene.cannon.AddComponent<CannonRotate>().cannonController = scene.controller.transform;
		
		SetUpGUI(scene.gui);
		return scene;
	}
	
	private static Transform BuildShell() {
		GameObject shell = new GameObject("Shell");
		BallCollideScript collide = shell.AddComponent<BallCollideScript>();
		collide.dust = BuildEffect("Dust");
		collide.terrainCrater = BuildEffect("Crater");
		collide.terrainCollisionClip = BlankClip("impact");
		shell.AddComponent<Detonator>();
		shell.AddComponent<Rigidbody>().mass = 10;
		shell.AddComponent<Renderer>();
		shell.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
		Host.Prefab(shell);
		return shell.transform;
	}
	
	private static Transform BuildEffect(string name) {
		GameObject effect = new GameObject(name);
		effect.AddComponent<Renderer>();
		Host.Prefab(effect);
		return effect.transform;
	}
	
	private static CannonLevel BuildLevel(GameObject controller, int id, int roundTime, int[] scoringRequirements, float[] weights) {
		GameObject levelObject = new GameObject("Level " + id);
		levelObject.transform.parent = controller.transform;
		CannonLevel level = levelObject.AddComponent<CannonLevel>();
		level.roundTime = roundTime;
		level.scoringRequirements = scoringRequirements;
		level.probalilitiesArray = weights;
		foreach (float weight in weights) {
			level.probabilitiesSum += weight;
		}
		return level;
	}
	
	private static void SetUpGUI(GUIScript gui) {
		gui.guiAtlas = BlankTexture("guiAtlas", 2048, 2048);
		gui.guiAtlas2 = BlankTexture("guiAtlas2", 2048, 2048);
		gui.guiAtlas3 = BlankTexture("guiAtlas3", 2048, 2048);
		gui.menuTexture = BlankTexture("menuTexture", 2048, 1536);
		gui.secondaryMenusBackgroundTexture = BlankTexture("secondaryMenusBackground", 2048, 1536);
		gui.backgroundFillTexture = BlankTexture("fill", 1, 1);
		gui.overSound = BlankClip("over");
		gui.clickSound = BlankClip("click");
		gui.timeRunningLowBeep = BlankClip("beep");
		gui.fontsFolder = "Fonts";
		gui.ingameStatisticsFont = gui.menuLabelsFont = gui.levelOverStatisticsFont = "Statistics";
		gui.levelMenuNumberFont = gui.levelMenuBestScoreFont = "LevelMenu";
		gui.scoreColor = gui.timeColor = gui.menuLabelsColor = gui.statisticsColor = Color.white;
		gui.scorePulseColor = new Color(1, 0.8f, 0);
		gui.timeRunningLowColor = new Color(1, 0.2f, 0.2f);
		gui.statisticsTotalColor = new Color(1, 0.8f, 0);
		gui.levelNumberActiveColor = Color.white;
		gui.levelNumberInactiveColor = new Color(0.5f, 0.5f, 0.5f);
		gui.secondaryMenuBackgroundColor = new Color(0.1f, 0.2f, 0.3f);
		gui.mainMenuBackgroundColor = new Color(0.2f, 0.4f, 0.6f);
		
		gui.Puse = UIButton("Puse", null, delegate { gui.PudeGame(0); });
		gui.Puse.SetActive(false);
		gui.Resum = UIButton("Resum", null, delegate { gui.PudeGame(1); });
		gui.Resum.SetActive(false);
		gui.MainMenuBG = UIImage("MainMenuBG", null);
		gui.SoundSprite = UIButton("Sound", gui.MainMenuBG, gui.SoundOFf).GetComponent<Image>();
		gui.SoundON = new Sprite();
		gui.SoundON.name = "SoundON";
		gui.SoundOF = new Sprite();
		gui.SoundOF.name = "SoundOF";
		gui.LevelMenuBG = UIImage("LevelMenuBG", null);
		UIButton("Back", gui.LevelMenuBG, gui.BackToMainMenu);
		gui.LevelMenuBG.SetActive(false);
		gui.StatsMenuBG = UIImage("StatsMenuBG", null);
		gui.StatsMenuBG.SetActive(false);
	}
	
	private static GameObject UIImage(string name, GameObject parent) {
		GameObject uiObject = new GameObject(name);
		if (parent != null) {
			uiObject.transform.parent = parent.transform;
		}
		uiObject.AddComponent<Image>();
		return uiObject;
	}
	
	private static GameObject UIButton(string name, GameObject parent, System.Action onClick) {
		GameObject button = UIImage(name, parent);
		// This stub's onClick accepts the System.Action passed in; Unity's AddListener takes a
		// UnityAction, and a System.Action variable does not convert to that.
		button.AddComponent<Button>().onClick.AddListener(onClick);
		return button;
	}
	
	private static Texture2D BlankTexture(string name, int width, int height) {
		Texture2D texture = new Texture2D(width, height);
		texture.name = name;
		return texture;
	}
	
	private static AudioClip BlankClip(string name) {
		// Unity's AudioClip has no public constructor, since clips come from assets or
		// AudioClip.Create; this stub's clip is an empty object with only a name.
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}
}
