using UnityEngine;
using System.Collections.Generic;
using Prime31;

/// <summary>
/// Helpers shared by the game's scripts: device checks, screen fitting, labels, settings-aware sound
/// and vibration, analytics, score digits and prefab attachment.
/// </summary>
public class SharedFunctions
{
	// the layouts are made for 640x960
	private const float kReferenceHeight = 960.0f;

	/// <summary>
	/// A tablet: short side over long side is at least 0.7 (4:3 is 0.75, phones 0.56 to 0.67).
	/// </summary>
	public static bool IsIPAD()
	{
		return Mathf.Min(Screen.width, Screen.height) / (float)System.Math.Max(Screen.width, Screen.height) >= 0.7f;
	}

	/// <summary>
	/// A tall phone: long side over short side is at least 1.7 (16:9).
	/// </summary>
	public static bool IsIphone5()
	{
		return System.Math.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height) >= 1.7f;
	}

	public static float GetAspectMultiplier(float iResolutionX, float iResolutionY, float iMin, float iMax)
	{
		return Mathf.Clamp(((float)Screen.width / Screen.height) / (iResolutionX / iResolutionY), iMin, iMax);
	}

	public static float GetFontScaleFactor()
	{
		return Screen.height / kReferenceHeight;
	}

	public static void Label(Camera iCamera, Transform iTopLeft, Transform iBottomRight, string iText, float iFontScale, Color iColor, Font iFont, TextAnchor iAlignment)
	{
		GUIStyle lStyle = new GUIStyle();
		lStyle.font = iFont;
		lStyle.fontSize = Mathf.RoundToInt(iFont.fontSize * iFontScale);
		lStyle.normal.textColor = iColor;
		lStyle.alignment = iAlignment;
		GUI.Label(GetScreenRect(iCamera, iTopLeft, iBottomRight), iText, lStyle);
	}

	public static void Label(Camera iCamera, Transform iTopLeft, Transform iBottomRight, string iText, float iFontScale, GUISkin iSkin)
	{
		GUIStyle lStyle = new GUIStyle(iSkin.label);
		lStyle.fontSize = Mathf.RoundToInt(iSkin.label.fontSize * iFontScale);
		GUI.Label(GetScreenRect(iCamera, iTopLeft, iBottomRight), iText, lStyle);
	}

	// GUI's y runs down from the top of the screen.
	private static Rect GetScreenRect(Camera iCamera, Transform iTopLeft, Transform iBottomRight)
	{
		Vector3 lTopLeft = iCamera.WorldToScreenPoint(iTopLeft.position);
		Vector3 lBottomRight = iCamera.WorldToScreenPoint(iBottomRight.position);
		return new Rect(lTopLeft.x, Screen.height - lTopLeft.y, lBottomRight.x - lTopLeft.x, lTopLeft.y - lBottomRight.y);
	}

	public static void LogFlurryEvent(string iEvent)
	{
		FlurryAnalytics.logEvent(iEvent);
	}

	public static void LogFlurryEvent(string iEvent, string iParamName, string iParamValue)
	{
		Dictionary<string, string> lParameters = new Dictionary<string, string>();
		lParameters[iParamName] = iParamValue;
		FlurryAnalytics.logEvent(iEvent, lParameters);
	}

	public static void SetAlpha(Renderer iRenderer, float iAlpha)
	{
		Color lColor = iRenderer.material.color;
		lColor.a = iAlpha;
		iRenderer.material.color = lColor;
	}

	public static void Vibrate()
	{
		if (ApplicationSettings.IsVibrationEnabled()) { Handheld.Vibrate(); }
	}

	public static void PlayOneShot(AudioSource iSource, AudioClip iClip, float iVolume)
	{
		if (ApplicationSettings.IsSoundsEnabled()) { iSource.PlayOneShot(iClip, iVolume); }
	}

	/// <summary>
	/// Shows iValue one digit a renderer, most significant first, by moving each texture along a
	/// 0-9 strip. Hidden leading zeros switch the renderer off; the last digit always shows.
	/// </summary>
	public static void SplitDigit(int iValue, Renderer[] iDigits, bool iHideLeadingZeros, bool iVertical)
	{
		for (int i = 0; i < iDigits.Length; ++i)
		{
			int lPower = Mathf.RoundToInt(Mathf.Pow(10.0f, iDigits.Length - 1 - i));
			float lOffset = (iValue / lPower) % 10 * 0.1f;
			iDigits[i].material.mainTextureOffset = iVertical ? new Vector2(0.0f, lOffset) : new Vector2(lOffset, 0.0f);
			iDigits[i].enabled = !iHideLeadingZeros || iValue >= lPower || i == iDigits.Length - 1;
		}
	}

	/// <summary>
	/// Instantiates the prefab as a child of iParent, keeping the prefab's local transform.
	/// </summary>
	public static GameObject AttachPrefab(Transform iParent, GameObject iPrefab)
	{
		GameObject lObject = (GameObject)Object.Instantiate(iPrefab);
		lObject.transform.parent = iParent;
		lObject.transform.localPosition = iPrefab.transform.localPosition;
		lObject.transform.localRotation = iPrefab.transform.localRotation;
		lObject.transform.localScale = iPrefab.transform.localScale;
		return lObject;
	}

	public static AudioSource AttachAudioSource(GameObject iObject, AudioClip iClip, bool iLoop, float iVolume)
	{
		AudioSource lSource = iObject.AddComponent<AudioSource>();
		lSource.clip = iClip;
		lSource.loop = iLoop;
		lSource.volume = iVolume;
		return lSource;
	}

	/// <summary>
	/// Puts the clip at iTime and stops it, as sampling a legacy clip does.
	/// </summary>
	public static void SampleAnimation(Animation iAnimation, string iClipName, float iTime)
	{
		AnimationState lState = iAnimation[iClipName];
		lState.enabled = true;
		lState.time = iTime;
		iAnimation.Sample();
		lState.enabled = false;
	}

	/// <summary>
	/// The project ships no translations, so the default text is returned.
	/// </summary>
	public static string GetLocalizedString(string iKey, string iDefault)
	{
		return iDefault;
	}
}
