/*
 * Inspector-configured GUI label drawn between two scene nodes with a set font, colour and
 * alignment, via SharedFunctions.Label.
 */
using UnityEngine;
using System;
 
[Serializable]
public class LabelView
{
	public Transform topLeftNode;
	public Transform bottomRightNode;
	
	public float sizeMultiplier = 1;
	public float sizeMultiplieriPad = 1;
	public Font font;
	public Color color;
	public TextAnchor aligment;
	
	public void OnGUI(Camera iCamera, float iFontScale, String iText)
	{
		// On iPad the iPad value overwrites sizeMultiplier itself, so later calls keep using it.
		if (SharedFunctions.IsIPAD()) { sizeMultiplier = sizeMultiplieriPad; }
		SharedFunctions.Label(iCamera, topLeftNode, bottomRightNode, iText,iFontScale * sizeMultiplier, color, font, aligment);
	
	}
    
	/// <summary>
	/// Uses the shared font scale factor instead of a scale passed in by the caller.
	/// </summary>
	public void OnGUI(Camera iCamera, String iText)
	{
		if (SharedFunctions.IsIPAD()) { sizeMultiplier = sizeMultiplieriPad; }
		SharedFunctions.Label(iCamera, topLeftNode, bottomRightNode, iText,SharedFunctions.GetFontScaleFactor() * sizeMultiplier, color, font, aligment);
	
	}
}
