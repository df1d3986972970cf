using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

// The start: the host's part. It loads the level named on the command line (Hilo when none), runs
// frames continuously, and takes typed lines, also from a file on stdin:
//   click NAME | type NAME TEXT | set NAME VALUE | show NAME | wait SECONDS | quit
// set takes a UISlider or UIToggle, or a scene script's field as Script.field.
public static class Program
{
	public static void Main(string[] args)
	{
		Levels.Register();
		Application.LoadLevel(args.Length > 0 ? args[0] : "Hilo");
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) {
				lines.Add(line);
			}
			lines.Add("quit");
		}) { IsBackground = true }.Start();
		Stopwatch clock = Stopwatch.StartNew();
		double resumeAt = 0;
		string next;
		while (true) {
			Host.Frame();
			// One line a frame, once the level's scripts have started, as the engine takes taps.
			if (Host.Started && clock.Elapsed.TotalSeconds >= resumeAt && lines.TryTake(out next)) {
				string[] words = next.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0) {
					continue;
				}
				if (words[0] == "quit") {
					return;
				}
				if (words[0] == "wait") {
					resumeAt = clock.Elapsed.TotalSeconds + double.Parse(words[1], CultureInfo.InvariantCulture);
				}
				else {
					Run(words);
				}
			}
			Thread.Sleep(15);
		}
	}

	public static void Run(string[] words)
	{
		Console.WriteLine("> " + string.Join(" ", words));
		try {
			switch (words[0]) {
				case "click":
					if (!UICamera.Tap(GameObject.Find(words[1]))) {
						Console.WriteLine(words[1] + " takes no tap");
					}
					break;
				case "type":
					GameObject.Find(words[1]).GetComponent<UIInput>().value = words.Length > 2 ? words[2] : string.Empty;
					break;
				case "set":
					Set(words[1], words[2]);
					break;
				case "show":
					Show(GameObject.Find(words[1]));
					break;
				default:
					Console.WriteLine("unknown command " + words[0]);
					break;
			}
		}
		catch (Exception e) {
			Console.WriteLine(e.Message);
		}
	}

	private static void Set(string name, string value)
	{
		string[] field = name.Split('.');
		if (field.Length == 2) {
			Component script = GameObject.Find(Application.loadedLevelName).GetComponent(field[0]);
			FieldInfo info = script.GetType().GetField(field[1]);
			info.SetValue(script, Convert.ChangeType(value, info.FieldType, CultureInfo.InvariantCulture));
			return;
		}
		GameObject go = GameObject.Find(name);
		UIToggle toggle;
		if (go.TryGetComponent(out toggle)) {
			toggle.value = bool.Parse(value);
		}
		else {
			go.GetComponent<UISlider>().value = float.Parse(value, CultureInfo.InvariantCulture);
		}
	}

	// Prints each component's simple public values: label text, sprite, alpha, value, enabled.
	private static void Show(GameObject go)
	{
		Console.WriteLine(go.name + (go.activeInHierarchy ? string.Empty : " (inactive)") + " at " + go.transform.localPosition);
		foreach (Component c in go.GetComponents(typeof(Component)).Skip(1)) {
			var values = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
				.Where(m => m.DeclaringType.Namespace != "UnityEngine" || m.Name == "enabled")
				.Select(m => new { m.Name, Value = m is FieldInfo ? ((FieldInfo)m).GetValue(c) : m is PropertyInfo && ((PropertyInfo)m).GetIndexParameters().Length == 0 ? ((PropertyInfo)m).GetValue(c) : null })
				.Where(v => v.Value is string || v.Value is bool || v.Value is float || v.Value is int || v.Value is UnityEngine.Object);
			Console.WriteLine("  " + c.GetType().Name + " " + string.Join(" ", values.Select(v => v.Name + "=" + Convert.ToString(v.Value, CultureInfo.InvariantCulture))));
		}
	}
}
