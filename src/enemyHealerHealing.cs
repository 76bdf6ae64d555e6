/*
 * Fires heal projectiles from a child object of a healer toward one chosen teammate. setAidTarget
 * picks the unit and raises the request flag. Update calls healAI only while both agents are
 * active and the unit is not the healer itself. enemyHealer reads getAidTarget to walk to that
 * unit and calls setHealingState(false) when the unit dies.
 */
using UnityEngine;

public class enemyHealerHealing : MonoBehaviour {

	Light myLight;
	public GameObject healPrefab;
	public Transform healPos;
	private GameObject enemyHealer;
	private bool requestAid;
	public GameObject unit;

	// Use this for initialization
	void Start () {
		enemyHealer = GetComponentInParent<Animator>().gameObject;
		myLight = GetComponent<Light>();
		myLight.enabled = false;
		requestAid = false;
		// Pointing unit at the healer itself means there is no aid target, and Update treats that
		// as idle.
		unit = enemyHealer;
	}
	
	// Update is called once per frame
	void Update () {
		// A destroyed target compares equal to null in Unity, so unit falls back to the healer and
		// healing stops.
		if (unit == null) {
			unit = enemyHealer;
		}
		if (enemyHealer.GetComponent<NavMeshAgent>().isActiveAndEnabled == true && requestAid == true
		    && unit != null
		    && unit != enemyHealer
		    && unit.GetComponent<NavMeshAgent>().isActiveAndEnabled == true) {
			healAI();
		}
	}

	void healAI () {
		RaycastHit hit;

		// Heals only within 10 units. The ray has no length limit because no maxDistance is given;
		// the factor 5 scales the push to a force of 250 per AddForce.
		if (Vector3.Distance(enemyHealer.transform.position, unit.transform.position) < 10) {
		Vector3 fwd = transform.TransformDirection(Vector3.forward).normalized * 5; 
		Vector3 backwd = transform.TransformDirection(Vector3.back) * 5;

		if (Physics.Raycast(transform.position, fwd, out hit)) { 
			if (hit.collider.gameObject.name == unit.name ) { 
				enemyHealer.transform.LookAt(unit.transform.position); 
				GameObject heal =  Instantiate(healPrefab, healPos.transform.position, healPos.transform.rotation) as GameObject;
				Rigidbody rb = heal.GetComponent<Rigidbody>();
				rb.AddForce(fwd * 50);
				// Casts backward from the target, and if that hits the healer, adds a second push
				// along the forward ray.
				if (Physics.Raycast(unit.transform.position, backwd, out hit)) { 
					if (hit.collider.gameObject.name == enemyHealer.name) {
					rb.AddForce(-backwd * 50);
					}
				}
				Destroy(heal, .5f);
			}
		}
		}
	}

	public void setAidTarget(GameObject aidTarget, bool needHeal){
		unit = aidTarget;
		requestAid = needHeal;
	}

	public GameObject getAidTarget(){
		return unit;
	}

	public void setHealingState(bool needHeal) {
		requestAid = needHeal;
	}

	public bool getHealingState() {
		return requestAid;
	}

}
