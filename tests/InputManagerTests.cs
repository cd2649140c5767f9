/*
 * Checks input bindings. A binding keeps the key it was registered with after its name is rebound,
 * hold and edge bindings on one key each fire twice over a short hold, and unregistering the owner
 * silences both.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using VALDAFEN;
using Xunit;
using static Play;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class InputManagerTests
{
	[Fact]
	public void BindingsFireOnTheirEdgesKeepTheirKeyAndGoWithTheirOwner()
	{
		var keyData = ScriptableObject.CreateInstance<KeyData>();
		keyData.KeyDatas.Add(new Data { keyName = InputManager.GRAB, keyCode = KeyCode.G });
		SceneManager.AddScene("Input", () => new GameObject("Input").AddComponent<InputManager>().Set("keyData", keyData));
		SceneManager.LoadScene("Input");
		Engine.Frame();
		var inputManager = UnitySingleton<InputManager>.Instance;
		var owner = new object();
		int held = 0, edges = 0;
		// The key code is read before the rebind below, so this binding holds G. The assertions
		// then show that rebinding GRAB to E does not move it.
		inputManager.Register(owner, inputManager.GetKeyCode(InputManager.GRAB), InputState.Holded, () => held++);
		inputManager.Register(owner, KeyCode.G, InputState.Pressed_Released, () => edges++);
		inputManager.SetKeyCode(InputManager.GRAB, KeyCode.E);

		Hold(KeyCode.G, 0.04f);
		Assert.Equal((2, 2), (held, edges));
		Assert.Equal(KeyCode.E, inputManager.GetKeyCode(InputManager.GRAB));

		inputManager.UnRegisterAll(owner);
		Hold(KeyCode.G, 0.04f);
		Assert.Equal((2, 2), (held, edges));
	}
}
