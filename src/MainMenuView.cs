/*
 * Drives the main menu. Each frame, Update casts a ray from the GUI camera through the mouse and,
 * while the "idle" clip plays, hit-tests buttons against their renderer bounds. The buttons are
 * play, more games, vibration, sounds and the round-count arrows. ShowView plays "idle" the first
 * time and "intro" after that, and "intro" runs into "idle". Play starts "outro", and when "outro"
 * ends the view enters Tutorial or Go. The round count is held as a float so that a held arrow can
 * speed up; OnGUI and GetTargetRounds round it.
 */
using UnityEngine;
using System;

[Serializable]
public class MainMenuView : BaseView
{
    // main menu UI
    public GameObject mainMenu;
    public Renderer playButton;
    public Renderer playButtonFlash;
    public Transform playButtonFlashNode;
    public Renderer moreButton;
    public Renderer vibrationButton;
    public Texture2D vibrationOnTexture;
    public Texture2D vibrationOffTexture;
    public Renderer soundsButton;
    public Texture2D soundsOnTexture;
    public Texture2D soundsOffTexture;
    public Renderer increaseButton;
    public Renderer decreaseButton;
    /// <summary>
    /// Per-second change while an arrow is held; it restarts at 1 on each new press and grows by 4
    /// per second.
    /// </summary>
    private float roundsRate = 1.0f;
    /// <summary>
    /// Reset to the device default in every ShowView, so an earlier choice is not kept between
    /// matches.
    /// </summary>
    private float targetRounds = 6.0f;
    public LabelViewSkinned roundsLabel;
    /// <summary>
    /// Only the first ShowView skips the intro.
    /// </summary>
    private bool isFirstTime = true;
    public Renderer background;
    public Transform backgroundOpacityDummy;

    public void ShowView()
    {
        mainMenu.SetActive(true);
        
        // those two numbers need to be different, even though in reality it's the same
        targetRounds = SharedFunctions.IsIPAD() ? 15 : 6;
        
        // Clears any scroll left from the last visit; Update then drives the offset from the
        // animated node.
        playButtonFlash.material.mainTextureOffset = Vector2.zero;

        if (isFirstTime)
        {
	        mainMenu.GetComponent<Animation>().Play("idle");
        }
        else
        {
	        mainMenu.GetComponent<Animation>().Play("intro");
        }

        isFirstTime = false;
        
        vibrationButton.material.mainTexture = ApplicationSettings.IsVibrationEnabled() ? vibrationOnTexture : vibrationOffTexture;
        soundsButton.material.mainTexture = ApplicationSettings.IsSoundsEnabled() ? soundsOnTexture : soundsOffTexture;
        
        moreButton.gameObject.SetActive(adWrapper.IsMoreAppLoaded());
        
        SharedFunctions.SetAlpha(background, backgroundOpacityDummy.localPosition.x);
    }

    public void HideView()
    {
        mainMenu.SetActive(false);
    }

    public void Update()
    {
        Ray ray = guiCamera.ScreenPointToRay(Input.mousePosition);
	    
        // The flash scroll follows the x position of an animated node.
        playButtonFlash.material.mainTextureOffset = new Vector2(playButtonFlashNode.localPosition.x, 0.0f);
        
        // Alpha follows the x of an animated dummy, as in ShowView.
        SharedFunctions.SetAlpha(background, backgroundOpacityDummy.localPosition.x);
        moreButton.gameObject.SetActive(adWrapper.IsMoreAppLoaded());
        
        // Escape, which is also the Android back key, quits the app from the menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
	        Application.Quit();
        }
        
        // play is ready - move to the next state
    	if (mainMenu.GetComponent<Animation>().IsPlaying("outro") && mainMenu.GetComponent<Animation>()["outro"].normalizedTime >= 1.0f)
        {
	        mainController.EnterState(MainController.IsTutorialEnabled() ? MainController.State.Tutorial : MainController.State.Go);
        }
        
        // When the intro finishes, the menu switches to idle, which unlocks the buttons.
        if (mainMenu.GetComponent<Animation>().IsPlaying("intro") && mainMenu.GetComponent<Animation>()["intro"].normalizedTime >= 1.0f)
        {
	        mainMenu.GetComponent<Animation>().Play("idle");
        }

