/*
 * Shows the winner screen for the side that reached the target. It plays a win sound if sounds are
 * on, restarts the "idle" clip, fires that side's fireworks and shows its trophy. Update moves to
 * the end-of-level menu once the clip completes, so the screen lasts one clip length.
 */
using UnityEngine;
using System;

[Serializable]
public class WinnerView : BaseView
{
	public GameObject winnerMenu;
	
	// winner
    public AudioClip winnerSound;    
    private AudioSource winnerSoundSource;
	public GameObject blueTrophy;
	public GameObject redTrophy;
	public ParticleEmitter[] fireworksBlue;
	public ParticleEmitter[] fireworksRed;
	
	public override void Init(
		MainController iMainController,
		AdWrapper iAdWrapper,
		FingerManager iFingerManager,
		Camera iGUICamera,
		AudioClip iClickSound)
	{
      	base.Init(iMainController, iAdWrapper, iFingerManager, iGUICamera, iClickSound);
      	
		// A dedicated audio source is attached to the controller's object. Turning off play on
		// awake means it sounds only through ShowView.
		winnerSoundSource = SharedFunctions.AttachAudioSource(mainController.gameObject, winnerSound, false, 1.0f);
		
		winnerSoundSource.playOnAwake = false;
	}
	
	public void ShowView(bool iIsBlueWinner, bool iIsRedWinner)
	{
		winnerMenu.SetActive(true);
		
		if (ApplicationSettings.IsSoundsEnabled())
		{
			winnerSoundSource.Play();
		}
		
		// Update leaves the screen when this clip's normalized time reaches 1, so it is restarted
		// on each showing.
		winnerMenu.GetComponent<Animation>().Play("idle");

		if (iIsBlueWinner)
		{
        	foreach (ParticleEmitter particle in fireworksBlue)
        	{
	        	particle.Emit();
	        }
		}
		
		if (iIsRedWinner)
		{
        	foreach (ParticleEmitter particle in fireworksRed)
        	{
	        	particle.Emit();
	        }
	    }
	    
		// Each trophy follows its own flag, so both can show when both flags are true.
		blueTrophy.SetActive(iIsBlueWinner);
		redTrophy.SetActive(iIsRedWinner);
    }

    public void HideView()
    {
		winnerMenu.SetActive(false);
    }
    public void Update()
	{
        if (winnerMenu.GetComponent<Animation>()["idle"].normalizedTime >= 1.0f)
        {
			mainController.EnterState(MainController.State.EndOfLevelMenu);
        }
    }    
}
