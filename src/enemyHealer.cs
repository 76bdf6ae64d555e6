/*
 * Steers a healer between two jobs: running to a hurt teammate chosen by the child
 * enemyHealerHealing, and otherwise trailing the highest-ranking unit still alive (general, then
 * lieutenant, then the guards). Each Update first handles the aid target, then passes the name of
 * whoever last shot the healer to the current leader, then checks its own hit points. Only after
 * that, and only while teammate is empty or the healer's own name, does it run the follow logic.
 * OnCollisionEnter removes one hit point per player bullet and lowers the health bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemyHealer : MonoBehaviour {

	GameObject general;
	GameObject lieutenant;
	GameObject guardOne;
	GameObject guardTwo;
	NavMeshAgent healer;
	private float generalDistance;
	private float lieutenantDistance;
	private float guardOneDistance;
	private float guardTwoDistance;
	/// <summary>
	/// Hit points, set to 400 in Start and also passed to the health bar as its maximum.
	/// </summary>
	private int count;
	private string enemyName;
	/// <summary>
	/// Name of the aid target being treated. Empty, or the healer's own name, means there is no aid
	/// job, and that is what lets the follow logic run.
	/// </summary>
	public string teammate;

	// Use this for initialization
	void Start () {
		enemyName = string.Empty;
		teammate = string.Empty;
		// Units are looked up by their spawned clone names only here in Start. A unit that does
		// not exist at that moment stays null for this healer's lifetime.
		general = GameObject.Find("enemyGeneral(Clone)");
		lieutenant = GameObject.Find("enemyLieutenant(Clone)");
		guardOne = GameObject.Find("enemyGuard_1(Clone)");
		guardTwo = GameObject.Find("enemyGuard_2(Clone)");
		healer = GetComponent<NavMeshAgent>();
		count = 400;
		GetComponentInChildren<enemyHealerHealth>().setMaxHP(count);
	}
	
	// Update is called once per frame
	void Update () {
		// Aid handling runs only while the agent is active and the healing component holds an aid
		// target. teammate keeps that target's name so the follow logic further down can tell the
		// healer is busy.
		if ((healer.isActiveAndEnabled == true) && ((healer.GetComponentInChildren<enemyHealerHealing>().getAidTarget()) != null) 
		    && (healer.GetComponentInChildren<enemyHealerHealing>().getAidTarget()) != healer) {
			teammate = ((healer.GetComponentInChildren<enemyHealerHealing>().getAidTarget())).name;
			if (GameObject.Find(teammate) != null) {
			if (GameObject.Find(teammate) != null &&
			    (GameObject.Find(teammate)) == general) {
					int generalCount = general.GetComponent<enemyGeneral>().count;
					// Each rank has its own treatment threshold: the general below 500, the
					// lieutenant below 350, the guards below 250. At or above it, the healer does
					// not move toward that unit here.
					if (generalCount < 500) {
						if (Vector3.Distance(healer.gameObject.transform.position, general.transform.position) > 7) {
							healer.GetComponent<Animator>().SetBool("isRunning", true);
					}
						// Over 3 units it walks, and runs only while over 7.
						if (Vector3.Distance(healer.gameObject.transform.position, general.transform.position) > 3) {
							// Example: 8 units away sets both isRunning and isWalking. At 5 units
							// this line clears isRunning while isWalking stays set. Under 3, the
							// next block clears both and parks the agent on its own position. At
							// exactly 3 neither test passes, so the animations keep their last
							// values and the destination stays on the target.
							healer.GetComponent<Animator>().SetBool("isRunning", Vector3.Distance(healer.gameObject.transform.position, general.transform.position) > 7);
							healer.GetComponent<Animator>().SetBool("isWalking", true);
						}
						healer.transform.LookAt(general.transform.position);
					healer.GetComponent<NavMeshAgent>().SetDestination(general.transform.position);
					if (Vector3.Distance(healer.gameObject.transform.position, general.transform.position) < 3) {
							healer.GetComponent<Animator>().SetBool("isRunning", false);
							healer.GetComponent<Animator>().SetBool("isWalking", false);
						healer.transform.LookAt(general.transform.position);
						healer.GetComponent<NavMeshAgent>().SetDestination(healer.gameObject.transform.position);
				}
			}
					// Once the unit's count reaches 0, the healer stops animating and clears the
					// healing flag, so enemyHealerHealing stops firing heals at it.
					if (generalCount <= 0 || general == null) {
						healer.GetComponent<Animator>().SetBool("isRunning", false);
						healer.GetComponent<Animator>().SetBool("isWalking", false);
						healer.GetComponentInChildren<enemyHealerHealing>().setHealingState(false);
					}
		}
		if (GameObject.Find(teammate) != null && 
		    (GameObject.Find(teammate)) == lieutenant) {
					int lieutenantCount = lieutenant.GetComponent<enemyLieutenant>().count;
					// Same approach, with a 350 threshold.
					if (lieutenantCount < 350) {
						if (Vector3.Distance(healer.gameObject.transform.position, lieutenant.transform.position) > 7) {
							healer.GetComponent<Animator>().SetBool("isRunning", true);
						}
						if (Vector3.Distance(healer.gameObject.transform.position, lieutenant.transform.position) > 3) {
							healer.GetComponent<Animator>().SetBool("isRunning", Vector3.Distance(healer.gameObject.transform.position, lieutenant.transform.position) > 7);
							healer.GetComponent<Animator>().SetBool("isWalking", true);
						}
						healer.transform.LookAt(lieutenant.transform.position);
						healer.GetComponent<NavMeshAgent>().SetDestination(lieutenant.transform.position);
						if (Vector3.Distance(healer.gameObject.transform.position, lieutenant.transform.position) < 3) {
							healer.GetComponent<Animator>().SetBool("isRunning", false);
							healer.GetComponent<Animator>().SetBool("isWalking", false);
							healer.transform.LookAt(lieutenant.transform.position);
							healer.GetComponent<NavMeshAgent>().SetDestination(healer.gameObject.transform.position);
						}
					}
					if (lieutenantCount <= 0 || lieutenant == null) {
						healer.GetComponent<Animator>().SetBool("isRunning", false);
						healer.GetComponent<Animator>().SetBool("isWalking", false);
						healer.GetComponentInChildren<enemyHealerHealing>().setHealingState(false);
					}
		}
		if (GameObject.Find(teammate) != null && 
		    (GameObject.Find(teammate)) == guardOne) {
					// Both guard slots read the enemyGuard component, so guardTwo is handled by
					// the same script and threshold as guardOne.
					int guardOneCount = guardOne.GetComponent<enemyGuard>().count;
					if (guardOneCount < 250) {
						if (Vector3.Distance(healer.gameObject.transform.position, guardOne.transform.position) > 7) {
							healer.GetComponent<Animator>().SetBool("isRunning", true);
						}
						if (Vector3.Distance(healer.gameObject.transform.position, guardOne.transform.position) > 3) {
							healer.GetComponent<Animator>().SetBool("isRunning", Vector3.Distance(healer.gameObject.transform.position, guardOne.transform.position) > 7);
							healer.GetComponent<Animator>().SetBool("isWalking", true);
						}
						healer.transform.LookAt(guardOne.transform.position);
						healer.GetComponent<NavMeshAgent>().SetDestination(guardOne.transform.position);
						if (Vector3.Distance(healer.gameObject.transform.position, guardOne.transform.position) < 3) {
							healer.GetComponent<Animator>().SetBool("isRunning", false);
							healer.GetComponent<Animator>().SetBool("isWalking", false);
							healer.transform.LookAt(guardOne.transform.position);
							healer.GetComponent<NavMeshAgent>().SetDestination(healer.gameObject.transform.position);
						}
					}
					if (guardOneCount <= 0 || guardOne == null) {
						healer.GetComponent<Animator>().SetBool("isRunning", false);
						healer.GetComponent<Animator>().SetBool("isWalking", false);
						healer.GetComponentInChildren<enemyHealerHealing>().setHealingState(false);
					}
		}
		if (GameObject.Find(teammate) != null && 
		    (GameObject.Find(teammate)) == guardTwo) {
					int guardTwoCount = guardTwo.GetComponent<enemyGuard>().count;
					if (guardTwoCount < 250) {
						if (Vector3.Distance(healer.gameObject.transform.position, guardTwo.transform.position) > 7) {
							healer.GetComponent<Animator>().SetBool("isRunning", true);
						}
						if (Vector3.Distance(healer.gameObject.transform.position, guardTwo.transform.position) > 3) {
							healer.GetComponent<Animator>().SetBool("isRunning", Vector3.Distance(healer.gameObject.transform.position, guardTwo.transform.position) > 7);
							healer.GetComponent<Animator>().SetBool("isWalking", true);
						}
						healer.transform.LookAt(guardTwo.transform.position);
						healer.GetComponent<NavMeshAgent>().SetDestination(guardTwo.transform.position);
						if (Vector3.Distance(healer.gameObject.transform.position, guardTwo.transform.position) < 3) {
							healer.GetComponent<Animator>().SetBool("isRunning", false);
							healer.GetComponent<Animator>().SetBool("isWalking", false);
							healer.transform.LookAt(guardTwo.transform.position);
							healer.GetComponent<NavMeshAgent>().SetDestination(healer.gameObject.transform.position);
						}
					}
					if (guardTwoCount <= 0 || guardTwo == null) {
						healer.GetComponent<Animator>().SetBool("isRunning", false);
						healer.GetComponent<Animator>().SetBool("isWalking", false);
						healer.GetComponentInChildren<enemyHealerHealing>().setHealingState(false);
					}
		}
			}
		 else {
			// The stored name no longer finds an active object. Clearing teammate hands control to
			// the follow logic below.
			teammate = string.Empty;
		}
		}

		// The attacker's name goes to one rank only: the general while it exists, else the
		// lieutenant, else whichever guards remain.
		if (general != null && enemyName != null && enemyName != string.Empty) {
			general.GetComponent<enemyGeneral>().setEnemyName(enemyName);
		}
		if (general == null && lieutenant != null &&
		    enemyName != null &&enemyName != string.Empty) {
			lieutenant.GetComponent<enemyLieutenant>().setEnemyName(enemyName);
		}
		if (general == null && lieutenant == null) {
			if (guardOne != null || guardTwo != null) {
		    if (guardOne != null && enemyName != null &&enemyName != string.Empty) {
				guardOne.GetComponent<enemyGuard>().setEnemyName(enemyName);
			}
			
			if (guardTwo != null && enemyName != null &&enemyName != string.Empty) {
				guardTwo.GetComponent<enemyGuard>().setEnemyName(enemyName);
			}
		}
		}
		
		// The healer is destroyed once its hit points reach 0.
		if (count <= 0) {
			// Parks the agent on its own position before Destroy. Removal happens at the end of
			// the frame, so the follow code below still runs once more.
			healer.SetDestination(transform.position);
			Destroy(this.gameObject);
		}

		// Follow mode: with no aid job, the healer walks behind the general and holds position
		// within 5 units. The lieutenant and guard blocks below apply only once the higher ranks
		// are gone.
		if (general != null && gameObject != null && healer.isActiveAndEnabled == true) {
			if (teammate == string.Empty || teammate == (healer.gameObject.name)) {
				generalDistance = Vector3.Distance(healer.transform.position, general.transform.position);
				healer.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
				healer.gameObject.GetComponent<Animator>().SetBool("isRunning", false);
				healer.SetDestination(general.transform.position);
				if (generalDistance < 5) {
					healer.transform.LookAt(general.transform.position);
					healer.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
					healer.gameObject.GetComponent<Animator>().SetBool("isRunning", false);
					healer.SetDestination(healer.transform.position);
				}
			}
		}
		if (general == null && lieutenant != null  && healer.isActiveAndEnabled == true) {
			if (teammate == string.Empty || teammate == (healer.gameObject.name)) {
				lieutenantDistance = Vector3.Distance(healer.transform.position, lieutenant.transform.position);
				healer.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
				healer.gameObject.GetComponent<Animator>().SetBool("isRunning", false);
				healer.SetDestination(lieutenant.transform.position);
				if (lieutenantDistance < 5) {
					healer.transform.LookAt(lieutenant.transform.position);
					healer.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
					healer.gameObject.GetComponent<Animator>().SetBool("isRunning", false);
					healer.SetDestination(healer.transform.position);
				}
			}
		}
		if (general == null && lieutenant == null  && healer.isActiveAndEnabled == true) {
			if (teammate == string.Empty || teammate == (healer.gameObject.name)) {
		if (guardOne != null) {
			guardOneDistance = Vector3.Distance(healer.transform.position, guardOne.transform.position);
				healer.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
				healer.gameObject.GetComponent<Animator>().SetBool("isRunning", false);
				healer.SetDestination(guardOne.transform.position);
				if (guardOneDistance < 5) {
					healer.transform.LookAt(guardOne.transform.position);
					healer.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
					healer.gameObject.GetComponent<Animator>().SetBool("isRunning", false);
					healer.SetDestination(healer.transform.position);
				}
		}

		// When both guards exist, this block runs after guardOne's. Its SetDestination replaces
		// the earlier one, so the healer ends up following guardTwo.
		if (guardTwo != null) {
			guardTwoDistance = Vector3.Distance(healer.transform.position, guardTwo.transform.position);
				healer.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
				healer.gameObject.GetComponent<Animator>().SetBool("isRunning", false);
				healer.SetDestination(guardTwo.transform.position);
				if (guardTwoDistance < 5) {
					healer.transform.LookAt(guardTwo.transform.position);
					healer.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
					healer.gameObject.GetComponent<Animator>().SetBool("isRunning", false);
					healer.SetDestination(healer.transform.position);
				}
		}
				// With no leader left, the healer stands still at its own position.
				if (guardOne == null && guardTwo == null &&  healer.isActiveAndEnabled == true) {
					healer.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
					healer.gameObject.GetComponent<Animator>().SetBool("isRunning", false);
					healer.SetDestination(gameObject.transform.position);
				}
		}
		}
	}

	void OnCollisionEnter(Collision col) {
		if (col.gameObject.tag == "playerBullet") {
			// One point per bullet against a start of 400. This matches the health bar, which
			// drops by 1/400 per hit after setMaxHP(400).
			count--;
			GetComponentInChildren<enemyHealerHealth>().setDamageTaken(); //Health visual for the healer
			// The shooter's name becomes enemyName, which the next Update hands to the current
			// leader.
			setEnemyName(col.gameObject.GetComponent<playerBulletScript>().getSourceHitName());
		}
	}

	public void setEnemyName(string enemy){
		enemyName = enemy;
	}
	
	public string getEnemyName(){
		return enemyName;
	}
}
