using UnityEngine;

public class enemyGeneral : MonoBehaviour {
	
	// Variables for the AI 
	private NavMeshAgent general;
	private GameObject lieutenant;
	private GameObject healer;
	private GameObject guardOne;
	private GameObject guardTwo;
	
	// General hp 
	public int count;
	
	// String that holds other names 
	private string enemyName;
	
	// Used for distance calculations 
	private float 	playerDistance;
	private float 	lieutenantDistance;
	private float	lieutenantGeneralDistance;
	private float 	healerDistance;
	private float 	guardOneDistance;
	private float	guardTwoDistance;
	
	// Game objects that are used to find 
	// other objects that are in the game 
	private GameObject player;
	
	// Use this for initialization 
	void Start () {
		// Find general AI component 
		general = GetComponent<NavMeshAgent>();
		
		// Find other objects in the game 
		lieutenant 	= GameObject.Find("enemyLieutenant(Clone)");
		healer 		= GameObject.Find("enemyHealer(Clone)");
		guardOne 	= GameObject.Find("enemyGuard_1(Clone)");
		guardTwo 	= GameObject.Find("enemyGuard_2(Clone)");
		
		// Set enemyName as an empty string 
		enemyName = string.Empty;
		
		// Init the distance hold at 0.0f
		playerDistance = 0.0f;
		
		// Maximum health of general 
		count = 1000;
		
		// Set the maximum health 
		// The bar divides each hit by this value, so it must be set before any damage arrives;
		// 1000 hp makes one hit shrink the bar by 0.001.
		GetComponentInChildren<enemyGeneralHealth> ().setMaxHP (count);
	}
	
