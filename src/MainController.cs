/*
 * Runs the game as a state machine over six states. EnterState hides every view and then sets up
 * the gates, the ball spawner, finger input and the view for the new state. Each frame,
 * UpdateState, LateUpdate and OnGUI forward to the current state's view. Start passes this
 * controller to the views, and those views call EnterState to advance. Game moves to Winner as
 * soon as either gate's score reaches the round target chosen in the main menu. Match wins persist
 * across rounds until the main menu is entered again.
 */
using UnityEngine;
using MiniJSON;

public class MainController : MonoBehaviour
{
    /// <summary>
    /// Transitions in the code: MainMenu goes to Tutorial or Go, Tutorial to Go, Game to Winner,
    /// and Winner to EndOfLevelMenu.
    /// </summary>
    public enum State
	{
		MainMenu,
		Go,
		Game,
		EndOfLevelMenu,
		Tutorial,
		Winner
	}
	
	// constants
	private const float kMaxBallReleaseForce = 7.5f;

	public Camera mainCamera;
    public Camera guiCamera;
    
    // game settings
    public GameObject board;
    public Gate gateBlue;
    public Gate gateRed;
    public BallSpawner ballSpawnerPhone;
    public BallSpawner ballSpawnerTablet;
	/// <summary>
	/// Set in Start to the tablet or phone spawner; it is activated only on entering Game.
	/// </summary>
	private BallSpawner ballSpawner;
    public AudioClip uiClickSound;

    // state machine
	private State state = State.MainMenu;
	
	// finger managers
	private FingerManager fingerManager;
    
    /// <summary>
    /// Match wins, zeroed only on entering MainMenu. A gate's score counts goals into that gate, so
    /// the red gate reaching the target adds a win to blue, and the other way round.
    /// </summary>
    private int redScore = 0;
	private int blueScore = 0;
	
	/// <summary>
	/// Reset on entering Game, grown only while in Game, and logged rounded to whole seconds on
	/// entering EndOfLevelMenu.
	/// </summary>
	private float playTime = 0.0f;
	private int numberRoundsPlayed = 0;
	
	// in-game UI
	private int targetRounds = 6;

    private AdWrapper adWrapper;
    
    
    
    // various views
    public MainMenuView mainMenuView;
    public GoView goView;
    public InGameView inGameView;
    public TutorialView tutorialView;
    public EndGameView endGameView;
    public WinnerView winnerView;

    void Start()
    {
        adWrapper = FindObjectOfType(typeof(AdWrapper)) as AdWrapper;
        
        // Both spawners are turned off so neither spawns balls before Game re-enables the chosen
        // one.
        ballSpawnerPhone.gameObject.SetActive(false);
        ballSpawnerTablet.gameObject.SetActive(false);
        ballSpawner = SharedFunctions.IsIPAD() ? ballSpawnerTablet : ballSpawnerPhone;
    	
  		fingerManager = GetComponent<FingerManager>();
        fingerManager.SetMaxReleaseForce(kMaxBallReleaseForce);
  		// Touch input stays off until Game enables it.
  		fingerManager.enabled = false;
		// Queue 2001 is one past the geometry queue, so the board draws just after ordinary opaque
		// geometry.
		board.GetComponent<Renderer>().material.renderQueue = RenderQueue.kStage;
	  
      	// The views must be initialised before the first EnterState, because ShowView and Update
      	// rely on the controller, camera and click sound set here.
      	mainMenuView.Init(this, adWrapper, fingerManager, guiCamera, uiClickSound);
      	goView.Init(this, adWrapper, fingerManager, guiCamera, uiClickSound);
      	inGameView.Init(this, adWrapper, fingerManager, guiCamera, uiClickSound);
      	tutorialView.Init(this, adWrapper, fingerManager, guiCamera, uiClickSound);
      	endGameView.Init(this, adWrapper, fingerManager, guiCamera, uiClickSound);
      	winnerView.Init(this, adWrapper, fingerManager, guiCamera, uiClickSound);
      	
      	EnterState(MainController.State.MainMenu);
    }

    void Update()
    {
        // take a screenshot
        if (Input.GetMouseButtonDown(1) && Application.isEditor)
        {
        	// Editor only: a right click saves a screenshot at twice the resolution, named by
        	// screen width and seconds since startup.
        	Application.CaptureScreenshot(Screen.width.ToString() + "_" + Time.realtimeSinceStartup.ToString() + ".png", 2);
        }

        UpdateState();
    }

