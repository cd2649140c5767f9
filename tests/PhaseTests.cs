/*
 * Plays each phase of the game scene as a player would, skipping the earlier phases, and checks
 * what the phase shows and sets: sentences, clips, post-processing weight, sprites, material
 * values and which objects are visible. Phases built with a null argument are only read for their
 * sentence texts.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using VALDAFEN;
using Xunit;
using static Play;

public class PhaseTests
{
	[Fact]
	public void TheOpeningSentenceClearsAfterItsDelayAndAClipSentDuringAnotherWaits()
	{
		Load(Scenes.Game);
		var audio = Find<AudioSource>("Sentence");
		Assert.Equal("What's happening to me? I don't feel well...Something is wrong...", Sentence);
		Assert.Equal("Opening", audio.clip.name);

		// One second of mono sound: 44100 samples at 44100 per second.
		var queued = AudioClip.Create("Queued", 44100, 1, 44100, false);
		UnitySingleton<GameManager>.Instance.SentenceDisplay.SetSentence(null, queued);
		// The opening clip still plays at 1.9 seconds, and the queued one has replaced it by 2.1.
		// A second later the sentence is cleared.
		Wait(1.9f);
		Assert.Equal("Opening", audio.clip.name);
		Wait(0.2f);
		Assert.Equal(queued, audio.clip);
		Assert.NotEmpty(Sentence);
		Wait(1f);
		Assert.Empty(Sentence);
	}

	[Fact]
	public void LookingAtTheLightClearsTheBlurAndLookingAwayLetsItComeBack()
	{
		Load(Scenes.Game);
		var volume = Find<PostProcessVolume>("Volume");
		// Looking 45 degrees right and 50 up faces the light, and after a second the blur weight
		// is about halfway. Looking away for half a second lets it rise again.
		Look(45, 50);
		Wait(1f);
		var halfway = volume.weight;
		Assert.InRange(halfway, 0.4f, 0.6f);
		Look(-45, -50);
		Wait(0.5f);
		Assert.True(volume.weight > halfway);

		Look(45, 50);
		Wait(2f);
		Assert.Equal(0f, volume.weight);
		Assert.Equal(new VisonGamePhase(null).EndPhaseSentence, Sentence);
		Assert.True(Shown("Word Mechanism"));
	}

	[Fact]
	public void ClicksStepTheCubesUntilEachWordIsSolved()
	{
		// The word-cube phase. Seven clicks spell one word, a second passes, and seven more finish
		// the phase.
		Skip(1);
		var phase = new MovementGamePhase(null);
		Look(90, 0);
		Clicks();
		Assert.Equal(phase.ArmsSentence, Sentence);
		Assert.Equal("ARM", string.Concat(Find<SpriteRenderer>("Left Cube").sprite.name, Find<SpriteRenderer>("Center Cube").sprite.name, Find<SpriteRenderer>("Right Cube").sprite.name));

		Wait(1f);
		Clicks();
		Assert.Equal(phase.EndPhaseSentence, Sentence);
		Assert.True(Shown("Touch Object"));

		// Seven clicks solve any word of three pools of three letters; the rest fall in the cooldown.
		static void Clicks()
		{
			for (var click = 0; click < 7; click++)
			{
				Tap(KeyCode.Mouse0);
			}
		}
	}

	[Fact]
	public void HoldingGrabOnTheObjectTakesItAndLettingGoEarlyLosesTheProgress()
	{
		// Letting go after one second loses the progress. The object is still shown 1.5 seconds
		// into the next hold and is taken only by 2.1.
		Skip(2);
		Look(180, 0);
		Hold(KeyCode.G, 1f);
		Input.SetKey(KeyCode.G, true);
		Wait(1.5f);
		Assert.True(Shown("Touch Object"));
		Wait(0.6f);
		Input.SetKey(KeyCode.G, false);
		Assert.False(Shown("Touch Object"));
		Assert.Equal(new TouchGamePhase(null).EndPhaseSentence, Sentence);
	}

	[Fact]
	public void LeftAloneTheCharacterFallsAndCounterSteeringKeepsTheBalance()
	{
		Skip(3);
		var character = UnitySingleton<Character>.Instance.transform;
		// After a Space tap the character stands at z 0.5. Left alone, it is back at 0 within two
		// seconds, with the fall sentence.
		Tap(KeyCode.Space);
		Assert.Equal(0.5f, character.position.z);
		Wait(2f);
		Assert.Equal(0f, character.position.z);
		Assert.Equal(new BalanceGamePhase(null).FallSentence, Sentence);

		Tap(KeyCode.Space);
		// Steering left, then right for twice as long, then left again is expected to keep the
		// balance until the phase ends.
		Hold(KeyCode.A, 0.75f);
		Hold(KeyCode.D, 1.5f);
		Hold(KeyCode.A, 0.8f);
		Assert.Equal(new BalanceGamePhase(null).EndPhaseSentence, Sentence);
		Assert.True(Shown("Smell Object"));
	}

	[Fact]
	public void FreedMovementWalksInsideTheWorldAndTheMouseTurnsUnlessBlocked()
	{
		Skip(4);
		var character = UnitySingleton<Character>.Instance;
		// Three seconds of W are expected to end at x 0, z 4.
		Hold(KeyCode.W, 3f);
		Assert.Equal((0f, 4f), (character.transform.position.x, character.transform.position.z));

		Look(90, 0);
		Assert.Equal(1f, character.transform.forward.x, 3);
		// With the camera blocked, the same turn leaves the facing unchanged.
		character.BlockCameraMovement(true);
		Look(90, 0);
		Assert.Equal(1f, character.transform.forward.x, 3);
	}

	[Fact]
	public void HoldingInteractOnTheSmellTintsTheSmokeThenUnlocks()
	{
		Skip(4);
		var smoke = Find<ParticleSystemRenderer>("Smoke").material;
		Look(-90, 0);
		// After one second of E on the smell, the smoke's red is between 2.7 and 2.9 and the door
		// is still hidden. By 2.1 seconds the door shows.
		Input.SetKey(KeyCode.E, true);
		Wait(1f);
		Assert.InRange(smoke.color.r, 2.7f, 2.9f);
		Assert.False(Shown("Door"));
		Wait(1.1f);
		Input.SetKey(KeyCode.E, false);
		Assert.True(Shown("Door"));
		Assert.Equal(new SmellGamePhase(null).EndPhaseSentence, Sentence);
	}

	[Fact]
	public void HoldingInteractOnTheTasteRaisesItsThresholdThenMovesOn()
	{
		Skip(5);
		var taste = Find<MeshRenderer>("Taste Mesh").material;
		Look(100, -50);
		Input.SetKey(KeyCode.E, true);
		// Same hold timing as the smell test: the threshold reaches about 2.5 after one second.
		Wait(1f);
		Assert.InRange(taste.GetFloat("_ColorThreshold"), 2.4f, 2.6f);
		Wait(1.1f);
		Input.SetKey(KeyCode.E, false);
		Assert.Equal(new TasteGamePhase(null).EndPhaseSentence, Sentence);
	}

	[Fact]
	public void TheRemoteStepsTheTelevisionUntilItsLastClip()
	{
		Skip(6);
		var television = Find<SpriteRenderer>("Television");
		var audio = Find<AudioSource>("Television");
		// Grabbing with G while looking there takes the remote, which is then no longer shown.
		Look(-30, -35);
		Tap(KeyCode.G);
		Assert.False(Shown("Remote"));

		Look(-96, 79);
		// Each E tap, a second apart, steps the television to the next sprite and volume. The
		// third reaches the last clip and ends the phase.
		foreach (var (sprite, volume) in new[] { ("Snow", 0f), ("News", .1f), ("Film", .1f) })
		{
			Wait(1f);
			Tap(KeyCode.E);
			Assert.Equal((sprite, volume), (television.sprite.name, audio.volume));
		}
		Assert.Equal(new HearingGamePhase(null).EndPhaseSentence, Sentence);
		Assert.True(Shown("Delirium Particles"));
	}

	[Fact]
	public void TheDeliriumEndsInTheMainMenuWherePlayStartsAFreshGame()
	{
		Skip(7);
		var character = UnitySingleton<Character>.Instance.transform;
		// The delirium runs on timers: its sentence after 2.1 seconds, the wall's animator by
		// about 4.2, then the fade-in volume, the quote, the credits and the main menu.
		Wait(2.1f);
		Assert.Equal(new DeliriumGamePhase(null).StartPhaseSentence, Sentence);
		Look(90, 0);
		Assert.Equal(-1f, character.forward.z, 3);
		Wait(2.1f);
		Assert.True(Find<Animator>("Wall").enabled);
		Wait(2f);
		var volume = Find<PostProcessVolume>("Volume");
		Assert.Equal("Fade In", volume.profile.name);
		Assert.True(volume.weight >= 1f);
		Assert.True(Shown("Quote"));
		Wait(3f);
		Assert.True(Shown("Credits"));
		Wait(3f);
		Assert.NotNull(Object.FindObjectOfType<MainMenu>());

		// Play after the delirium must give a fresh game: a blurry volume at full weight and no
		// delirium particles.
		Click("Play");
		Engine.Frame();
		Assert.Equal(("Blurry", 1f), (Find<PostProcessVolume>("Volume").profile.name, Find<PostProcessVolume>("Volume").weight));
		Assert.False(Shown("Delirium Particles"));
	}
}
