/*
 * Once at start, multiplies each local scale component whose axis entry is positive by the aspect
 * multiplier from GetAspectMultiplier. Only the entry's sign matters, not its size. Example:
 * multiplier 0.9, scale (2,1,1) and axis (1,0,0) give (1.8,1,1).
 */
using UnityEngine;

public class ObjectScaleFix : MonoBehaviour
{
	public Vector3 axis;
	    
    public float screenResolutionX = 640.0f;
    public float screenResolutionY = 960.0f; // iphone 1.5x
    public float minMultiplier = 0.85f;
    public float maxMultiplier = 1.15f;

	void Start()
	{
    	float multiplier = SharedFunctions.GetAspectMultiplier(
    		screenResolutionX,
			screenResolutionY,
			minMultiplier,
			maxMultiplier);
		
		transform.localScale = new Vector3(
			axis.x > 0.0f ? multiplier * transform.localScale.x : transform.localScale.x,
			axis.y > 0.0f ? multiplier * transform.localScale.y : transform.localScale.y,
			axis.z > 0.0f ? multiplier * transform.localScale.z : transform.localScale.z);
	}
}
