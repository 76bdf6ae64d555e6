/*
 * Runs the second wave with one script on two trigger objects. Player entry into
 * "Wave2TriggerStart" spawns five enemies at their assigned points. Entry into "Wave2TriggerEnd"
 * passes 2 to stageOneManager.setCountWaves once none of those enemies are found. Each trigger
 * destroys itself after it acts.
 */
using UnityEngine;

public class playerTriggerWaveTwo : MonoBehaviour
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
		// Resolved once by name; used only when the end trigger completes the wave.
		stageManager = GameObject.Find ("stage1Manager");
	}

	/* method for spawing the enemies and their assigned respawn areas */
	void OnTriggerEnter (Collider col)
	{
		// The name lookup decides which branch this trigger object can take; only colliders tagged
		// "Player" qualify.
		if(col.gameObject.tag == "Player" && gameObject == GameObject.Find ("Wave2TriggerStart"))
		{
			// Moved 5 units up before Destroy, which removes the object only at the end of the
			// frame.
			transform.Translate (0, 5, 0);
			
			Instantiate (enemyLieutenantPref, enemyLieutenantSpPoint.transform.position ,enemyLieutenantSpPoint.transform.rotation);
			
			Instantiate (enemyGeneralPref, enemyGeneralSpPoint.transform.position ,enemyGeneralSpPoint.transform.rotation);
			
			Instantiate (enemyHealerPref, enemyHealerSpPoint.transform.position ,enemyHealerSpPoint.transform.rotation);
			
			Instantiate (enemyGuardOnePref, enemyGuardOneSpPoint.transform.position ,enemyGuardOneSpPoint.transform.rotation);
			
			Instantiate (enemyGuardTwoPref, enemyGuardTwoSpPoint.transform.position ,enemyGuardTwoSpPoint.transform.rotation);
		
			Destroy (this.gameObject);
		}
		
		/* for checking whether all enemies of the wave are defeated */
		if(col.gameObject.tag == "Player" && gameObject == GameObject.Find ("Wave2TriggerEnd") && GameObject.Find ("enemyGeneral(Clone)") == null &&
		   GameObject.Find ("enemyLieutenant(Clone)") == null && GameObject.Find ("enemyHealer(Clone)") == null && GameObject.Find ("enemyGuard_1(Clone)") == null
		   && GameObject.Find ("enemyGuard_2(Clone)") == null)
		{
			// Any object still carrying one of the five "(Clone)" names, as Unity names spawned
			// copies, blocks this. The test repeats only on a new entry.
			stageManager.GetComponent<stageOneManager> ().setCountWaves(2);

			transform.Translate (0, 5, 0);
			
			Destroy (this.gameObject);
		}
	}
}
