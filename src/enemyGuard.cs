using UnityEngine;

public class enemyGuard : MonoBehaviour {
	
	// Type of AI's 
	private GameObject general;
	private GameObject lieutenant;
	private GameObject healer;
	 
	// Navigation object 
	private NavMeshAgent guard;
	
	// Distance between player and AI 
	private float generalDistance;
	private float lieutenantDistance;
	private float guardDistance;
	private float healerDistance;
	private float playerDistance;
	
	// Enemy name string for distance
	private string enemyName;

	// Count is the guards hp bar 
	public int count;

	private GameObject guardOne;
	private GameObject guardTwo;
	
	void Start () {
		// Init general AI's 
		general 	= GameObject.Find ("enemyGeneral(Clone)");
		lieutenant 	= GameObject.Find ("enemyLieutenant(Clone)");
		healer		= GameObject.Find ("enemyHealer(Clone)");
		
		// Guard AI 
		guard = GetComponent<NavMeshAgent> ();
		
		// Init the enemyName 
		enemyName = string.Empty;
		
		// Maximum health 
		count = 500;
		
		// Set the maximum health 
		guardOne = GameObject.Find("enemyGuard_1(Clone)");
		// Each guard finds out which of the two named clones it is, so that it sets only its own
		// health bar.
		guardTwo = GameObject.Find("enemyGuard_2(Clone)");
		
		if(this.gameObject == guardOne){
			guardOne.GetComponentInChildren<enemyGuardOneHealth>().setMaxHP(count);
		}
		
		if(this.gameObject == guardTwo){
			guardTwo.GetComponentInChildren<enemyGuardTwoHealth>().setMaxHP(count);
		}
	}
	
