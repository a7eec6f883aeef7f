/*
 * In Awake, attaches modelPrefab under this transform and plays the optional start animation. It
 * then calls baseAwake so subclasses can extend setup after the model exists.
 */
using UnityEngine;
 
public class InstantiateModel : MonoBehaviour {
	protected GameObject model;
	
	// Use this for initialization
	void Awake () {
		model = SharedFunctions.AttachPrefab(transform, modelPrefab);
		
		if (startAnimation.Length > 0) {
			model.GetComponent<Animation>().Play(startAnimation);
		}
		
		baseAwake();
	}
	
	protected virtual void baseAwake(){}
	
	public GameObject modelPrefab;
	public string startAnimation;

}
