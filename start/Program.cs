using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does the engine's part: loads the menu, runs frames and takes taps, waits, keys and axes from standard input,
/// printing the texts and buttons of the visible windows after each step.
/// </summary>
static class Program
{
	/// <summary>Seconds run after each step, so typed texts and counters settle before the screen is printed.</summary>
	const float Settle = 0.6f;

	static void Main()
	{
		Debug.enabled = Environment.GetEnvironmentVariable("DRONE_DEBUG") != null;
		Scenes.Register();
		SceneManager.LoadScene("UI");
		Engine.Run(Settle);
		Print();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "quit")
				break;
			Console.WriteLine("> " + line.Trim());
			float seconds = Settle;
			switch (words[0])
			{
				case "wait":
					seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
					break;
				case "key":
					Input.PressKey(Enum.Parse<KeyCode>(words[1]));
					Engine.Frame();
					break;
				case "tilt":
					Input.acceleration = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture),
						float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
					break;
				case "axis":
					Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
					break;
				default:
					Button button = Buttons().FirstOrDefault(p => p.Value == words[0]).Key;
					if (button == null)
						button = Buttons().Keys.FirstOrDefault(b => b.name == words[0] || Ancestors(b.transform).Any(a => a.name + "/" + b.name == words[0]));
					if (button == null || !Engine.Tap(button.gameObject))
					{
						Console.WriteLine("no button " + words[0]);
						continue;
					}
					break;
			}
			Engine.Run(seconds);
			Print();
		}
	}

	/// <summary>
	/// The active buttons by the name to tap them with: their own, or "ancestor/name" where several share it,
	/// with the nearest ancestor whose name the others' ancestors do not have (e.g. "hangar_pref0/hangar_inner_buy").
	/// </summary>
	static Dictionary<Button, string> Buttons()
	{
		Button[] all = Object.FindObjectsOfType<Button>().Where(b => b.enabled && b.interactable).ToArray();
		return all.ToDictionary(b => b, b =>
		{
			var others = all.Where(o => o != b && o.name == b.name).SelectMany(o => Ancestors(o.transform)).Select(a => a.name).ToList();
			Transform a = others.Count == 0 ? null : Ancestors(b.transform).FirstOrDefault(x => !others.Contains(x.name));
			return a == null ? b.name : a.name + "/" + b.name;
		});
	}

	static IEnumerable<Transform> Ancestors(Transform t)
	{
		for (Transform p = t.parent; p != null; p = p.parent)
			yield return p;
	}

	/// <summary>Each active root object, and each window (IWindow) inside one, with its texts and buttons.</summary>
	static void Print()
	{
		Dictionary<Button, string> buttons = Buttons();
		foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
			Print(root, buttons);
		Console.WriteLine();
	}

	static void Print(Transform window, Dictionary<Button, string> buttons)
	{
		var texts = new List<string>();
		var names = new List<string>();
		var inner = new List<Transform>();
		Collect(window, true, texts, names, inner, buttons);
		if (texts.Count + names.Count > 0)
		{
			Console.WriteLine("[" + window.name + "]");
			texts.ForEach(Console.WriteLine);
			if (names.Count > 0)
				Console.WriteLine("buttons: " + string.Join(" ", names));
		}
		inner.ForEach(w => Print(w, buttons));
	}

	static void Collect(Transform t, bool top, List<string> texts, List<string> names, List<Transform> inner, Dictionary<Button, string> buttons)
	{
		if (!t.gameObject.activeSelf)
			return;
		if (!top && t.GetComponent<IWindow>() != null)
		{
			inner.Add(t);
			return;
		}
		Text text = t.GetComponent<Text>();
		if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
			texts.Add(text.text);
		Button button = t.GetComponent<Button>();
		if (button != null && buttons.ContainsKey(button))
			names.Add(buttons[button]);
		for (int i = 0; i < t.childCount; i++)
			Collect(t.GetChild(i), false, texts, names, inner, buttons);
	}
}
