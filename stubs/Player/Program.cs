// The start, a host example standing in for the engine's player: runs the scene's frames and feeds
// them the input typed on the console, one command a line.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Program {
	public const string USAGE = "commands: click X Y | hold X Y SECONDS | key AXIS VALUE SECONDS | tap NAME | wait SECONDS | screen";
	
	public static void Main(string[] args) {
		Host.Report = Console.WriteLine;
		GameScene.Build();
		Host.Frame();
		Console.WriteLine(USAGE);
		string line;
		while ((line = Console.ReadLine()) != null) {
			Execute(line, Console.Out);
		}
	}
	
	/// <summary>
	/// Runs one typed command. X and Y are screen pixels from the top left.
	/// </summary>
	public static void Execute(string line, TextWriter output) {
		string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		try {
			switch (words[0] + " " + words.Length) {
				case "click 3":
					Click(Number(words[1]), Number(words[2]));
					return;
				case "hold 4":
					Hold(Number(words[1]), Number(words[2]), Number(words[3]));
					return;
				case "key 4":
					Key(words[1], Number(words[2]), Number(words[3]));
					return;
				case "tap 2":
					if (!Tap(words[1])) {
						output.WriteLine(words[1] + " is not shown");
					}
					return;
				case "wait 2":
					Host.Run(Number(words[1]));
					return;
				case "screen 1":
					PrintScreen(output);
					return;
			}
		} catch (FormatException) {
		}
		output.WriteLine(USAGE);
	}
	
	/// <summary>
	/// A frame with the pointer over the spot, one pressed and one released, as a player's click.
	/// </summary>
	public static void Click(float x, float y) {
		Hold(x, y, 0);
	}
	
	public static void Hold(float x, float y, float seconds) {
		Input.SetMouse(x, UnityEngine.Screen.height - y, false);
		Host.Frame();
		Input.SetMouse(x, UnityEngine.Screen.height - y, true);
		Host.Frame();
		Host.Run(seconds);
		Input.SetMouse(x, UnityEngine.Screen.height - y, false);
		Host.Frame();
		// The release acts in its frame's GUI pass; the next frame shows the result.
		Host.Frame();
	}
	
	public static void Key(string axis, float value, float seconds) {
		Input.SetAxis(axis, value);
		Host.Run(seconds);
		Input.SetAxis(axis, 0);
	}
	
	/// <summary>
	/// Presses an engine-UI button if it is shown, then runs a frame.
	/// </summary>
	public static bool Tap(string name) {
		GameObject uiObject = GameObject.Find(name);
		Button button = uiObject ? uiObject.GetComponent<Button>() : null;
		if (!button) {
			return false;
		}
		button.onClick.Invoke();
		Host.Frame();
		return true;
	}
	
	public static void PrintScreen(TextWriter output) {
		foreach (GUIDraw draw in GUI.draws) {
			string rect = string.Format(CultureInfo.InvariantCulture, "({0:0}, {1:0}, {2:0}, {3:0})", draw.rect.x, draw.rect.y, draw.rect.width, draw.rect.height);
			if (draw.kind == "label") {
				output.WriteLine("label \"" + draw.content.Replace("\n", "\\n").Replace("\t", " ") + "\" " + rect);
			} else {
				output.WriteLine(string.Format(CultureInfo.InvariantCulture, "texture {0} {1} uv ({2:0.000}, {3:0.000}) alpha {4:0.00} rotation {5:0}", draw.content, rect, draw.texCoords.x, draw.texCoords.y, draw.alpha, draw.rotation));
			}
		}
		foreach (GameObject sceneObject in Host.Objects) {
			if (!sceneObject.activeInHierarchy) {
				continue;
			}
			if (sceneObject.GetComponent<Image>()) {
				output.WriteLine("ui " + sceneObject.name);
			} else {
				output.WriteLine("object " + sceneObject.name + " at " + sceneObject.transform.position + " rotation " + sceneObject.transform.eulerAngles);
			}
		}
	}
	
	private static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
