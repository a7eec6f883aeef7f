/*
 * Runs the end-of-round menu as a sequence of animation clips on endOfLevelMenu: "intro", then
 * "idle", then "outro". ShowView starts the intro. Update must be called every frame with the
 * winner flags. When the intro reaches its end, Update starts the trophy particles, the score
 * sound and the banner, and switches to idle. While idle it handles the buttons, and once the
 * outro ends it enters MainMenu or Go. OnGUI draws both scores and holds back the winner's new
 * point until the idle clip has run 0.3 seconds.
 */
using UnityEngine;

[System.Serializable]
public class EndGameView : BaseView {
	
	public GameObject endOfLevelMenu;		
	public Renderer revengeButton;
	public Renderer revengeButtonFlash;	
	public Transform revengeButtonFlashNode;
	public Renderer mainMenuButton;
	public Renderer moreButton;
	
	public AudioClip gainScoreSound;
	
	public LabelViewSkinned redLabel;	
	
	public ParticleSystem[] trophyBlueParticles;
	public ParticleSystem[] trophyRedParticles;	
		
	/// <summary>
	/// Chosen when a button starts the outro and read when the outro ends: true leads to MainMenu,
	/// false to Go.
	/// </summary>
	private bool destinationMenu = false;
	
	public override void Init(MainController iMainController, AdWrapper iAdWrapper, FingerManager iFingerManager, Camera iGUICamera, AudioClip iClickSound)
	{
		base.Init(iMainController, iAdWrapper, iFingerManager, iGUICamera, iClickSound);							
	}
	
	public void ShowView(bool iIsBlueWinner, bool iIsRedWinner)
	{
		endOfLevelMenu.SetActive(true);
		endOfLevelMenu.GetComponent<Animation>().Play("intro");
		// The flash offset is reset here and then driven each frame by Update from
		// revengeButtonFlashNode.
		revengeButtonFlash.material.mainTextureOffset = Vector2.zero;
		moreButton.gameObject.SetActive(adWrapper.IsMoreAppLoaded());
	}
	
	public void HideView()
	{	
		endOfLevelMenu.SetActive(false);
		if (MainController.IsAdsEnabled()) {
			adWrapper.HideBanner();
		}
	}
	
	public void Update(bool iBlueWinner, bool iRedWinner)
	{		
		Ray guiRay = guiCamera.ScreenPointToRay(Input.mousePosition);	
		
		// The flash texture scrolls with the negated x of the animated node's local position.
		revengeButtonFlash.material.mainTextureOffset = new Vector2(-revengeButtonFlashNode.localPosition.x, 0.0f);
		moreButton.gameObject.SetActive(adWrapper.IsMoreAppLoaded());	
		
		// The intro is only followed while it still counts as playing with normalizedTime at 1 or
		// more, so this block runs once before idle replaces it.
		if (endOfLevelMenu.GetComponent<Animation>().IsPlaying("intro"))
		{
			if (endOfLevelMenu.GetComponent<Animation>()["intro"].normalizedTime >= 1.0f)
			{
				if (iBlueWinner)
				{
					foreach(ParticleSystem p in trophyBlueParticles)
					{
						p.Play();
					}
				}

				if (iRedWinner)
				{
					foreach(ParticleSystem p in trophyRedParticles)
					{
						p.Play();
					}
				}
				endOfLevelMenu.GetComponent<Animation>().Play("idle");
				
				SharedFunctions.PlayOneShot(mainController.GetComponent<AudioSource>(), gainScoreSound, 1.0f);			
				
				if (MainController.IsAdsEnabled())
					adWrapper.ShowBanner(true);
				
			}
		}
			
		// Both branches wait for the outro's end; they differ only in the state entered.
		if (destinationMenu)
		{
			if (endOfLevelMenu.GetComponent<Animation>().IsPlaying("outro"))
			{
				if (endOfLevelMenu.GetComponent<Animation>()["outro"].normalizedTime >= 1.0f)
				{
					mainController.EnterState(MainController.State.MainMenu);
				}		
			}
		}
		else
		{
			if (endOfLevelMenu.GetComponent<Animation>().IsPlaying("outro"))
			{
				if (endOfLevelMenu.GetComponent<Animation>()["outro"].normalizedTime >= 1.0f)
				{
					mainController.EnterState(MainController.State.Go);				
				}		
			}		
		}
		
		// Buttons only respond during idle, so taps during intro or outro are ignored.
		if (endOfLevelMenu.GetComponent<Animation>().IsPlaying("idle"))
		{
			if ( Input.GetMouseButtonDown(0) ) {
				if (revengeButton.bounds.IntersectRay(guiRay))
				{
					SharedFunctions.LogFlurryEvent("EndGame_ReplayClick");
					destinationMenu = false;
					LeaveMenu();
				}
			}			
		}
		
		if (endOfLevelMenu.GetComponent<Animation>().IsPlaying("idle"))
		{			
			// Because && binds tighter than ||, Escape leaves to the menu on its own, without a
			// click on mainMenuButton.
			if (Input.GetMouseButtonDown(0) && mainMenuButton.bounds.IntersectRay(guiRay) || 
				Input.GetKeyDown(KeyCode.Escape)
				)
			{
				SharedFunctions.LogFlurryEvent("EndGame_MenuClick");
				destinationMenu = true;
				LeaveMenu();
			}
		}
		
		if (endOfLevelMenu.GetComponent<Animation>().IsPlaying("idle"))
		{
			if ( Input.GetMouseButtonDown(0) ) {
				// The active check keeps a hidden more button from taking clicks, because its
				// bounds can still intersect the ray.
				if (moreButton.bounds.IntersectRay(guiRay) && moreButton.gameObject.activeSelf)
				{
					SharedFunctions.LogFlurryEvent("EndGame_MoreClick");
					SharedFunctions.PlayOneShot(mainController.GetComponent<AudioSource>(), clickSound, 1.0f);
					adWrapper.ShowMoreGames();
				}
			}
		}
	}	
	
