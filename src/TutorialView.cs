/*
 * Plays the tutorial animation and uses its current time to spawn a demo puck and pin it to one of
 * two animated dummies. When the clip completes, the view enters Go and stores that the tutorial
 * is done, so the main menu skips it from then on. OnGUI draws four localized captions each frame.
 */
using UnityEngine;
using System;

[Serializable]
public class TutorialView : BaseView
{
	// tutorial
	public GameObject tutorial;
	public GameObject tutorialPuckPrefab;
	public Transform tutorialPuck1Dummy;
	public Transform tutorialPuck2Dummy;
	private GameObject tutorialPuck;
	public LabelViewSkinned tutorialPart1Label;
	public LabelViewSkinned tutorialPart2Label;
	public LabelViewSkinned tutorialPart3Label;
	public LabelViewSkinned tutorialPart4Label;
	
	public void ShowView()
	{
		tutorial.SetActive(true);
        tutorial.GetComponent<Animation>().Play();
    }

    public void HideView()
    {
		tutorial.SetActive(false);
    }

    public void Update()
	{
        // tutorial progress
	    float tutorialPosition = tutorial.GetComponent<Animation>()[tutorial.GetComponent<Animation>().clip.name].time;
        
        // A puck is created only inside frame windows 115–130 or 220–230, and only if none exists.
        if (tutorialPuck == null && tutorialPosition * 30 >= 115 && tutorialPosition * 30 < 130)
        {
	        tutorialPuck = (GameObject)GameObject.Instantiate(tutorialPuckPrefab);
        }

        // Unity's null check is also true for a destroyed object, so this second window replaces a
        // puck destroyed since the first window.
        if (tutorialPuck == null && tutorialPosition * 30 >= 220 && tutorialPosition * 30 < 230)
        {
	        tutorialPuck = (GameObject)GameObject.Instantiate(tutorialPuckPrefab);
        }
        
        if (tutorialPuck != null && tutorialPosition * 30 >= 220)
        {
	        // From frame 220 the puck follows the second dummy, before that the first, always
	        // offset 10 units toward negative x.
	        tutorialPuck.transform.position = tutorialPuck2Dummy.transform.position - new Vector3(10f, 0.0f, 0.0f);
        }	        

        if (tutorialPuck != null && tutorialPosition * 30 < 220)
        {
	        tutorialPuck.transform.position = tutorialPuck1Dummy.transform.position - new Vector3(10f, 0.0f, 0.0f);
        }	        
        
   		// At clip end, EnterState hides this view; after that, the flag is stored so later menus
   		// go straight to Go.
   		if (tutorial.GetComponent<Animation>()[tutorial.GetComponent<Animation>().clip.name].normalizedTime >= 1.0f)
        {
	        mainController.EnterState(MainController.State.Go);
	        
	        MainController.DisableTutorial();
	    }
    }
    
    public void OnGUI()
    {
    	tutorialPart1Label.OnGUI(guiCamera, SharedFunctions.GetLocalizedString("FIND A WORTHY OPPONENT!", "FIND A WORTHY OPPONENT!"));
    	tutorialPart2Label.OnGUI(guiCamera, SharedFunctions.GetLocalizedString("SCORE GOALS INTO OPPOSITE GATES!", "SCORE GOALS INTO OPPOSITE GATES!"));
    	tutorialPart3Label.OnGUI(guiCamera, SharedFunctions.GetLocalizedString("PROTECT YOUR GATES!", "PROTECT YOUR GATES!"));
    	tutorialPart4Label.OnGUI(guiCamera, SharedFunctions.GetLocalizedString("FINGER-BRAWL YOUR WAY TO VICTORY!", "FINGER-BRAWL YOUR WAY TO VICTORY!"));
    }    
}
