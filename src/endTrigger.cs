/*
 * Opens the level exit once enough guards are killed: each frame reads the kill count from the
 * gameManager object and plays both end particle effects at 50 or more, and a Player-tagged
 * collider entering this trigger then hides both door objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class endTrigger : MonoBehaviour {
	
	public GameObject endDoorLeft;
	public GameObject endDoorRight;
	
	private ParticleSystem endParticleLeft;
	private ParticleSystem endParticleRight;
	
	private int countGuard;
	
	// Use this for initialization
	void Start () {
		endParticleLeft = GameObject.Find ("particleEndLeft").GetComponent<ParticleSystem> ();
		endParticleLeft.Pause ();
		
		endParticleRight = GameObject.Find ("particleEndRight").GetComponent<ParticleSystem> ();
		endParticleRight.Pause ();
	}
	
	// Update is called once per frame
	void Update () {
		countGuard = GameObject.Find ("gameManager").GetComponent<gameManager>().guardsKilled;
		if((countGuard) >= 50.0f){
			endParticleLeft.Play();
			endParticleRight.Play();
		}
	}
	
	void OnTriggerEnter(Collider col){
		countGuard = GameObject.Find ("gameManager").GetComponent<gameManager>().guardsKilled;
		// Entering before 50 kills does nothing, so the doors stay up.
		if(col.gameObject.tag == "Player" && countGuard >= 50.0f){
			endDoorLeft.SetActive(false);
			endDoorRight.SetActive(false);
		}
	} 
}
