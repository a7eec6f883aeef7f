// The scene, built in code as Unity's scene file would hold it: the objects MainController and its
// views need, with blank placeholder art. Positions are for a 640x960 screen at 100 pixels a unit.
// The tests build it the same way.
using UnityEngine;

public static class Scene
{
	// GUI objects sit this far along x, so the main camera's rays never meet them.
	private const float kGuiX = 10.0f;

	public static MainController Load()
	{
		MainController lController = null;
		// The layers are registered before Build runs, because Puck and Wall look them up with
		// LayerMask.NameToLayer, which gives -1 for a name that was never set.
		Host.SetLayer("Balls", 8);
		Host.SetLayer("Walls", 9);
		// lController is set only inside the callback, so Load returns null unless Host.LoadScene
		// has run Build by the time it returns.
		Host.LoadScene(() => lController = Build());
		return lController;
	}

	// a screen pixel as a point of the GUI plane, and as a point on the board at a height
	private static Vector3 Gui(float iX, float iY) { return new Vector3((iX - 320) / 100, (iY - 480) / 100, 0); }
	/// <summary>
	/// Screen y becomes world z, and iHeight becomes world y. For example, Board(170, 480, 0.3f) is
	/// (-1.5, 0.3, 0) and Board(320, 930, 0.5f) is (0, 0.5, 4.5).
	/// </summary>
	private static Vector3 Board(float iX, float iY, float iHeight) { return new Vector3((iX - 320) / 100, iHeight, (iY - 480) / 100); }

	/// <summary>
	/// The parent is set before the local values, so position and scale are relative to iParent;
	/// with a null parent they are world values.
	/// </summary>
	private static GameObject Node(string iName, Transform iParent, Vector3 iPosition, Vector3 iScale)
	{
		GameObject lObject = new GameObject(iName);
		lObject.transform.parent = iParent;
		lObject.transform.localPosition = iPosition;
		lObject.transform.localScale = iScale;
		return lObject;
	}

	/// <summary>
	/// A visible rectangle with no collider, so neither raycasts nor the physics step see it.
	/// </summary>
	private static Renderer Quad(string iName, Transform iParent, Vector3 iPosition, Vector3 iScale)
	{
		return Node(iName, iParent, iPosition, iScale).AddComponent<Renderer>();
	}

	/// <summary>
	/// A view root sits at kGuiX on x. The main camera, 3.2 units wide each side at 640x960, never
	/// shows its children, while the GUI camera placed at the same x does.
	/// </summary>
	private static Transform View(string iName) { return Node(iName, null, new Vector3(kGuiX, 0, 0), Vector3.one).transform; }

	// clips by name and length; the first is the default clip
	private static Animation Clips(GameObject iObject, params object[] iClips)
	{
		Animation lAnimation = iObject.AddComponent<Animation>();
		// The arguments come in name and length pairs that must be a string and a boxed float. For
		// example, ("intro", 1.0f, "idle", 2.0f) adds two clips with intro as the default. An odd
		// count throws at iClips[i + 1].
		for (int i = 0; i < iClips.Length; i += 2)
		{
			AnimationClip lClip = Host.Clip((string)iClips[i], (float)iClips[i + 1]);
			lAnimation.AddClip(lClip, lClip.name);
			if (i == 0) lAnimation.clip = lClip;
		}
		return lAnimation;
	}

	/// <summary>
	/// Gui's y grows upward, so iTop is the larger number. The rounds label, for example, runs from
	/// 270,670 to 370,590, a box 100 by 80 pixels.
	/// </summary>
	private static LabelViewSkinned Label(Transform iParent, float iLeft, float iTop, float iRight, float iBottom, GUISkin iSkin)
	{
		LabelViewSkinned lLabel = new LabelViewSkinned();
		lLabel.topLeftNode = Node("LabelTopLeft", iParent, Gui(iLeft, iTop), Vector3.one).transform;
		lLabel.bottomRightNode = Node("LabelBottomRight", iParent, Gui(iRight, iBottom), Vector3.one).transform;
		lLabel.skin = iSkin;
		return lLabel;
	}

