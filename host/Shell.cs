// The host's commands: one a line, each running frames of the engine stand-in or reading what it shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Shell
{
	readonly TextWriter output;

	public Shell(TextWriter output)
	{
		this.output = output;
	}

	public void Run(TextReader input)
	{
		string line;
		// Stops at the end of input, or once Runtime.quit is set by the quit command or by
		// Application.Quit.
		while (!Runtime.quit && (line = input.ReadLine()) != null)
			Execute(line);
	}

	public void Execute(string line)
	{
		// The line splits into at most three parts: the command, the name, and the rest with its
		// inner spaces kept. So "type LogIn_Name a b" types "a b".
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		string name = words.Length > 1 ? words[1] : "";
		string rest = words.Length > 2 ? words[2].Trim() : "";
		// Find sees only objects that are active in hierarchy, while any also matches inactive
		// ones; the where and slide commands use any.
		GameObject found = GameObject.Find(name);
		GameObject any = Runtime.objects.FirstOrDefault(o => o.name == name);
		// A case whose when-guard fails falls through to default, so "click Nowhere" prints
		// "cannot do: click Nowhere".
		switch (words[0])
		{
			case "wait" when Seconds(name, out double seconds):
				Run(seconds);
				break;
			case "type" when found?.GetComponent<InputField>() != null:
				found.GetComponent<InputField>().text = rest;
				break;
			case "click" when found?.GetComponent<Button>() != null:
				found.GetComponent<Button>().onClick.Invoke();
				break;
			case "slide" when any?.GetComponent<Scrollbar>() != null && float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float value):
				any.GetComponent<Scrollbar>().value = value;
				break;
			case "press" when Key(name, out KeyCode key):
				Runtime.pressed.Add(key);
				break;
			// The key goes into both sets, so GetKeyDown and GetKey both see it. After the frames
			// run, only held loses the key.
			case "hold" when Key(name, out KeyCode key) && Seconds(rest, out double seconds):
				Runtime.held.Add(key);
				Runtime.pressed.Add(key);
				Run(seconds);
				Runtime.held.Remove(key);
				break;
			case "show":
				Show();
				break;
			case "where" when any != null:
				Vector3 p = any.transform.position, r = any.transform.eulerAngles;
				output.WriteLine(any.activeInHierarchy ? FormattableString.Invariant($"{name} at ({p.x:0.00}, {p.y:0.00}, {p.z:0.00}) rot ({r.x:0.00}, {r.y:0.00}, {r.z:0.00})") : name + " inactive");
				break;
			// A number picks a scene by index and anything else picks by name. A false result from
			// Runtime.Load ends in the default message.
			case "load" when Runtime.Load(int.TryParse(name, out int index) ? index : name):
				break;
			case "quit":
				Runtime.quit = true;
				break;
			default:
				output.WriteLine("cannot do: " + line.Trim());
				break;
		}
	}

	static bool Key(string text, out KeyCode key)
	{
		// Enum.TryParse is case-sensitive and also accepts numbers. IsDefined then rejects a
		// number that no key has, such as "99".
		return Enum.TryParse(text, out key) && Enum.IsDefined(key);
	}

	static bool Seconds(string text, out double seconds)
	{
		return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0;
	}

	static void Run(double seconds)
	{
		// Runs 50 frames a second, one for each 0.02 of deltaTime. For example, 1.5 seconds runs
		// 75 frames, while 0.005 gives 0.25, which rounds to 0 and runs none.
		for (int frame = (int)Math.Round(seconds * 50); frame > 0 && !Runtime.quit; frame--)
			Runtime.Step();
	}

	void Show()
	{
		// Lists the active objects in the order of Runtime.objects, each object's components in
		// the order they were added, then the GUI labels.
		output.WriteLine("== " + Runtime.active.name);
		foreach (GameObject shown in Runtime.objects.Where(o => o.activeInHierarchy))
			foreach (Component component in shown.components)
			{
				if (component is Text text && text.enabled)
					output.WriteLine(shown.name + ": " + text.text);
				else if (component is InputField field)
					output.WriteLine(shown.name + ": [" + field.text + "]");
				else if (component is Button)
					output.WriteLine("[" + shown.name + "]");
				else if (component is RawImage image && image.enabled && image.alpha > 0)
					output.WriteLine("<" + shown.name + ">");
			}
		Runtime.labels.ForEach(l => output.WriteLine("GUI: " + l));
	}
}
