/*
 * Each test drives the menu with typed commands through Play.Do, then checks animator bools on
 * named objects, the returned status line, output counts or saved prefs. Every test instance
 * starts the program on a fresh temporary prefs file with console output captured.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void NewGameOpensItsDialogAndYesStartsTheTutorial()
	{
		Do("click NewGame");
		// Opening the New Game dialog hides both Start and Resume, and No shows them again.
		Assert.True(Bool("Start Button", "isHiddenStart") && Bool("Resume Button", "isHiddenResume"));
		Assert.False(Bool("New Game Dialog", "ishiddendlgnewgame"));
		Do("click No");
		Assert.False(Bool("Start Button", "isHiddenStart") || Bool("Resume Button", "isHiddenResume"));
		Assert.True(Bool("New Game Dialog", "ishiddendlgnewgame"));
		// Do returns only the last status line, so it begins with the scene Yes loaded.
		Assert.StartsWith("Tutorial ", Do("click Yes"));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
	}

	[Fact]
	public void ResumeLoadsTheSavedLevelAfterARestart()
	{
		Do("click Yes", "q", "wait 2");
		// Restarting on the same prefsFile lets Resume find the level saved before "q".
		Program.Start(prefsFile);
		Assert.StartsWith("Level1 ", Do("click ResumeGame"));
	}

	[Fact]
	public void SettingsDialogSetsWhatTheMusicFollows()
	{
		Do("click OpenSettings");
		Assert.False(Bool("Settings Dialog", "ishiddendlgsettings"));
		Assert.True(Bool("Start Button", "isHiddenStart"));
		Assert.Contains("music 0.50 muted", Do("click SetVolume 0.5", "click SetMute true"));
		Do("click CloseSettings");
		Assert.True(Bool("Settings Dialog", "ishiddendlgsettings"));
		Assert.False(Bool("Start Button", "isHiddenStart"));
		// The volume and mute set in the dialog still show in the next scene's status.
		Assert.Contains("music 0.50 muted", Do("click Yes"));
		Assert.EndsWith("music 0.50", Do("click GobackMenu", "click SetMute false"));
	}

	[Fact]
	public void CreditsOpenAndClose()
	{
		Do("click OpenCredits");
		Assert.False(Bool("Credits Dialog", "ishiddendlgcredtis"));
		Assert.True(Bool("Resume Button", "isHiddenResume"));
		Do("click CloseCredits");
		Assert.True(Bool("Credits Dialog", "ishiddendlgcredtis"));
		Assert.False(Bool("Resume Button", "isHiddenResume"));
	}

	[Fact]
	public void ToggleMenuSlidesThePanelAndTurnsTheGear()
	{
		Do("click ToggleMenu");
		Assert.True(Bool("Sliding Menu", "ishiddenslidingmenu") && Bool("Gear", "rotategear"));
		Do("click ToggleMenu");
		Assert.False(Bool("Sliding Menu", "ishiddenslidingmenu") || Bool("Gear", "rotategear"));
	}

	[Fact]
	public void EscapeQuits()
	{
		Do("escape");
		Assert.True(Engine.Quitted);
		// Count scans all captured output, so exactly one "quit" was printed.
		Assert.Equal(1, Count("quit"));
	}

	[Fact]
	public void UnreadableLineIsUnknownAndTheGameGoesOn()
	{
		Do("jump", "click Nothing", "click SetVolume loud");
		// Each of the three lines prints one "unknown: " line.
		Assert.Equal(3, Count("unknown: "));
		Assert.StartsWith("Tutorial ", Do("click Yes"));
	}
}
