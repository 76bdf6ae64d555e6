/*
 * Drives the example host through the menu, pause, game-over and win flows, and checks the printed
 * screen text and engine state after each input line. Each input line is either a click on a named
 * button or a frame count followed by held keys. Every test begins with game.start or a separate
 * process, and all of them share the one static engine world, which is why game.cs turns off
 * parallel test runs.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class flowTests {

	[Fact]
	public void mainMenuSpinsTheBackgroundAndExitEndsTheProgram() {
		game.start();
		string screen = game.run("9");
		Assert.Contains("cursor shown", screen);
		// The main-menu background only turns: after nine frames it is still at the origin and
		// faces 40.
		Assert.Contains("uiBGMain x=0.00 z=0.00 facing=40", screen);
		game.run("click exitGame");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void pauseFreezesTheStageUntilEscapeOrResume() {
		game.start("Stage_1");
		// Placing player one at z=9.5 puts them in wave 1's start trigger, so that within 40
		// frames the wave's general is spawned and has fired an enemy bullet.
		game.find("humanMake_Model_One").transform.position = new Vector3(0, 0, 9.5f);
		game.run("40");
		GameObject general = game.find("enemyGeneral(Clone)");
		GameObject shot = GameObject.FindGameObjectWithTag("enemyBullet");
		Assert.NotNull(shot);

		string screen = game.run("1 Escape");
		Assert.Contains("cursor shown", screen);
		Assert.Contains("pauseMenu/resume", screen);
		Assert.Equal(0, Time.timeScale);
		Vector3 generalAt = general.transform.position;
		Vector3 shotAt = shot.transform.position;
		// While paused, Time.timeScale is 0, so Engine.Frame sets deltaTime to zero and nothing
		// moves. That is why the player, the general and the shot must keep exactly the same
		// positions through 30 frames with W held.
		game.run("30 W");
		Assert.Equal(new Vector3(0, 0, 9.5f), game.find("humanMake_Model_One").transform.position);
		Assert.Equal(generalAt, general.transform.position);
		Assert.Equal(shotAt, shot.transform.position);
		Assert.False(game.get<player_inactive_Movement>("humanMake_Model_One").enabled);

		// A second Escape closes the pause menu, hides the cursor again and lets W move the player
		// past z=9.5.
		screen = game.run("1", "1 Escape");
		Assert.Contains("cursor hidden", screen);
		Assert.DoesNotContain("pauseMenu/resume", screen);
		game.run("10 W");
		Assert.True(game.find("humanMake_Model_One").transform.position.z > 9.5f);

		game.run("1", "1 Escape");
		// Resume has the same effect as Escape: time runs at full scale again and the partner's
		// movement script is switched back on.
		screen = game.run("click resume");
		Assert.Contains("cursor hidden", screen);
		Assert.Equal(1, Time.timeScale);
		Assert.True(game.get<player_inactive_Movement>("humanMake_Model_One").enabled);

		game.run("1 Escape");
		// Returning to the main menu must also reset timeScale to 1. Otherwise every main-menu
		// frame would have zero deltaTime.
		screen = game.run("click returnToMainMenu");
		Assert.Contains("== MainMenu", screen);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void pauseMenuExitEndsTheProcessAtOnce() {
		// Runs the built example.dll as its own dotnet process next to the test assembly and feeds
		// it every line on standard input at once. Choosing exitGame from the pause menu must end
		// the process within 20 seconds, and no screen may be stamped t=1. or later.
		string program = Path.Combine(Path.GetDirectoryName(typeof(host).Assembly.Location), "example.dll");
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + program + "\"") {
			RedirectStandardInput = true,
			RedirectStandardOutput = true
		};
		using (Process example = Process.Start(start)) {
			example.StandardInput.Write("click startNewGame\n1 Escape\nclick exitGame\n60 W\n");
			string output = example.StandardOutput.ReadToEnd();
			Assert.True(example.WaitForExit(20000));
			Assert.Contains("pauseMenu/exitGame", output);
			Assert.DoesNotContain("t=1.", output);
		}
	}

	[Fact]
	public void gameOverOnlyWhenBothPlayersAreGoneAndRetryStartsFresh() {
		game.start("Stage_1");
		// Two cleared waves let the retry visibly reset the score to 0/4.
		game.get<stageOneManager>("stage1Manager").setCountWaves(2);
		// With only player one dead, the game goes on and control passes to player2, which the
		// screen marks with an asterisk.
		game.get<playerOneHealth>("humanMake_Model_One").health = 0;
		string screen = game.run("3");
		Assert.DoesNotContain("gameOverPopUp", screen);
		Assert.Contains("* player2", screen);

		game.get<playerTwoHealth>("player2").health = 0;
		screen = game.run("3");
		Assert.Contains("cursor shown", screen);
		Assert.Contains("gameOverPopUp/retry", screen);

		screen = game.run("click retry");
		// Retry reloads Stage_1 from scratch, so both health logos are back at full (10000 and
		// 4000) and the wave count is back at zero.
		Assert.Contains("== Stage_1 t=0.02", screen);
		Assert.DoesNotContain("gameOverPopUp", screen);
		Assert.Contains("HP: 10000/10000", screen);
		Assert.Contains("HP: 4000/4000", screen);
		Assert.Contains("score=\"0/4\"", screen);
	}

	[Fact]
	public void winsShowThePanelAndContinueGoesOneStageOn() {
		game.start("Stage_1");
		Assert.DoesNotContain("winPopUp", game.run("1"));
		// Stage 1 is won once four waves count as cleared. Stage 2 also needs player one at the
		// exit (z=39.5) besides 50 guards killed, and continuing from it leads to the main menu.
		game.get<stageOneManager>("stage1Manager").setCountWaves(4);
		Assert.Contains("winPopUp/continueGame", game.run("1"));
		Assert.Contains("== Stage_2", game.run("click continueGame"));

		game.get<gameManager>("gameManager").guardsKilled = 50;
		Assert.DoesNotContain("winPopUp", game.run("1"));
		game.find("humanMake_Model_One").transform.position = new Vector3(0, 0, 39.5f);
		Assert.Contains("winPopUp/continueGame", game.run("2"));
		Assert.Contains("== MainMenu", game.run("click continueGame"));
	}
}
