/*
 * Spawns the first wave's five enemies when the player enters "Wave1TriggerStart". When the player
 * later enters "Wave1TriggerEnd" with none of them left, it reports wave 1 to stageOneManager.
 * Both triggers use this script and remove themselves once they act.
 */
using UnityEngine;

public class playerTriggerWaveOne : MonoBehaviour 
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
		// Looked up by name once; only the end branch uses it.
		stageManager = GameObject.Find ("stage1Manager");
	}
	
	void OnTriggerEnter (Collider col)
	{
		// GameObject.Find returns one object with this name, so only that trigger spawns the wave;
		// other colliders than "Player" do nothing.
		if(col.gameObject.tag == "Player" && gameObject == GameObject.Find ("Wave1TriggerStart"))
		{
			// Moves the trigger up 5 units, since Destroy below removes it only at the end of the
			// frame.
			transform.Translate (0, 5, 0);

			Instantiate (enemyLieutenantPref, enemyLieutenantSpPoint.transform.position ,enemyLieutenantSpPoint.transform.rotation);

			Instantiate (enemyGeneralPref, enemyGeneralSpPoint.transform.position ,enemyGeneralSpPoint.transform.rotation);
				
			Instantiate (enemyHealerPref, enemyHealerSpPoint.transform.position ,enemyHealerSpPoint.transform.rotation);

			Instantiate (enemyGuardOnePref, enemyGuardOneSpPoint.transform.position ,enemyGuardOneSpPoint.transform.rotation);

			Instantiate (enemyGuardTwoPref, enemyGuardTwoSpPoint.transform.position ,enemyGuardTwoSpPoint.transform.rotation);

			Destroy (this.gameObject);
		}

		if(col.gameObject.tag == "Player" && gameObject == GameObject.Find ("Wave1TriggerEnd") && GameObject.Find ("enemyGeneral(Clone)") == null &&
		   GameObject.Find ("enemyLieutenant(Clone)") == null && GameObject.Find ("enemyHealer(Clone)") == null && GameObject.Find ("enemyGuard_1(Clone)") == null
		   && GameObject.Find ("enemyGuard_2(Clone)") == null)
		{
			// Reached only when no spawned "(Clone)" enemy is found. Otherwise the trigger stays,
			// and the player must exit and enter again to re-run the check.
			stageManager.GetComponent<stageOneManager> ().setCountWaves(1);

			transform.Translate (0, 5, 0);

			Destroy (this.gameObject);
		}
	}
	
}
