/*
 * Walks player one through both stages to check the wave triggers, the door and particle states,
 * the score text, and stage two's guard spawns and respawns. walkInto puts the player 1.5 units
 * short of a z position and holds W for 60 frames, which walks one unit toward it. Triggers are
 * detected on entry only, because the engine's OnTriggerEnter fires only for a pair not already in
 * contact. The tests therefore step the player out of a trigger before walking into it again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class stageTests {

	static readonly string[] squad = { "enemyGeneral", "enemyLieutenant", "enemyHealer", "enemyGuard_1", "enemyGuard_2" };

	static GameObject one { get { return game.find("humanMake_Model_One"); } }

	static void walkInto(float z) {
		one.transform.position = new Vector3(0, 0, z - 1.5f);
		game.run("60 W");
	}

	static bool stopped(string particles) {
		return !game.get<ParticleSystem>(particles).isPlaying;
	}

	[Fact]
	public void wavesComeAtTheirTriggersAndCountOnlyWhenCleared() {
		game.start("Stage_1");
		stageOneManager manager = game.get<stageOneManager>("stage1Manager");
		for (int n = 1; n <= 4; n++) {
			// Wave n starts at z = 10 + 35(n - 1), giving 10, 45, 80 and 115, and its end trigger
			// lies 25 units further on.
			float start = 10 + 35 * (n - 1);
			walkInto(start);
			Assert.Null(game.find("Wave" + n + "TriggerStart"));
			foreach (string name in squad) {
				Assert.NotNull(game.find(name + "(Clone)"));
			}
			// In wave 1, reaching the end trigger while the squad lives neither counts the wave
			// nor removes the trigger, and the spawn particles keep playing.
			if (n == 1) {
				Assert.Equal(new Vector3(0, 0, 25), game.find("wave1enemyGeneralSpawn").transform.position);
				walkInto(start + 25);
				Assert.Equal(0, manager.countWaves);
				Assert.NotNull(game.find("Wave1TriggerEnd"));
				Assert.False(stopped("enemySpawnWave1"));
			}
			foreach (string name in squad) {
				Object.Destroy(game.find(name + "(Clone)"));
			}
			// Standing at start+20 for one frame leaves the end trigger, so the engine drops the
			// earlier contact. Walking in again then sends a fresh OnTriggerEnter, now with the
			// squad destroyed.
			one.transform.position = new Vector3(0, 0, start + 20);
			game.run("1");
			walkInto(start + 25);
			Assert.Equal(n, manager.countWaves);
			Assert.Null(game.find("Wave" + n + "TriggerEnd"));
			Assert.True(stopped("enemySpawnWave" + n));
			// Clearing wave 1 opens the entrance doors and turns the exit's collider on. Clearing
			// all four waves opens the exit.
			if (n == 1) {
				Assert.True(stopped("firstWaveGuide"));
				Assert.False(game.get<BoxCollider>("leftDoorEntrance").enabled);
				Assert.False(game.get<MeshRenderer>("rightDoorEntrance").enabled);
				Assert.True(game.get<BoxCollider>("leftDoorExit").enabled);
			}
		}
		Assert.True(stopped("lastWaveGuide"));
		Assert.False(game.get<BoxCollider>("rightDoorExit").enabled);
		Assert.False(game.get<MeshRenderer>("leftDoorExit").enabled);
	}

	[Fact]
	public void scoreCountsWavesAndKills() {
		game.start("Stage_1");
		// Stage 1's score reads cleared waves out of 4 and stage 2's reads kills out of 50. At the
		// goal, both switch to the exit message.
		game.get<stageOneManager>("stage1Manager").setCountWaves(2);
		Assert.Contains("score=\"2/4\"", game.run("1"));
		game.get<stageOneManager>("stage1Manager").setCountWaves(4);
		string screen = game.run("1");
		Assert.Contains("fixedText=\"Stage Complete\"", screen);
		Assert.Contains("score=\"Guide to the Exit\"", screen);

		game.start("Stage_2");
		game.get<gameManager>("gameManager").guardsKilled = 7;
		Assert.Contains("score=\"7/50\"", game.run("1"));
		game.get<gameManager>("gameManager").guardsKilled = 50;
		screen = game.run("1");
		Assert.Contains("fixedText=\"Stage Complete\"", screen);
		Assert.Contains("score=\"Guide to the Exit\"", screen);
	}

	[Fact]
	public void stageTwoOpensRespawnsChasesCountsAndExits() {
		game.start("Stage_2");
		// Entering z=5 removes both start doors and stops their particles.
		walkInto(5);
		Assert.True(stopped("particleStartLeft") && stopped("particleStartRight"));
		Assert.Null(game.find("leftDoorStart"));
		Assert.Null(game.find("rightDoorStart"));

		one.transform.position = new Vector3(0, 0, 0);
		one.transform.rotation = Quaternion.identity;
		// From the stage's start, no guard exists after 537 frames and four do after 540. The
		// first of them stands at (0,0,25).
		game.run("537");
		Assert.Empty(GameObject.FindGameObjectsWithTag("enemy"));
		game.run("3");
		GameObject[] guards = GameObject.FindGameObjectsWithTag("enemy");
		Assert.Equal(4, guards.Length);
		Assert.Equal(new Vector3(0, 0, 25), guards[0].transform.position);

		// A single shot lowers the first guard's count to 495. All four guards then take player
		// one as their enemy and halt within 5 units of them.
		game.run("1 Mouse0", "40");
		Assert.Equal(495, guards[0].GetComponent<enemyGuardStandAlone>().count);
		game.run("480");
		foreach (GameObject guard in guards) {
			Assert.Equal("humanMake_Model_One", guard.GetComponent<enemyGuardStandAlone>().getEnemyName());
			float gap = Vector3.Distance(guard.transform.position, one.transform.position);
			Assert.True(gap < 5, "guard halts within 5, was " + gap);
		}

		gameManager manager = game.get<gameManager>("gameManager");
		// A guard whose count drops to 0 is destroyed and counted in guardsKilled. Within 300
		// frames a replacement brings the number back to four, while the untouched guard stays the
		// same object.
		guards[1].GetComponent<enemyGuardStandAlone>().count = 0;
		game.run("2");
		Assert.Equal(1, manager.guardsKilled);
		Assert.True(guards[1] == null);
		game.run("300");
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("enemy").Length);
		Assert.True(guards[0] != null);

		// The exit doors stay shut until 50 kills. The player then steps back to z=35 for one
		// frame, so that walking in again is a fresh trigger entry that removes both doors.
		walkInto(40);
		Assert.NotNull(game.find("leftDoorExit"));
		Assert.False(game.get<ParticleSystem>("particleEndLeft").isPlaying);
		manager.guardsKilled = 50;
		game.run("1");
		Assert.True(game.get<ParticleSystem>("particleEndLeft").isPlaying && game.get<ParticleSystem>("particleEndRight").isPlaying);
		one.transform.position = new Vector3(0, 0, 35);
		game.run("1");
		walkInto(40);
		Assert.Null(game.find("leftDoorExit"));
		Assert.Null(game.find("rightDoorExit"));
	}
}
