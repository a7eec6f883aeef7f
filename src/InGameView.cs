/*
 * Handles in-game touch input each frame from LateUpdate. Init creates a dedicated audio source
 * for the quit sound and one hidden glow object per possible finger. ProcessFingerTouch first runs
 * the hold-to-quit button, then attaches fingers to pucks they hit. It shows a glow under each
 * attached finger, except the one holding the quit button.
 */
using UnityEngine;

[System.Serializable]
public class InGameView : BaseView {

	public GameObject appQuitButton;	
	public AudioClip appQuitSound;
	public GameObject fingerGlowPrefab;
		
	/// <summary>
	/// A separate source is kept so the quit sound can be stopped and replayed without affecting
	/// other sounds on the controller.
	/// </summary>
	private AudioSource appQuitAudioSource;
	private GameObject[] fingerGlow;
		
	public override void Init(MainController iMainController, AdWrapper iAdWrapper, FingerManager iFingerManager, Camera iGUICamera, AudioClip iClickSound)
	{
		base.Init(iMainController, iAdWrapper, iFingerManager, iGUICamera, iClickSound);						
		
		// The source is added to the controller's game object each time Init runs.
		appQuitAudioSource = mainController.gameObject.AddComponent<AudioSource> ();
		appQuitAudioSource.clip = appQuitSound;
		appQuitAudioSource.loop = false;
		appQuitAudioSource.playOnAwake = false;
		
		// One glow per possible finger. ProcessFingerTouch indexes this array by fingersData
		// position, so fingersData must have no more than kMaxFingers entries.
		fingerGlow = new GameObject[FingerManager.kMaxFingers];
		for (int i=0; i<fingerGlow.Length; ++i)
		{
			fingerGlow[i] = GameObject.Instantiate(fingerGlowPrefab) as GameObject;
			fingerGlow[i].SetActive(false);
		}		
	}
	
	public void ShowView()
	{
		appQuitButton.SetActive(true);    
    }
    
    public void HideView()
	{			
		// The glows are hidden here because ProcessFingerTouch, which normally toggles them, runs
		// only while the view updates.
		appQuitButton.SetActive(false);
		
		for (int i=0; i<fingerGlow.Length; ++i)
		{
			fingerGlow[i].SetActive(false);
		}
    }
    
	public void Update()
	{
		
	}
	
	public void LateUpdate()
	{
		ProcessFingerTouch();
	}
	
	public void OnGUI()
	{
		
	}
	
	/// <summary>
	/// Hold-to-quit. A touch beginning on the button starts its clip, and stationary or moving
	/// touches keep it held. With no holder the clip rewinds to 0 and the sound stops. Reaching the
	/// clip's end leaves to the main menu. Returns the holding finger's ID, or -1.
	/// </summary>
	private int ProcessAppQuitButton()
	{
		bool isPressed = false;
		int activeFinger = -1;
		for (int index = 0; index < InputTouchWrapper.GetTouchCount(); index++) {
			TouchPhase tp = InputTouchWrapper.GetPhase(index);
			Ray guiRay = guiCamera.ScreenPointToRay(InputTouchWrapper.GetPosition(index));				
			// Touches are tested against the collider bounds with a ray from the GUI camera.
			if (appQuitButton.GetComponent<Collider>().bounds.IntersectRay(guiRay)) {
				if (!appQuitButton.GetComponent<Animation>().isPlaying && 
						tp == TouchPhase.Began)
				{
					appQuitButton.GetComponent<Animation>().Play();
					isPressed = true;					
					activeFinger = InputTouchWrapper.GetFingerID(index);
					SharedFunctions.LogFlurryEvent("InGame_QuitStarted");
				}				
				
				if (!appQuitAudioSource.isPlaying && 
						tp == TouchPhase.Began &&
						ApplicationSettings.IsSoundsEnabled())
				{
					appQuitAudioSource.Play();																
				}				
								
				if (appQuitButton.GetComponent<Animation>().isPlaying) {
					if (tp == TouchPhase.Stationary ||
							tp == TouchPhase.Moved) {
						isPressed = true;					
						activeFinger = InputTouchWrapper.GetFingerID(index);							
					}
				}
			}
		}
		
		// When no touch holds the button this frame, the clip is sampled at time 0, which rewinds
		// it.
		if (!isPressed){									
			SharedFunctions.SampleAnimation(appQuitButton.GetComponent<Animation>(), appQuitButton.GetComponent<Animation>().clip.name, 0.0f);						
			if (appQuitAudioSource.isPlaying) {
				appQuitAudioSource.Stop();
			}
		}			
		
		// This is checked every frame regardless of touches, so the exit happens on the frame the
		// clip reaches its end.
		if (appQuitButton.GetComponent<Animation>()[appQuitButton.GetComponent<Animation>().clip.name].normalizedTime >= 1.0f)
		{
			SharedFunctions.LogFlurryEvent("InGame_QuitComplete");		
			mainController.EnterState(MainController.State.MainMenu);
		}		
		
		return activeFinger;
	}
	
	private void ProcessFingerTouch()
	{		
		// The quit button runs first so its holding finger is known before the glows are updated.
		int appQuitButtonActiveFinger = ProcessAppQuitButton();
		
		for (int i=0; i<fingerManager.fingersData.Length; ++i)
		{				
			FingerData fingerData = fingerManager.fingersData[i];		
			
			if (fingerData.hits != null)
			{
				// Only objects tagged Puck or FlamingPuck are attached, and only to a finger that
				// has nothing attached yet.
				if (fingerData.hits.tag == "Puck" ||
					fingerData.hits.tag == "FlamingPuck")
				{
					if (fingerData.attachedGO == null)
					{
						fingerData.Attach(fingerData.hits);													
					}
				}
			}			
			
			// A glow shows only for a finger that is hitting something and has an object attached,
			// and that is not the finger holding the quit button.
			fingerGlow[i].SetActive(fingerData.hits != null && fingerData.attachedGO != null &&
										(appQuitButtonActiveFinger == -1 || appQuitButtonActiveFinger != fingerData.fingerID));
				
			if (fingerGlow[i].activeSelf)
			{
				fingerGlow[i].transform.position = new Vector3(fingerData.GetPosition().x, 0.01f, fingerData.GetPosition().z);
			
				// The alpha eases toward 1. At 60 fps the step is about 0.167 of the remaining
				// gap, so alpha goes from 0 to about 0.17 after one frame.
				SharedFunctions.SetAlpha(fingerGlow[i].GetComponent<Renderer>(), Mathf.Lerp(fingerGlow[i].GetComponent<Renderer>().material.color.a, 1.0f, Time.deltaTime * 10.0f));

			}else{
				// Alpha is reset to 0 so a glow shown again fades in from transparent.
				SharedFunctions.SetAlpha(fingerGlow[i].GetComponent<Renderer>(), 0.0f);					
			}			
		}				
	}	
}