        // Buttons respond only to a fresh press during idle, so they ignore clicks during the
        // intro and outro.
        if (mainMenu.GetComponent<Animation>().IsPlaying("idle") && Input.GetMouseButtonDown(0))
        {
		    if (playButton.bounds.IntersectRay(ray))
		    {
		    	SharedFunctions.LogFlurryEvent("MainMenu_PlayClick");
		       	SharedFunctions.PlayOneShot(mainController.GetComponent<AudioSource>(), clickSound, 1.0f);

			    // disable buttons and move out to go view, preferably via some trigger animation
			    mainMenu.GetComponent<Animation>().Play("outro");
		    }
        }

        if (mainMenu.GetComponent<Animation>().IsPlaying("idle") && Input.GetMouseButtonDown(0))
        {
		    // Renderer bounds stay hittable while hidden, so the active check keeps a hidden
		    // button from responding.
		    if (moreButton.bounds.IntersectRay(ray) && moreButton.gameObject.activeSelf)
		    {
		    	SharedFunctions.LogFlurryEvent("MainMenu_MoreClick");
		       	SharedFunctions.PlayOneShot(mainController.GetComponent<AudioSource>(), clickSound, 1.0f);
			    adWrapper.ShowMoreGames();
		    }
        }

        if (mainMenu.GetComponent<Animation>().IsPlaying("idle") && Input.GetMouseButtonDown(0))
        {
		    if (vibrationButton.bounds.IntersectRay(ray))
		    {
		    	SharedFunctions.LogFlurryEvent("MainMenu_VibrationClick");
		        ApplicationSettings.SetVibrationEnabled(!ApplicationSettings.IsVibrationEnabled());
		        SharedFunctions.Vibrate();
		       	SharedFunctions.PlayOneShot(mainController.GetComponent<AudioSource>(), clickSound, 1.0f);
		        vibrationButton.material.mainTexture = ApplicationSettings.IsVibrationEnabled() ? vibrationOnTexture : vibrationOffTexture;
		    }
        }
        
        if (mainMenu.GetComponent<Animation>().IsPlaying("idle") && Input.GetMouseButtonDown(0))
        {
		    if (soundsButton.bounds.IntersectRay(ray))
		    {
		    	SharedFunctions.LogFlurryEvent("MainMenu_SoundsClick");
		        ApplicationSettings.SetSoundsEnabled(!ApplicationSettings.IsSoundsEnabled());
		       	SharedFunctions.PlayOneShot(mainController.GetComponent<AudioSource>(), clickSound, 1.0f);
		        soundsButton.material.mainTexture = ApplicationSettings.IsSoundsEnabled() ? soundsOnTexture : soundsOffTexture;
		    }
        }
        
        // This branch uses the held button, not a fresh press, so holding an arrow keeps changing
        // the count.
        if (mainMenu.GetComponent<Animation>().IsPlaying("idle") && Input.GetMouseButton(0))
        {
			if (increaseButton.bounds.IntersectRay(ray) || decreaseButton.bounds.IntersectRay(ray))
			{
				float oldRounds = targetRounds;
				// On the press frame the rate resets to 1 and the step gains a flat 1, so a tap
				// moves about one round. Held for t seconds, the rate is about 1+4t, so the change
				// adds up to about t+2t² (about 3 more after 1 second).
				roundsRate = Input.GetMouseButtonDown(0) ? 1.0f : roundsRate + Time.deltaTime * 4.0f;
				float mod = roundsRate * Time.deltaTime + (Input.GetMouseButtonDown(0) ? 1.0f : 0.0f);
				// If the ray hits both arrows, increase wins.
				targetRounds += mod * (increaseButton.bounds.IntersectRay(ray) ? 1.0f : -1.0f);
				// Kept within 1 to 99 so the nearest whole number shown and returned is always in
				// that range.
				targetRounds = Mathf.Clamp(targetRounds, 1.0f, 99.0f);
				// Compare nearest whole numbers so the click sounds once per visible number change,
				// not every frame while held.
				if (ApplicationSettings.IsSoundsEnabled() && Mathf.RoundToInt(oldRounds) != Mathf.RoundToInt(targetRounds))
				{
			       	SharedFunctions.PlayOneShot(mainController.GetComponent<AudioSource>(), clickSound, 1.0f);
				}
			}
        }        
    }
    
    public void OnGUI()
    {
    	// The label is drawn only during idle, matching when the arrows respond.
    	if (mainMenu.GetComponent<Animation>().IsPlaying("idle"))
    	{
			roundsLabel.OnGUI(guiCamera, Mathf.RoundToInt(targetRounds).ToString());
		}
    }
    
    /// <summary>
    /// Returns the value shown in the label, the fractional count rounded to the nearest whole number.
    /// </summary>
    public int GetTargetRounds()
    {
    	return Mathf.RoundToInt(targetRounds);
    }
}
