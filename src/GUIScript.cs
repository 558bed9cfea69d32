using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

//Class that handles the user interface and controls
public class GUIScript : MonoBehaviour
{
    //Sound effects
    public AudioClip overSound;
    public AudioClip clickSound;
    //Display texture for menu's background
    public Texture menuTexture;
    public Texture backgroundFillTexture;
	public Texture secondaryMenusBackgroundTexture;
    //Texture atlas containing the GUI graphics (referencing the atlas directly instead of splitting it helps improving the rendering speed)
    public Texture guiAtlas;
	public Texture guiAtlas2;
	public Texture guiAtlas3;

    public AudioClip timeRunningLowBeep;


    private LevelLogic levelLogic; //Level logic
    private InputControl inputControl; //Input controller for firing cannonballs and moving the cannon
    private FireScript fireScript;

	//Folder within the resources that holds the HUD fonts
    public string fontsFolder;

    //Time that has to remain in a level to show a warning sign
    public int timeRunningLowThreshold = 10;

    //States if the score is in-animation
    private bool scoreIsEnlarged;

    //Alpha value of the low time pulse (negative while time is not running low)
    private float pulseAlpha;

    //Helper variable for blending colors over several frames
    private int blendingFrame;

    //Score to display (displayed score may be != score to achieve animations)
    private int displayScore;

    //States if the game was reset (to determine if the reset message has to be displayed)
    bool gameWasReset;

    //Remembers for how long the main menu is displayed
    private float menuDisplayTime;

    //Ingame HUD style settings
    public Color scoreColor;
    public Color scorePulseColor;
    public Color timeColor;

    public Color menuLabelsColor;

    //Color if timeRunningLowThreshold is reached
    public Color timeRunningLowColor;

    public Color statisticsColor;
    public Color statisticsTotalColor;

    //Properties for the level selection menu
    public Color levelNumberActiveColor;
    public Color levelNumberInactiveColor;

    public Color secondaryMenuBackgroundColor;
    public Color mainMenuBackgroundColor;

    //Font names for the HUD
    public string ingameStatisticsFont;
    public string menuLabelsFont;
    public string levelOverStatisticsFont;
    public string levelMenuNumberFont;
    public string levelMenuBestScoreFont;


    public int ingameTimeFontSize = 100;
    public int menuLabelsFontSize = 100;
    public int ingameScoreFontSize = 75;
    public int ingameScoreEnlargedFontSize = 85;
    public int levelOverStatisticsFontSize = 120;
    public int levelOverTotalFontSize = 140;
    public int levelMenuNumberFontSize = 270;
    public int levelMenuNumberInactiveFontSize = 230;
    public int levelMenuBestScoreFontSize = 54;

    //Private GUI styles to hold the settings for the HUD text rendering
    private GUIStyle timeStyle;
    private GUIStyle menuLabelsStyle;
    private GUIStyle scoreStyle;
    private GUIStyle statisticsStyle;
    private GUIStyle statisticsTotalStyle;
    private GUIStyle levelNumberStyle;
    private GUIStyle levelBestStyle;
    private GUIStyle levelNumberInactiveStyle;

    //Used while scaling the GUI as a text style holds a variety of fonts for different font sizes
    private Font scoreFont;
    private Font scoreFontEnlarged;

    //Screen positioning rects
    Rect timeRect = new Rect(183, 96, 331, 122);
    Rect scoreRect = new Rect(84, 282, 239, 86);
    private Rect summaryScoreRect = new Rect(660, 147, 350, 128);
    private Rect summaryAccuracyRect = new Rect(660, 355, 350, 128);
    private Rect summaryTotalScoreRect = new Rect(660, 648, 350, 120);

    //The resolution based on which the graphics were rendered (device's resolution may diverge from this, though)
    private float _intendedScreenWidth = 2048f;
    private float _intendedScreenHeight = 1536f;

    //Instances of the texture atlases the _intendedScreen* texture was split into
    private UIAtlas controlsAtlas;
    private UIAtlas controlsAtlas2;
	private UIAtlas controlsAtlas3;
	private UIAtlas menuBackgroundAtlas;
	private UIAtlas secondaryMenusBackgroundAtlas;

    //Holder textures
    private UIGraphic levelClosedGraphic;
    private UIGraphic levelOpenGraphic;
    private UIGraphic[] medalGraphics;
	private UIGraphic secondaryMenusBackground;
    private UIGraphic gameSummaryHolder;
    private UIGraphic nextLevelButton;
    private UIGraphic highscoreGraphic;
    private UIGraphic levelFailedGraphic;
    private RotatableUIGraphic[] medalGraphicsOver;
    private UIGraphic replayButton;
    private UIGraphic toMenuButton;

	//MainMenu elements
	private UIGraphic menuTextureGraphic;
	private UIGraphic menuLeftStripeGraphic;
	private UIGraphic menuRightStripeGraphic;
	private UIGraphic menuStartButton;
	private UIGraphic menuStatsButton;
	private UIGraphic menuOptionsButton;

	//Secondary menus elements
	private UIGraphic resetProgressButton;

    //Holder and buttons for in-game navigation controls
    private UIGraphic moveLeftSlightButton;
    private UIGraphic moveLeftButton;
    private UIGraphic moveRightSlightButton;
    private UIGraphic moveRightButton;
    private UIGraphic moveUpButton;
    private UIGraphic moveDownButton;
    private UIGraphic upDownHolder;

    //Controls to fire cannonballs
    private UIGraphic fireButton;
    private CroppedUIGraphic fireScale;
    private UIGraphic fireHolder;

    //Buttons to display the statistics and to pause the game while in-game
    private RotatableUIGraphic rechargeTexture;
    private RotatableUIGraphic rechargeTextureEnd;
    private UIGraphic pauseButton;

    //Ingame controls
    private UIGraphic ingameStatisticsHolder;
    private UIGraphic timePulseGraphic;

    //Adjustment constant to ensure compatibility regarding multiple resolutions
    private float screenScale;
    private float screenScaleVertical;

    //Measurement constants to scale the recharging texture composited elements
    private float rechargeIterationAngle = 11.0f;

    //Alpha value to overlay ingame widgets
    private float rechargeOverlayAlpha = 0.3f;

    //The time point on which the results screen had been initialized
    private float summaryStartTime;

    //Max. static font to be used (bounding font size will be chosen if extremer values are used, static fonts max. resolution is 300)
    public static int MIN_STATIC_FONT_SIZE = 10;
    public static int MAX_STATIC_FONT_SIZE = 300;
    public static int STATIC_FONT_SIZE_STEP = 10;

    //Property to access the score point location on the device's display
    public Vector2 ScorePoint
    {
        get
        {
            return scorePoint;
        }
    }

    //Screen position point of the score
    private Vector2 scorePoint;

    //Variables used to display debugging information in-game
    private String debug;
    public bool showDebuggingInformation;
    public float[] testValues;

