/*
 * Drives one of two player characters, choosing its role each frame by matching its object's name
 * against playerOne or playerTwo. With the NavMeshAgent disabled, the mouse and W/CapsLock steer
 * it through the CharacterController, and a downward raycast to "ground" feeds SimpleMove. With
 * the agent enabled, callBack and status choose between regrouping and attacking. Regrouping walks
 * to the other player. Attacking runs at the target reported by the other player's shooting
 * component. The Animator bools isWalking and isRunning follow each movement choice.
 */
using UnityEngine;

public class player_inactive_Movement : MonoBehaviour{

	private NavMeshAgent myAgent;
	
	private GameObject playerOne;
	private GameObject playerTwo;
	
	private float horizontalSpeed = 2.0f;
	
	private float distanceEnemy;
	private float distancePlayer;
	
	private Animator anim;
	
	private Vector3 moveDirection;
	private CharacterController playerCtrl;
	private float horizontalMove;
	
	/// <summary>
	/// True in regroup mode and false in attack mode; every place in this script that sets it also
	/// sets status to the matching text, so the two change together.
	/// </summary>
	private bool callBack;
	private GameObject enemyPos;

	public string status;

	private Vector3 playerOnePos;
	private Vector3 playerTwoPos;

	// Use this for initialization
	void Start () {
		status = "regroup";
		horizontalMove = 0F;
		callBack = true;
		playerCtrl = GetComponent<CharacterController> ();
		anim = GetComponent<Animator> ();

		myAgent = GetComponent<NavMeshAgent> ();
		myAgent.speed = 2;


		playerOne = GameObject.Find("humanMake_Model_One");
		playerTwo = GameObject.Find ("player2");

		// Start needs both named objects in the scene, since a failed Find leaves null and these
		// lines then throw; the cached positions are refreshed in Update.
		playerOnePos = playerOne.GetComponent<Transform> ().position;
		playerTwoPos = playerTwo.GetComponent<Transform> ().position;
		
	}
	
