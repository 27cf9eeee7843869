/*
 * Plays the game through Host.Start and Host.Command as the console would, capturing standard
 * output in a fresh writer and checking results against Engine.gui, the scene objects and the
 * game's scripts. The step arrays are joined in the order that QuestEndsInTheEndingScene plays
 * them, and each test starts over from the menu. Engine, Input, the host and the console writers
 * are static and shared between tests, which is why the assembly attribute turns off parallel test
 * runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the host's own scenes through its typed commands, as a player would.</summary>
public class GameTests {
	/// <summary>
	/// Starts a new game and presses space 14 times, which is enough to pass the intro, since the
	/// intro test finds its label gone after twelve presses.
	/// </summary>
	private static readonly string[] Room = new[] { "click New game" }.Concat(Enumerable.Repeat("key space", 14)).ToArray();
	private static readonly string[] Washed = { "click Key", "click Door", "click Noodles", "click Door", "drag Soap Sink", "drag Soap Face", "click Door" };
	private static readonly string[] Socks = { "click Sock", "click Sock", "click Door" };
	private static readonly string[] Shoes = { "click Shoe", "click Shoe", "click Door" };
	private static readonly string[] Mp3 = { "click Bag", "click Door", "click Manga", "click Manga", "click Door", "click Cat", "click CatFood", "click Door", "click MP3", "click Door" };
	private static readonly string[] Husbando = { "click Husbando", "click Door" };
	/// <summary>
	/// The three thinking texts. Tests wait for the text area to show one of them.
	/// </summary>
	private static readonly string[] Thinking = {
		"It’s so sad that people are always jealous for each other. It’s frustrating.",
		"Why school can’t be as fun as in anime?",
		"I like animals more, they always listens to you and never leaves when you are upset and sad…"
	};
	private static StringWriter output;

	/// <summary>
	/// Standard error, where Debug.Log writes the script exceptions that are caught, is discarded.
	/// Host.Start then resets the host and loads the menu.
	/// </summary>
	private static void Play(params IEnumerable<string>[] parts) {
		output = new StringWriter();
		Console.SetOut(output);
		Console.SetError(TextWriter.Null);
		Host.Start();
		Run(parts);
	}

	private static void Run(params IEnumerable<string>[] parts) {
		foreach (var command in parts.SelectMany(part => part)) {
			Host.Command(command);
		}
	}

	private static string Show(string name) {
		Host.Command("show " + name);
		// Returns the last output line that begins with the name and a colon, which is normally
		// the one the show command has just printed.
		return output.ToString().Split('\n').Last(line => line.StartsWith(name + ":"));
	}

	/// <summary>
	/// Returns the text of the last call of that kind drawn in the latest frame, or null when there
	/// was none.
	/// </summary>
	private static string Drawn(string kind) { return Engine.gui.Where(call => call.kind == kind).Select(call => call.text).LastOrDefault(); }

	private static T Script<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	[Fact]
	public void NewGameLoadsTheRoom() {
		Play(new[] { "click New game" });
		Assert.Contains("scene: MainScene", output.ToString());
		Assert.True(GameObject.Find("Hero"));
	}

	[Fact]
	public void CreditsShowTheirTextAndBackReturnsToTheMenu() {
		Play(new[] { "click Credits" });
		Assert.Equal("Credits: made by the game's makers. Thank you for playing!", Drawn("label"));
		Run(new[] { "click back" });
		Assert.Equal(new[] { "New game", "Credits", "Exit" }, Engine.gui.Select(call => call.text));
	}

	[Fact]
	public void ExitEndsTheProgram() {
		Play(new[] { "click Exit" });
		Assert.True(Engine.quit);
	}

	[Fact]
	public void IntroShowsASentenceAPressThenUncoversTheRoom() {
		Play(new[] { "click New game" });
		Assert.StartsWith("So once there was a girl", Drawn("label"));
		Run(new[] { "click Door" }, Enumerable.Repeat("key space", 11));
		Assert.Equal("Help Mori leave the house. ", Drawn("label"));
		Run(new[] { "key space" });
		Assert.Null(Drawn("label"));
		Assert.False(GameObject.Find("BlackForeground"));
	}

	[Fact]
	public void HeroWandersThinksAndTurnsRoundAtABorder() {
		Play(Room);
		var hero = GameObject.Find("Hero").transform;
		var states = new HashSet<string>();
		bool thought = false, turned = false, touching = false;
		// Runs up to 9000 frames, 180 s of game time, until all three states, a thought and a turn
		// have been seen. touched starts at -9 so that no turn can count before the first touch.
		for (int frame = 0, touched = -9; frame < 9000 && !(thought && turned && states.Count == 3); frame++) {
			Run(new[] { "wait 0.02" });
			states.Add(hero.GetComponent<HeroScript>().State);
			thought |= Thinking.Contains(Drawn("textarea"));
			// The hero counts as facing outward when scale x and position x have the same sign.
			bool facing = hero.localScale.x * hero.position.x > 0;
			turned |= !facing && frame - touched <= 2;
			// A touch is recorded on the first frame at the border while facing outward. The
			// borders stop the hero at x ±8, and 7.95 and 8.01 leave room for rounding.
			if (Math.Abs(hero.position.x) >= 7.95f && facing && !touching) {
				touched = frame;
			}
			touching = Math.Abs(hero.position.x) >= 7.95f;
			Assert.True(Math.Abs(hero.position.x) <= 8.01f);
		}
		Assert.Equal(3, states.Count);
		Assert.True(thought);
		Assert.True(turned);
	}

	[Fact]
	public void EventTextStaysThroughTheNextStateChangeAndThinkingTextDoesNot() {
		Play(Room, new[] { "click Sink" });
		var dialog = Script<DialogScript>("Main Camera");
		Assert.Equal("The water is cold.", Drawn("textarea"));
		// Waits out the delay, after which the event text must last about two more seconds: it is
		// still there after 1.9 s and gone after 2.1 s.
		while (dialog.DelayRandomState) {
			Run(new[] { "wait 0.02" });
		}
		Run(new[] { "wait 1.9" });
		Assert.Equal("The water is cold.", Drawn("textarea"));
		Run(new[] { "wait 0.2" });
		Assert.NotEqual("The water is cold.", Drawn("textarea"));
		for (int frame = 0; frame < 9000 && !Thinking.Contains(Drawn("textarea")); frame++) {
			Run(new[] { "wait 0.02" });
		}
		var thinking = Drawn("textarea");
		int shown = 0;
		for (; shown < 400 && Drawn("textarea") == thinking; shown++) {
			Run(new[] { "wait 0.02" });
		}
		// 200 to 251 frames is 4 s to 5.02 s of thinking text.
		Assert.InRange(shown, 200, 251);
	}

	[Fact]
	public void HoverTintsAndClickShowsTheClickText() {
		Play(Room, new[] { "hover Key" });
		Assert.EndsWith("colour RGBA(0.60, 0.60, 1.00, 0.80)", Show("Key"));
		Run(new[] { "hover Door" });
		Assert.EndsWith("colour RGBA(1.00, 1.00, 1.00, 1.00)", Show("Key"));
		Run(new[] { "click BookPc" });
		Assert.Contains(Drawn("textarea"), new[] { "It still has my save files.", "Best computer ever." });
	}

	[Fact]
	public void PickingUpPutsTheObjectInTheRightmostSlot() {
		Play(Room, new[] { "click Key" });
		Assert.StartsWith("Key: inactive", Show("Key"));
		// The rightmost slot starts 130 pixels left of the right edge of the 1200-pixel screen, at
		// x 1070.
		Assert.Equal(Screen.width - 130, Engine.gui.Single(call => call.text == "Key").rect.x);
	}

	[Fact]
	public void DraggedObjectStaysWhereDropped() {
		// The Door sits at (-6.3, 2.5). The hover adds frames after the drop, so the position
		// checked is the one that stays.
		Play(Room, new[] { "drag Soap Door", "hover Key" });
		Assert.StartsWith("Soap: active, position (-6.30, 2.50, 0.00)", Show("Soap"));
	}

	[Fact]
	public void QuestEndsInTheEndingScene() {
		// Runs the whole quest in order, ending with the fire put out. The ending scene loads only
		// on the door click that follows.
		Play(Room, Washed, Socks, Shoes, Mp3, Husbando, new[] { "click BookPc", "wait 2", "drag Extinguisher BookPc" });
		Assert.DoesNotContain("EndingScene", output.ToString());
		Run(new[] { "click Door" });
		Assert.Contains("scene: EndingScene", output.ToString());
	}

	[Fact]
	public void DoorHintsForAnEmptyInventoryOneSockAndOneShoe() {
		Play(Room, new[] { "click Door" });
		Assert.Contains(Drawn("textarea"), new[] {
			"There are people outside, there’s no way I can survive there",
			"Leave me alone…",
			"You really don’t want to play this game…",
			"Can’t find my keys, I guess I won’t go outside.",
			"I need my keys so I could unlock the door.",
			"I won’t jump through the window and the door is locked, I need a key to open them."
		});
		Assert.False(Script<InteractScript>("Noodles").IsPickable);
		Run(Washed, new[] { "click Sock", "click Door" });
		Assert.Equal("I can’t go with one sock, you know.", Drawn("textarea"));
		Run(new[] { "click Sock", "click Door", "click Shoe", "click Door" });
		Assert.Equal("I need another shoe.", Drawn("textarea"));
	}

	[Fact]
	public void SinkRunsOnlyWhileHovered() {
		Play(Room, new[] { "hover Sink", "hover Door" });
		var said = output.ToString();
		Assert.True(said.IndexOf("Sink: sound plays") < said.IndexOf("Sink: sound stops"));
		Assert.True(said.IndexOf("SinkParticles: particles play") < said.IndexOf("SinkParticles: particles stop"));
	}

	[Fact]
	public void SoapSoakedInTheSinkWashesTheFaceButDryDoesNot() {
		Play(Room, new[] { "drag Soap Face" });
		var inventory = Script<InventoryScript>("Main Camera");
		Assert.False(inventory.IsFaceWashed);
		Run(new[] { "drag Soap Sink" });
		Assert.EndsWith("colour RGBA(0.50, 0.50, 1.00, 1.00)", Show("Soap"));
		Run(new[] { "drag Soap Face" });
		Assert.True(inventory.IsFaceWashed);
		Assert.StartsWith("Soap: inactive", Show("Soap"));
	}

	[Fact]
	public void ComputerBurnsOnlyOnceTheHusbandoIsSecured() {
		// Before the quest, the click leaves the sprite as it was and starts no particles. After
		// the quest, the sprite is burned within 1.3 s, and the particles are first seen after
		// another 0.3 s and the extinguisher drag.
		Play(Room, new[] { "click BookPc", "wait 2" });
		Assert.Contains("sprite BookPc of BookPc", Show("BookPc"));
		Assert.DoesNotContain("particles play", output.ToString());
		Run(Washed, Socks, Shoes, Mp3, Husbando, new[] { "click BookPc", "wait 1.3" });
		Assert.Contains("sprite BookPcBurned", Show("BookPc"));
		Assert.DoesNotContain("BookPcParticles: particles play", output.ToString());
		Run(new[] { "wait 0.3", "drag Extinguisher BookPc" });
		Assert.Contains("BookPcParticles: particles play", output.ToString());
		Assert.Contains("BookPcParticles: particles stop", output.ToString());
		Assert.EndsWith("colour RGBA(0.16, 0.00, 0.00, 1.00)", Show("BookPc"));
	}

	[Fact]
	public void ExtinguisherSpraysOnlyWhileHovered() {
		Play(Room, new[] { "hover Extinguisher", "hover Door" });
		// Carriage returns are removed so that the expected ending also matches where lines end in
		// \r\n.
		Assert.EndsWith("sound ExtinguisherSound plays once\nExtinguisherParticles: particles play\nExtinguisherParticles: particles stop\n", output.ToString().Replace("\r", ""));
	}

	[Fact]
	public void SocksShoesAndMp3ChangeTheOutfit() {
		Play(Room, Washed, Socks);
		Assert.EndsWith("of idle2, colour RGBA(1.00, 1.00, 1.00, 1.00)", Show("Hero"));
		Assert.Equal("walk2", Script<ReSkinAnimationScript>("Hero").SkinSheetNameWalk);
		Run(Shoes);
		Assert.Contains("of idle3", Show("Hero"));
		Run(Mp3);
		Assert.Contains("of idle4", Show("Hero"));
	}

	[Fact]
	public void OutroShowsTwoSentencesThenClears() {
		// Play with no steps only starts the menu. Loading EndingScene directly, then one frame,
		// lets the outro start and draw.
		Play();
		Engine.Load("EndingScene");
		Run(new[] { "wait 0.02" });
		Assert.Equal("and so she went out", Drawn("label"));
		Run(new[] { "key space" });
		Assert.Equal("WHAT DO WE DO NOW???", Drawn("label"));
		Run(new[] { "key space" });
		Assert.Empty(Engine.gui);
	}

	[Fact]
	public void CameraScrollsAtTheEdgesUntilABorderStopsIt() {
		// x 1199 is the right edge of the 1200-pixel screen and x 0 is the left. A position that
		// is unchanged after one more second shows that a border has stopped the scroll.
		Play(Room, new[] { "mouse 1199 300", "wait 1" });
		var camera = GameObject.Find("Main Camera").transform;
		float right = camera.position.x;
		Run(new[] { "wait 1" });
		Assert.True(right > 0);
		Assert.Equal(right, camera.position.x);
		Run(new[] { "mouse 0 300", "wait 1" });
		float left = camera.position.x;
		Run(new[] { "wait 1" });
		Assert.True(left < 0);
		Assert.Equal(left, camera.position.x);
	}
}