	// Update is called once per frame
	void Update () {
		
		// If the lieutenant is in the game 
		if (GameObject.Find("enemyLieutenant(Clone)") != null){
			// The lieutenant is looked up by name each frame, so the cached reference is only used
			// while that object still exists.
			lieutenantGeneralDistance = Vector3.Distance(transform.position, lieutenant.transform.position);
		} else {
			// A dead lieutenant can't pull the squad apart
			lieutenantGeneralDistance = 0.0f;
		}
		
		// If the hp of the general is less than or 
		// equal to 0 
		if (count <= 0) {
			// Stop the general AI 
			general.SetDestination(transform.position);
			// Destroy the general game object 
			Destroy(this.gameObject);
		}
		
		// If the general is below 500 hp	
		if (count <= 500 && healer != null && general.gameObject != null) {
			// At or below half health (500 of 1000) the healer is asked to aid the general every
			// frame until health rises again.
			healer.GetComponentInChildren<enemyHealerHealing>().setAidTarget(general.gameObject, true);
			
		}
		
		if(healer != null){
			// Once health is back above 500 the healer is released by pointing it at itself, but
			// only if it was still aiding the general.
			if(healer.GetComponentInChildren<enemyHealerHealing>().getAidTarget() == general.gameObject && 
			   count > 500 && healer != null){
				healer.GetComponentInChildren<enemyHealerHealing>().setAidTarget(healer, false);
			}
		}
		
		// Code to ignore if some other script is 
		// manipulating the general AI 
		if (enemyName != null && enemyName != string.Empty && general.isActiveAndEnabled) {

			// Target the player 
			player = GameObject.Find(enemyName);
			
			// If the player is found 
			if (player != null && general.isActiveAndEnabled) {
				
				// grab the player's distance 
				playerDistance = Vector3.Distance (transform.position, player.transform.position);

				// Set the destination of the 
				// general towards the player 
				general.gameObject.transform.LookAt(player.transform.position);
				// An empty or null target name skips chasing entirely, which is how the chase is
				// dropped.
				general.SetDestination(player.transform.position);
				general.gameObject.GetComponent<Animator>().SetBool("isWalking", true);

				// Stop moving towards the player  
				// we don't want to intersect with the player 
				if(playerDistance < 5.0f){
					general.gameObject.transform.LookAt(player.transform.position);
					// Inside 5 units the agent is sent to its own position so it halts and faces
					// the player instead of walking into them.
					general.SetDestination(transform.position);
					general.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
				}
			}
			
			// If the player does not exist 
			if(player == null && general.isActiveAndEnabled){
				
				// Set the AI no longer chasing the player 
				general.SetDestination(transform.position);
				general.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
			}
			
		}
		
		// If the player is targeted 
		if(player != null){
			
			// Too keep the NPC's from chasing the 
			// player for long periods of time 
			if(playerDistance > 0.0f && playerDistance <= 25.0f){
				
				// Lieutenant NPC 
				if(GameObject.Find("enemyLieutenant(Clone)") != null){
					// The squad only joins the chase while within 25 units of the player; a
					// distance of 0 means no distance has been measured yet.
					if(lieutenant.GetComponent<NavMeshAgent>().isActiveAndEnabled){
						
						// Have Lieutenent chase the player
						lieutenantDistance = Vector3.Distance (lieutenant.transform.position, player.transform.position);
						lieutenant.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
						// Each squad member walks toward the player, then halts inside 5 units of
						// the player just as the general does.
						lieutenant.GetComponent<NavMeshAgent>().SetDestination(player.transform.position);

						// Stop moving towards the player  
						// we don't want to intersect with the player 
						if(lieutenantDistance < 5.0f){
							lieutenant.transform.LookAt(player.transform.position);
							lieutenant.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
							lieutenant.GetComponent<NavMeshAgent>().SetDestination(lieutenant.transform.position);
						}
					}
				}
	
				// Guard One NPC 
				if(GameObject.Find("enemyGuard_1(Clone)") != null){
					if(guardOne.GetComponent<NavMeshAgent>().isActiveAndEnabled){
	
						// Have Guard One chase the player 
						guardOneDistance = Vector3.Distance (guardOne.transform.position, player.transform.position);
						guardOne.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
						guardOne.GetComponent<NavMeshAgent>().SetDestination(player.transform.position);

						// Stop moving towards the player  
						// we don't want to intersect with the player 
						if(guardOneDistance < 5.0f){
							guardOne.transform.LookAt(player.transform.position);
							guardOne.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
							guardOne.GetComponent<NavMeshAgent>().SetDestination(guardOne.transform.position);
						}
					}
				}
				
				// Guard Two NPC 
				if(GameObject.Find("enemyGuard_2(Clone)") != null){
					if(guardTwo.GetComponent<NavMeshAgent>().isActiveAndEnabled){
						
						// Have Guard Two chase the player 
						guardTwoDistance = Vector3.Distance (guardTwo.transform.position, player.transform.position);
						guardTwo.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
						guardTwo.GetComponent<NavMeshAgent>().SetDestination(player.transform.position);

						// Stop moving towards the player  
						// we don't want to intersect with the player 
						if(guardTwoDistance < 5.0f)
						{
							guardTwo.transform.LookAt(player.transform.position);
							guardTwo.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
							guardTwo.GetComponent<NavMeshAgent>().SetDestination(guardTwo.transform.position);
						}
					}
				}
					
			}
		
		}
		
		// Drop the chase if the player is lost or 
		// the squad got too far apart 
		if (player == null || playerDistance > 30.0f || lieutenantGeneralDistance > 30.0f) {
			
			// Reset the enemy name so the NPC's 
			// gradually back away from their attack 
			enemyName = string.Empty;

			// Lieutenant NPC 
			if(GameObject.Find("enemyLieutenant(Clone)") != null){
				if(lieutenant.GetComponent<NavMeshAgent>().isActiveAndEnabled){
					// Chase after the general which should be chasing the player 
					lieutenant.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
					// While regrouping each squad member walks to the general and halts within 5
					// units of him.
					lieutenant.GetComponent<NavMeshAgent>().SetDestination(general.transform.position);
					float distTemp = Vector3.Distance (lieutenant.transform.position, general.transform.position);
					
					// Stop moving towards the player  
					// we don't want to intersect with the player 
					if(distTemp < 5.0f){
						lieutenant.transform.LookAt(general.transform.position);
						lieutenant.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
						lieutenant.GetComponent<NavMeshAgent>().SetDestination(lieutenant.transform.position);
					}
				}
			}

			// Guard One NPC 
			if(GameObject.Find("enemyGuard_1(Clone)") != null){
				if(guardOne.GetComponent<NavMeshAgent>().isActiveAndEnabled){
					// Chase after the general which should be chasing the player 
					guardOne.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
					guardOne.GetComponent<NavMeshAgent>().SetDestination(general.transform.position);
					float distTemp = Vector3.Distance (guardOne.transform.position, general.transform.position);
						
					// Stop moving towards the player  
					// we don't want to intersect with the player 
					if(distTemp < 5.0f){
						guardOne.transform.LookAt(general.transform.position);
						guardOne.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
						guardOne.GetComponent<NavMeshAgent>().SetDestination(guardOne.transform.position);
					}
				}
			}
			
			// Guard Two NPC 
			if(GameObject.Find("enemyGuard_2(Clone)") != null){
				if(guardTwo.GetComponent<NavMeshAgent>().isActiveAndEnabled){
					// Chase after the general which should be chasing the player 
					guardTwo.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
					guardTwo.GetComponent<NavMeshAgent>().SetDestination(general.transform.position);
					float distTemp = Vector3.Distance (guardTwo.transform.position, general.transform.position);
					
					// Stop moving towards the player  
					// we don't want to intersect with the player 
					if(distTemp < 5.0f){
						guardTwo.transform.LookAt(general.transform.position);
						guardTwo.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
						guardTwo.GetComponent<NavMeshAgent>().SetDestination(guardTwo.transform.position);
					}
				}
			}
		}
	}
	
	// If this NPC collides with a bullet 
	void OnCollisionEnter(Collision col){
		
		if (col.gameObject.tag == "playerBullet") {
			// Each player bullet removes one point; the bar shrinks by the same single point, and
			// the shooter becomes the new target.
			count--;
			GetComponentInChildren<enemyGeneralHealth> ().setDamageTaken ();
			enemyName = col.gameObject.GetComponent<playerBulletScript>().getSourceHitName();
		}
		
		if (col.gameObject.tag == "healingBeam") {
			// A healing beam adds 5 points with no cap at 1000, so health can exceed the starting
			// maximum.
			count += 5;
			GetComponentInChildren<enemyGeneralHealth> ().setHealingTaken ();
		}
	}
	
	// Set the target of the general base on the bullet 
	// that hit it 
	public void setEnemyName(string enemy){
		enemyName = enemy;
	}
	
	// Return target 
	public string getEnemyName(){
		return enemyName;
	}
}