	private static Texture2D Texture(string iName) { Texture2D lTexture = new Texture2D(1, 1); lTexture.name = iName; return lTexture; }
	private static AudioClip Sound(string iName) { return Host.Sound(iName, 1.0f); }

	private static GameObject Puck(string iTag, GameObject iMesh, GameObject iSplash)
	{
		// The template starts at the board's centre at height 0.3. Its box spans 0.1 to 0.5 in y,
		// so it clears the board's box, which reaches only 0.05.
		GameObject lPuck = Node(iTag, null, Board(320, 480, 0.3f), new Vector3(0.5f, 0.4f, 0.5f));
		lPuck.tag = iTag;
		lPuck.layer = LayerMask.NameToLayer("Balls");
		lPuck.AddComponent<Renderer>();
		lPuck.AddComponent<Collider>();
		lPuck.AddComponent<Rigidbody>();
		lPuck.AddComponent<AudioSource>();
		Node("Trail", lPuck.transform, Vector3.zero, Vector3.one).AddComponent<TrailRenderer>();
		Puck lScript = lPuck.AddComponent<Puck>();
		lScript.meshPrefab = iMesh;
		lScript.itemSplashPrefab = iSplash;
		lScript.ballCollisionSound = Sound("puck-hit");
		lScript.wallCollisionSound = Sound("wall-hit");
		lScript.ballAppearSound = Sound("puck-appear");
		return Host.MakePrefab(lPuck);
	}

	private static BallSpawner Spawner(string iName, int iMaxBalls, GameObject iPuck, GameObject iFlamingPuck)
	{
		BallSpawner lSpawner = new GameObject(iName).AddComponent<BallSpawner>();
		lSpawner.avoidableTags = new string[] { "FingerGlow" };
		// The phone spawner gets 5 and the tablet spawner 7. The appear time goes from 2 s to 1 s
		// over 60 s.
		lSpawner.maxBalls = iMaxBalls;
		lSpawner.initialBallAppearTime = 2.0f;
		lSpawner.finalBallAppearTime = 1.0f;
		lSpawner.initialToFinalTime = 60.0f;
		BallSpawner.BallInfo lPuck = new BallSpawner.BallInfo();
		lPuck.name = "Puck";
		lPuck.prefab = iPuck;
		// The two chances sum to 1. The flaming kind also carries its own maxBalls of 1.
		lPuck.chance = 0.85f;
		BallSpawner.BallInfo lFlamingPuck = new BallSpawner.BallInfo();
		lFlamingPuck.name = "FlamingPuck";
		lFlamingPuck.prefab = iFlamingPuck;
		lFlamingPuck.chance = 0.15f;
		lFlamingPuck.maxBalls = 1;
		lSpawner.ballInfo = new BallSpawner.BallInfo[] { lPuck, lFlamingPuck };
		lSpawner.ballSpawnPoint = new Transform[3];
		for (int i = 0; i < 3; ++i)
		{
			// The three points lie on the middle line at pixels 170, 320 and 470, which is world x
			// -1.5, 0 and 1.5.
			lSpawner.ballSpawnPoint[i] = Node("SpawnPoint", lSpawner.transform, Board(170 + 150 * i, 480, 0.3f), Vector3.one).transform;
		}
		return lSpawner;
	}

	private static GameObject Wall(float iX, float iY, Vector3 iScale)
	{
		// A wall has a collider but no Rigidbody, so the physics step never moves it and only
		// pucks bounce off it.
		GameObject lWall = Node("Wall", null, Board(iX, iY, 0.3f), iScale);
		lWall.layer = LayerMask.NameToLayer("Walls");
		lWall.AddComponent<Collider>();
		return lWall;
	}

