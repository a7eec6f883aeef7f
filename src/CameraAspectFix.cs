/*
 * Scales the attached camera once at Start by a multiplier from
 * SharedFunctions.GetAspectMultiplier, built from the reference resolution and the clamp bounds.
 */
using UnityEngine;

public class CameraAspectFix : MonoBehaviour {
	
	public float screenResolutionX = 640.0f;
	public float screenResolutionY = 960.0f;
	
	public float minMultiplier = 0.85f;
	public float maxMultiplier = 1.15f;
	
	void Start(){
		float multiplier = SharedFunctions.GetAspectMultiplier(screenResolutionX, screenResolutionY, minMultiplier, maxMultiplier);
		
		if (GetComponent<Camera>().orthographic){			
			// Orthographic size is divided by the multiplier while field of view is multiplied, so
			// a multiplier of 1.1 turns size 5 into about 4.55.
			GetComponent<Camera>().orthographicSize *= (1.0f / multiplier);
		}else{			
			GetComponent<Camera>().fieldOfView *= multiplier;
		}
		
	}	
}
