// The host's part of the game: loads scene 0 (the menu) and plays it on typed commands, one a
// line, printing every log line, level load, URL opened and the quit as they happen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	const string Help = @"Commands (screen points are 1280x800, y from the top):
  click X Y               tap a point for one frame
  key escape              press Escape for one frame
  hold KEY SECONDS        hold up, down, left or right
  tilt X                  accelerometer x (-1..1), kept until changed
  touch X Y SECONDS       hold a finger on a point
  wait SECONDS            let the game run
  send OBJECT MESSAGE [ARG]   an animation event: SendMessage to that object
  anim OBJECT STATE       the object's Animator enters that state (e.g. Base Layer.Action)
  load SCENE              start a scene by build index or name, as the editor does (time at 1)
  screen | prefs | show OBJECT   what the last GUI pass drew | the prefs | an object
  nofill on|off           the ad stand-in has no ads to give, or has them again
  quit";

	/// <summary>
	/// Print and Flush share these two fields. lastLine is the latest line printed, and repeats
	/// counts the identical lines after it that were not printed.
	/// </summary>
	static string lastLine;
	static int repeats;

	public static void Main(string[] args)
	{
		// The host is reset, given the scene list, and has Print attached before scene 0 loads, so
		// any output during the menu's load already goes through Print.
		Host.Reset();
		Host.SetBuildList(Scenes.BuildList);
		Scenes.Phone = args.Contains("phone");
		Host.Output += Print;
		Console.WriteLine("Type help for the commands.");
		Host.LoadLevel(0);
		string line;
		// The quit request is checked before each read, so a quit during a command ends the loop
		// without waiting for another line. End of input also ends it.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Blank lines and lines starting with # are skipped, so a file of commands piped in
			// can carry its own notes.
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			try { Run(Words(line)); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("? " + e.Message + " (type help)"); }
			// Flushing after each command closes any run of repeated lines, so the count shows
			// under the command that caused it.
			Flush();
		}
	}

	/// <summary>Runs one command: its frames, then one more so that its result shows.</summary>
	public static void Run(string[] w)
	{
		// Numbers are read with the invariant culture, so "0.5" works on any system and "0,5"
		// throws FormatException.
		float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		// Cases that break get one extra Step at the end; cases that return run no further frame.
		switch (w[0].ToLowerInvariant())
		{
			case "help": Console.WriteLine(Help); return;
			case "quit": Application.Quit(); return;
			// With the extra Step after break, a click takes two frames: the tap and the frame
			// after it.
			case "click": Host.Click(F(1), F(2)); Host.Step(); break;
			case "key":
				if (w[1].ToLowerInvariant() != "escape") throw new ArgumentException("only escape is pressed; hold the arrows");
				Host.PressKey(KeyCode.Escape); Host.Step(); break;
			// The key goes down, the game runs for the given seconds, and the key is released. The
			// final Step then runs one frame with the key up.
			case "hold": Host.Hold(w[1].ToLowerInvariant(), true); Host.Run(F(2)); Host.Hold(w[1].ToLowerInvariant(), false); break;
			case "tilt": Host.Tilt(F(1)); break;
			case "touch":
				// Frames are the seconds divided by the frame time, rounded, but never fewer than
				// 2. So even "touch X Y 0" has a Began frame and an Ended frame.
				int frames = Math.Max(2, (int)Math.Round(F(3) / Host.FrameTime));
				for (int i = 0; i < frames; i++)
				{
					// For 3 frames the phases are Began, Stationary, Ended.
					Host.Finger(F(1), F(2), i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary);
					Host.Step();
				}
				break;
			case "wait": Host.Run(F(1)); return;
			case "send": Object(w[1]).SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null); break;
			case "anim": Object(w[1]).GetComponent<Animator>().state = w[2]; break;
			// A number is taken as a build index; any other word is looked up by name in
			// Scenes.BuildList. An unknown name gives -1 from FindIndex, which is passed on as it
			// is.
			case "load": Time.timeScale = 1; Host.LoadLevel(int.TryParse(w[1], out int index) ? index : Array.FindIndex(Scenes.BuildList, s => s.name == w[1])); return;
			case "nofill": Host.NoFill = w[1].ToLowerInvariant() == "on"; Console.WriteLine("ads: " + (Host.NoFill ? "no fill" : "filled")); return;
			case "screen": foreach (Host.Drawn d in Host.Screen) Console.WriteLine("  " + d); return;
			case "prefs": foreach (var p in Host.Prefs) Console.WriteLine($"  {p.Key} = {Convert.ToString(p.Value, CultureInfo.InvariantCulture)}"); return;
			case "show": Console.WriteLine(Describe(Object(w[1]))); return;
			default: throw new ArgumentException("unknown command " + w[0]);
		}
		Host.Step();
	}

	/// <summary>
	/// An unknown name becomes an ArgumentException, which the main loop reports instead of
	/// stopping.
	/// </summary>
	static GameObject Object(string name) => Host.FindAny(name) ?? throw new ArgumentException("no object named " + name);

	/// <summary>
	/// Tried in order int, float, string: "3" gives int 3, "2.5" gives float 2.5, and "Reward"
	/// stays a string.
	/// </summary>
	static object Arg(string word) =>
		int.TryParse(word, out int i) ? i : float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? (object)f : word;

	/// <summary>Words of a command; a name with spaces is written in double quotes.</summary>
	public static string[] Words(string line)
	{
		var words = new List<string>();
		// Splitting on quotes leaves quoted text at odd indexes, kept whole, and the rest at even
		// ones, split on spaces. For example, send "Main Camera" setTarget gives the words send,
		// Main Camera and setTarget. Empty quotes give an empty word.
		string[] parts = line.Trim().Split('"');
		for (int i = 0; i < parts.Length; i++)
			if (i % 2 == 1) words.Add(parts[i]);
			else words.AddRange(parts[i].Split(' ', StringSplitOptions.RemoveEmptyEntries));
		return words.ToArray();
	}

	/// <summary>An object's state: activity, place, and its components' public values.</summary>
	public static string Describe(GameObject go)
	{
		var lines = new List<string> { $"{go.name} ({(go.activeInHierarchy ? "active" : "inactive")}) tag={go.tag} position={go.transform.position} rotation={go.transform.eulerAngles}" };
		foreach (Component c in go.GetComponents<Component>())
		{
			// The first matching arm wins. A component that matches none, such as the Transform,
			// gives null and no line.
			string state = c switch
			{
				Rigidbody rb => "velocity=" + rb.velocity,
				AudioSource a => "playing=" + a.isPlaying + (a.clip != null ? " clip=" + a.clip.name : ""),
				Animator an => an.ToString(),
				Camera cam => "fieldOfView=" + cam.fieldOfView.ToString("0.#", CultureInfo.InvariantCulture),
				WheelCollider wc => $"motorTorque={wc.motorTorque} brakeTorque={wc.brakeTorque}",
				BoxCollider b => $"size={b.size} trigger={b.isTrigger}",
				MonoBehaviour mb => (mb.enabled ? "" : "(disabled) ") + string.Join(" ", mb.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
					.Where(f => Shown(f.FieldType)).Select(f => f.Name + "=" + Value(f.GetValue(mb)))),
				_ => null,
			};
			if (state != null) lines.Add("  " + c.GetType().Name + ": " + state);
		}
		return string.Join(Environment.NewLine, lines);
	}

	/// <summary>
	/// Among Unity objects, textures and audio clips are left out; other references are shown by
	/// name.
	/// </summary>
	static bool Shown(Type t) => t.IsPrimitive || t == typeof(string) || t == typeof(Vector3) || t.IsArray
		|| (typeof(UnityEngine.Object).IsAssignableFrom(t) && !typeof(Texture).IsAssignableFrom(t) && t != typeof(AudioClip));

	/// <summary>
	/// A destroyed Unity object equals null through its overloaded operator, so it prints "null".
	/// Arrays show only their length, and floats keep at most two decimals, so 1/3 prints 0.33.
	/// </summary>
	static string Value(object v) => v switch
	{
		null => "null",
		UnityEngine.Object o => o == null ? "null" : o.name,
		Array a => "[" + a.Length + "]",
		float f => f.ToString("0.##", CultureInfo.InvariantCulture),
		_ => Convert.ToString(v, CultureInfo.InvariantCulture),
	};

	/// <summary>Prints a line; the same line over and over is counted instead.</summary>
	static void Print(string line)
	{
		// Example: A, A, A, B prints A, then "(the line above 2 more times)" when B arrives, then
		// B.
		if (line == lastLine) { repeats++; return; }
		Flush();
		Console.WriteLine(line);
		lastLine = line;
	}

	static void Flush()
	{
		if (repeats > 0) Console.WriteLine($"  (the line above {repeats} more times)");
		repeats = 0;
		// Clearing lastLine means the next line is printed even if it equals the last one.
		lastLine = null;
	}
}
