/*
 * Checks endless mode. EndlessTests plays one game from the menu's second option to its end, then
 * restarts it and leaves. EndlessRuleTests starts a game that holds random words back, then places
 * chosen words on gauge boxes itself. It does this by writing the handler's private aktiiviset and
 * aikaLista dictionaries through reflection and sending Aktivoi to the box. Each rule test then
 * types and reads the score, the combo text and the logged sounds.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EndlessTests : Play {
	[Fact]
	public void AWordTypedScoresAndTheFullMeterEndsTheRound() {
		ToMenu("Ann");
		Press(KeyCode.DownArrow, KeyCode.Return);
		EndlessGameHandler h = Find<EndlessGameHandler>("GameStarter");
		// At 7.9 s no word is up yet, and one must appear within the next 0.4 s.
		Run(3.1f + 4.8f);
		Assert.Null(NewWord());
		RunUntil(() => NewWord() != null, 0.4f);
		string word = NewWord();
		Type(word);
		Host.Step(Dt);
		Assert.True(h.pisteet > 0);
		Assert.True(Shows(h.pisteet.ToString()));
		// A typed word's box no longer draws "word\n", so its word is cleared from the box.
		Assert.DoesNotContain(Host.Drawn, d => d.StartsWith(word + "\n"));
		Assert.True(Find<AudioSource>("bgMusic").isPlaying);

		// Without further typing the meter fills within 30 s. The end screen shows the score and
		// the player's name, stops bgMusic and plays gameOverSound once.
		RunUntil(() => Shows("Mode: 0"), 30);
		Assert.True(Shows("Score: " + h.pisteet));
		Assert.True(Shows("Ann"));
		Assert.False(Find<AudioSource>("bgMusic").isPlaying);
		Assert.Equal(1, Count("sound: gameOverSound"));
		// The same texture object stays on bigScreen after half a second, so its picture is not
		// updated after the end.
		Material screen = GameObject.Find("bigScreen").renderer.material;
		Texture frame = screen.mainTexture;
		Run(0.5f);
		Assert.Same(frame, screen.mainTexture);

		// F2 reloads endlessDemo with a new handler and without the end screen. Escape from the
		// game goes to mainmenu.
		Press(KeyCode.F2);
		Host.Step(Dt);
		Assert.Equal("endlessDemo", Application.loadedLevelName);
		Assert.NotSame(h, Find<EndlessGameHandler>("GameStarter"));
		Assert.False(Shows("Mode: 0"));
		Press(KeyCode.Escape);
		Assert.Equal("mainmenu", Application.loadedLevelName);
	}
}

/// <summary>
/// The typing rules on chosen words: no random words come (a long interval), the words are put as the handler would.
/// </summary>
public class EndlessRuleTests : Play {
	const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
	readonly EndlessGameHandler h;

	public EndlessRuleTests() {
		ToMenu();
		Press(KeyCode.DownArrow, KeyCode.Return);
		h = Find<EndlessGameHandler>("GameStarter");
		h.aktivointienVali = 1000;
		// The meter limit is raised so no rule test ends by chance. ReturnEmpties... sets it to 0
		// and reaches Mode 0 within a second.
		h.vMax = 1000;
		Run(3.2f);
	}

	/// <summary>
	/// What the handler's Aktivoi does, with this word on that box.
	/// </summary>
	void Put(string word, int box) {
		// The box index picks from FindGameObjectsWithTag's result in that order. Dictionary.Add
		// throws on a word already placed, so each test uses different words.
		GameObject b = GameObject.FindGameObjectsWithTag("guagebox")[box];
		((Dictionary<string, GameObject>)Field("aktiiviset").GetValue(h)).Add(word, b);
		((Dictionary<string, float>)Field("aikaLista").GetValue(h)).Add(word, Time.time);
		b.SendMessage("Aktivoi", word);
	}

	static FieldInfo Field(string name) {
		return typeof(EndlessGameHandler).GetField(name, Private);
	}

	/// <summary>
	/// Types the text a letter a frame, then a frame to show what was kept.
	/// </summary>
	void Keys(string text) {
		Type(text);
		Host.Step(Dt);
	}

	[Fact]
	public void ALetterNoWordTakesIsRefusedAndBreaksTheCombo() {
		Put("abcde", 0);
		Keys("q");
		Assert.True(Shows("_"));
		Assert.Equal(1, Count("sound: wrongKey"));
		Keys("a");
		Assert.True(Shows("COMBO: 1"));
		Keys("q");
		Assert.True(Shows("a_"));
		Assert.True(Shows("COMBO: 0"));
		Assert.Equal(2, Count("sound: wrongKey"));
	}

	[Fact]
	public void PointsAreLengthTimesSpeedBonusTimesCombo() {
		Put("abcde", 0);
		// Host.Type puts all five letters in one frame, so the word is finished almost at once
		// after Put.
		Host.Type("abcde");
		Host.Step(Dt);
		int quick = h.pisteet;
		// The bounds work out as 5 letters × a speed bonus of 5 to 6 × combo 1 = 25 to 30.
		Assert.InRange(quick, 25, 30);

		Put("fghij", 1);
		Run(6);
		Type("fghij");
		// After 6 s the bonus is gone: 5 × 1 × 1 = 5.
		Assert.Equal(quick + 5, h.pisteet);

		Put("klmno", 2);
		// A combo meter of 50 gives the 3× multiplier: 5 × 1 × 3 = 15, with "[combo3x]" drawn.
		Field("comboMeter").SetValue(h, 50);
		Run(6);
		Keys("klmno");
		Assert.Equal(quick + 5 + 15, h.pisteet);
		Assert.True(Shows("[combo3x]"));
	}

	[Fact]
	public void ReturnEmptiesTheFieldForNothingAndAfterTheEndDoesNothing() {
		Put("abcde", 0);
		Keys("ab");
		// Return drops the typed "ab" but keeps the combo of 2 that those letters earned.
		Press(KeyCode.Return);
		Host.Step(Dt);
		Assert.True(Shows("COMBO: 2"));
		Assert.True(Shows("_"));
		Keys("a");
		h.vMax = 0;
		RunUntil(() => Shows("Mode: 0"), 1);
		// Return after the end must do nothing. Dispose fails the test if anything threw.
		Press(KeyCode.Return);
	}

	[Fact]
	public void TextThatLeavesTheTargetSwitchesToAWordItStarts() {
		Put("abcde", 0);
		Put("abxyz", 1);
		// "ab" fits both words and is first shown on abcde, the word placed first.
		Keys("ab");
		Assert.True(Shows("abcde\nab"));
		// "x" leaves abcde, so the typing moves to abxyz and finishes it without a wrongKey. abcde
		// is then shown untyped again.
		Keys("xyz");
		Assert.True(h.pisteet > 0);
		Assert.True(Shows("abcde\n"));
		Assert.DoesNotContain(Host.Drawn, d => d.StartsWith("abxyz"));
		Assert.Equal(0, Count("sound: wrongKey"));
	}
}
