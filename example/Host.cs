// The host's part (what the Unity player and a tablet's screen would do): starts the game, plays an
// input script one line a frame at 60 frames a second, and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	public const float FrameTime = 1f/60;

	private static readonly SortedDictionary<int, Touch> fingers = new SortedDictionary<int, Touch>();

	private static bool mouseHeld, leftAlt;

	private static Vector3 mouse;

	// The last finger lifted, for tap counts: a touch soon after it near the same place is its next tap.
	private static float now, lastUpTime = -1;

	private static Vector2 lastUpPosition;

	private static int lastTapCount;

	// The game's layers are project settings; the screen is a 1024 x 768 tablet.
	public static void Start(string saveFolder)
	{
		LayerMask.names[8] = "Objects";
		LayerMask.names[9] = "GUI";
		LayerMask.names[10] = "Zones";
		Screen.width = 1024;
		Screen.height = 768;
		Application.persistentDataPath = saveFolder;
		Engine.levelLoader = level =>
		{
			Console.WriteLine("-- level " + level + " --");
			Levels.Build(level);
		};
		fingers.Clear();
		mouseHeld = leftAlt = false;
		lastUpTime = -1;
		// No button held or just released before the game starts.
		Input.SetFrame(new Touch[0], false, mouse, false);
		Input.SetFrame(new Touch[0], false, mouse, false);
		Engine.Load("Intro");
	}

	// Plays one line of an input script; false once the game has quit.
	public static bool Step(string line)
	{
		string[] w = line.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		switch (w[0])
		{
			case "down":
				Vector2 at = new Vector2(Number(w[2]), Number(w[3]));
				bool nextTap = now - lastUpTime < 0.5f && Vector2.Distance(at, lastUpPosition) < 50;
				fingers[(int) Number(w[1])] = new Touch { fingerId = (int) Number(w[1]), position = at, phase = TouchPhase.Began, tapCount = nextTap ? lastTapCount + 1 : 1 };
				break;
			case "move":
			case "up":
				Touch t = fingers[(int) Number(w[1])];
				if (w[0] == "move") t.position = new Vector2(Number(w[2]), Number(w[3]));
				t.phase = w[0] == "move" ? TouchPhase.Moved : TouchPhase.Ended;
				fingers[t.fingerId] = t;
				break;
			case "mousedown":
			case "mousemove":
			case "mouseup":
				mouse = new Vector3(Number(w[1]), Number(w[2]), 0);
				mouseHeld = w[0] != "mouseup";
				break;
			case "alt":
				leftAlt = w[1] == "on";
				break;
			case "wait":
				for (int i = (int) Math.Round(Number(w[1])*60); i > 0; i--) Frame();
				return true;
			case "pause":
				Engine.SendToAll("OnApplicationPause", true);
				break;
			case "quit":
				Engine.SendToAll("OnApplicationQuit", null);
				return false;
			case "state":
				Console.Write(State());
				return true;
			default:
				Console.WriteLine("Unknown line: " + line);
				return true;
		}

		Frame();
		return true;
	}

	// One frame with this input; then lifted fingers leave and the others stand still.
	private static void Frame()
	{
		Input.SetFrame(fingers.Values.ToArray(), mouseHeld, mouse, leftAlt);
		Engine.Frame(FrameTime);
		now += FrameTime;
		foreach (Touch t in fingers.Values.ToList())
		{
			Touch next = t;
			next.phase = TouchPhase.Stationary;
			if (t.phase == TouchPhase.Ended)
			{
				fingers.Remove(t.fingerId);
				lastUpTime = now;
				lastUpPosition = t.position;
				lastTapCount = t.tapCount;
			}
			else fingers[t.fingerId] = next;
		}
	}

	// A line for each active object in hierarchy order: path, world position, local scale, rotation z,
	// and its sprite, sorting layer and order where it has one.
	public static string State()
	{
		StringBuilder text = new StringBuilder();
		foreach (GameObject root in Engine.Roots()) Describe(root.transform, "", text);
		return text.ToString();
	}

	private static void Describe(Transform t, string path, StringBuilder text)
	{
		if (!t.gameObject.activeSelf) return;
		path += "/" + t.name;
		Vector3 p = t.position, s = t.localScale;
		Quaternion r = t.rotation;
		double angle = (2*Math.Atan2(r.z, r.w)*180/Math.PI + 360)%360;
		text.Append(string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0.00}, {2:0.00}, {3:0.00}) scale ({4:0.00}, {5:0.00}) rot {6:0.00}", path, p.x, p.y, p.z, s.x, s.y, angle));
		if (t.renderer is SpriteRenderer sprite)
		{
			text.Append(" sprite " + sprite.sprite.name + (sprite.enabled ? "" : " (hidden)") + " on " + sprite.sortingLayerName + " " + sprite.sortingOrder);
		}

		text.AppendLine();
		foreach (Transform child in Engine.Children(t).ToList()) Describe(child, path, text);
	}

	private static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
