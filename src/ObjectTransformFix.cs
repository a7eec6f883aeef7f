/*
 * In Awake, sets this object's local position and scale from one of three per-device presets. In
 * the editor, testingMode 1, 2 or 3 forces the iPad, iPhone4 or iPhone5 preset. Otherwise
 * SharedFunctions checks for iPad, then iPhone5, and any other device gets the iPhone4 preset.
 */
using UnityEngine;
using System;
 
public class ObjectTransformFix : MonoBehaviour {
    [Serializable]
    public class TransformData
    {
        public Vector3 position;
        /// <summary>
        /// Defaults to unit scale, so a preset left unset keeps normal size.
        /// </summary>
        public Vector3 scale = Vector3.one;
    }
    
    public static int testingMode = 0; // 1 = iPad, 2 = iPhone4, 3 = iPhone5,
	public TransformData iPadTransform;
	public TransformData iPhone4Transform;
	public TransformData iPhone5Transform;
	
	void Awake()
	{
	    if (Application.isEditor && testingMode == 1) { ApplyTransform(iPadTransform); return; }
	    if (Application.isEditor && testingMode == 2) { ApplyTransform(iPhone4Transform); return; }
	    if (Application.isEditor && testingMode == 3) { ApplyTransform(iPhone5Transform); return; }
	    if (SharedFunctions.IsIPAD()) { ApplyTransform(iPadTransform); return; }
	    else if (SharedFunctions.IsIphone5()) { ApplyTransform(iPhone5Transform); return; }
	    else { ApplyTransform(iPhone4Transform); }
	}
	
	public void ApplyTransform(TransformData iTransform)
	{
	    transform.localPosition = iTransform.position;
	    transform.localScale = iTransform.scale;
	}
}