	// Update is called once per frame
	void Update () {

		myAgent = GetComponent<NavMeshAgent> ();
		if (playerOne != null) {
			playerOnePos = playerOne.GetComponent<Transform> ().position;
		}
		if (playerTwo != null) {
			playerTwoPos = playerTwo.GetComponent<Transform> ().position;
		}

		       
		   // Hand-steered mode: the branch whose player name matches this object measures its
		   // height above the first hit tagged "ground".
		   if( !myAgent.enabled) {    
			RaycastHit hitOne;
			if(playerOne != null && myAgent.name == playerOne.name) {		
				float distToGroundOne = playerOnePos.y;
				Vector3 dirDown = transform.TransformDirection(Vector3.down)*(4);
				// The factor 4 only scales the direction; with no distance limit given, the ray
				// has unlimited length.
				if (Physics.Raycast (playerOnePos, dirDown, out hitOne)){
					if(hitOne.collider.gameObject.tag == "ground") {
						distToGroundOne = playerOnePos.y - hitOne.point.y;
						// SimpleMove ignores the y part of the speed and applies gravity itself,
						// so this call moves nothing sideways.
						playerCtrl.SimpleMove(new Vector3(0, distToGroundOne, 0));
						
					}						
				}
			}

			RaycastHit hitTwo;
			if (playerTwo != null && myAgent.name == playerTwo.name) {
				Vector3 currentTwoPos = playerTwo.transform.position;
				float distToGroundTwo = currentTwoPos.y;
				
				Vector3 dirDown = transform.TransformDirection(Vector3.down)*(4);
				if (Physics.Raycast (playerTwoPos, dirDown, out hitTwo)){
					if(hitTwo.collider.gameObject.tag == "ground") {
						distToGroundTwo = playerTwoPos.y - hitTwo.point.y;
						
						playerCtrl.SimpleMove(new Vector3(0, distToGroundTwo, 0));				
					}
				}
			}		
			
		}
		
		
		// R only acts in attack mode and T only in regroup mode, so holding a key cannot toggle
		// the mode back and forth every frame.
		if(Input.GetKey(KeyCode.R) && callBack == false) {
			status = "regroup";
			callBack = true;
		}
		
		if(myAgent.enabled == true && callBack == true && playerOne != null && playerTwo != null) {
			myAgent = GetComponent<NavMeshAgent>();
			
			if(myAgent.name ==	playerTwo.name) {
				
				
				myAgent.SetDestination(playerOne.transform.position);	
				
				distancePlayer = Vector3.Distance(transform.position, playerOne.transform.position);
				
				// Example: at 2.5 units the agent is sent to its own spot and both bools go false;
				// at 5 it walks at speed 2. At exactly 3 neither branch runs and the destination
				// set just above stands.
				if(distancePlayer < 3) {
					myAgent.SetDestination (transform.position);
					anim.SetBool ("isRunning", false);
					anim.SetBool ("isWalking", false);
				}
				
				if(distancePlayer > 3) {
					myAgent.SetDestination (playerOne.transform.position);
					anim.SetBool("isRunning", false);
					myAgent.speed = 2;
					anim.SetBool("isWalking", true);
				}
				
			}
			
			if(myAgent.name ==	playerOne.name) {
				
							
				myAgent.SetDestination(playerTwo.transform.position);	
				
				distancePlayer = Vector3.Distance(transform.position, playerTwo.transform.position);
				
				if(distancePlayer < 3) {
					myAgent.SetDestination (transform.position);
					anim.SetBool ("isRunning", false);
					anim.SetBool ("isWalking", false);
				}
				
				if(distancePlayer > 3) {
					myAgent.SetDestination (playerTwo.transform.position);
					anim.SetBool("isRunning", false);
					myAgent.speed = 2;
					anim.SetBool("isWalking", true);
				}
				
			}
			
		}	
		
		
		if(Input.GetKey(KeyCode.T) && callBack == true) {
			status = "attack";
			callBack = false;
		}
		
		// Attack mode: each character takes its target from the other player's shooting component,
		// found on that player or its children.
		if(myAgent.enabled == true && callBack == false && playerOne != null && playerTwo != null) {
			myAgent = GetComponent<NavMeshAgent>();
			
			
			if(myAgent.name == playerOne.name) {
				
				
				enemyPos = playerTwo.GetComponentInChildren<playerTwoShooting>().getEnemyPos();

				// With no target reported and the other player's agent not active, attack mode
				// falls back to regroup on this frame.
				if(enemyPos == null && playerTwo.GetComponent<NavMeshAgent>().isActiveAndEnabled == false) {
					status = "regroup";
					callBack = true;
				}

				if(enemyPos != null) {
					
					distanceEnemy = Vector3.Distance (transform.position, enemyPos.transform.position);
					
					
					if(enemyPos.gameObject.tag == "enemy" && enemyPos != null) {
						myAgent.SetDestination(enemyPos.transform.position);
						anim.SetBool ("isWalking", true);
						myAgent.speed = 3.5F;
						anim.SetBool ("isRunning", true);
					}
					
					
					
					// PlayerOne stops within 10 units and runs again past 20. Example: an
					// enemy-tagged target at 15 keeps being chased by the branch above, while an
					// untagged one at 15 gets no new order.
					if(distanceEnemy <= 10 && enemyPos != null) {
						anim.SetBool ("isRunning", false);
						myAgent.speed = 2;
						anim.SetBool ("isWalking", false);
						myAgent.SetDestination(transform.position);

						// It turns flat toward the target, the other player or an enemy.
						if(enemyPos.name == playerTwo.name) {
							myAgent.transform.LookAt(new Vector3(enemyPos.transform.position.x, transform.position.y, enemyPos.transform.position.z));

						}

						if(enemyPos.name != playerTwo.name) {
							myAgent.transform.LookAt(new Vector3(enemyPos.transform.position.x, transform.position.y, enemyPos.transform.position.z));
						}
					}
					
					if(distanceEnemy > 20 && enemyPos != null) {				
						myAgent.SetDestination(enemyPos.transform.position);
						anim.SetBool ("isWalking", true);
						myAgent.speed = 3.5F;
						anim.SetBool ("isRunning", true);
					}		
					
				}
			}
			
			if(myAgent.name == playerTwo.name) {
				
				
				enemyPos = playerOne.GetComponentInChildren<playerOneShooting>().getEnemyPos();
				
				if(enemyPos == null && playerOne.GetComponent<NavMeshAgent>().isActiveAndEnabled == false) {
					status = "regroup";
					callBack = true;
				}
				
				if(enemyPos != null) {
					
					distanceEnemy = Vector3.Distance (transform.position, enemyPos.transform.position);
					
					
					if(enemyPos.gameObject.tag == "enemy" && enemyPos != null) {
						myAgent.SetDestination(enemyPos.transform.position);
						anim.SetBool ("isWalking", true);
						myAgent.speed = 3.5F;
						anim.SetBool ("isRunning", true);
					}
					
					
					
					// PlayerTwo uses tighter bands than playerOne: it stops within 7 units and
					// runs again past 14.
					if(distanceEnemy <= 7 && enemyPos != null) {
						anim.SetBool ("isRunning", false);
						myAgent.speed = 2;
						anim.SetBool ("isWalking", false);
						myAgent.SetDestination(transform.position);

						if(enemyPos.name == playerOne.name) {
							myAgent.transform.LookAt(new Vector3(enemyPos.transform.position.x, transform.position.y, enemyPos.transform.position.z));

						}
						
						if(enemyPos.name != playerOne.name) {
							myAgent.transform.LookAt(new Vector3(enemyPos.transform.position.x, transform.position.y, enemyPos.transform.position.z));
						}
					}
					
					if(distanceEnemy > 14 && enemyPos != null) {				
						myAgent.SetDestination(enemyPos.transform.position);
						anim.SetBool ("isWalking", true);
						myAgent.speed = 3.5F;
						anim.SetBool ("isRunning", true);
					}		
					
				}
			}
			
		}
		
		
		// Manual control. Mouse X times 2 gives the turn in degrees per frame; with W held the
		// walk below turns instead.
		if(myAgent.enabled == false) {
			
			
			if(Input.mousePresent && !Input.GetKey(KeyCode.W)) {
				
				
				horizontalMove = horizontalSpeed * Input.GetAxis ("Mouse X");
				playerCtrl.transform.Rotate (0, horizontalMove, 0);
				
			}
			
			if(Input.GetKey(KeyCode.W)) {
				if(Input.mousePresent) {
					
					
					horizontalMove = horizontalSpeed * Input.GetAxis ("Mouse X");
					
				}
				
				
				anim.SetBool ("isWalking", true);
				anim.SetBool ("isRunning", false);
				
				// CapsLock adds a doubled step and one more turn before the base step below, so
				// per frame it turns twice by horizontalMove and moves three times the base
				// distance.
				if(Input.GetKey(KeyCode.CapsLock) && Input.GetKey(KeyCode.W)) {
					anim.SetBool ("isRunning", true);
					playerCtrl.transform.Rotate (0, horizontalMove, 0);
					moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical"));
					moveDirection = transform.TransformDirection (2*moveDirection*Time.deltaTime);
					playerCtrl.Move (moveDirection);
				}
				
				playerCtrl.transform.Rotate (0, horizontalMove, 0);
				// Vertical gives the forward or backward amount; scaled by deltaTime and turned
				// into world space, a value of 1 moves one unit per second.
				moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical"));
				moveDirection = transform.TransformDirection (moveDirection*Time.deltaTime);
				playerCtrl.Move (moveDirection);
				
			}
			
			// Releasing W clears both movement bools on the frame the key comes up.
			if(Input.GetKeyUp(KeyCode.W))
			{
				anim.SetBool("isWalking", false);
				anim.SetBool ("isRunning", false);
			}
			
		}
		
		
	}
	
	
	
	
	
	
}
