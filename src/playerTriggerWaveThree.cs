/*
 * Controls the third wave through two triggers sharing this script. The start trigger spawns five
 * enemies at their spawn points on player entry. The end trigger reports wave 3 to stageOneManager
 * once no spawned enemy remains. Each destroys itself after acting.
 */
using UnityEngine;

public class playerTriggerWaveThree : MonoBehaviour
{
	/* variable declarations */
	
	/* vector points for spawning points */
	public GameObject enemyGeneralSpPoint, enemyHealerSpPoint;
	
	public GameObject enemyLieutenantSpPoint, enemyGuardOneSpPoint, enemyGuardTwoSpPoint;
	
	/* for instantiating enemy prefabs */
	public GameObject enemyGeneralPref, enemyLieutenantPref, enemyHealerPref;
	
	public GameObject enemyGuardOnePref, enemyGuardTwoPref;
	
	/* GameObject for interaction */
	private GameObject stageManager;
	
	void Start () 
	{
		// Found by name in Start; the end branch calls its stageOneManager component.
		stageManager = GameObject.Find ("stage1Manager");
	}
	
	void OnTriggerEnter (Collider col)
	{ 
		// Comparing against the object found by name picks the start trigger; non-"Player"
		// colliders are ignored.
		if(col.gameObject.tag == "Player" && gameObject == GameObject.Find ("Wave3TriggerStart"))
		{
			// Raised 5 units, as Destroy takes effect only after this frame.
			transform.Translate (0, 5, 0);
			
			Instantiate (enemyLieutenantPref, enemyLieutenantSpPoint.transform.position ,enemyLieutenantSpPoint.transform.rotation);
			
			Instantiate (enemyGeneralPref, enemyGeneralSpPoint.transform.position ,enemyGeneralSpPoint.transform.rotation);
			
			Instantiate (enemyHealerPref, enemyHealerSpPoint.transform.position ,enemyHealerSpPoint.transform.rotation);
			
			Instantiate (enemyGuardOnePref, enemyGuardOneSpPoint.transform.position ,enemyGuardOneSpPoint.transform.rotation);
			
			Instantiate (enemyGuardTwoPref, enemyGuardTwoSpPoint.transform.position ,enemyGuardTwoSpPoint.transform.rotation);
			
			Destroy (this.gameObject);
		}
		
		if(col.gameObject.tag == "Player" && gameObject == GameObject.Find ("Wave3TriggerEnd") && GameObject.Find ("enemyGeneral(Clone)") == null &&
		   GameObject.Find ("enemyLieutenant(Clone)") == null && GameObject.Find ("enemyHealer(Clone)") == null && GameObject.Find ("enemyGuard_1(Clone)") == null
		   && GameObject.Find ("enemyGuard_2(Clone)") == null)
		{
			// Requires all five "(Clone)" names to be absent. Since this runs only on entry, a
			// player already inside must leave and come back after the last enemy falls.
			stageManager.GetComponent<stageOneManager> ().setCountWaves(3);

			transform.Translate (0, 5, 0);
			
			Destroy (this.gameObject);
		}
	}
}