    //Adjusts fonts and reinitializes the graphic widgets
    void Start()
    {
        
        // Sound starts at 0, so this first toggle switches audio on and shows the ON sprite.
        SoundOFf();
        levelLogic = GetComponent<LevelLogic>();
        inputControl = GetComponent<InputControl>();
        fireScript = GetComponent<FireScript>();

        timeStyle = new GUIStyle();
        menuLabelsStyle = new GUIStyle();
        scoreStyle = new GUIStyle();
        statisticsStyle = new GUIStyle();
        statisticsTotalStyle = new GUIStyle();
        levelNumberStyle = new GUIStyle();
        levelNumberInactiveStyle = new GUIStyle();
        levelBestStyle = new GUIStyle();

        timeStyle.normal.textColor = timeColor;
        menuLabelsStyle.normal.textColor = menuLabelsColor;
        scoreStyle.normal.textColor = scoreColor;
        scoreStyle.alignment = menuLabelsStyle.alignment = timeStyle.alignment = TextAnchor.MiddleCenter;
        statisticsStyle.alignment = TextAnchor.MiddleRight;
        statisticsTotalStyle.alignment = TextAnchor.MiddleRight;
        levelNumberStyle.alignment = levelNumberInactiveStyle.alignment = TextAnchor.MiddleCenter;
        levelBestStyle.alignment = TextAnchor.MiddleLeft;
        scoreStyle.clipping = statisticsTotalStyle.clipping = statisticsStyle.clipping = menuLabelsStyle.clipping = timeStyle.clipping = levelBestStyle.clipping = TextClipping.Overflow;
        statisticsStyle.normal.textColor = statisticsColor;
        statisticsTotalStyle.normal.textColor = statisticsTotalColor;
        levelNumberStyle.normal.textColor = levelBestStyle.normal.textColor = levelNumberActiveColor;
        levelNumberInactiveStyle.normal.textColor = levelNumberInactiveColor;

        controlsAtlas = new UIAtlas(guiAtlas, (int)_intendedScreenWidth, (int)_intendedScreenHeight);
        controlsAtlas2 = new UIAtlas(guiAtlas2, (int)_intendedScreenWidth, (int)_intendedScreenHeight);
		controlsAtlas3 = new UIAtlas(guiAtlas3, (int)_intendedScreenWidth, (int)_intendedScreenHeight);
		menuBackgroundAtlas = new UIAtlas(menuTexture, (int)_intendedScreenWidth, (int)_intendedScreenHeight);
		secondaryMenusBackgroundAtlas = new UIAtlas(secondaryMenusBackgroundTexture, (int)_intendedScreenWidth, (int)_intendedScreenHeight);

        // The graphics must exist before ResizingAdjustments, because FontAdjustments reads their
        // TextureScale.
        InitGraphics();
        ResizingAdjustments();


    }

	
    //Loads the correct fonts, sets the correct sizings for the HUD and in-game controls as they need to fit well. They should be scaled according to the screen resolution and at the same time provide the highest quality possible.
    //Makes heavy use of scalings (Static font sizes: multiple font sizes * HUD scaling unless scoreFonts are used in-game)
    private void FontAdjustments()
    {
        float statisticsHolderScale = ingameStatisticsHolder.TextureScale;
        int timeFontSize = (int)(ingameTimeFontSize * statisticsHolderScale);
        int scoreFontSize = (int)(ingameScoreFontSize * statisticsHolderScale);
        int scoreFontSizeEnlarged = (int)(ingameScoreEnlargedFontSize * statisticsHolderScale);
        float summaryHolderScale = gameSummaryHolder.TextureScale;
        int statisticsFontSize = (int)(levelOverStatisticsFontSize * summaryHolderScale);
        int statisticsTotalFontSize = (int)(levelOverTotalFontSize * summaryHolderScale);
        float scrollableScreenHolderScale = secondaryMenusBackground.TextureScale;
        int levelNumberFontSize = (int)(levelMenuNumberFontSize * scrollableScreenHolderScale);
        int levelNumberInactiveFontSize = (int)(levelMenuNumberInactiveFontSize * scrollableScreenHolderScale);
        int levelBestFontSize = (int)(levelMenuBestScoreFontSize * scrollableScreenHolderScale);
        int menuLabelsFontSize = (int)(this.menuLabelsFontSize * screenScale);
        string fontDisplayName = null;
        debug = "Resolution: " + Screen.width + "x" + Screen.height;
        timeStyle.font = ChooseFont(ingameStatisticsFont, timeFontSize, ref fontDisplayName);
        debug += "\nTime font: " + fontDisplayName;

        statisticsStyle.font = ChooseFont(levelOverStatisticsFont, statisticsFontSize, ref fontDisplayName);
        debug += "\nLevel over score/bonus font: " + fontDisplayName;

        statisticsTotalStyle.font = ChooseFont(levelOverStatisticsFont, statisticsTotalFontSize, ref fontDisplayName);
        debug += "\nLevel over total score font: " + fontDisplayName;

        levelNumberStyle.font = ChooseFont(levelMenuNumberFont, levelNumberFontSize, ref fontDisplayName);
        debug += "\nOpen level number font: " + fontDisplayName;

        levelNumberInactiveStyle.font = ChooseFont(levelMenuNumberFont, levelNumberInactiveFontSize, ref fontDisplayName);
        debug += "\nClosed level number font: " + fontDisplayName;

        levelBestStyle.font = ChooseFont(levelMenuBestScoreFont, levelBestFontSize, ref fontDisplayName);
        debug += "\nBest level score font: " + fontDisplayName;

        scoreFont = ChooseFont(ingameStatisticsFont, scoreFontSize, ref fontDisplayName);
        debug += "\nIn-game score font: " + fontDisplayName;
        scoreFontEnlarged = ChooseFont(ingameStatisticsFont, scoreFontSizeEnlarged, ref fontDisplayName);
        debug += "\nIn-game time font: " + fontDisplayName;
        menuLabelsStyle.font = ChooseFont(menuLabelsFont, menuLabelsFontSize, ref fontDisplayName);

        debug += "\nIn-game time enlarged font: " + fontDisplayName;
        UpdateScoreFontEnlargement();
    }


    //Selects the right score font when the normal score and the enlarged score elements are displayed ingame
    private void UpdateScoreFontEnlargement()
    {
        scoreStyle.font = scoreIsEnlarged ? scoreFontEnlarged : scoreFont;
    }

    //Apply correct screen scaling according to the device's resolution. Background texture will always be scaled to native screenresolution if it exceeds the bounds--
    private void ResizingAdjustments()
    {
        // Scale is screen size over the 2048x1536 design size. For example, 1024 wide gives 0.5
        // horizontal.
        screenScale = Screen.width / _intendedScreenWidth;
        screenScaleVertical = Screen.height / _intendedScreenHeight;
        FontAdjustments();
        // The horizontal limit is recomputed on each resize, leaving 200 intended pixels of margin
        // scaled to the screen.
        menuTextureGraphic.Constraints.HorizontalSize = menuTextureGraphic.ScreenWidth - 200f * screenScale;

        float scale = ingameStatisticsHolder.ScreenScale;
        // The score point is the score label's center in screen pixels, using the HUD holder's
        // scale, for other scripts to target.
        scorePoint = new Vector2(scoreRect.center.x * scale, scoreRect.center.y * scale);
    }

