/*
 * Shows the countdown object, playing its sound when sounds are enabled, and enters the Game state
 * once the object's default animation clip reaches normalizedTime 1 in Update.
 */
using UnityEngine;

[System.Serializable]
public class GoView : BaseView {

	public GameObject Go123;	
	public AudioClip countdownSound;
	
	public void ShowView()
	{
		Go123.SetActive(true);	
		
		if (ApplicationSettings.IsSoundsEnabled())
		{
			mainController.GetComponent<AudioSource>().PlayOneShot(countdownSound);
		}
		Go123.GetComponent<Animation>().Play();
		
	}
	
	public void HideView()
	{
		Go123.SetActive(false);
	}
	
	public void Update()
	{	
		// The clip is looked up by the default clip's name, so only that clip's progress is
		// checked.
		if (Go123.GetComponent<Animation>()[Go123.GetComponent<Animation>().clip.name].normalizedTime >= 1.0f)
		{
			mainController.EnterState(MainController.State.Game);
		}		
	}
	
	public void OnGUI()
	{

	}
	
}
