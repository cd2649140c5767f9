using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VALDAFEN;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the example's scenes as a player would: frames, keys, the mouse and the main objects.
/// </summary>
static class Play
{
	public static void Load(string scene)
	{
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	/// <summary>
	/// Loads the game and ends that many phases; free movement ends as it starts.
	/// </summary>
	public static void Skip(int phases)
	{
		Load(Scenes.Game);
		for (var phase = 0; phase < phases; phase++)
		{
			UnitySingleton<GameManager>.Instance.MoveToNextPhase();
		}
	}

	public static void Wait(float seconds)
	{
		for (var frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++)
		{
			Engine.Frame();
		}
	}

	public static void Hold(KeyCode key, float seconds)
	{
		Input.SetKey(key, true);
		Wait(seconds);
		Input.SetKey(key, false);
		Engine.Frame();
	}

	public static void Tap(KeyCode key) => Hold(key, Time.deltaTime);

	/// <summary>
	/// Turns right and looks up, in degrees.
	/// </summary>
	public static void Look(float right, float up)
	{
		Input.SetAxis("Mouse X", right);
		Input.SetAxis("Mouse Y", up);
		Engine.Frame();
	}

	public static void Click(string button) => Find<Button>(button).onClick.Invoke();

	public static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>(true).First(c => c.name == name);

	public static bool Shown(string name) => Object.FindObjectsOfType<GameObject>().Any(g => g.name == name);

	public static string Sentence => Find<Text>("Sentence").text;
}
