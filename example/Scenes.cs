/*
 * Builds the main menu and the game as delegates that SceneManager runs when a load of that name
 * comes due. Register first makes what both scenes share: one KeyData with six default bindings
 * and one key widget object. Every build then creates its objects and wires their private fields
 * with Set, which finds a field by name and returns the target, so calls chain. A wrong field name
 * throws MissingFieldException. Add, Clip and Profile supply the new components, the two-second
 * placeholder clips and the named post-processing profiles that each build uses.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VALDAFEN;

/// <summary>
/// The two scenes, built in code as the engine would load them from scene files: objects, components and
/// serialized fields. The art is placeholder: blank sprites and clips with a name. The character lies in
/// bed at the origin facing heading 0 (z); each phase object stands at its own heading (see README).
/// </summary>
public static class Scenes
{
	public const string MainMenu = "MainMenu";
	public const string Game = "Game";

	/// <summary>
	/// Registers both scenes, sharing one KeyData asset, so that a key rebound in Options holds in the game.
	/// </summary>
	public static void Register()
	{
		// Made before any scene loads, so it and the key widget are assets rather than scene
		// objects. They survive each unload and carry bindings from the menu into the game.
		var keyData = ScriptableObject.CreateInstance<KeyData>();
		// Each tuple pairs an InputManager action name with its default key, turned into one Data
		// entry.
		keyData.KeyDatas.AddRange(new[]
		{
			(InputManager.GRAB, KeyCode.G), (InputManager.INTERACT, KeyCode.E), (InputManager.MOVE_LEFT, KeyCode.A),
			(InputManager.MOVE_RIGHT, KeyCode.D), (InputManager.MOVE_FORWARD, KeyCode.W), (InputManager.MOVE_BACKWARD, KeyCode.S),
		}.Select(key => new Data { keyName = key.Item1, keyCode = key.Item2 }));

		// The key widget prefab, an asset: the action name's Text comes before the Button's own Text.
		var keyWidget = new GameObject("KeyWidget");
		keyWidget.AddComponent<KeyWidget>();
		keyWidget.AddComponent<Text>();
		// Add with a parent places the new object at the parent's position. Here Key sits under
		// Button, which sits under the widget.
		Add<Text>("Key", parent: Add<Button>("Button", parent: keyWidget.transform));

		// A build runs again on every load of its scene. Returning to the menu makes fresh objects
		// but hands them the same KeyData and prefab.
		SceneManager.AddScene(MainMenu, () => BuildMainMenu(keyData, keyWidget.GetComponent<KeyWidget>()));
		SceneManager.AddScene(Game, () => BuildGame(keyData));
	}

	static void BuildMainMenu(KeyData keyData, KeyWidget keyWidget)
	{
		// Each scene gets its own InputManager, all reading the one shared KeyData.
		Add<InputManager>("InputManager").Set("keyData", keyData);
		var title = Add<Text>("Title");
		title.text = "Main Menu";
		var optionsPanel = new GameObject("Options Panel");
		var layout = Add<GridLayoutGroup>("Keys", parent: optionsPanel.transform);
		optionsPanel.AddComponent<KeyEditor>().Set("keyWidgetPrefab", keyWidget).Set("layout", layout);
		// Deactivated only after its children and KeyEditor exist. The engine loop sends OnEnable
		// and Start only to scripts on active objects, so KeyEditor waits until the Options
		// listener turns the panel on.
		optionsPanel.SetActive(false);
		var options = Add<Button>("Options");
		options.onClick.AddListener(() => optionsPanel.SetActive(true));
		// gameSceneName is the name under which Register added the game build. The other fields
		// receive objects made in this build.
		Add<MainMenu>("MainMenu").Set("gameSceneName", Game).Set("background", Add<Image>("Background")).Set("title", title)
			.Set("playButton", Add<Button>("Play")).Set("optionButton", options)
			.Set("creditsButton", Add<Button>("Credits")).Set("quitButton", Add<Button>("Quit"));
	}

	static void BuildGame(KeyData keyData)
	{
		Add<InputManager>("InputManager").Set("keyData", keyData);
		var sentence = new GameObject("Sentence");
		sentence.AddComponent<Text>();
		// Kept in a variable because GameManager, made last, is handed this same SentenceDisplay.
		var sentenceDisplay = sentence.AddComponent<SentenceDisplay>().Set("audioSource", sentence.AddComponent<AudioSource>()).Set("sentenceDelay", 3f);
		var keyDisplay = new GameObject("KeyDisplay");
		keyDisplay.AddComponent<KeyDisplay>().Set("key", Add<Text>("Key", parent: keyDisplay.transform)).Set("action", Add<Text>("Action", parent: keyDisplay.transform)).Set("yOffset", 40f);
		var equilibrate = new GameObject("Equilibrate");
		equilibrate.AddComponent<EquilibrateDisplay>().Set("leftDisplay", Add<Text>("Left", parent: equilibrate.transform)).Set("rightDisplay", Add<Text>("Right", parent: equilibrate.transform));
		var volume = new GameObject("Volume");
		volume.AddComponent<PostProcessVolume>();
		volume.AddComponent<PostProcessorEffect>().Set("blurryProfile", Profile("Blurry")).Set("fadeInProfile", Profile("Fade In"));

		// World bounds are centred at (0, 1, 0) with size (8, 2, 8), so x and z span -4 to 4 and y
		// spans 0 to 2. The start point (0, 1, 0) lies inside, and Move clamps to that box.
		var character = Add<Character>("Character", new Vector3(0, 1, 0));
		// The camera is a child of the character, placed at the character's position.
		character.Set("characterCamera", Add<Camera>("Camera", parent: character)).Set("lookSpeed", 1f).Set("moveSpeed", 2f);

		var light = new GameObject("Light");
		light.transform.position = new Vector3(1.4f, 3.3f, 1.4f);
		Add<VisonGamePhaseData>("Vision Data").Set("staticDelay", 2f).Set("light", light)
			.Set("lightVfx", Add<ParticleSystem>("Light Particles", parent: light.transform)).Set("audioSentence", Clip("Vision End"));

		var wordMechanism = Add<WordMechanism>("Word Mechanism", new Vector3(3, 1, 0));
		wordMechanism.Set("leftCube", Add<SpriteRenderer>("Left Cube", parent: wordMechanism))
			.Set("centerCube", Add<SpriteRenderer>("Center Cube", parent: wordMechanism))
			.Set("rightCube", Add<SpriteRenderer>("Right Cube", parent: wordMechanism));
		// Caches one Sprite per character. The A in ARM and the A in the pool of LEG's E are then
		// the same Sprite object.
		var letters = new Dictionary<char, Sprite>();
		Sprite Letter(char letter) => letters.TryGetValue(letter, out var sprite) ? sprite : letters[letter] = new Sprite { name = letter.ToString() };
		// Letter i's pool is that letter followed by others[i]. Word("ARM", "OE", "TN", "NB")
		// gives A with A, O, E; R with R, T, N; and M with M, N, B. others needs at least as many
		// entries as the word has letters.
		SpriteCombinaison Word(string word, params string[] others) => new SpriteCombinaison
		{
			combinaison = word.Select((letter, i) => new SpritePool { sprite = Letter(letter), pool = (letter + others[i]).Select(Letter).ToList() }).ToList(),
		};
		Add<MovementGamePhaseData>("Movement Data").Set("wordMechanism", wordMechanism)
			.Set("spriteCombinaisons", new List<SpriteCombinaison> { Word("ARM", "OE", "TN", "NB"), Word("LEG", "IT", "AU", "CQ") })
			.Set("armAudio", Clip("Arms")).Set("legAudio", Clip("Legs")).Set("interactionDelay", 1f);

		// The field takes the GameObject, so the object made by Add is passed instead of its
		// MeshRenderer.
		var touchObject = Add<MeshRenderer>("Touch Object", new Vector3(0, 1, -2)).gameObject;
		Add<TouchGamePhaseData>("Touch Data").Set("grabTime", 2f).Set("alphaMin", 0.2f).Set("objectToGrab", touchObject).Set("audioClip", Clip("Touch End"));

		// The balance point lies 0.5 ahead on z of the origin point, which is the character's
		// start.
		Add<BalanceGamePhaseData>("Balance Data").Set("balancePoint", new GameObject("Balance Point") { transform = { position = new Vector3(0, 1, 0.5f) } })
			.Set("originPoint", new GameObject("Origin Point") { transform = { position = new Vector3(0, 1, 0) } })
			.Set("maxAngle", 30f).Set("fallingSpeed", 20f).Set("balanceDuration", 3f).Set("fallAudio", Clip("Fall")).Set("endPhaseAudio", Clip("Balance End"));

		var smellObject = Add<SmellObject>("Smell Object", new Vector3(-3, 1, 0.5f));
		// The smoke is a child, so it starts at the smell object's position, (-3, 1, 0.5).
		var smoke = Add<ParticleSystem>("Smoke", parent: smellObject);
		smoke.gameObject.AddComponent<ParticleSystemRenderer>();
		smellObject.Set("smokeParticles", new[] { smoke }).Set("smellColor", new Color(0.4f, 0.8f, 0.2f, 1));
		Add<SmellGamePhaseData>("Smell Data").Set("objectToSmell", smellObject).Set("interactionDelay", 2f)
			.Set("objectToUnlock", new List<GameObject> { new GameObject("Door") }).Set("audioSentence", Clip("Smell End"));

		var tasteObject = new GameObject("Taste Object");
		// Set directly, because the mesh child below is placed at this position when it is added.
		tasteObject.transform.position = new Vector3(0.65f, 0.1f, -0.15f);
		Add<MeshRenderer>("Taste Mesh", parent: tasteObject.transform);
		Add<TasteGamePhaseData>("Taste Data").Set("objectToTaste", tasteObject).Set("interactionDelay", 2f).Set("audioSentence", Clip("Taste End"));

		var television = Add<Television>("Television", new Vector3(-1.9f, 3.25f, -1.4f));
		television.Set("tvSprites", new List<Sprite> { new Sprite { name = "Snow" }, new Sprite { name = "News" }, new Sprite { name = "Film" } })
			.Set("audioClips", new List<AudioClip> { Clip("Noise"), Clip("Voices"), Clip("Music") })
			.Set("audioSource", television.gameObject.AddComponent<AudioSource>()).Set("spriteRenderer", television.gameObject.AddComponent<SpriteRenderer>());
		Add<HearingGamePhaseData>("Hearing Data").Set("remote", new GameObject("Remote") { transform = { position = new Vector3(-0.65f, 0.1f, 1.15f) } })
			.Set("television", television).Set("interactionDelay", 1f).Set("endPhaseAudio", Clip("Hearing End"));

		// particleSystems receives the GameObject holding the ParticleSystem, not the component
		// itself.
		Add<DeliriumGamePhaseData>("Delirium Data").Set("deliriumPoint", new GameObject("Delirium Point") { transform = { position = new Vector3(0, 1, 0) } })
			.Set("particleSystems", Add<ParticleSystem>("Delirium Particles").gameObject).Set("wall", Add<Animator>("Wall", new Vector3(0, 1, -4)))
			.Set("startAudioClip", Clip("Delirium")).Set("endAudioClip", Clip("Quote")).Set("quote", new GameObject("Quote")).Set("credits", new GameObject("Credits"))
			.Set("startPhaseDelay", 2f).Set("wallDelay", 2f).Set("fadeInDelay", 1f).Set("displayQuote", 3f).Set("creditDisplay", 3f);

		// Last, so that the other scripts have started when it starts the first phase.
		Add<GameManager>("GameManager").Set("sentenceDisplay", sentenceDisplay).Set("startingAudio", Clip("Opening"))
			.Set("worldBounds", new Bounds(new Vector3(0, 1, 0), new Vector3(8, 2, 8)));
	}

	/// <summary>
	/// A new object holding a new component, at a world position or under a parent.
	/// </summary>
	static T Add<T>(string name, Vector3 position = default, Component parent = null) where T : Component
	{
		var gameObject = new GameObject(name);
		// With no parent, SetParent(null) leaves the object at the root. The parent is set before
		// the position, so the position is written in world space.
		gameObject.transform.SetParent(parent?.transform);
		// When a parent is given, the position argument is ignored. Without a parent, the default
		// position is the origin.
		gameObject.transform.position = parent?.transform.position ?? position;
		return gameObject.AddComponent<T>();
	}

	/// <summary>
	/// 88200 samples at 44100 Hz on one channel make every placeholder clip two seconds long.
	/// </summary>
	static AudioClip Clip(string name) => AudioClip.Create(name, 88200, 1, 44100, false);

	static PostProcessProfile Profile(string name)
	{
		// An empty profile with only a name, so the two post-processing profiles differ only in
		// what they print.
		var profile = ScriptableObject.CreateInstance<PostProcessProfile>();
		profile.name = name;
		return profile;
	}
}
