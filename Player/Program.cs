// The Player: does what Unity's player does for the game on the engine stand-in. It loads the scene,
// reads input lines (touch F X Y, lift F, key escape, wait S, # comments) until the end or quit, and
// prints what a player would see after each wait.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] iArguments)
	{
		// The screen size is read only when two arguments are given, so a single argument is
		// ignored and the default is 640x960, the size Scene lays its positions out for. These
		// parses sit outside the try, so a bad number ends the program.
		Host.SetScreen(iArguments.Length >= 2 ? int.Parse(iArguments[0]) : 640, iArguments.Length >= 2 ? int.Parse(iArguments[1]) : 960);
		string lFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "puck-game");
		// The settings folder may not exist on a first run. CreateDirectory makes it, and does
		// nothing when it is already there, so UsePrefs can keep its file inside it.
		Directory.CreateDirectory(lFolder);
		Host.UsePrefs(Path.Combine(lFolder, "prefs.txt"));
		MainController lController = Scene.Load();
		string lLine;
		// Host.quit is checked before each read, so once a frame sets it no further line is taken.
		while (!Host.quit && (lLine = Console.ReadLine()) != null)
		{
			string[] lWords = lLine.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (lWords.Length == 0 || lWords[0].StartsWith("#")) continue;
			if (lWords[0] == "quit") break;
			try
			{
				switch (lWords[0])
				{
					case "touch": Host.Touch(int.Parse(lWords[1]), Number(lWords[2]), Number(lWords[3])); break;
					case "lift": Host.Lift(int.Parse(lWords[1])); break;
					// The when clause sends any key other than escape to default as an unknown
					// line. A bare "key" throws IndexOutOfRange and is reported as unreadable.
					case "key" when lWords[1] == "escape": Host.PressKey(KeyCode.Escape); break;
					case "wait":
						// Each frame is a sixtieth of a second. For example, wait 0.5 runs 30
						// frames, wait 0.01 rounds 0.6 up to one frame, and wait 0 runs none but
						// still prints the screen.
						for (int i = (int)Math.Round(Number(lWords[1]) * 60); i > 0 && !Host.quit; --i) Host.Frame(1.0f / 60.0f);
						if (!Host.quit) Console.WriteLine(Describe(lController));
						break;
					default: Console.WriteLine("unknown line: " + lLine); break;
				}
			}
			catch (Exception lError) when (lError is FormatException || lError is IndexOutOfRangeException)
			{
				Console.WriteLine("unreadable line: " + lLine);
			}
		}
	}

	private static float Number(string iText) { return float.Parse(iText, CultureInfo.InvariantCulture); }

	// The screen line: time, views and objects shown, labels, pucks and each gate's score.
	private static string Describe(MainController iController)
	{
		var lShown = new List<string>();
		var lObjects = new Dictionary<string, GameObject> {
			{ "menu", iController.mainMenuView.mainMenu }, { "menu-more", iController.mainMenuView.moreButton.gameObject },
			{ "tutorial", iController.tutorialView.tutorial }, { "countdown", iController.goView.Go123 },
			{ "quit-button", iController.inGameView.appQuitButton }, { "winner", iController.winnerView.winnerMenu },
			{ "blue-trophy", iController.winnerView.blueTrophy }, { "red-trophy", iController.winnerView.redTrophy },
			{ "end-of-round", iController.endGameView.endOfLevelMenu }, { "end-more", iController.endGameView.moreButton.gameObject } };
		// activeInHierarchy counts an object only when it and every one of its parents are active.
		foreach (var lObject in lObjects) if (lObject.Value.activeInHierarchy) lShown.Add(lObject.Key);
		// Label y is flipped from GUI's top-down y, so that labels and pucks, which
		// WorldToScreenPoint gives bottom-up, share one pixel frame.
		var lLabels = Host.labels.Select(l => string.Format(CultureInfo.InvariantCulture, "\"{0}\" {1:0},{2:0} size {3}{4}",
			l.text, l.center.x, Screen.height - l.center.y, l.fontSize, l.angle != 0 ? " turned " + l.angle : ""));
		var lPucks = new[] { "Puck", "FlamingPuck" }.SelectMany(t => GameObject.FindGameObjectsWithTag(t)).Select(p => {
			Vector3 lPoint = iController.mainCamera.WorldToScreenPoint(p.transform.position);
			return string.Format(CultureInfo.InvariantCulture, "{0} {1:0},{2:0}", p.tag, lPoint.x, lPoint.y); });
		return string.Format(CultureInfo.InvariantCulture, "screen {0:0.00}s | shown: {1} | labels: {2} | pucks: {3} | gates: red {4} blue {5}",
			Time.time, string.Join(" ", lShown), string.Join("; ", lLabels), string.Join("; ", lPucks), iController.gateRed.GetScore(), iController.gateBlue.GetScore());
	}
}
