/*
 * Once at start, divides each local position component whose axis entry is positive by the aspect
 * multiplier times that entry. The multiplier comes from GetAspectMultiplier using the reference
 * resolution and clamp bounds. Zero or negative entries leave their component unchanged, which
 * also avoids dividing by zero. Example: with multiplier 1.1 and axis.x 1, an x of 2.2 becomes
 * 2.0.
 */
using UnityEngine;

public class ObjectPositionFix : MonoBehaviour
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
		
		transform.localPosition = new Vector3(
			axis.x > 0.0f ? transform.localPosition.x / (multiplier * axis.x) : transform.localPosition.x,
			axis.y > 0.0f ? transform.localPosition.y / (multiplier * axis.y) : transform.localPosition.y,
			axis.z > 0.0f ? transform.localPosition.z / (multiplier * axis.z) : transform.localPosition.z);
	}
}
