/*
 * Drives the splash screen and main menu by key presses and typed text. The tests check the drawn
 * strings, the loaded level, the saved PlayerName pref and Host.Quit. Restart keeps the
 * PlayerPrefs file, so a second start sees the name the first start saved.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void SplashShowsTheLogoThreeSecondsThenLoadsTheMenu() {
		Restart();
		// The splash lasts three seconds: still showing at 2.9 s, gone by 3.1 s.
		Run(2.9f);
		Assert.Equal("splash", Application.loadedLevelName);
		Assert.True(Shows("[meatgrinderlogo]"));
		Run(0.2f);
		Assert.Equal("mainmenu", Application.loadedLevelName);
	}

	[Fact]
	public void FirstStartAsksTheNameAndTheNextStartGreetsIt() {
		Restart();
		Run(3.2f);
		Assert.True(Shows("Enter name"));
		// A first start offers a default name of "MeatPlayer" and digits, with the cursor "_"
		// after it.
		Assert.Matches("^MeatPlayer[0-9]+_$", Host.Drawn.Find(d => d.StartsWith("MeatPlayer")));
		// Twenty backspaces clear the default. In the rest, the spaces, dots, brackets,
		// underscore, dash, semicolon and comma are dropped, so only "JoeQx" is saved.
		Type(new string('\b', 20) + "Jo e.(Q)_-;,x");
		Press(KeyCode.Return);
		Assert.Equal("JoeQx", PlayerPrefs.GetString("PlayerName"));

		Restart();
		Run(3.2f);
		Assert.True(Shows("Welcome, JoeQx!"));
		Assert.False(Shows("Enter name"));
	}

	[Fact]
	public void NameFieldTakesSixteenAndAnEmptyNameGetsADefault() {
		ToMenu();
		Press(KeyCode.Backspace);
		Host.Step(Dt);
		// 21 letters go in, but the field keeps only the first 16.
		Type("abcdefghijklmnopqrstu");
		Assert.True(Shows("abcdefghijklmnop_"));
		// Clearing the field and typing only dropped characters leaves it empty. KeypadEnter then
		// saves a fresh MeatPlayer default.
		Type(new string('\b', 16) + " .");
		Press(KeyCode.KeypadEnter);
		Assert.Matches("^MeatPlayer[0-9]+$", PlayerPrefs.GetString("PlayerName"));
	}

	[Fact]
	public void PagesWrapAndEnterOpensTheirScreens() {
		ToMenu();
		// The pages are 0 to 4 and wrap. Up from 0 gives 4, and four Downs run 4, 0, 1, 2, 3.
		Press(KeyCode.UpArrow);
		Assert.True(Shows("[menuOptions4]"));
		Press(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow);
		Assert.True(Shows("[menuOptions3]"));
		// Page 3 opens "[info]", where arrows do nothing, and Escape returns to page 0 without
		// quitting.
		Press(KeyCode.Return);
		Assert.True(Shows("[info]"));
		Press(KeyCode.UpArrow);
		Assert.True(Shows("[info]"));
		Press(KeyCode.Escape);
		Assert.True(Shows("[menuOptions0]"));
		Assert.False(Host.Quit);
		// Three Ups from page 0 reach page 2, which opens "[getToDaWebsite]". Two Escapes from
		// there set Host.Quit.
		Press(KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.Return);
		Assert.True(Shows("[getToDaWebsite]"));
		Press(KeyCode.Escape, KeyCode.Escape);
		Assert.True(Host.Quit);
	}

	[Fact]
	public void DifficultiesWrapAndEnterLoadsTheirCampaign() {
		ToMenu();
		Press(KeyCode.Return);
		Assert.True(Shows("[difficulty0]"));
		// Three difficulties wrap: Up from 0 gives 2, then two Downs run 2, 0, 1. Difficulty 2
		// loads hardCampaign.
		Press(KeyCode.UpArrow);
		Assert.True(Shows("[difficulty2]"));
		Press(KeyCode.DownArrow, KeyCode.DownArrow);
		Assert.True(Shows("[difficulty1]"));
		Press(KeyCode.Escape);
		Assert.True(Shows("[menuOptions0]"));
		Press(KeyCode.Return, KeyCode.UpArrow, KeyCode.Return);
		Assert.Equal("hardCampaign", Application.loadedLevelName);
	}
}
