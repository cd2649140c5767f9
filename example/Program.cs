/*
 * Drives the game from standard input. It registers the scenes, runs one frame so the pending main
 * menu loads, then reads line by line. Each line either runs frames, presses or releases a key,
 * moves the mouse axes, clicks a named button, or prints an object with its components. The
 * quitting handler sets a flag that ends both the read loop and any wait that is running.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Plays the engine's part: loads the main menu, then runs frames of Time.deltaTime as the commands on
// standard input say, until the input ends or the game quits. See README for the commands.
Scenes.Register();
var quit = false;
Application.quitting += () => quit = true;
SceneManager.LoadScene(Scenes.MainMenu);
Engine.Frame();

string line;
while (!quit && (line = Console.ReadLine()) != null)
{
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// A missing or unparsable word gives NaN, which fails every test made on it. For example,
	// "wait x" gives NaN >= 0, which is false, so the line ends up as unknown.
	float Number(int index) => words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : float.NaN;
	var command = words.FirstOrDefault();
	var name = string.Join(' ', words.Skip(1));
	if (command == null)
	{
		continue;
	}
	else if (command == "wait" && Number(1) >= 0)
	{
		// The number of frames is the seconds divided by the frame step, rounded. With a step of
		// 0.02, "wait 1" runs 50 frames and "wait 0.01" runs none.
		for (var frame = 0; frame < Math.Round(Number(1) / Time.deltaTime) && !quit; frame++)
		{
			Engine.Frame();
		}
	}
	else if ((command == "down" || command == "up") && Enum.TryParse<KeyCode>(name, out var key))
	{
		Input.SetKey(key, command == "down");
	}
	else if (command == "mouse" && !float.IsNaN(Number(1)) && !float.IsNaN(Number(2)))
	{
		// This adds to any value set earlier in the same frame, so several mouse lines before one
		// wait sum up. Axis values last only one frame.
		Input.SetAxis("Mouse X", Input.GetAxisRaw("Mouse X") + Number(1));
		Input.SetAxis("Mouse Y", Input.GetAxisRaw("Mouse Y") + Number(2));
	}
	else if (command == "click" && words.Length > 1)
	{
		// A trailing integer counts as a 1-based index only when a name comes before it. "click
		// Play 2" takes the second active Play button, while "click 2" looks for a button named 2
		// and takes the first.
		var numbered = words.Length > 2 && int.TryParse(words[^1], out _);
		var buttonName = string.Join(' ', words[1..(numbered ? ^1 : ^0)]);
		var index = numbered ? int.Parse(words[^1]) : 1;
		// Without the includeInactive flag only active buttons are found, which is why the miss
		// message says "active".
		var button = Object.FindObjectsOfType<Button>().Where(b => b.name == buttonName).Skip(index - 1).FirstOrDefault();
		if (button == null)
		{
			Console.WriteLine($"no active button {buttonName} {index}");
		}
		button?.onClick.Invoke();
	}
	else if (command == "show" && Object.FindObjectsOfType<GameObject>(true).FirstOrDefault(g => g.name == name) is GameObject shown)
	{
		Console.WriteLine($"{shown.name} {(shown.activeInHierarchy ? "on" : "off")}");
		foreach (var component in shown.GetComponents<Component>())
		{
			Console.WriteLine($"  {component}");
		}
	}
	else
	{
		Console.WriteLine($"unknown: {line}");
	}
}