    //Builds up all holders as well as the graphics within the holders
    void InitGraphics()
    {

		// Menu graphics
		var menuTexturesDictionary = new Dictionary<string, UITexture>();
		menuTexturesDictionary.Add("normal", new UIAtlasTexture(menuBackgroundAtlas, 100, 0, 1848, 1536));
		
		menuTextureGraphic = new UIGraphic(menuTexturesDictionary);
		menuTextureGraphic.Align = new GraphicAlign(AlignPattern.MiddleCenter);
		var menuTextureConstraints = new GraphicConstraints();
		menuTextureConstraints.constraintRule = ConstraintRule.TakeMin;
		menuTextureConstraints.HorizontalSize = menuTextureGraphic.ScreenWidth;
		menuTextureConstraints.VerticalSize = menuTextureGraphic.ScreenHeight;
		menuTextureGraphic.Constraints = menuTextureConstraints;
		
		menuTexturesDictionary = new Dictionary<string, UITexture>();
		menuTexturesDictionary.Add("normal", new UIAtlasTexture(menuBackgroundAtlas, 0, 0, 100, 1536));
		
		menuLeftStripeGraphic = new UIGraphic(menuTexturesDictionary);
		menuLeftStripeGraphic.Align = new GraphicAlign(AlignPattern.TopLeft);


		menuTexturesDictionary = new Dictionary<string, UITexture>();
		menuTexturesDictionary.Add("normal", new UIAtlasTexture(menuBackgroundAtlas, 1948, 0, 100, 1536));
		menuRightStripeGraphic = new UIGraphic(menuTexturesDictionary);
		menuRightStripeGraphic.Align = new GraphicAlign(AlignPattern.TopRight);
		
		var mainMenuStripeWidgetsConstraints = new GraphicConstraints();
		mainMenuStripeWidgetsConstraints.VerticalSize = menuTextureGraphic.ScreenHeight;
		menuLeftStripeGraphic.Constraints = mainMenuStripeWidgetsConstraints;
		menuRightStripeGraphic.Constraints = mainMenuStripeWidgetsConstraints;


		//Main menu items

		menuTexturesDictionary = new Dictionary<string, UITexture>();
		menuTexturesDictionary.Add("normal", new UIAtlasTexture(controlsAtlas3, 0, 0, 1350, 554));
		menuTexturesDictionary.Add("on", new UIAtlasTexture(controlsAtlas3, 0, 554, 1350, 554));
		
		menuStartButton = new UIGraphic(menuTexturesDictionary);
		menuStartButton.Align = new GraphicAlign(AlignPattern.TopCenter);
		
		var startButtonConstraints = new GraphicConstraints();
		startButtonConstraints.constraintRule = ConstraintRule.TakeMin;
		menuStartButton.Constraints = startButtonConstraints;


		menuTexturesDictionary = new Dictionary<string, UITexture>();
		menuTexturesDictionary.Add("normal", new UIAtlasTexture(controlsAtlas3, 0, 1226, 520, 301));
		menuTexturesDictionary.Add("on", new UIAtlasTexture(controlsAtlas3, 0, 1527, 520, 301));
		
		menuStatsButton = new UIGraphic(menuTexturesDictionary);
		menuStatsButton.Align = new GraphicAlign(AlignPattern.BottomLeft);
		
		var mainMenuButtonsConstraints = new GraphicConstraints();
		mainMenuButtonsConstraints.constraintRule = ConstraintRule.TakeMin;
		menuStatsButton.Constraints = mainMenuButtonsConstraints;


		menuTexturesDictionary = new Dictionary<string, UITexture>();
		menuTexturesDictionary.Add("normal", new UIAtlasTexture(controlsAtlas3, 520, 1226, 607, 301));
		menuTexturesDictionary.Add("on", new UIAtlasTexture(controlsAtlas3, 520, 1527, 607, 301));
		
		menuOptionsButton = new UIGraphic(menuTexturesDictionary);
		menuOptionsButton.Align = new GraphicAlign(AlignPattern.BottomRight);
		
		mainMenuButtonsConstraints = new GraphicConstraints();
		mainMenuButtonsConstraints.constraintRule = ConstraintRule.TakeMin;
		menuOptionsButton.Constraints = mainMenuButtonsConstraints;

		//Secondary menus
		menuTexturesDictionary = new Dictionary<string, UITexture>();
		menuTexturesDictionary.Add("normal", new UIAtlasTexture(controlsAtlas, 768, 1682, 264, 316));
		menuTexturesDictionary.Add("on", new UIAtlasTexture(controlsAtlas, 1032, 1682, 264, 316));
		
		resetProgressButton = new UIGraphic(menuTexturesDictionary);
		resetProgressButton.Align = new GraphicAlign(AlignPattern.MiddleCenter, 0, 30);
		
		menuTexturesDictionary = new Dictionary<string, UITexture>();
		menuTexturesDictionary.Add("normal", new UIAtlasTexture(secondaryMenusBackgroundAtlas, 0, 0, 2048, 1536));
		
		secondaryMenusBackground = new UIGraphic(menuTexturesDictionary);
		secondaryMenusBackground.Align = new GraphicAlign(AlignPattern.MiddleCenter);
		
		menuTextureConstraints = new GraphicConstraints();
		menuTextureConstraints.constraintRule = ConstraintRule.TakeMin;
		menuTextureConstraints.HorizontalSize = menuTextureGraphic.ScreenWidth;
		menuTextureConstraints.VerticalSize = menuTextureGraphic.ScreenHeight;
		secondaryMenusBackground.Constraints = menuTextureConstraints;



        // Level selection
        
        Rect levelNumberRect = new Rect(38, 30, 233, 182);
        Rect medalLabelRect = new Rect(41, 190, 154, 38);
        Rect medalScoreRect = new Rect(41, 243, 154, 38);
        Dictionary<string, UITexture> textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 787, 1056, 334, 320));
        levelOpenGraphic = new UIGraphic(textures);
        levelOpenGraphic.AddText("levelNumber", levelNumberStyle, levelNumberRect);
        levelOpenGraphic.AddText("bestLabel", levelBestStyle, medalLabelRect);
        levelOpenGraphic.AddText("bestScore", levelBestStyle, medalScoreRect);
        levelOpenGraphic.Align = new GraphicAlign(AlignPattern.TopLeft);
        levelOpenGraphic.AllowVariations();
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 1121, 1056, 334, 320));
        levelClosedGraphic = new UIGraphic(textures);
        levelClosedGraphic.AddText("levelNumber", levelNumberInactiveStyle, levelNumberRect);
        levelClosedGraphic.Align = new GraphicAlign(AlignPattern.TopLeft);
        levelClosedGraphic.AllowVariations();
        // Indexed by medal minus 1, so the array length must cover the highest medal value.
        medalGraphics = new UIGraphic[CannonLevel.ACHIEVEMENT_GRADATIONS];
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 1616, 1056, 160, 160));
        medalGraphics[0] = new UIGraphic(textures);
        medalGraphics[0].Align = new GraphicAlign(AlignPattern.TopLeft);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 1455, 1216, 160, 160));
        medalGraphics[1] = new UIGraphic(textures);
        medalGraphics[1].Align = new GraphicAlign(AlignPattern.TopLeft);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 1455, 1056, 160, 160));
        medalGraphics[2] = new UIGraphic(textures);
        medalGraphics[2].Align = new GraphicAlign(AlignPattern.TopLeft);
        
        // Level summary screen
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas2, 0, 0, 1683, 964));
        gameSummaryHolder = new UIGraphic(textures);
        gameSummaryHolder.Align = new GraphicAlign(AlignPattern.MiddleCenter, 0, -100);
        gameSummaryHolder.AddText("score", statisticsStyle, summaryScoreRect);
        gameSummaryHolder.AddText("accuracyBonus", statisticsStyle, summaryAccuracyRect);
        gameSummaryHolder.AddText("totalScore", statisticsTotalStyle, summaryTotalScoreRect);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas2, 0, 964, 646, 247));
        textures.Add("on", new UIAtlasTexture(controlsAtlas2, 0, 1211, 646, 246));
        nextLevelButton = new UIGraphic(textures);
        nextLevelButton.Align = new GraphicAlign(AlignPattern.TopLeft);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas2, 0, 1457, 556, 247));
        textures.Add("on", new UIAtlasTexture(controlsAtlas2, 0, 1704, 556, 247));
        replayButton = new UIGraphic(textures);
        replayButton.Align = new GraphicAlign(AlignPattern.TopLeft);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas2, 566, 1676, 566, 247));
        textures.Add("on", new UIAtlasTexture(controlsAtlas2, 1132, 1676, 566, 247));
        toMenuButton = new UIGraphic(textures);
        toMenuButton.Align = new GraphicAlign(AlignPattern.TopLeft);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas2, 654, 964, 701, 712));
        highscoreGraphic = new UIGraphic(textures);
        highscoreGraphic.Align = new GraphicAlign(AlignPattern.TopLeft);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas2, 1368, 964, 680, 413));
        levelFailedGraphic = new UIGraphic(textures);
        levelFailedGraphic.Align = new GraphicAlign(AlignPattern.TopLeft);
        // Four entries: index 0 is the failed state, plus one per medal grade, matching GetMedal's
        // range.
        medalGraphicsOver = new RotatableUIGraphic[4];
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 1628, 1402, 280, 280));
        medalGraphicsOver[0] = new RotatableUIGraphic(textures);
        medalGraphicsOver[0].Align = new GraphicAlign(AlignPattern.TopLeft);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 1067, 1402, 280, 280));
        medalGraphicsOver[1] = new RotatableUIGraphic(textures);
        medalGraphicsOver[1].Align = new GraphicAlign(AlignPattern.TopLeft);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 1348, 1402, 280, 280));
        medalGraphicsOver[2] = new RotatableUIGraphic(textures);
        medalGraphicsOver[2].Align = new GraphicAlign(AlignPattern.TopLeft);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 787, 1402, 280, 280));
        medalGraphicsOver[3] = new RotatableUIGraphic(textures);
        medalGraphicsOver[3].Align = new GraphicAlign(AlignPattern.TopLeft);

        // Level HUD
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 0, 560, 1492 / 2, 464));
        ingameStatisticsHolder = new UIGraphic(textures);
        ingameStatisticsHolder.Align = new GraphicAlign(AlignPattern.TopLeft);
        ingameStatisticsHolder.AddText("score", scoreStyle, scoreRect);
        ingameStatisticsHolder.AddText("time", timeStyle, timeRect);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 0, 1422, 1492 / 2, 464));
        timePulseGraphic = new UIGraphic(textures);
        timePulseGraphic.Align = new GraphicAlign(AlignPattern.TopLeft);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 768, 560, 816 / 2, 572 / 2));
        upDownHolder = new UIGraphic(textures);
        upDownHolder.Align = new GraphicAlign(AlignPattern.BottomLeft, 0, -280);
        float buttonOffsetX = 10;
        float buttonOffsetY = 10;
        float buttonSize = 270;
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 0, 0, 560 / 2, 560 / 2));
        textures.Add("on", new UIAtlasTexture(controlsAtlas, 0, 280, 560 / 2, 560 / 2));
        moveLeftSlightButton = new UIGraphic(textures);
        moveLeftSlightButton.Align = new GraphicAlign(AlignPattern.BottomLeft, buttonSize + buttonOffsetX, -buttonOffsetY);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 1120/2, 0, 560 / 2, 560 / 2));
        textures.Add("on", new UIAtlasTexture(controlsAtlas, 1120/2, 280, 560 / 2, 560 / 2));
        moveLeftButton = new UIGraphic(textures);
        moveLeftButton.Align = new GraphicAlign(AlignPattern.BottomLeft, buttonOffsetX, -buttonOffsetY);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 560/2, 0, 560 / 2, 560 / 2));
        textures.Add("on", new UIAtlasTexture(controlsAtlas, 560/2, 280, 560 / 2, 560 / 2));
        moveRightSlightButton = new UIGraphic(textures);
        moveRightSlightButton.Align = new GraphicAlign(AlignPattern.BottomRight, -buttonSize - buttonOffsetX, -buttonOffsetY);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 1680/2, 0, 560 / 2, 560 / 2));
        textures.Add("on", new UIAtlasTexture(controlsAtlas, 1680/2, 280, 560 / 2, 560 / 2));
        moveRightButton = new UIGraphic(textures);
        moveRightButton.Align = new GraphicAlign(AlignPattern.BottomRight, -buttonOffsetX, -buttonOffsetY);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 0, 1090, 328 / 2, 312 / 2));
        textures.Add("on", new UIAtlasTexture(controlsAtlas, 328 / 2, 1090, 328 / 2, 312 / 2));
        moveUpButton = new UIGraphic(textures);
        moveUpButton.Align = new GraphicAlign(AlignPattern.BottomLeft, 364/2, -860/2);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 0, 1246, 328 / 2, 312 / 2));
        textures.Add("on", new UIAtlasTexture(controlsAtlas, 328/2, 1246, 328 / 2, 312 / 2));
        moveDownButton = new UIGraphic(textures);
        moveDownButton.Align = new GraphicAlign(AlignPattern.BottomLeft, 184, -268);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 656/2, 1056, 360/2, 360/2));
        textures.Add("on", new UIAtlasTexture(controlsAtlas, 656/2, 1246, 360/2, 360/2));
        pauseButton = new UIGraphic(textures);
        pauseButton.Align = new GraphicAlign(AlignPattern.TopRight, -buttonOffsetX, buttonOffsetY);
        pauseButton.AllowVariations();
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 2240/2, 0, 560 / 2, 560 / 2));
        textures.Add("on", new UIAtlasTexture(controlsAtlas, 2240/2, 280, 560 / 2, 560 / 2));
        fireButton = new UIGraphic(textures);
        fireButton.Align = new GraphicAlign(AlignPattern.BottomRight, -27, -341);
        // The fire button keeps its Down state while held, so firing can charge and then report
        // Released separately.
        fireButton.SetInstantRelease(false);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 2800/2, 0, 860 / 2, 1858 / 2));
        fireHolder = new UIGraphic(textures);
        fireHolder.Align = new GraphicAlign(AlignPattern.BottomRight, 0, -300);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 3660 / 2, 0, 22, 1858 / 2));
        fireScale = new CroppedUIGraphic(textures);
        fireScale.Align = new GraphicAlign(AlignPattern.BottomRight, -399, -300);
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 1014/2, 1056, 560 / 2, 560 / 2));
        rechargeTexture = new RotatableUIGraphic(textures);
        // Shares the fire button's align object, so the recharge wedges follow any offset change
        // on the fire button.
        rechargeTexture.Align = fireButton.Align;
        textures = new Dictionary<string, UITexture>();
        textures.Add("normal", new UIAtlasTexture(controlsAtlas, 1536 / 2, 1056, 560 / 2, 560 / 2));
        rechargeTextureEnd = new RotatableUIGraphic(textures);
        rechargeTextureEnd.Align = new GraphicAlign(AlignPattern.BottomRight, -19, -346);
        
    }

    void Update()
    {
        // Sizing is re-applied every frame only in the editor, where the game view can be resized.
        // On devices it runs once in Start.
        if (Application.isEditor)
        {
            ResizingAdjustments();
        }
    }

    //Displays the movement buttons that can be used in-game
    private void DrawCannonNavigation(bool active)
    {
        // Movement is cleared every GUI pass. A direction stays active only while its button
        // reports Down in the current pass, and a paused or inactive state leaves the cannon
        // still.
        inputControl.ResetMovement();
        upDownHolder.DrawTexture();
        if (active)
        {
            if (moveLeftSlightButton.DrawButton().Down)
            {
                inputControl.LeftSlowCallback();
                
            }
            if (moveLeftButton.DrawButton().Down)
            {
                inputControl.LeftFastCallback();
            }
            if (moveRightSlightButton.DrawButton().Down)
            {
                inputControl.RightSlowCallback();
            }
            if (moveRightButton.DrawButton().Down)
            {
                inputControl.RightFastCallback();
            }
            if (moveUpButton.DrawButton().Down)
            {
                inputControl.UpCallback();
            }
            if (moveDownButton.DrawButton().Down)
            {
                inputControl.DownCallback();
            }
        }
        else
        {
            moveLeftSlightButton.DrawTexture();
            moveLeftButton.DrawTexture();
            moveRightSlightButton.DrawTexture();
            moveRightButton.DrawTexture();
            moveUpButton.DrawTexture();
            moveDownButton.DrawTexture();
        }

    }

    //Displays the buttons to fire a cannonball. When the fireState < 1 a recharging animation will be played until it is fully recharged.
    private void DrawFireControls(bool active)
    {
        fireHolder.DrawTexture();
        // The scale graphic is cropped to the current force fraction taken from the input
        // controller.
        fireScale.CropFactor = inputControl.GetForceScale();
        fireScale.DrawTexture();
        float fireState = fireScript.GetRechargeState();
        // The cannon counts as ready only at a recharge state of exactly 1 or more. Anything below
        // 1 shows the recharge overlay and blocks input.
        bool isRecharge = fireState < 1.0f;
        if (!isRecharge)
        {
            if (active)
            {
                var fireResult = fireButton.DrawButton();
                if (fireResult.Down)
                {
                    inputControl.FireCallback();
                }
                else if (fireResult.Released)
                {
                    inputControl.FireReleased();
                }
            }
            else
            {
                fireButton.DrawTexture();
            }
        }
        else
        {
            fireButton.DrawButton("on");

            // Resets the angle every frame, because the loop below keeps decrementing the same
            // instance. Without this reset the overlay would keep rotating from the previous
            // frame's value.
            rechargeTexture.Angle = 360f;
            int numIterations = (int)(360.0f / rechargeIterationAngle);
            // The number of wedges drawn is the missing fraction of a full circle. With 11 degrees
            // per step, 360/11 truncates to 32. At fireState 0.25 this gives (int)(0.75*32) = 24
            // wedges, about 264 degrees of overlay.
            numIterations = (int)((1.0f - fireState) * numIterations);
            for (int i = 0; i < numIterations; i++)
            {
                rechargeTexture.Angle -= rechargeIterationAngle;
                rechargeTexture.DrawTexture();
            }
            // Only the angle of the end piece is set here. It is never drawn in this method, so
            // changing it has no visible effect unless it is drawn elsewhere.
            rechargeTextureEnd.Angle = rechargeTexture.Angle - rechargeIterationAngle;

            Color oldColor = GUI.color;
            GUI.color = new Color(1, 1, 1, 1f - rechargeOverlayAlpha);
            fireButton.DrawState("on");
            GUI.color = oldColor;
        }
    }
	public GameObject Puse;
	public GameObject Resum;

	public void PudeGame (int action)
	{
		if (action == 0)
		{
			// Both branches skip the next release so the same touch that toggled the pause is not
			// handled again by the pause button.
			pauseButton.SkipNextRelease ( );
			levelLogic.State = GameState.Paused;
			Puse.SetActive (false);
			Resum.SetActive (true);
		}
		else
		{
			pauseButton.Variation = 0;
			pauseButton.SkipNextRelease ( );
			levelLogic.State = GameState.InProgress;

			Puse.SetActive (true);
			Resum.SetActive (false);
		}
	}

    //As there are multiple game states in which ingame controls should be displayed in different active-states this method handles displaying and functionality
	public void DrawIngameControls(bool active)
    {
        DrawCannonNavigation(active);
        DisplayIngameStatistics(active);
        DrawFireControls(active);
    }


    //Used on the ending menu to go back to the main menu
	public void BackToMainMenu()
    {
        levelLogic.State = GameState.MainMenu;
    }

	public GameObject MainMenuBG;
	public GameObject LevelMenuBG;
	public GameObject StatsMenuBG;

	public Sprite SoundON;
	public Sprite SoundOF;
	public UnityEngine.UI.Image SoundSprite;
	int Sound;

	public void SoundOFf()
	{
		// Toggles the sound between 0 (muted) and 1 (full volume), using the global listener
		// volume.
		if (Sound == 1) 
		{
			AudioListener.volume = 0f;
			SoundSprite.sprite = SoundOF;
			Sound = 0;
		}
		else
		{
			AudioListener.volume = 1;
			Sound = 1;
			SoundSprite.sprite  = SoundON;
		}
	}

    //Displays the screen according to the current game state. Managed as a state machine
	void OnGUI()
    {
        // The menu background objects are toggled every GUI pass to match the current state. Some
        // states leave objects active that were set by earlier states.
        switch (levelLogic.State)
        {
            case GameState.MainMenu:
				DisplayMainMenu ();
				MainMenuBG.SetActive (true);
				StatsMenuBG.SetActive (false);
				LevelMenuBG.SetActive (false);
                break;

            case GameState.LevelSelection:
				DisplayLevelsMenu ();
				MainMenuBG.SetActive (false);
				LevelMenuBG.SetActive (true);
                break;

            case GameState.StatsMenu:
				DisplayStatsMenu();
				StatsMenuBG.SetActive (true);
                break;

            case GameState.OptionsMenu:
                DisplayOptionsMenu();
				StatsMenuBG.SetActive (true);
                break;

            case GameState.InProgress:
				Puse.SetActive( true);
                DrawIngameControls(true);
				LevelMenuBG.SetActive (false);
                break;

            case GameState.Paused:
                DrawIngameControls(false);
                DisplayGameInactiveEffect();
                DisplayPauseMenu();
                break;

            case GameState.GameOver:
                DrawIngameControls(false);
                DisplayGameInactiveEffect();
                DisplayLevelOverMenu();
                break;
        }

        //Debugging information
        if (debug != null && showDebuggingInformation)
        {
            Color oldColor = GUI.color;
            GUI.color = new Color(1, 1, 1, 1);
            GUI.Label(new Rect(Screen.width * 0.2f, Screen.height * 0.38f, Screen.width, Screen.height), debug);
            GUI.color = oldColor;
        }
    }

    //Resets the score display and the menu animation
    public void ResetAll()
    {
        UpdateScore();
        menuDisplayTime = 0f;
        summaryStartTime = 0f;
        scoreIsEnlarged = false;
		UpdateScoreFontEnlargement();
        // Stops all iTween tweens on every object, including the score blend and the time pulse.
        iTween.Stop();
    }

    //Sets the score to be displayed and establishes the animation 
    public void UpdateScore()
    {
        displayScore = levelLogic.GetStatistics().GetScore();
        blendingFrame = 0;
        Vector3 scorePulse = new Vector3(scorePulseColor.r, scorePulseColor.g, scorePulseColor.b);
        Vector3 scoreFinal = new Vector3(scoreColor.r, scoreColor.g, scoreColor.b);
        // The colour is tweened as a Vector3 because the alpha is not animated. The callback
        // rebuilds the Color with alpha 1, so any alpha set on scoreColor is lost while the tween
        // runs.
        iTween.ValueTo(gameObject, iTween.Hash("from", scorePulse, "to", scoreFinal, "time", 1.5f, "onUpdate", "SetScoreBlendingColor", "easeType", "easeOutQuad"));
        scoreIsEnlarged = true;
        UpdateScoreFontEnlargement();
    }

    //Called by the tween animation to pulse the score on hits
    void SetScoreBlendingColor(Vector3 value)
    {
        scoreStyle.normal.textColor = new Color(value.x, value.y, value.z);
        // The enlarged font is kept for the first five tween callbacks (frames 0 to 4) and then
        // dropped. This gives a short size "pop" on each score change while the colour keeps
        // fading over the full 1.5 s.
        if (blendingFrame == 4)
        {
            scoreIsEnlarged = false;
            UpdateScoreFontEnlargement();
        }
        blendingFrame++;
    }

    //Displays the statistics in the HUD (score and time left)
    private void DisplayIngameStatistics(bool active)
    {
        int remainingTime = levelLogic.GetRemainingTime();
        ingameStatisticsHolder.SetText("score", displayScore.ToString());
        ingameStatisticsHolder.SetText("time", GetTimeString(remainingTime));
        ingameStatisticsHolder.DrawTexture();
        if (remainingTime <= timeRunningLowThreshold)
        {
            // A negative pulseAlpha marks that no pulse tween is running. It is set to 0 as the
            // tween starts, so later GUI passes do not start the ping-pong tween again.
            if (pulseAlpha < 0)
            {
                iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f, "onupdate", "SetPulseAlpha", "easeType", "easeInOutQuad", "loopType", "pingPong", "oncomplete", "PulseCycleComplete"));
                pulseAlpha = 0;
            }
            Color oldColor = GUI.color;
            GUI.color = new Color(1, 1, 1, pulseAlpha);
            timePulseGraphic.DrawTexture();
            GUI.color = oldColor;
        }
        else
        {
            // Re-arms the pulse for the next time the threshold is reached. The tween started
            // earlier is not stopped here; iTween.Stop in ResetAll or on leaving for the menu does.
            pulseAlpha = -1;
        }
    }

    //Adjust the alpha value for the low time pulse effect and plays a sound for it
    void SetPulseAlpha(float value)
    {
        pulseAlpha = value;
        // The beep fires on frames where the time, offset by half a second, crosses a whole
        // second. For example, Time.time 3.49 to 3.52 moves (int)(t+0.5) from 3 to 4. This gives
        // about one beep per second while the tween runs.
        bool oneSecondPassed = (int)(Time.time + 0.5f) > (int)(Time.time - Time.deltaTime + 0.5f);
        if (oneSecondPassed)
        {
            GetComponent<AudioSource>().PlayOneShot(timeRunningLowBeep, 1f);
        }
    }

    //Shows a minimal pause menu (ingame)
    private void DisplayPauseMenu()
    {
        // Variation 1 gives the pause button separate pressed state while paused. PudeGame sets it
        // back to 0 on resume.
        pauseButton.Variation = 1;
        if (pauseButton.DrawButton("on").Pressed)
        {
            // Resumes as the UI resume object does. The press is ignored on release, so the resume
            // tap does not also register on the in-game pause button drawn next frame.
            PudeGame(1);
        }
        // The pause menu places the shared replay and to-menu graphics itself, because the summary
        // and other screens reposition the same instances.
        replayButton.Align = new GraphicAlign(AlignPattern.MiddleCenter, 0, -150);
        toMenuButton.Align = new GraphicAlign(AlignPattern.MiddleCenter, 0, 100);

        if (replayButton.DrawButton().Released)
        {
            levelLogic.RestartLevel();
        }

        if (toMenuButton.DrawButton().Released)
        {
            ToMenuCallback(true);
        }
    }

    //Fills the screen with a specific color
    private void FillScreen(Color color)
    {
        Rect screenRect = new Rect(0, 0, Screen.width, Screen.height);
        Color oldColor = GUI.color;
        GUI.color = color;
        GUI.DrawTexture(screenRect, backgroundFillTexture);
        GUI.color = oldColor;
    }

    //Displays the statistics screen
    private void DisplayStatsMenu()
    {
        FillScreen(secondaryMenuBackgroundColor);
        secondaryMenusBackground.DrawTexture();
        GameStatistics statistics = levelLogic.GetStatistics();
        int gamesPlayed = statistics.GetGamesPlayed();
        int ballsFired = statistics.GetBallsFired();
        int targetHits = statistics.GetTargetHits();
        // A player who has fired no balls shows 0% instead of dividing by zero. For example, 7
        // hits of 9 shots rounds to 78%.
        int accuracy = (ballsFired != 0) ? Mathf.RoundToInt(100.0f * targetHits / ballsFired) : 0;
        string statsText = "Games Played:\t\t" + gamesPlayed + "\nCannonballs Fired:\t\t" + ballsFired + "\nTarget Hits:\t\t" + targetHits + "\nAccuracy:\t\t" + accuracy + "%";
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height * 0.9f), statsText, timeStyle);
        DrawBottomBackToMenuButton();
    }

    //Perfoms the reset progress call
    private void DisplayOptionsMenu()
    {
        FillScreen(secondaryMenuBackgroundColor);
        secondaryMenusBackground.DrawTexture();
        GameStatistics statistics = levelLogic.GetStatistics();
        string text;
        // After a reset the trash button is hidden until the options menu is opened again.
        // OptionsCallback clears the flag.
        if (!gameWasReset)
        {
            text = "Pressing the trash bin \nwill reset your game progress";
            GUI.Label(new Rect(0, 10, Screen.width, Screen.height * 0.65f), text, timeStyle);
            if (resetProgressButton.DrawButton().Released)
            {
                statistics.ResetGameProgress();
                gameWasReset = true;
            }
        }
        else
        {
            text = "Game progress was reset";
            GUI.Label(new Rect(0, 0, Screen.width, Screen.height * 0.75f), text, timeStyle);
        }
        DrawBottomBackToMenuButton();
    }

    //Draws the back-to-menu button on the bottom center (for all screens but the main menu)
    private void DrawBottomBackToMenuButton()
    {
        
        // toMenuButton is shared with the pause and summary screens, so it is re-aligned on every
        // call.
        toMenuButton.Align = new GraphicAlign(AlignPattern.BottomCenter, 0, -100);
        if (toMenuButton.DrawButton().Released)
        {
            ToMenuCallback();
        }
        
    }

    //Displays the screen that lets the player access the levels
    private void DisplayLevelsMenu()
    {
        FillScreen(secondaryMenuBackgroundColor);

        secondaryMenusBackground.DrawTexture();



        int verticalLevelCount = 3;
        int horizontalLevelCount = 5;
        int screenOffsetX = 390;
        int screenOffsetY = 400;


        levelClosedGraphic.BoundingRect = secondaryMenusBackground.PositionOnScreen;
        levelOpenGraphic.BoundingRect = secondaryMenusBackground.PositionOnScreen;
        for (int i = 0; i < CannonLevel.ACHIEVEMENT_GRADATIONS; i++)
        {
            medalGraphics[i].BoundingRect = secondaryMenusBackground.PositionOnScreen;
        }

        int maxLevels = levelLogic.LevelCount;

        // Centers the 5x3 grid in intended-resolution units. For example, 0.5*(2048-1950+75) = 86.
        int offsetX = (int)(0.5f * (_intendedScreenWidth - (screenOffsetX * horizontalLevelCount) + 75));
        int offsetY = (int)(0.5f * (_intendedScreenHeight - (screenOffsetY * verticalLevelCount) + 50));

        GameStatistics statistics = levelLogic.GetStatistics();
        // Only the level after the last completed one is unlocked, and never more than LevelCount.
        // Slots up to 15 are drawn even if they do not exist; they show an empty number.
        int maxAvailableLevel = Mathf.Min(statistics.GetLastLevelCompleted() + 1, maxLevels);

        Color storedColor = GUI.color;
        for (int y = 0; y < verticalLevelCount; y++)
        {
            for (int x = 0; x < horizontalLevelCount; x++)
            {

                int id = y * horizontalLevelCount + x + 1;
                bool isAvailable = id <= maxAvailableLevel;
                bool exists = id <= maxLevels;
                int medal = 0;
                UIGraphic display = isAvailable ? levelOpenGraphic : levelClosedGraphic;
                display.Align.OffsetX = offsetX + x * screenOffsetX;
                display.Align.OffsetY = offsetY + y * screenOffsetY;

                //Display level number
                if (exists)
                {
                    display.SetText("levelNumber", id.ToString());
                }
                else
                {
                    display.SetText("levelNumber", string.Empty);
                }

                if (isAvailable)
                {
                    medal = statistics.GetLevelMedal(id);
                    var levelHighscore = statistics.GetLevelHighscore(id);
                    display.SetText("bestLabel", (levelHighscore > 0) ? "Best" : string.Empty);
                    display.SetText("bestScore", levelHighscore > 0 ? levelHighscore.ToString() : string.Empty);
                }
                

                //Make preview slightly less visible than playable levels
                if (id == maxLevels + 1)
                {
                    GUI.color = new Color(1, 1, 1, 0.4f);
                }
                // Each slot is one shared graphic that is repositioned, so the Variation gives the
                // button per-id pressed state.
                display.Variation = id;
                // Closed levels are still drawn as buttons, so they react visually, but only
                // available ones start the level.
                if (display.DrawButton().Released && isAvailable)
                {
                    levelLogic.StartLevel(id, false);
                }
                if (medal > 0)
                {
                    // medal 1..3 maps to medalGraphics 0..2. The array length is
                    // ACHIEVEMENT_GRADATIONS, so a larger medal value would throw.
                    UIGraphic medalGraphic = medalGraphics[medal - 1];
                    medalGraphic.Align.OffsetX = display.Align.OffsetX + 191;
                    medalGraphic.Align.OffsetY = display.Align.OffsetY + 192;
                    medalGraphic.DrawTexture();
                }
            }
        }
        GUI.color = storedColor;


    }

    //Overlays a black texture on the background to indicate that the game is inactive now
    private void DisplayGameInactiveEffect()
    {
        FillScreen(new Color(0, 0, 0, .8f));
    }

    //Displays the statistics screen at the end of a level
    private void DisplayLevelOverMenu()
    {
        DisplayGameSummary();
    }

    //Animates the game summary screen. The screen will transform to the final labels once it is shown completely (no skip possible)
    private void DisplayGameSummary()
    {
        // ResetAll sets summaryStartTime back to 0 when a level starts, so each level-over screen
        // measures elapsed time from its own start and animates in full.
        if (summaryStartTime == 0)
        {
            // Real time is used so the animation still runs if Time.timeScale has been set to 0.
            summaryStartTime = Time.realtimeSinceStartup;
        }
        float currentTime = Time.realtimeSinceStartup - summaryStartTime; //Time elapsed since the level was completed
        GameStatistics statistics = levelLogic.GetStatistics();
        int resultScore = statistics.GetResultScore(); //Score without accuracy bonus
        int accuracyBonus = statistics.GetAccuracyBonus();
        int totalScore = statistics.GetTotalScore(); //This is checked against the old highscore
        bool isHighscore = statistics.IsHighscore();
        int medal = statistics.GetMedal(); //0=not successful, 1=bronze, 2=silver, 3=gold
        float scale = gameSummaryHolder.TextureScale; //To fit the text in


        float duration;
        float completeTime = 0;
        float animationStepProgress = 0;
        string resultScoreDisplay = string.Empty;
        string accuracyBonusDisplay = string.Empty;
        string totalScoreDisplay = string.Empty;

        float delayBetweenAnimations = 0.7f;
        float lastPartDelay = 0.3f;

        float summaryScoreDuration = 0.5f;
        float accuracyBonusDuration = 1.0f;
        float totalScoreSummaryDuration = 1.0f;

        float highScoregraphicDuration = 1.0f;
        float medalGraphicDuration = 1.0f;
        float summaryFailGraphicDuration = 1.0f;

        //Animate summary score display
        duration = delayBetweenAnimations;
        // completeTime accumulates the start time of each step in order. A step only runs once
        // currentTime passes the sum of all the steps before it. Score counts from 0.3 s over 0.7
        // s, and a zero score skips its own slot.
        completeTime += lastPartDelay;
        if (currentTime > completeTime)
        {
            animationStepProgress = (currentTime - completeTime) / duration;
            // Mathf.Lerp clamps t to 0..1, so once the step has ended the label rests on the exact
            // final value.
            resultScoreDisplay = ((int)Mathf.Lerp(0, resultScore, animationStepProgress)).ToString();
        }
        if (resultScore > 0)
        {
            // When a value is 0, its slot is not added, so the next label starts at the same
            // moment and the summary gets shorter.
            completeTime += delayBetweenAnimations + lastPartDelay;
        }

        //Animate accuracy bonus display
        if (currentTime > completeTime)
        {
            duration = summaryScoreDuration;
            animationStepProgress = (currentTime - completeTime) / duration;
            accuracyBonusDisplay = ((int)Mathf.Lerp(0, accuracyBonus, animationStepProgress)).ToString();
        }
        if (accuracyBonus > 0)
        {
            completeTime += summaryScoreDuration + lastPartDelay;
        }

        //Animate total score display
        if (currentTime > completeTime)
        {
            duration = accuracyBonusDuration;
            animationStepProgress = (currentTime - completeTime) / duration;
            totalScoreDisplay = ((int)Mathf.Lerp(0, totalScore, animationStepProgress)).ToString();
        }
        if (totalScore > 0)
        {
            completeTime += totalScoreSummaryDuration + lastPartDelay;

        }

        gameSummaryHolder.SetText("score", resultScoreDisplay);
        gameSummaryHolder.SetText("accuracyBonus", accuracyBonusDisplay);
        gameSummaryHolder.SetText("totalScore", totalScoreDisplay);
        gameSummaryHolder.DrawTexture();

        ///Effects after all result screen labels have been build up

        //If applicable: Highscore label
        //Animate drop-in for the higscore text
        if (currentTime > completeTime && isHighscore && medal > 0)
        {
            duration = highScoregraphicDuration;
            animationStepProgress = (currentTime - completeTime) / duration;
            float offsetToMove = Easing.easeOutElastic(-1700, 968, animationStepProgress);
            highscoreGraphic.Align.OffsetX = gameSummaryHolder.PositionOnScreen.x / scale + offsetToMove;
            highscoreGraphic.Align.OffsetY = gameSummaryHolder.PositionOnScreen.y / scale + 320;
            highscoreGraphic.DrawTexture();
            completeTime += duration + lastPartDelay;
        }

        //If applicable: Medal display
        //Animate rotation for the medal over the result screen
        RotatableUIGraphic medalOverHolder;
        if (currentTime > completeTime)
        {
            duration = medalGraphicDuration;
            animationStepProgress = (currentTime - completeTime) / duration;
            // medal indexes the four over-graphics directly: 0 is failed, 1 to 3 are bronze to
            // gold. A value above 3 would throw.
            medalOverHolder = medalGraphicsOver[medal];
            medalOverHolder.Align.OffsetX = gameSummaryHolder.PositionOnScreen.x / scale + 1300;
            medalOverHolder.Align.OffsetY = gameSummaryHolder.PositionOnScreen.y / scale + 120;
            medalOverHolder.Angle = Easing.easeInOutElastic(-360, 0, animationStepProgress);
            medalOverHolder.DrawTexture();
            // Each optional graphic extends completeTime only while it is already showing. Once
            // every step has been passed, the buttons below appear. Before that they are hidden,
            // so the summary cannot be skipped.
            completeTime += duration + lastPartDelay;

        }

        //If applicable: Level failed label
        //Animate drop-in for the level-failed text
        if (currentTime > completeTime && medal == 0)
        {
            duration = summaryFailGraphicDuration;
            animationStepProgress = (currentTime - completeTime) / duration;
            float offsetToMove = Easing.easeOutElastic(-400, 458, animationStepProgress);
            levelFailedGraphic.Align.OffsetX = gameSummaryHolder.PositionOnScreen.x / scale + 1000;
            levelFailedGraphic.Align.OffsetY = gameSummaryHolder.PositionOnScreen.y / scale + offsetToMove;
            levelFailedGraphic.DrawTexture();
            completeTime += duration + lastPartDelay;

        }

        //If everything is displayed, let the player navigate to what the game should proceed
        if (currentTime > completeTime)
        {
            replayButton.Align.Pattern = AlignPattern.TopLeft;
            replayButton.Align.OffsetX = gameSummaryHolder.PositionOnScreen.x / scale - 127;
            toMenuButton.Align.Pattern = AlignPattern.TopLeft;
            toMenuButton.Align.OffsetX = gameSummaryHolder.PositionOnScreen.center.x / scale - 380;
            // Offsets are in intended-resolution units, so screen positions are divided by the
            // holder's scale before reuse. All three buttons share the holder's bottom edge; Next
            // is then moved down 5 more.
            toMenuButton.Align.OffsetY = nextLevelButton.Align.OffsetY = replayButton.Align.OffsetY = gameSummaryHolder.PositionOnScreen.yMax / scale - 7;
            nextLevelButton.Align.OffsetX = gameSummaryHolder.PositionOnScreen.xMax / scale - 600;
            nextLevelButton.Align.OffsetY += 5;
            if (replayButton.DrawButton().Released)
            {
                ReplayCallback();
            }
            if (toMenuButton.DrawButton().Released)
            {
                ToMenuCallback(true);
            }
            // When there is no next level, the button is drawn faded as a plain texture, so it
            // cannot be pressed.
            if (levelLogic.NextLevelAvailable())
            {
                if (nextLevelButton.DrawButton().Released)
                {
                    NextLevelCallback();
                }
            }
            else
            {
                Color oldColor = GUI.color;
                GUI.color = new Color(1, 1, 1, 0.4f);
                nextLevelButton.DrawTexture();
                GUI.color = oldColor;
            }

        }
    }

    private void DisplayMainMenu()
    {
		FillScreen(mainMenuBackgroundColor);

		menuTextureGraphic.DrawTexture();
		menuLeftStripeGraphic.DrawTexture();
		menuRightStripeGraphic.DrawTexture();

        //Animates the movement of the main menu widgets
		float menuDuration = 0.8f;
		float normalizedTimeStats = menuDisplayTime / menuDuration;
		float normalizedTimeOptions = (menuDisplayTime - 0.3f) / menuDuration;
		float normalizedTimeStart = (menuDisplayTime - 1.2f) / 1.2f;

		// The Start button flies in last (starting at 1.2 s, lasting 1.2 s), Stats first (starting
		// at 0 s, lasting 0.8 s), and Options starts at 0.3 s.
		float clampedTimeStart = Mathf.Clamp(normalizedTimeStart, 0, 1);
		float clampedTimeStats = Mathf.Clamp(normalizedTimeStats, 0, 1);
		float clampedTimeOptions = Mathf.Clamp(normalizedTimeOptions, 0, 1);

		Func<float, float, float, float> animationEasing = Easing.easeOutElastic;
		// The target offset is corrected by the aspect ratio, so the start button lands at the
		// same relative height when the vertical and horizontal scales differ.
		int startOffset = (int)animationEasing(-620, 457 / screenScale * screenScaleVertical, clampedTimeStart);
		int statsOffset = (int)animationEasing(1930, 80, clampedTimeStats);
		int optionsOffset = (int)animationEasing(-1930, -80, clampedTimeOptions);

		// On a 4:3 screen this is 1. Wider screens make it larger, which pulls the bottom buttons'
		// vertical offset closer.
		float heightFactorFix = screenScale / screenScaleVertical;

		menuStartButton.Align.OffsetY = startOffset;

		menuStatsButton.Align.OffsetX = statsOffset;
		menuStatsButton.Align.OffsetY = -118f / heightFactorFix;

		menuOptionsButton.Align.OffsetX = optionsOffset;
		menuOptionsButton.Align.OffsetY = -100f / heightFactorFix;

		if (menuStartButton.DrawButton().Released)
        {
			PlayCallback();
        }

		if (menuStatsButton.DrawButton().Released)
        {
			StatsCallback();
        }

		if (menuOptionsButton.DrawButton().Released)
        {
			OptionsCallback();
        }

		// Time.deltaTime is scaled time. With timeScale 0 the menu animation would freeze, which
		// is why the to-menu paths restore timeScale to 1.
		menuDisplayTime += Time.deltaTime;
    }

	private void StatsCallback()
	{
		levelLogic.State = GameState.StatsMenu;
	}

	private void OptionsCallback()
	{
		gameWasReset = false;
		levelLogic.State = GameState.OptionsMenu;
	}

	private void PlayCallback()
    {
		levelLogic.State = GameState.LevelSelection;
    }

    private void ReplayCallback()
    {
        levelLogic.RestartLevel();
    }

	private void ToMenuCallback(bool resetAnimation)
	{
        if(resetAnimation)
		    menuDisplayTime = 0f;
		levelLogic.State = GameState.MainMenu;
		Time.timeScale = 1.0f;
		iTween.Stop();
	}

	private void ToMenuCallback()
	{
		ToMenuCallback(false);
	}

    private void NextLevelCallback()
    {
        levelLogic.NextLevel();
    }




    //Dynamic font arrangement from HUD to pixel-perfect --------
    //As chosen fonts lack a camera-supporting native font layout, the next-higher font size is used and scaled down while at runtime.
    //For better results, font sizes should be adjusted manually to be close to the highest desired font size.
    //The fonts' resolution should at the same time be high enough and the actual device should be attainable.

    private Font ChooseFont(string fontName, int fontSize, ref string fontDisplayName)
    {
        int minSize = MIN_STATIC_FONT_SIZE;
        int maxSize = MAX_STATIC_FONT_SIZE;
        int stepSize = STATIC_FONT_SIZE_STEP;
        // The size is rounded up to the step grid. With sizes 10/300/10, a request of 137 gives
        // stepTimes 13 and loads "<font>-140". A request below 10 clamps to 10, and one above 300
        // clamps to 300.
        int stepTimes = Mathf.CeilToInt((fontSize - minSize) / (float)stepSize);
        // The clamp keeps the suffix between 10 and 300, so the asset name always ends in a
        // multiple of ten.
        fontSize = Mathf.Clamp(minSize + (stepTimes * stepSize), minSize, maxSize);
        string fontDisplayNameInternal = fontName + "-" + fontSize;
        string fontPath = fontsFolder + "/" + fontName + "/" + fontDisplayNameInternal;
        // Returns null when no font asset exists at this path for the computed size. A GUIStyle
        // with a null font falls back to the default font, so a missing size never throws.
        Font font = Resources.Load(fontPath, typeof(Font)) as Font;
        // Callers pass the name back out only to build the debug text. It is overwritten on each
        // call, so it must be read right after every ChooseFont call.
        fontDisplayName = fontDisplayNameInternal;
        return font;
    }

    //The time is shown in min:secs, so it is necessary to add missing characters
    private String GetTimeString(int timeRemaining)
    {
        String timeLeftString = (timeRemaining / 60).ToString();
        String timeRightString = (timeRemaining % 60).ToString();
        // Pads the seconds to two digits. For example, 65 gives "1:05", and a negative value gives
        // a string like "-1:-5".
        if (timeRightString.Length == 1)
        {
            timeRightString = "0" + timeRightString;
        }
        return timeLeftString + ":" + timeRightString;
    }


}
