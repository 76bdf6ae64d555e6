/*
 * Drives a guard that chases a shared target name and dies after enough player bullets. Each
 * frame, Update reads the target name from an "enemy"-tagged guard, walks the NavMeshAgent toward
 * that object and halts within 5 units. OnCollisionEnter lowers count and copies the shooter's
 * name onto each active "enemy"-tagged guard, so one hit alerts the whole group.
 */
using UnityEngine;

public class enemyGuardStandAlone : MonoBehaviour {

	private NavMeshAgent guard;
	private float guardDistance;
	private float playerDistance;
	public string enemyName;
	/// <summary>
	/// Hit points start at 500 and each player bullet removes 5, so the guard reaches 0 after 100
	/// hits.
	/// </summary>
	public float count;

	// Use this for initialization
	void Start () {
		guard = GetComponent<NavMeshAgent>();
		enemyName = string.Empty;
		count = 500f;
	}
	
	// Update is called once per frame
	void Update () {
		if (count <= 0) {
			GameObject gameManager = GameObject.Find("gameManager");
			// The kill is counted before Destroy. Destroy only takes effect at the end of the
			// frame, so the rest of Update still runs this frame.
			gameManager.GetComponent<gameManager>().guardsKilled++;
			guard.SetDestination(transform.position);
			Destroy(this.gameObject);
		}

		// Replaces this guard's name with the one held by whichever "enemy"-tagged object the
		// search returns, so the guards follow one shared value.
		enemyName = GameObject.FindGameObjectWithTag("enemy").GetComponent<enemyGuardStandAlone>().getEnemyName();
		if ((enemyName != null) && (enemyName != string.Empty) ) {
		GameObject player = GameObject.Find(enemyName);

		if (GetComponent<NavMeshAgent>().isActiveAndEnabled == true && player != null) {
			playerDistance = Vector3.Distance(guard.transform.position, player.transform.position);
				guard.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
			guard.SetDestination(player.transform.position);
				if (playerDistance < 5) {
					guard.transform.LookAt(player.transform.position);
					guard.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
					guard.SetDestination(transform.position);
				}
		}

	}
		if ((enemyName == null) && GetComponent<NavMeshAgent>().isActiveAndEnabled == true) {
			guard.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
			guard.SetDestination(transform.position);
		}
	}

	void OnCollisionEnter(Collision col) {
		if (col.gameObject.tag == "playerBullet") {
			count-= 5;
			enemyName = col.gameObject.GetComponent<playerBulletScript>().getSourceHitName();
			// This sets resets all enemyName for all guards
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
			foreach (GameObject enemy in enemies) {
				enemy.GetComponent<enemyGuardStandAlone>().setEnemyName(enemyName);
			}
		}
	}

	public void setEnemyName(string enemy){
		enemyName = enemy;
	}

	public string getEnemyName(){
		return enemyName;
	}
}
