// The start: registers the levels, starts at the main menu, then takes one command a line from
// standard input and prints what the GUI drew and where each visible object is on the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	const string Commands = "commands: click TEXT | touch X Y | fire | release | key NAME | wait SECONDS | quit";

	public static void Main()
	{
		Levels.Register();
		Engine.Load(0);
		Engine.Frame();
		Print();
		// Quit is tested before reading, so no further line is read once it is set; end of input
		// also ends the run.
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
		{
			// Application.LoadLevel only switches at the end of a frame run inside Do, so the
			// level is compared afterwards to report a switch.
			int level = Engine.level;
			if (!Do(line))
				Console.WriteLine(Commands);
			else if (!Engine.quit)
			{
				if (Engine.level != level) Console.WriteLine("level " + Engine.level);
				Print();
			}
		}
	}

	/// <summary>Runs one typed command; false when it is not one of the commands.</summary>
	public static bool Do(string line)
	{
		// Two parts at most: the command word and the rest intact, so `click New Game` keeps its
		// spaces in arg.
		var words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		// Words that are not numbers become NaN, which touch and wait reject; the invariant
		// culture reads a dot as the decimal point whatever the machine's locale.
		var numbers = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries)
			.Select(n => float.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : float.NaN).ToArray();
		switch (words[0])
		{
			case "click":
				// Compared with control texts in the OnGUI of the frame at the end of Do; the
				// engine clears it after that frame, so a text not drawn then presses nothing.
				GUI.pressed = arg;
				break;
			case "touch":
				if (numbers.Length != 2 || numbers.Any(float.IsNaN)) return false;
				int i = Input.touches.FindIndex(t => t.fingerId == 0);
				var at = new Vector2(numbers[0], numbers[1]);
				// Finger 0 goes in at index 0 so GetTouch(0) is the aim; a later touch moves it,
				// e.g. 100 100 then 130 90 gives a delta of 30 -10.
				if (i < 0)
					Input.touches.Insert(0, new Touch { fingerId = 0, position = at, phase = TouchPhase.Began });
				else
					Input.touches[i] = new Touch { fingerId = 0, position = at, phase = TouchPhase.Moved,
						deltaPosition = new Vector2(at.x - Input.touches[i].position.x, at.y - Input.touches[i].position.y) };
				break;
			case "fire":
				// A second finger taps where the first one is: down one frame, up the next.
				var finger = Input.touchCount > 0 ? Input.GetTouch(0).position : new Vector2(Screen.width / 2, Screen.height / 2);
				Input.touches.Add(new Touch { fingerId = 1, position = finger, phase = TouchPhase.Began });
				// The tap is Began in this frame; Lift then marks it Ended for the frame at the
				// end of Do, after which Input drops it.
				Engine.Frame();
				Lift(1);
				break;
			case "release":
				Lift(0);
				Lift(1);
				break;
			case "key":
				if (!Enum.TryParse(arg, out KeyCode key)) return false;
				Input.keysDown.Add(key);
				break;
			case "wait":
				// !(x >= 0) rejects NaN as well as negative seconds.
				if (numbers.Length != 1 || !(numbers[0] >= 0)) return false;
				// Counting from 1 leaves the frame at the end of Do to finish the wait: wait 1 is
				// round(1 / 0.02) = 50 frames, 49 here; wait 0 still runs one.
				for (int n = 1; n < Math.Round(numbers[0] / Time.deltaTime) && !Engine.quit; n++) Engine.Frame();
				break;
			case "quit":
				Application.Quit();
				return true;
			default:
				return false;
		}
		Engine.Frame();
		return true;
	}

	static void Lift(int fingerId)
	{
		int i = Input.touches.FindIndex(t => t.fingerId == fingerId);
		if (i >= 0) Input.touches[i] = new Touch { fingerId = fingerId, position = Input.touches[i].position, phase = TouchPhase.Ended };
	}

	public static void Print()
	{
		Console.WriteLine("--");
		foreach (var line in GUI.drawn) Console.WriteLine("  " + line);
		var cam = Engine.objects.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		foreach (var go in Engine.objects)
		{
			var text = go.GetComponent<GUIText>();
			if (text != null && text.text != "") Console.WriteLine("  Text: " + text.text);
			var seen = go.GetComponent<Renderer>();
			if (cam == null || seen == null || !seen.enabled) continue;
			var p = cam.WorldToScreenPoint(go.transform.position);
			if (p.z > 0 && p.x >= 0 && p.x < Screen.width && p.y >= 0 && p.y < Screen.height)
				Console.WriteLine($"  {go.name} at {p.x:0} {p.y:0}");
		}
	}
}