	private static Gate Gate(string iName, float iY)
	{
		GameObject lObject = Node(iName, null, Board(320, iY, 0.5f), new Vector3(2.4f, 1.0f, 0.6f));
		// As a trigger, the gate sends OnTriggerEnter when a puck overlaps it, instead of bouncing
		// the puck.
		lObject.AddComponent<Collider>().isTrigger = true;
		lObject.AddComponent<AudioSource>();
		Gate lGate = lObject.AddComponent<Gate>();
		// Two digit quads, tens then ones, which SharedFunctions.SplitDigit fills most significant
		// first, so scores up to 99 show in full.
		lGate.scoreBoard = new Renderer[] { Quad("Tens", lObject.transform, new Vector3(-0.05f, 0, 0), new Vector3(0.08f, 0.01f, 0.8f)), Quad("Ones", lObject.transform, new Vector3(0.05f, 0, 0), new Vector3(0.08f, 0.01f, 0.8f)) };
		lGate.scoreGlow = Quad("Glow", lObject.transform, Vector3.zero, Vector3.one);
		// The glow starts with alpha 0, so it is invisible until a goal.
		SharedFunctions.SetAlpha(lGate.scoreGlow, 0.0f);
		lGate.scorePad = Quad("Pad", lObject.transform, Vector3.zero, Vector3.one);
		lGate.goalSound = Sound("goal");
		lGate.sparcles = new ParticleEmitter[] { Node("Sparkles", lObject.transform, Vector3.zero, Vector3.one).AddComponent<ParticleEmitter>() };
		return lGate;
	}