	// Used to make sure every thing is working 
	void Update () {
		
		// If the guard get's killed 
		if (count <= 0) {
			guard.SetDestination(transform.position);
			Destroy(this.gameObject);
		}
		
		// If the guard's health is at or below half 
		if (count <= 250 && healer != null && guard.gameObject != null) {
			healer.GetComponentInChildren<enemyHealerHealing>().setAidTarget(guard.gameObject, true);

		}
		
		if(healer != null){
			if(healer.GetComponentInChildren<enemyHealerHealing>().getAidTarget() == guard.gameObject && 
			   count > 250 && healer != null){
				healer.GetComponentInChildren<enemyHealerHealing>().setAidTarget(healer, false);
			}
		}

		// if the enemyName does not exist which means that the player 
		// is not being targeted for example is the guard AI exist on 
		// it's own try to track the player by looking at the closest 
		// faction  
		
		// Just a guard
		if(lieutenant == null && general == null && healer == null){
			// Ignore other scripts targeting the guard and work 
			// alone 
			enemyName = guard.GetComponent<enemyGuard> ().getEnemyName();
			if (enemyName != null && enemyName != string.Empty) {
				// Predict the players path 
				GameObject player = GameObject.Find(enemyName);

				// Find the distance of both target and player, then head to the targets
				// position 
				if(guard.GetComponent<NavMeshAgent>().isActiveAndEnabled && player != null){
					playerDistance = Vector3.Distance (guard.transform.position, player.transform.position);
					guard.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
					guard.SetDestination(player.transform.position);
					
					// Check distance between the guard and the player only if 
					// there are no other AI's 
					if(playerDistance < 5.0f){
						guard.transform.LookAt(player.transform.position);
						guard.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
						guard.SetDestination(transform.position);
					}
				}
			}
			
			// Set the AI to stop if there are no more enemies to chase 
			if(enemyName == null && guard.GetComponent<NavMeshAgent>().isActiveAndEnabled){
				guard.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
				guard.SetDestination(transform.position);
			}
		}	

		// If lieutenant exist; a guard without a target takes his
		if (lieutenant != null) {
			// Ignore other scripts targeting the guard and work 
			// alone 
			if (enemyName == string.Empty) {
				enemyName = lieutenant.GetComponent<enemyLieutenant> ().getEnemyName();
			}
			
			// Make sure enemyName isn't null or empty 
			if (enemyName != null && enemyName != string.Empty) {
				// Predict the players path 
				GameObject player = GameObject.Find(enemyName);

				// Find the distance of both target and player, then head to the targets
				// position 
				if(guard.GetComponent<NavMeshAgent>().isActiveAndEnabled && player != null){
					playerDistance = Vector3.Distance (guard.transform.position, player.transform.position);
					guard.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
					guard.SetDestination(player.transform.position);
					
					// Check distance between the guard and the player only if 
					// there are no other AI's 
					if(playerDistance < 5.0f){
						guard.transform.LookAt(player.transform.position);
						guard.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
						guard.SetDestination(transform.position);
					}
				}
			}
			
			// Set the AI to follow the lieutenant AI 
			// But we need to predict the player's destination 
			// so we can just follow his Destination vector 
			if(enemyName == null || enemyName == string.Empty){
				enemyName = string.Empty;
				if(guard.GetComponent<NavMeshAgent>().isActiveAndEnabled){
					guard.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
					guard.SetDestination(lieutenant.transform.position);
				}
			}
		}	

		// If general exists but the lieutenant does not; a guard
		// without a target takes the general's
		if (lieutenant == null && general != null) {
			// Ignore other scripts targeting the guard and work 
			// alone 
			if (enemyName == string.Empty) {
				enemyName = general.GetComponent<enemyGeneral> ().getEnemyName();
			}
			if (enemyName != null && enemyName != string.Empty) {
				// Predict the players path 
				GameObject player = GameObject.Find(enemyName);
				
				// Find the distance of both target and player, then head to the targets
				// position 
				if(guard.GetComponent<NavMeshAgent>().isActiveAndEnabled && player != null){
					playerDistance = Vector3.Distance (guard.transform.position, player.transform.position);
					guard.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
					guard.SetDestination(player.transform.position);
					
					// Check distance between the guard and the player only if 
					// there are no other AI's 
					if(playerDistance < 5.0f){
						guard.transform.LookAt(player.transform.position);
						guard.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
						guard.SetDestination(transform.position);
					}
				}
			}
				
			// Set the AI to follow the general AI 
			// But we need to predict the player's destination 
			// so we can just follow his Destination vector 
			if((enemyName == null || enemyName == string.Empty) && guard.GetComponent<NavMeshAgent>().isActiveAndEnabled){
				guard.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
				guard.SetDestination(general.transform.position);
			}
		}	

		// If healer exists and general or lieutenant doesn't exist 
		if (lieutenant == null && general == null && healer != null) {
			enemyName = healer.GetComponent<enemyHealer> ().getEnemyName();
			if (enemyName != null && enemyName != string.Empty) {
				// Predict the players path 
				GameObject player = GameObject.Find(enemyName);
				
				// Find the distance of both target and player, then head to the targets
				// position 
				if(guard.GetComponent<NavMeshAgent>().isActiveAndEnabled && player != null){
					playerDistance = Vector3.Distance (guard.transform.position, player.transform.position);
					guard.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
					guard.SetDestination(player.transform.position);
					
					// Check distance between the guard and the player only if 
					// there are no other AI's 
					if(playerDistance < 5.0f){
						guard.transform.LookAt(player.transform.position);
						guard.gameObject.GetComponent<Animator>().SetBool("isWalking", false);
						guard.SetDestination(transform.position);
					}
				}
			}
				
			// Set the AI to follow the healer AI 
			// But we need to predict the player's destination 
			// so we can just follow his Destination vector 
			if((enemyName == null || enemyName == string.Empty) && guard.GetComponent<NavMeshAgent>().isActiveAndEnabled){
				guard.gameObject.GetComponent<Animator>().SetBool("isWalking", true);
				guard.SetDestination(healer.transform.position);
			}
		}	
	}
	
	// Damage from the player bullet vs guard AI 
	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "playerBullet") {
			// One point lost per bullet; the matching bar is chosen by comparing against the two
			// clone names, so a guard with another name changes no bar.
			count--;
			
			if(gameObject == GameObject.Find("enemyGuard_1(Clone)")){
				GetComponentInChildren<enemyGuardOneHealth>().setDamageTaken();
			}
			
			if(gameObject == GameObject.Find("enemyGuard_2(Clone)")){
				GetComponentInChildren<enemyGuardTwoHealth>().setDamageTaken();
			}
			
			enemyName = col.gameObject.GetComponent<playerBulletScript>().getSourceHitName();
		}
		
		// Healer beam heals the guard if it hits 
		// him
		if (col.gameObject.tag == "healingBeam") {
			// A healing beam adds 2 points to a guard, with no cap at 500.
			count += 2;
			
			if(gameObject == GameObject.Find("enemyGuard_1(Clone)")){
				GetComponentInChildren<enemyGuardOneHealth>().setHealingTaken();
			}
			
			if(gameObject == GameObject.Find("enemyGuard_2(Clone)")){
				GetComponentInChildren<enemyGuardTwoHealth>().setHealingTaken();
			}
		}
	}
	
	// Set the target of the guard, a player's bullet 
	// targeted the guard 
	public void setEnemyName(string enemy){
		enemyName = enemy;
	}
	
	// Return target name 
	public string getEnemyName(){
		return enemyName;
	}

}
