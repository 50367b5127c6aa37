// The player: loads the intro and runs frames between the commands it reads, one a line, from standard input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		// Every scene builder is handed to Player before the first Load names "Intro"; the
		// callback prints each scene's name once its objects are built.
		Scenes.Register(name => Console.WriteLine("== Scene loaded: " + name));
		Player.Load("Intro");
		string line;
		// HasQuit is tested before reading, so a quit raised while running a command ends the loop
		// without waiting for more input; end of input, where ReadLine gives null, also ends it.
		while (!Player.HasQuit && (line = Console.ReadLine()) != null)
		{
			// Empty entries are dropped, so "  wait   0.5 " gives ["wait", "0.5"] and a blank line
			// is skipped.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			// A command that throws, such as "wait abc" failing float.Parse, only prints the
			// exception, and the loop goes on to the next line.
			try
			{
				Run(words[0], words.Skip(1).ToArray());
			}
			catch (Exception e)
			{
				Console.WriteLine("Exception: " + e);
			}
		}
		if (Player.HasQuit) Console.WriteLine("== Application quit");
	}

	static void Run(string command, string[] args)
	{
		// Arguments are rejoined with single spaces, so a name with spaces, like "Hang Ball",
		// survives the split.
		string rest = string.Join(" ", args);
		switch (command)
		{
			case "click":
				GameObject target = Find(rest);
				// Find has already printed a message for an unknown name, so only a found object
				// that Player.Click refuses is reported here.
				if (target && !Player.Click(target)) Console.WriteLine(rest + " cannot be clicked now");
				break;
			case "wait":
				Player.Wait(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "key" when rest == "Escape":
				Player.Press(KeyCode.Escape);
				break;
			case "send":
				// the object's name may have spaces: the method follows it, then an optional argument
				for (int n = args.Length - 1; n >= 1 && n >= args.Length - 2; n--)
				{
					// The longest name is tried first: with args ["Hang", "Ball", "Play", "x"], it
					// tries object "Hang Ball Play" with method x, then "Hang Ball" with Play and
					// argument "x". With two args only n = 1 is tried, and with one the loop never
					// runs.
					GameObject obj = Player.Find(string.Join(" ", args.Take(n)));
					if (!obj) continue;
					if (n == args.Length - 1) obj.SendMessage(args[n]);
					else obj.SendMessage(args[n], args[n + 1]);
					Player.Step();
					return;
				}
				Console.WriteLine("No object found for: " + rest);
				break;
			case "show":
				GameObject shown = Find(rest);
				if (shown) Show(shown.transform, "");
				break;
			default:
				Console.WriteLine("Unknown command: " + command + " (click NAME, wait SECONDS, key Escape, send NAME METHOD [ARG], show NAME, quit)");
				break;
		}
	}

	static GameObject Find(string name)
	{
		GameObject obj = Player.Find(name);
		if (!obj) Console.WriteLine("No object named " + name);
		return obj;
	}

	// The object and its children, a line each: what a player would see of them, and their scripts' public values.
	static void Show(Transform t, string indent)
	{
		GameObject o = t.gameObject;
		string line = indent + o.name + (o.activeInHierarchy ? "" : " (inactive)");
		foreach (Component c in o.GetComponents<Component>())
		{
			switch (c)
			{
				case SpriteRenderer r: line += " | sprite " + (r.sprite ? r.sprite.name : "none") + (r.enabled ? "" : " (off)"); break;
				case Text text: line += " | text \"" + text.text + "\"" + (text.enabled ? "" : " (off)"); break;
				case Image image: line += " | image" + (image.sprite ? " " + image.sprite.name : "") + (image.enabled ? "" : " (off)"); break;
				case Collider2D col: line += " | collider " + (col.enabled ? "on" : "off"); break;
				case MonoBehaviour b:
					// Lists the public string, int and bool fields; those declared in Component's
					// assembly, such as enabled, are left out.
					line += " | " + b.GetType().Name + " " + string.Join(" ", b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
						.Where(f => f.DeclaringType.Assembly != typeof(Component).Assembly)
						.Where(f => f.FieldType == typeof(string) || f.FieldType == typeof(int) || f.FieldType == typeof(bool))
						.Select(f => f.Name + "=" + f.GetValue(b)));
					break;
			}
		}
		Console.WriteLine(line);
		// Each level of depth adds two spaces of indent.
		foreach (Transform child in t) Show(child, indent + "  ");
	}
}
