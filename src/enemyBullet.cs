using UnityEngine;

public class enemyBullet : MonoBehaviour {
	
	private string sourceHit;
	
	private ParticleSystem myParticle;
	private Behaviour halo;
	
	// Use this for initialization 
	void Start () {
		// Halo = light effects 
		halo = (Behaviour)GetComponent ("Halo");
		myParticle = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// On contact with a collider destroy the bullet 
	void OnCollisionEnter(Collision col){
		
		// If the enemy is the target
		if (col.gameObject.tag == "enemy") {
			// Disable halo effects and destroy the bullet
			halo.enabled = false;
			// Enemy hits play no particle effect; the short delay lets the halo switch-off take
			// effect before the bullet is removed.
			Destroy (this.gameObject, 0.1f);
		}
		
		// Destroy the bullet on the wall collisions 
		if (col.gameObject.tag == "wall") {
			// Wall hits burst black particles, player hits burst red ones, so the impact colour
			// shows what was struck.
			myParticle.startColor = Color.black;
			myParticle.Play();
			halo.enabled = false;
			Destroy (this.gameObject, 0.1f);
		}
		
		// If the player is the target 
		if (col.gameObject.tag == "Player") {
			myParticle.startColor = Color.red;
			myParticle.Play();
			halo.enabled = false;
			Destroy (this.gameObject, 0.1f);
		}
	}
	
	// Source if the bullet that triggered the OnCollisionEnter 
	public void setHitName(string name) {
		// Holds the name of the shooter so a hit can be traced back to whoever fired it.
		sourceHit = name;
	}
	
	// Ability to get the source hit 
	public string getHitName(){
		return sourceHit;
	}
}
