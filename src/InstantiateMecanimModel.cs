/*
 * In Start, attaches an instance of modelPrefab under this transform and assigns
 * modelAnimationController to its Animator.
 */
using UnityEngine;
 
public class InstantiateMecanimModel : MonoBehaviour {
	GameObject model;
	
	
	public GameObject modelPrefab;
	public RuntimeAnimatorController modelAnimationController;
	
	Animator animator;
	// Use this for initialization
	void Start () {
		model = SharedFunctions.AttachPrefab(transform, modelPrefab);
		animator = model.GetComponent<Animator>();
		animator.runtimeAnimatorController = modelAnimationController;
	}
	
}
