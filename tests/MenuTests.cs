/*
 * Drives the main menu through its buttons. Quit raises the quit event, Play loads the game, and a
 * key rebound in Options reaches both the game's key label and its controls.
 */
using UnityEngine;
using UnityEngine.UI;
using VALDAFEN;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void PlayLoadsTheGameAndQuitQuits()
	{
		Load(Scenes.MainMenu);
		var quit = false;
		void OnQuit() => quit = true;
		Application.quitting += OnQuit;
		Click("Quit");
		// The event is static, so the handler is removed to keep it out of later tests.
		Application.quitting -= OnQuit;
		Assert.True(quit);

		Click("Play");
		Engine.Frame();
		Assert.NotNull(Object.FindObjectOfType<GameManager>());
	}

	[Fact]
	public void AKeyReboundInOptionsIsTheOneTheGameShowsAndTakes()
	{
		Load(Scenes.MainMenu);
		Click("Options");
		Engine.Frame();
		var widgets = Object.FindObjectsOfType<KeyWidget>();
		Assert.Equal(6, widgets.Length);

		widgets[0].GetComponentInChildren<Button>().onClick.Invoke();
		Tap(KeyCode.F);
		Assert.Equal(KeyCode.F, UnitySingleton<InputManager>.Instance.GetKeyCode(InputManager.GRAB));
		Assert.Equal(("Grab", "F"), (widgets[0].GetComponent<Text>().text, widgets[0].GetComponentInChildren<Button>().GetComponentInChildren<Text>().text));

		Click("Play");
		Engine.Frame();
		UnitySingleton<GameManager>.Instance.MoveToNextPhase();
		UnitySingleton<GameManager>.Instance.MoveToNextPhase();
		// Two phase moves reach the touch phase, and turning 180 degrees faces the object that the
		// rebound key takes.
		Look(180, 0);
		Assert.Equal("F", Find<Text>("Key").text);
		Hold(KeyCode.F, 2.1f);
		Assert.False(Shown("Touch Object"));
	}
}