	public void EnterState(State iNewState)
	{
		state = iNewState;

		// Hiding all views first means exactly one view is shown after the switch below.
		HideAll();
	    
        // do some logic depending on the new state
        switch (state)
        {
			// menu
            case State.MainMenu:
            	gateRed.ScorePadEnabled(false);
            	gateBlue.ScorePadEnabled(false);
            	
            	SharedFunctions.LogFlurryEvent("Enter_Main");
            	
            	redScore = blueScore = 0;
            	
            	// Leaving a match clears live balls and releases held fingers, so nothing carries
            	// into the menu.
            	ballSpawner.ClearBalls();
                ballSpawner.gameObject.SetActive(false);

                fingerManager.enabled = false;
                fingerManager.ReleaseAll();
                
            	mainMenuView.ShowView();

                break;

			// go
            case State.Go:
            	targetRounds = mainMenuView.GetTargetRounds();
            
            	gateRed.ScorePadEnabled(true);
            	gateBlue.ScorePadEnabled(true);
            	
            	SharedFunctions.LogFlurryEvent("Enter_GO");
            	
            	goView.ShowView();
            	
				// Gate Reset zeroes the gate's score, hides its glow and redraws its digits to 0.
				gateBlue.Reset();
				gateRed.Reset();
            	
                break;

			// tutorial
            case State.Tutorial:
            	gateRed.ScorePadEnabled(true);
            	gateBlue.ScorePadEnabled(true);
            	
            	SharedFunctions.LogFlurryEvent("Enter_Tutorial");
            	
				tutorialView.ShowView();

				gateBlue.Reset();
				gateRed.Reset();
				
                break;

			// game
            case State.Game:
            	SharedFunctions.LogFlurryEvent("Enter_Game");
            
            	inGameView.ShowView();
                
                playTime = 0.0f;

                ballSpawner.gameObject.SetActive(true);

                fingerManager.enabled = true;
                
                break;

			// end of level
            case State.EndOfLevelMenu:
	        	SharedFunctions.LogFlurryEvent("Enter_EndOfLevel", "PlayTime", Mathf.RoundToInt(playTime).ToString());
           		numberRoundsPlayed += 1;
				// The flags say which gate reached the target; the red gate's flag comes first.
				endGameView.ShowView(gateRed.GetScore() >= targetRounds, gateBlue.GetScore() >= targetRounds);
                break;

			// winner
            case State.Winner:
            	SharedFunctions.LogFlurryEvent("Enter_Winner");
            
				gateRed.ScorePadEnabled(false);
            	gateBlue.ScorePadEnabled(false);
            	
            	// The same cleanup as MainMenu, so play stops while the winner screen shows.
            	ballSpawner.ClearBalls();
                ballSpawner.gameObject.SetActive(false);

                fingerManager.enabled = false;
                fingerManager.ReleaseAll();

            	// These are cross-counted: a goal into the red gate is a point for blue.
            	if (gateRed.GetScore() >= targetRounds)
            	{
		        	blueScore += 1;
		        }
				
            	if (gateBlue.GetScore() >= targetRounds)
            	{
		        	redScore += 1;
		        }
		        
		        winnerView.ShowView(gateRed.GetScore() >= targetRounds, gateBlue.GetScore() >= targetRounds);
                break;
        }
	}

    /// <summary>
    /// Forwards the frame to the current state's view; only Game also keeps time and checks for a
    /// winner.
    /// </summary>
    private void UpdateState()
    {
    	// update ui
        switch (state)
        {
			// menu
            case State.MainMenu:
        	    mainMenuView.Update();
                break;

			// tutorial
            case State.Tutorial:
				tutorialView.Update();
                break;
            
			// go
            case State.Go:
				goView.Update();
                break;

            case State.Game:
            	inGameView.Update();
                playTime += Time.deltaTime;
                
                // check if end conditions are met
            	if (gateRed.GetScore() >= targetRounds || gateBlue.GetScore() >= targetRounds)
            	{
	            	EnterState(MainController.State.Winner);
	            }
                
                break;

            case State.EndOfLevelMenu:
				endGameView.Update(gateRed.GetScore() >= targetRounds, gateBlue.GetScore() >= targetRounds);
                break;

            case State.Winner:
            	winnerView.Update();
                break;
        }
    }
    
    void LateUpdate()
    {
    	if (state == State.Game)
    	{
    		inGameView.LateUpdate();
    	}
    }

	private void HideAll()
	{
    	mainMenuView.HideView();
		goView.HideView();
        inGameView.HideView();
        tutorialView.HideView();
        endGameView.HideView();
        winnerView.HideView();
	}
	
	/// <summary>
	/// A missing key defaults to 1, so the tutorial shows until DisableTutorial stores 0.
	/// </summary>
	public static bool IsTutorialEnabled()
	{
		return (PlayerPrefs.GetInt("TutorialEnabled", 1) == 1);
	}

	public static void DisableTutorial()
	{
		PlayerPrefs.SetInt("TutorialEnabled", 0);
	}

	public static bool IsAdsEnabled()
	{
		return true;
	}
	
	void OnGUI()
	{
		// Only three states draw immediate-mode GUI.
		switch (state)
		{
			case State.MainMenu:
				mainMenuView.OnGUI();
				break;
				
			case State.Tutorial:
				tutorialView.OnGUI();
				break;
				
			case State.EndOfLevelMenu:
				// The match wins are passed blue first, then red.
				endGameView.OnGUI(gateRed.GetScore() >= targetRounds, gateBlue.GetScore() >= targetRounds, blueScore, redScore);
				break;
		}
	}
	
	public string GetLocalizedString(string iKey, string iDefault)
	{
		return SharedFunctions.GetLocalizedString(iKey, iDefault);
	}
};
