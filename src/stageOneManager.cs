/*
 * Runs stage one's progression from countWaves, which setCountWaves assigns and the score display
 * reads. Each frame, the current count stops that wave's spawn particle effect. Count 1 also opens
 * the entrance. Count 4 opens the exit and stops its guide effect. The checks use ==, so only the
 * current count's actions repeat each frame, and this script never turns the doors back on.
 */
using UnityEngine;

public class stageOneManager : MonoBehaviour {

	private GameObject wallDoorLeft;
	private GameObject wallDoorRight;
	private GameObject wallDoorLeftExit;
	private GameObject wallDoorRightExit;

	private ParticleSystem frontDoorParticle;
	private ParticleSystem exitDoorParticle;

	private ParticleSystem waveOneSpawn;
	private ParticleSystem waveTwoSpawn;
	private ParticleSystem waveThreeSpawn;
	private ParticleSystem waveFourSpawn;

	public int countWaves;

	// Use this for initialization
	void Start () {

		countWaves = 0;

		frontDoorParticle = GameObject.Find ("firstWaveGuide").GetComponent<ParticleSystem> ();
		exitDoorParticle = GameObject.Find ("lastWaveGuide").GetComponent<ParticleSystem> ();

		waveOneSpawn = GameObject.Find ("enemySpawnWave1").GetComponent<ParticleSystem>();
		waveTwoSpawn = GameObject.Find ("enemySpawnWave2").GetComponent<ParticleSystem>();
		waveThreeSpawn = GameObject.Find ("enemySpawnWave3").GetComponent<ParticleSystem>();
		waveFourSpawn = GameObject.Find ("enemySpawnWave4").GetComponent<ParticleSystem>();

		wallDoorLeft = GameObject.Find ("leftDoorEntrance");
		wallDoorRight = GameObject.Find ("rightDoorEntrance");

		wallDoorLeftExit = GameObject.Find ("leftDoorExit");
		wallDoorRightExit = GameObject.Find ("rightDoorExit");
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(countWaves == 1) {

			frontDoorParticle.Stop();
			waveOneSpawn.Stop();
			// Turning off both collider and renderer removes the wall physically and visually
			// while the object itself stays active.
			wallDoorLeft.GetComponent<BoxCollider>().enabled = false;
			wallDoorRight.GetComponent<BoxCollider>().enabled = false;

			wallDoorLeft.GetComponent<MeshRenderer>().enabled = false;
			wallDoorRight.GetComponent<MeshRenderer>().enabled = false;
		}

		if(countWaves == 2) {
			waveTwoSpawn.Stop();
		}

		if(countWaves == 3) {
			waveThreeSpawn.Stop();
		}

		if(countWaves == 4) {
			waveFourSpawn.Stop();
			exitDoorParticle.Stop();
			wallDoorLeftExit.GetComponent<BoxCollider>().enabled = false;
			wallDoorRightExit.GetComponent<BoxCollider>().enabled = false;

			wallDoorLeftExit.GetComponent<MeshRenderer>().enabled = false;
			wallDoorRightExit.GetComponent<MeshRenderer>().enabled = false;
		}
	
	}

	/// <summary>
	/// The value is taken as given; because Update tests exact counts, jumping from 0 straight to 2
	/// never runs the count-1 step that opens the entrance.
	/// </summary>
	public void setCountWaves(int count) {
		countWaves = count;
	}
}