	private static MainController Build()
	{
		// Euler 90 about x turns the camera to look straight down from 10 units up. With a half
		// height of 4.8, a Board(x, y, h) point shows at pixel x, y on a 640x960 screen.
		Camera lMainCamera = Node("MainCamera", null, new Vector3(0, 10, 0), Vector3.one).AddComponent<Camera>();
		lMainCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
		lMainCamera.orthographic = true;
		lMainCamera.orthographicSize = 4.8f;
		lMainCamera.gameObject.AddComponent<CameraAspectFix>();
		// The GUI camera is unrotated, so it looks along +z at the GUI plane z 0, where the views
		// sit at the same x.
		Camera lGuiCamera = Node("GUICamera", null, new Vector3(kGuiX, 0, -10), Vector3.one).AddComponent<Camera>();
		lGuiCamera.orthographic = true;
		lGuiCamera.orthographicSize = 4.8f;

		AdWrapper lAds = new GameObject("AdWrapper").AddComponent<AdWrapper>();
		lAds.flurryAndroidID = "flurry-placeholder";
		lAds.kChartboostAndroidAppID = "chartboost-placeholder";
		lAds.kChartboostAndroidAppSignature = "chartboost-signature-placeholder";
		lAds.kAdMobInterstitialAndroidID = "admob-interstitial-placeholder";
		lAds.kAdMobBannerAndroidID = "admob-banner-placeholder";

		// The board is 6.4 by 9.6 units, the 640x960 screen at 100 pixels a unit, and 0.1 thick.
		GameObject lBoard = Node("Board", null, Vector3.zero, new Vector3(6.4f, 0.1f, 9.6f));
		lBoard.AddComponent<Renderer>();
		lBoard.AddComponent<Collider>();
		InstantiateModel lBoardModel = lBoard.AddComponent<InstantiateModel>();
		lBoardModel.modelPrefab = Host.MakePrefab(Node("BoardModel", null, Vector3.zero, Vector3.one));
		Clips(lBoardModel.modelPrefab, "shine", 1.0f);
		// The name given here must match the clip added to the model prefab just above.
		lBoardModel.startAnimation = "shine";
		// the side walls run past the end walls, which the least multiplier (0.85) moves out to about z 5.7
		foreach (float lX in new float[] { 5, 635 }) Wall(lX, 480, new Vector3(0.1f, 1.0f, 12.0f));
		// the end walls, just behind the gates, follow them as the red gate does
		foreach (float lY in new float[] { -5, 965 }) Wall(320, lY, new Vector3(6.4f, 1.0f, 0.1f)).AddComponent<ObjectPositionFix>().axis = new Vector3(0, 0, 1);

		// Red is at the top (z 4.5) and blue at the bottom (z -4.5). The end walls and the red
		// gate are moved along z by ObjectPositionFix.
		Gate lGateRed = Gate("GateRed", 930);
		lGateRed.gameObject.AddComponent<ObjectPositionFix>().axis = new Vector3(0, 0, 1);
		Gate lGateBlue = Gate("GateBlue", 30);
		ObjectTransformFix lBlueFix = lGateBlue.gameObject.AddComponent<ObjectTransformFix>();
		// The iPhone4 entry repeats the gate's built place, (0, 0.5, -4.5). The iPad entry puts
		// the gate at z -4.0 and the iPhone5 entry at z -5.29, and all three keep one scale.
		lBlueFix.iPhone4Transform = new ObjectTransformFix.TransformData { position = Board(320, 30, 0.5f), scale = new Vector3(2.4f, 1.0f, 0.6f) };
		lBlueFix.iPadTransform = new ObjectTransformFix.TransformData { position = new Vector3(0, 0.5f, -4.0f), scale = lBlueFix.iPhone4Transform.scale };
		lBlueFix.iPhone5Transform = new ObjectTransformFix.TransformData { position = new Vector3(0, 0.5f, -5.29f), scale = lBlueFix.iPhone4Transform.scale };

		GameObject lMesh = Host.MakePrefab(Quad("PuckMesh", null, Vector3.zero, Vector3.one).gameObject);
		GameObject lSplash = Node("Splash", null, new Vector3(0, 0.01f, 0), Vector3.one);
		lSplash.AddComponent<ParticleSystem>();
		Host.MakePrefab(lSplash);
		// Both kinds share the mesh and splash prefabs and the same sounds; they differ only by
		// tag, which Describe and the spawner's names use.
		GameObject lPuck = Puck("Puck", lMesh, lSplash), lFlamingPuck = Puck("FlamingPuck", lMesh, lSplash);

		GUISkin lSkin = new GUISkin();
		// A single skin serves every label. SharedFunctions.Label multiplies this 48 by the font
		// scale it is given, so a scale of 1.5 gives 72.
		lSkin.label.font = Host.Font("placeholder-font", 48);
		lSkin.label.fontSize = 48;
		lSkin.label.alignment = TextAnchor.MiddleCenter;

		GameObject lControllerObject = new GameObject("MainController");
		lControllerObject.AddComponent<AudioSource>();
		// FingerManager shares the main camera so its touches and the pucks are in one frame.
		lControllerObject.AddComponent<FingerManager>().mainCamera = lMainCamera;
		MainController lController = lControllerObject.AddComponent<MainController>();
		lController.mainCamera = lMainCamera;
		lController.guiCamera = lGuiCamera;
		lController.board = lBoard;
		lController.gateRed = lGateRed;
		lController.gateBlue = lGateBlue;
		lController.ballSpawnerPhone = Spawner("BallSpawnerPhone", 5, lPuck, lFlamingPuck);
		lController.ballSpawnerTablet = Spawner("BallSpawnerTablet", 7, lPuck, lFlamingPuck);
		lController.uiClickSound = Sound("click");

		MainMenuView lMenu = lController.mainMenuView = new MainMenuView();
		Transform lRoot = View("MainMenu");
		lMenu.mainMenu = lRoot.gameObject;
		// intro comes first, so it is the menu's default clip.
		Clips(lMenu.mainMenu, "intro", 1.0f, "idle", 2.0f, "outro", 1.0f);
		lMenu.playButton = Quad("Play", lRoot, Gui(320, 480), new Vector3(2.4f, 1.0f, 1.0f));
		lMenu.playButtonFlash = Quad("PlayFlash", lMenu.playButton.transform, Vector3.zero, Vector3.one);
		lMenu.playButtonFlashNode = Node("PlayFlashNode", lRoot, Vector3.zero, Vector3.one).transform;
		// Under the centred Play button, the More button sits 150 pixels lower. The vibration and
		// sound toggles sit at the bottom corners, and plus and minus flank the rounds label at y
		// 630.
		lMenu.moreButton = Quad("More", lRoot, Gui(320, 330), new Vector3(2.0f, 0.8f, 1.0f));
		lMenu.vibrationButton = Quad("Vibration", lRoot, Gui(120, 130), Vector3.one);
		lMenu.vibrationOnTexture = Texture("vibration-on");
		lMenu.vibrationOffTexture = Texture("vibration-off");
		lMenu.soundsButton = Quad("Sounds", lRoot, Gui(520, 130), Vector3.one);
		lMenu.soundsOnTexture = Texture("sounds-on");
		lMenu.soundsOffTexture = Texture("sounds-off");
		lMenu.increaseButton = Quad("Plus", lRoot, Gui(470, 630), Vector3.one);
		lMenu.decreaseButton = Quad("Minus", lRoot, Gui(170, 630), Vector3.one);
		lMenu.roundsLabel = Label(lRoot, 270, 670, 370, 590, lSkin);
		// At local z 1 the background is one unit further from the GUI camera than the buttons at
		// z 0.
		lMenu.background = Quad("Background", lRoot, new Vector3(0, 0, 1), new Vector3(6.4f, 9.6f, 0.1f));
		lMenu.background.gameObject.AddComponent<ObjectScaleFix>().axis = new Vector3(1, 0, 0);
		lMenu.backgroundOpacityDummy = Node("BackgroundOpacity", lRoot, new Vector3(1, 0, 0), Vector3.one).transform;
		InstantiateMecanimModel lLogo = Node("Logo", lRoot, Gui(320, 820), Vector3.one).AddComponent<InstantiateMecanimModel>();
		lLogo.modelPrefab = Host.MakePrefab(Node("LogoModel", null, Vector3.zero, Vector3.one));
		lLogo.modelPrefab.AddComponent<Animator>();
		lLogo.modelAnimationController = new RuntimeAnimatorController();
		lLogo.modelAnimationController.name = "LogoController";

		GoView lGo = lController.goView = new GoView();
		lGo.Go123 = View("Go").gameObject;
		Clips(lGo.Go123, "countdown", 3.0f);
		lGo.countdownSound = Sound("countdown");

		InGameView lInGame = lController.inGameView = new InGameView();
		// The quit button has no view as its parent, so it adds kGuiX itself. Gui(590, 50) puts it
		// at the bottom right, world (12.7, -4.3, 0).
		lInGame.appQuitButton = Quad("QuitButton", null, new Vector3(kGuiX, 0, 0) + Gui(590, 50), new Vector3(0.8f, 0.8f, 1.0f)).gameObject;
		// The collider lets a ray from the GUI camera hit it. Its 2 s hold clip matches the 2 s
		// quit-hold sound.
		lInGame.appQuitButton.AddComponent<Collider>();
		Clips(lInGame.appQuitButton, "hold", 2.0f);
		lInGame.appQuitSound = Host.Sound("quit-hold", 2.0f);
		lInGame.fingerGlowPrefab = Host.MakePrefab(Quad("FingerGlow", null, Vector3.zero, new Vector3(1.0f, 0.01f, 1.0f)).gameObject);
		// This is the same tag the spawners list in avoidableTags.
		lInGame.fingerGlowPrefab.tag = "FingerGlow";

		TutorialView lTutorial = lController.tutorialView = new TutorialView();
		lRoot = View("Tutorial");
		lTutorial.tutorial = lRoot.gameObject;
		Clips(lTutorial.tutorial, "tutorial", 9.0f);
		// a puck like the others, so a gate it is shown into takes it and the round's end clears it
		lTutorial.tutorialPuckPrefab = Host.MakePrefab(Quad("TutorialPuck", null, Vector3.zero, new Vector3(0.5f, 0.4f, 0.5f)).gameObject);
		// The Puck tag puts it in Describe's puck list. The Rigidbody makes the physics step move
		// it and check it against the gates, since a pair with no Rigidbody on either side is
		// skipped.
		lTutorial.tutorialPuckPrefab.tag = "Puck";
		lTutorial.tutorialPuckPrefab.AddComponent<Collider>();
		lTutorial.tutorialPuckPrefab.AddComponent<Rigidbody>();
		// the view sits at kGuiX and the tutorial puck follows these nodes kGuiX back, on the board
		lTutorial.tutorialPuck1Dummy = Node("TutorialPuck1", lRoot, Board(320, 280, 0.3f), Vector3.one).transform;
		// Board(320, 280) and Board(320, 680) are z -2.0 and 2.0, below and above the centre line.
		lTutorial.tutorialPuck2Dummy = Node("TutorialPuck2", lRoot, Board(320, 680, 0.3f), Vector3.one).transform;
		// The four labels are 560 by 80 pixels, two near the top of the screen and two near the
		// bottom.
		lTutorial.tutorialPart1Label = Label(lRoot, 40, 900, 600, 820, lSkin);
		lTutorial.tutorialPart2Label = Label(lRoot, 40, 780, 600, 700, lSkin);
		lTutorial.tutorialPart3Label = Label(lRoot, 40, 260, 600, 180, lSkin);
		lTutorial.tutorialPart4Label = Label(lRoot, 40, 140, 600, 60, lSkin);

		EndGameView lEnd = lController.endGameView = new EndGameView();
		lRoot = View("EndOfRound");
		lEnd.endOfLevelMenu = lRoot.gameObject;
		Clips(lEnd.endOfLevelMenu, "intro", 1.0f, "idle", 2.0f, "outro", 1.0f);
		// Revenge, Menu and More are stacked 150 pixels apart, from y 530 down to 230.
		lEnd.revengeButton = Quad("Revenge", lRoot, Gui(320, 530), new Vector3(2.4f, 1.0f, 1.0f));
		lEnd.revengeButtonFlash = Quad("RevengeFlash", lEnd.revengeButton.transform, Vector3.zero, Vector3.one);
		lEnd.revengeButtonFlashNode = Node("RevengeFlashNode", lRoot, Vector3.zero, Vector3.one).transform;
		lEnd.mainMenuButton = Quad("Menu", lRoot, Gui(320, 380), new Vector3(2.4f, 1.0f, 1.0f));
		lEnd.moreButton = Quad("More", lRoot, Gui(320, 230), new Vector3(2.0f, 0.8f, 1.0f));
		lEnd.gainScoreSound = Sound("gain-score");
		lEnd.redLabel = Label(lRoot, 250, 170, 390, 90, lSkin);
		// Blue particles sit low at y 130 and red high at y 830, on the same sides as the gates.
		lEnd.trophyBlueParticles = new ParticleSystem[] { Node("BlueTrophyParticles", lRoot, Gui(320, 130), Vector3.one).AddComponent<ParticleSystem>() };
		lEnd.trophyRedParticles = new ParticleSystem[] { Node("RedTrophyParticles", lRoot, Gui(320, 830), Vector3.one).AddComponent<ParticleSystem>() };

		WinnerView lWinner = lController.winnerView = new WinnerView();
		lRoot = View("Winner");
		lWinner.winnerMenu = lRoot.gameObject;
		Clips(lWinner.winnerMenu, "idle", 3.0f);
		lWinner.winnerSound = Host.Sound("winner", 3.0f);
		// The trophies are on the lower half for blue and the upper half for red, and each carries
		// its own fireworks emitter.
		lWinner.blueTrophy = Node("BlueTrophy", lRoot, Gui(320, 250), Vector3.one);
		lWinner.redTrophy = Node("RedTrophy", lRoot, Gui(320, 710), Vector3.one);
		lWinner.fireworksBlue = new ParticleEmitter[] { lWinner.blueTrophy.AddComponent<ParticleEmitter>() };
		lWinner.fireworksRed = new ParticleEmitter[] { lWinner.redTrophy.AddComponent<ParticleEmitter>() };
		return lController;
	}
}
