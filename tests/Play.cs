using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// the engine stand-in is one static world
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the Player does and plays it with touches and frames.
public class Play
{
	protected MainController game;
	protected StringWriter output = new StringWriter();

	// a fresh start of the app: statics as a new process has them, empty PlayerPrefs, a new scene
	protected void Start(int iWidth = 640, int iHeight = 960, bool iTutorial = true)
	{
		Host.SetScreen(iWidth, iHeight);
		Host.isEditor = false;
		Host.output = output;
		Host.UsePrefs(null);
		if (!iTutorial) MainController.DisableTutorial();
		Restart();
		UnityEngine.Object lAds = UnityEngine.Object.FindObjectOfType(typeof(AdWrapper));
		if (lAds) UnityEngine.Object.Destroy(((Component)lAds).gameObject);
		game = Scene.Load();
		Wait(0.1f);
	}

	protected static void Restart()
	{
		typeof(ApplicationSettings).GetField("isSettingsLoaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		typeof(AdWrapper).GetField("created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	protected static void Wait(float iSeconds) { for (int i = (int)Math.Round(iSeconds * 60); i > 0; --i) Host.Frame(1.0f / 60.0f); }
	protected static void Hold(float iX, float iY, float iSeconds) { Host.Touch(0, iX, iY); Wait(iSeconds); Host.Lift(0); Wait(0.05f); }
	protected static void Tap(float iX, float iY) { Hold(iX, iY, 0.05f); }

	protected static void Flick(int iFinger, float iX, float iY, float iToX, float iToY)
	{
		Host.Touch(iFinger, iX, iY);
		Wait(0.1f);
		Host.Touch(iFinger, iToX, iToY);
		Wait(0.05f);
		Host.Lift(iFinger);
		Wait(1.0f / 60.0f);
	}

	protected int Count(string iLine) { return output.ToString().Split('\n').Count(l => l.TrimEnd() == iLine); }
	protected static string[] Labels { get { return Host.labels.Select(l => l.text).ToArray(); } }
	protected static GameObject[] Pucks { get { return GameObject.FindGameObjectsWithTag("Puck").Concat(GameObject.FindGameObjectsWithTag("FlamingPuck")).ToArray(); } }

	// from the menu's idle: play, and the countdown
	protected static void ToGame()
	{
		Tap(320, 480);
		Wait(4.2f);
	}

	// flicks the first puck into the red gate at the top
	protected void Score()
	{
		Vector3 lPuck = Pucks[0].transform.position;
		float lX = 320 + lPuck.x * 100, lY = 480 + lPuck.z * 100;
		Flick(1, lX, lY, lX + (320 - lX) / 5, lY + 90);
		Wait(1.0f);
	}

	// from the menu's idle to the end of round's idle: winning score 1, blue wins
	protected void WinRound()
	{
		Hold(170, 630, 3.0f);
		ToGame();
		Score();
		Wait(4.2f);
	}
}
