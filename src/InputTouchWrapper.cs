using UnityEngine;
 
/// <summary>
/// Touch input wrapper; in the editor the mouse acts as finger 0.
/// </summary>
public class InputTouchWrapper {
	// Return the number of touches, simulating a single touch in the editor
	public static int GetTouchCount() 
	{
		if (!Application.isEditor)
			return Input.touchCount;
		else 
		{
			return 1;
		}
	}
 
	// Return the finger id, simulated as 0 in the editor
	public static int GetFingerID(int iTouchNumber) 
	{
		if (!Application.isEditor)
			return Input.touches[iTouchNumber].fingerId;
		else 
		{
			return 0;
		}
	}
 
 
	public static Vector2 GetPosition(int iTouchNumber) 
	{
		if (!Application.isEditor) 
		{
			return Input.touches[iTouchNumber].position;
		}
		else 
		{
			if (Input.GetMouseButton(0))
				return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			else
				return Vector2.zero;
		}
	}
 
	public static TouchPhase GetPhase(int iTouchNumber) 
	{
		if (!Application.isEditor)
			return Input.touches[iTouchNumber].phase;
		else 
		{
			if (Input.GetMouseButtonDown(0)) return TouchPhase.Began;
			if (Input.GetMouseButtonUp(0)) return TouchPhase.Ended;
 
			// In the editor, no mouse button means Canceled, so finger 0 releases every frame.
			return Input.GetMouseButton(0) ? TouchPhase.Moved : TouchPhase.Canceled;
		}
	}
}
