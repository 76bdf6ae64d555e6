/*
 * Runs the fourth wave from two trigger objects sharing this script. Entering "Wave4TriggerStart"
 * spawns five enemies at their spawn points. Entering "Wave4TriggerEnd" reports wave 4 to
 * stageOneManager once none of them remain. Each trigger destroys itself after acting.
 */
using UnityEngine;

public class playerTriggerWaveFourth : MonoBehaviour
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
		stageManager = GameObject.Find ("stage1Manager");
	}
	
	/* method for spawing the enemies and their assigned respawn areas */
	void OnTriggerEnter (Collider col)
	{
		// Matching this object against the one found by name lets one script serve both triggers;
		// only "Player"-tagged colliders count.
		if(col.gameObject.tag == "Player" && gameObject == GameObject.Find ("Wave4TriggerStart"))
		{
			// Lifted 5 units before Destroy, which takes effect only at the end of the frame.
			transform.Translate (0, 5, 0);
			
			Instantiate (enemyLieutenantPref, enemyLieutenantSpPoint.transform.position ,enemyLieutenantSpPoint.transform.rotation);
			
			Instantiate (enemyGeneralPref, enemyGeneralSpPoint.transform.position ,enemyGeneralSpPoint.transform.rotation);
			
			Instantiate (enemyHealerPref, enemyHealerSpPoint.transform.position ,enemyHealerSpPoint.transform.rotation);
			
			Instantiate (enemyGuardOnePref, enemyGuardOneSpPoint.transform.position ,enemyGuardOneSpPoint.transform.rotation);
			
			Instantiate (enemyGuardTwoPref, enemyGuardTwoSpPoint.transform.position ,enemyGuardTwoSpPoint.transform.rotation);
			
			Destroy (this.gameObject);
		}
		
		/* for checking whether all enemies of the wave are defeated */
		if(col.gameObject.tag == "Player" && gameObject == GameObject.Find ("Wave4TriggerEnd") && GameObject.Find ("enemyGeneral(Clone)") == null &&
		   GameObject.Find ("enemyLieutenant(Clone)") == null && GameObject.Find ("enemyHealer(Clone)") == null && GameObject.Find ("enemyGuard_1(Clone)") == null
		   && GameObject.Find ("enemyGuard_2(Clone)") == null)
		{
			// Any surviving object with one of these "(Clone)" names, which Unity gives
			// instantiated copies, blocks this branch. The check runs only on entry, so the player
			// must leave and re-enter to retry.
			stageManager.GetComponent<stageOneManager> ().setCountWaves(4);

			transform.Translate (0, 5, 0);
			
			Destroy (this.gameObject);
		}
	}
}
