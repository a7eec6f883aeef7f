/*
 * Tracks one finger's world position, drags an attached object with it, and throws the object on
 * release. SetPosition queues the previous position with a timestamp. Update drops samples older
 * than 0.1 seconds but keeps at least one, and FingerMovementForce divides the distance from the
 * oldest kept sample by the time elapsed, giving a velocity on the X/Z plane. Release applies that
 * velocity as an impulse, optionally capped, and resets the finger.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
 
public class FingerData {
	//Private classes
	class PositionData
	{
		public Vector3 position;
		public float time;
		public PositionData(Vector3 iPosition) {position = iPosition; time = Time.time;}
	}
	
	//Private data
	Vector3 position;
	Queue positionData;
	/// <summary>
	/// Age limit, in seconds, for samples used in the release velocity.
	/// </summary>
	float kMaxPositionIterpolationTime = 0.1f;
	
	//Public members
	public int fingerID = -1;
	public GameObject attachedGO;
	
	public GameObject hits;
	public TouchPhase touchPhase;

	//public
	public void Attach(GameObject iAttachedGO) {attachedGO = iAttachedGO;}
	public void Release(float iMaxForce = Mathf.Infinity)
	{
		//Release
		if (attachedGO != null) 
		{
			// The 2D velocity maps onto world X and Z, and the impulse has no vertical part.
			Vector3 movementForce = new Vector3(FingerMovementForce().x, 0, FingerMovementForce().y);
			if (movementForce.magnitude > iMaxForce) { movementForce = movementForce.normalized * iMaxForce; }
			// Existing motion is cleared first, so the throw depends only on the finger's speed.
			attachedGO.GetComponent<Rigidbody>().velocity = Vector3.zero;
			attachedGO.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			attachedGO.GetComponent<Rigidbody>().AddForce(movementForce, ForceMode.Impulse);
			
			attachedGO = null;
		}
		
		//Clear hit
		hits = null;
		fingerID = -1;
		if (positionData != null) positionData.Clear();
	}
	
	public void Update()
	{
		// Keeps the object's height and follows the finger only on X and Z.
		if (attachedGO != null) attachedGO.transform.position = new Vector3(position.x, attachedGO.transform.position.y, position.z);
        
		if (positionData != null && positionData.Count > 1) {
			while(Time.time - ((PositionData)positionData.Peek()).time > kMaxPositionIterpolationTime &&
					          positionData.Count > 1) {
				positionData.Dequeue();
			}
		}
	}
	
	public Vector2 FingerMovementForce()
	{
		if (positionData == null || positionData.Count <= 0) return Vector2.zero;
		
		PositionData oldData = (PositionData)positionData.Peek();
		Vector2 movementForce = new Vector2(position.x, position.z) - new Vector2(oldData.position.x, oldData.position.z);
		// Example: 0.5 units moved since a sample 0.1 seconds old gives a speed of 5.
		return movementForce / (Time.time - oldData.time);
	}
 
	public void OnTouchBegan()
	{
		//Clear position information
		if (positionData != null) positionData.Clear();
	}
	
	//accessors
	public void SetPosition(Vector3 iNewPosition)		
	{
		if (positionData == null) positionData = new Queue();
		// The old position is queued, not the new one, so samples record where the finger was
		// before each move.
		positionData.Enqueue(new PositionData(position));
		
		position = iNewPosition;
	}
	public Vector3 GetPosition() {return position;}
}
