/*
 * When an object tagged "Player" enters this trigger, the two start particle effects found by name
 * in Start stop and both assigned door objects are deactivated.
 */
using UnityEngine;

public class startTrigger : MonoBehaviour {

	public GameObject startDoorLeft;
	public GameObject startDoorRight;
	
	private ParticleSystem initParticleLeft;
	private ParticleSystem initParticleRight;

	// Use this for initialization
	void Start () {
		initParticleLeft = GameObject.Find ("particleStartLeft").GetComponent<ParticleSystem>();
		initParticleRight = GameObject.Find ("particleStartRight").GetComponent<ParticleSystem>();
	}

	void OnTriggerEnter(Collider col) {
		if(col.gameObject.tag == "Player") {
			initParticleLeft.Stop ();
			initParticleRight.Stop();
			startDoorLeft.SetActive (false);
			startDoorRight.SetActive (false);
		}
	}
}
