/*
 * Shared base for the view classes: Init stores the controller, ad wrapper, finger manager, GUI
 * camera and click sound, which subclasses then read as protected fields.
 */
using UnityEngine;

public class BaseView
{
	
	protected MainController mainController;
	protected AdWrapper adWrapper;
	protected FingerManager fingerManager;
	protected Camera guiCamera;
	
	protected AudioClip clickSound;
	
	public virtual void Init(MainController iMainController, AdWrapper iAdWrapper, FingerManager iFingerManager, Camera iGUICamera, AudioClip iClickSound)
	{
		mainController = iMainController;
		fingerManager = iFingerManager;
		adWrapper = iAdWrapper;
		guiCamera = iGUICamera;
		clickSound = iClickSound;
	}
	
}
