/*
 * Feeds touch input into a fixed array of FingerData indexed by finger ID. Each frame, touches
 * with IDs 0 to 4 get their phase updated. Ended or cancelled touches release their finger; active
 * ones raycast from mainCamera and, on a hit, set that finger's position and hit object. Every
 * FingerData is then updated, so attached objects follow and old samples are dropped.
 * lastTouchTime counts seconds since the last active touch.
 */
using UnityEngine;
 
public class FingerManager : MonoBehaviour {
	//Public members
	[HideInInspector]
	public FingerData[] fingersData;
 
	//Private members
	public const int kMaxFingers = 5;
	public Camera mainCamera;
	float lastTouchTime;
	
	float maxReleaseForce = Mathf.Infinity;
	
	//Public methods
	void Awake()
	{
		fingersData = new FingerData[kMaxFingers];
		for (int i = 0; i < fingersData.Length; ++i)
		{
			fingersData[i] = new FingerData();
		}
	}
 
	// Update is called once per frame
	public void Update () {
		ProcessFingerTouch();
		for (int i = 0; i < fingersData.Length; ++i) {
			fingersData[i].Update();
		}
	}
 
	//Private methods
	void ProcessFingerTouch(){
        
		lastTouchTime += Time.deltaTime;
        
		for(int i = 0; i < InputTouchWrapper.GetTouchCount(); i++) {
			int fingerID = InputTouchWrapper.GetFingerID(i);
			
			// Higher IDs are ignored, since the finger ID is itself the array index.
			if (fingerID < 0 || fingerID >= fingersData.Length) { 
				continue;
			}
			
			fingersData[fingerID].touchPhase = InputTouchWrapper.GetPhase(i);
			// Cleared each frame, so it stays null when the raycast misses.
			fingersData[fingerID].hits = null;
			
			if (fingersData[fingerID].touchPhase == TouchPhase.Ended || fingersData[fingerID].touchPhase == TouchPhase.Canceled) {
				if (fingersData[fingerID] != null) fingersData[fingerID].Release(maxReleaseForce);
			}
			
			if (fingersData[fingerID].touchPhase == TouchPhase.Began ||
					fingersData[fingerID].touchPhase == TouchPhase.Moved ||
					fingersData[fingerID].touchPhase == TouchPhase.Stationary) {
					
					lastTouchTime = 0;
					
					Ray touchRay = mainCamera.ScreenPointToRay(InputTouchWrapper.GetPosition(i));
					RaycastHit hitInfo;
					
					if (Physics.Raycast(touchRay, out hitInfo)) {
						fingersData[fingerID].SetPosition(hitInfo.point);
						fingersData[fingerID].hits = hitInfo.collider.gameObject;
						fingersData[fingerID].fingerID = fingerID;
						
						// Runs after SetPosition and clears the samples, so a new touch does not
						// reuse the previous gesture's velocity.
						if (fingersData[fingerID].touchPhase == TouchPhase.Began) { fingersData[fingerID].OnTouchBegan(); }
					}
			}
		}
	}
	
	public float LastTouchTime() {return lastTouchTime;}
	public void SetMaxReleaseForce(float iMaxReleaseForce) {maxReleaseForce = iMaxReleaseForce;}
    public void ReleaseAll() {
        for (int i = 0; i < fingersData.Length; ++i) {
            // A zero cap makes every release force zero, so held objects are dropped at rest.
            fingersData[i].Release(0);
        }   
    }
}
