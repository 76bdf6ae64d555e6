using UnityEngine;

/// <summary>
/// Every 10 seconds since the level loaded, refills any of the four spawn points whose last guard
/// has been destroyed.
/// </summary>
public class stageTwoManager : MonoBehaviour {

	public GameObject spOne;
	public GameObject spTwo;
	public GameObject spThree;
	public GameObject spFour;

	public GameObject guardSolo;

	private GameObject enemyGuardSpOne;
	private GameObject enemyGuardSpTwo;
	private GameObject enemyGuardSpThree;
	private GameObject enemyGuardSpFour;

	private float spawnRound;
	

	// Use this for initialization
	void Start () {
		spawnRound = 1f;
	}
	
	// Update is called once per frame
	void Update () {
		// spawnRound counts the rounds: the first spawn comes after 10 s, the next after 20 s, and
		// so on. One round is taken per frame, so a long stall fires the missed rounds on following
		// frames.
		if(Time.timeSinceLevelLoad > 10f * spawnRound) {
			spawnRound++;
			
			// A destroyed GameObject compares equal to null, so each point holds at most one live
			// guard.
			if(enemyGuardSpOne == null) {
				enemyGuardSpOne = (GameObject)Instantiate (guardSolo, spOne.transform.position, spOne.transform.rotation);
			}
			if(enemyGuardSpTwo == null) {
				enemyGuardSpTwo = (GameObject)Instantiate (guardSolo, spTwo.transform.position, spTwo.transform.rotation);
			}
			if(enemyGuardSpThree == null) {
				enemyGuardSpThree = (GameObject)Instantiate (guardSolo, spThree.transform.position, spThree.transform.rotation);
			}
			if(enemyGuardSpFour == null) {
				enemyGuardSpFour = (GameObject)Instantiate (guardSolo, spFour.transform.position, spFour.transform.rotation);
			}
		}
	}
}
