using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example host as the program does, and feeds it input lines.
/// </summary>
static class game {

	// Starts on the main menu, or loads the given level with the host's own scene code and runs
	// its first frame.
	public static string start(string level = null) {
		Input.Set(new List<KeyCode>(), 0);
		string screen = host.start();
		if (level != null) {
			Engine.LoadLevel(level);
			screen = host.run("1");
		}
		return screen;
	}

	// Runs the lines and returns the last screen.
	public static string run(params string[] lines) {
		string screen = "";
		foreach (string line in lines) {
			screen = host.run(line);
		}
		return screen;
	}

	// Walks player one into wave 1's start trigger; the wave comes with its general 15 units ahead,
	// facing the player.
	public static GameObject waveOne() {
		start("Stage_1");
		find("humanMake_Model_One").transform.position = new Vector3(0, 0, 9.5f);
		run("1");
		return find("enemyGeneral(Clone)");
	}

	public static GameObject find(string name) {
		return GameObject.Find(name);
	}

	public static T get<T>(string name) where T : class {
		return GameObject.Find(name).GetComponent<T>();
	}
}
