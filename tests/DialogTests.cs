/*
 * Drives the dialog system end to end through the start's Scene, typing the commands a player
 * would and checking the text screen each returns. xUnit builds a new DialogTests for each test,
 * so every test starts from a freshly wired Scene. Some tests build conversations directly from
 * Boo.Lang List and Hash rows. Debug output is caught by pointing standard error at a
 * StringWriter.
 */
using System;
using System.IO;
using Boo.Lang;
using UnityEngine;
using Xunit;

public class DialogTests
{
	readonly Scene scene = new Scene();

	/// <summary>
	/// Returns one screen per command, in order.
	/// </summary>
	string[] Play(params string[] commands) {
		return Array.ConvertAll(commands, scene.Command);
	}

	[Theory]
	[InlineData("1", "Hi there!")]
	[InlineData("2", "Harek's just showing off")]
	[InlineData("3", "Wilt thou slay the dragon?")]
	public void NumberKeyStartsItsConversationAndIsIgnoredWhileOneShows(string key, string first_text) {
		// The second key always starts a different conversation, so an unchanged screen shows it
		// was ignored while the first one is open.
		string[] screens = Play(key, key == "1" ? "2" : "1");
		Assert.Contains(first_text, screens[0]);
		Assert.Equal(screens[0], screens[1]);
	}

	[Fact]
	public void SpaceOrClickTurnsThePageAndTheBoxClosesAfterTheLastLine() {
		// The click at 300,100 lies inside the text box 150,0,450,225 and turns the page like
		// space. The eighth screen is empty because the box has closed and the money counter has
		// no text yet.
		string[] screens = Play("2", "space", "click 300 100", "space", "space", "space", "space", "space");
		Assert.Contains("[box 150,0,450,225] You have entered the Dungeon of the Mists", screens[1]);
		Assert.Contains("[box 0,0,150,75] Harek", screens[1]);
		Assert.Contains("[box 0,75,150,150] portrait Harek", screens[1]);
		Assert.Contains("Let me guess", screens[2]);
		Assert.Contains("portrait Hazel", screens[2]);
		Assert.Contains("Otter Addiction", screens[6]);
		Assert.Equal("", screens[7]);
	}

	[Fact]
	public void PortraitOverridesSpeakerAndAMissingOneIsWarnedAndNotShown() {
		StringWriter log = new StringWriter();
		Console.SetError(log);
		scene.ds.StartConversation(new List {
			new Hash { {"speaker", "Harek"}, {"portrait", "Rollo"}, {"text", "a"} },
			new Hash { {"speaker", "Harek"}, {"portrait", "Harek_Cowering"}, {"text", "b"} }
		});
		string overridden = scene.Run();
		string missing = scene.Command("space");
		Assert.Contains("[box 0,0,150,75] Harek", overridden);
		Assert.Contains("portrait Rollo", overridden);
		Assert.DoesNotContain("portrait", missing);
		Assert.Contains("Warning: Portrait 'Harek_Cowering' is missing.", log.ToString());
	}

	[Fact]
	public void ChoicesAreSteppedButtonsThatOnlyAClickOnOneAnswers() {
		// Buttons step by BUTTON_OFFSET, so the second starts at y 300+40=340: click 20 350 picks
		// it and click 20 310 picks the first. Space and a text-box click leave the choices
		// unchanged.
		string[] screens = Play("3", "space", "click 300 100", "click 20 350", "space", "click 20 310");
		Assert.Contains("[button 10,300,200,30] Yea, verily!", screens[0]);
		Assert.Contains("[button 10,340,200,30] Nay, prithee!", screens[0]);
		Assert.Equal(screens[0], screens[1]);
		Assert.Equal(screens[0], screens[2]);
		Assert.Contains("Ha ha, surely y'all be jestin'!", screens[3]);
		Assert.Equal(screens[0], screens[4]);
		Assert.Contains("Forsooth!", screens[5]);
	}

	[Fact]
	public void ChoiceWithEndClosesTheBox() {
		scene.ds.StartConversation(new List {
			new Hash { {"text", "Leave?"}, {"choices", new List { new Hash { {"text", "Bye"}, {"end", true} } }} },
			new Hash { {"text", "not reached"} }
		});
		scene.Run();
		// An empty screen means nothing was drawn and the counter text is still empty.
		Assert.Equal("", scene.Command("click 20 310"));
		Assert.False(scene.ds.showing);
	}

	[Fact]
	public void LineWithEndClosesTheBoxOnTheNextPress() {
		string[] screens = Play("3", "click 20 310", "space");
		// After the closing press only the counter remains, and Run's TrimStart strips the newline
		// in front of it.
		Assert.Equal("Uranium Pieces: 100", screens[2]);
	}

	[Fact]
	public void ConversationPausesTheGameUntilItEnds() {
		scene.Command("3");
		Assert.Equal(0, Time.timeScale);
		Play("click 20 310", "space");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FunctionLineGivesItsItemOnceWhenShown() {
		string[] screens = Play("3", "click 20 310");
		Assert.EndsWith("\nUranium Pieces: 100", screens[1]);
		Assert.Equal(100, scene.ds.inventory["money"]);
		// The second pass ends at 200, so the item is given again each time its line shows.
		screens = Play("space", "3", "click 20 310");
		Assert.EndsWith("\nUranium Pieces: 200", screens[2]);
	}

	[Fact]
	public void JumpToAMissingLabelLogsAnErrorAndGoesBackToTheFirstLine() {
		StringWriter log = new StringWriter();
		Console.SetError(log);
		scene.ds.StartConversation(new List {
			new Hash { {"text", "first"}, {"jump", "nowhere"} },
			new Hash { {"text", "second"} }
		});
		scene.Run();
		Assert.Contains("first", scene.Command("space"));
		Assert.Contains("Error: A conversation line was looking for a line with label 'nowhere'", log.ToString());
	}
}
