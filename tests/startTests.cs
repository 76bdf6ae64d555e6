/*
 * Checks the screen text after a new-game click, and that each listed scene stays loaded without
 * writing to standard error.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class startTests {

	[Fact]
	public void startNewGameLoadsStageOneWithFullHealth() {
		game.start();
		string screen = game.run("click startNewGame");
		// The load happens at the end of the click's frame; the screen shows Stage_1's first frame.
		Assert.Contains("== Stage_1 t=0.02", screen);
		Assert.Contains("playerOneHealthLogo=\"HP: 10000/10000\"", screen);
		Assert.Contains("playerTwoHealthLogo=\"HP: 4000/4000\"", screen);
	}

	[Fact]
	public void eachSceneRunsIdleWithoutErrors() {
		TextWriter stderr = Console.Error;
		StringWriter errors = new StringWriter();
		// Captures error output from all three scenes for the final empty-string check.
		Console.SetError(errors);
		try {
			foreach (string level in new[] { "MainMenu", "Stage_1", "Stage_2" }) {
				game.start(level);
				game.run("1200");
				Assert.Equal(level, Application.loadedLevelName);
			}
		} finally {
			// Restored in finally so a failed assertion doesn't leave standard error captured.
			Console.SetError(stderr);
		}
		Assert.Equal("", errors.ToString());
	}
}