	public void OnGUI(bool iBlueWinner, bool iRedWinner, int iBlueScore, int iRedScore)
	{		
		int lRedScore = iRedScore;
		int lBlueScore = iBlueScore;
			
		// During the intro and the first 0.3 seconds of idle, the winner's score is shown one
		// lower. A blue winner with 3 is shown 2, then 3.
		if ((endOfLevelMenu.GetComponent<Animation>().IsPlaying("intro")) ||
			(endOfLevelMenu.GetComponent<Animation>().IsPlaying("idle")
				&& endOfLevelMenu.GetComponent<Animation>()["idle"].time < 0.3f)){
			if (iBlueWinner) {				
				--lBlueScore;	
			}			
		}			
			
		if ((endOfLevelMenu.GetComponent<Animation>().IsPlaying("intro")) ||
			(endOfLevelMenu.GetComponent<Animation>().IsPlaying("idle")
			&& endOfLevelMenu.GetComponent<Animation>()["idle"].time < 0.3f)){
			if (iRedWinner) {
				--lRedScore;				
			}
		}	
	
		// The same label draws both scores. The red score is drawn under a 180-degree rotation
		// about the screen centre so it faces the other side.
		redLabel.OnGUI(guiCamera, lBlueScore.ToString());
		
		Matrix4x4 lOldGuiMatrix = GUI.matrix;		
		GUIUtility.RotateAroundPivot(180.0f, new Vector2(Screen.width, Screen.height)/2.0f);
		redLabel.OnGUI(guiCamera, lRedScore.ToString());
		// Restoring the saved matrix keeps the rotation from affecting any GUI drawn later.
		GUI.matrix = lOldGuiMatrix;	
	}
	
	/// <summary>
	/// Particles are stopped and cleared so none remain when the outro plays. The destination must
	/// already be set in destinationMenu.
	/// </summary>
	void LeaveMenu() {
		foreach(ParticleSystem p in trophyBlueParticles)
		{
			p.Stop();
			p.Clear();
		}					
		foreach(ParticleSystem p in trophyRedParticles)
		{
			p.Stop();
			p.Clear();
		}	
		
		SharedFunctions.PlayOneShot(mainController.GetComponent<AudioSource>(), clickSound, 1.0f);
		endOfLevelMenu.GetComponent<Animation>().Play("outro");
	}
}
