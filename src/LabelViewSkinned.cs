/*
 * Draws text between two scene nodes styled by a GUISkin. On iPad, sizeMultiplier is overwritten
 * with the iPad value before the text is scaled.
 */
using UnityEngine;
using System;
 
[Serializable]
public class LabelViewSkinned
{
	public Transform topLeftNode;
	public Transform bottomRightNode;
	
	public GUISkin skin;
	
	public float sizeMultiplier = 1;
	public float sizeMultiplieriPad = 1;
	
	public void OnGUI(Camera iCamera, String iText)
	{
		if (SharedFunctions.IsIPAD()) { sizeMultiplier = sizeMultiplieriPad; }
		SharedFunctions.Label(iCamera, topLeftNode, bottomRightNode, iText,SharedFunctions.GetFontScaleFactor() * sizeMultiplier, skin);
	
	}
}
