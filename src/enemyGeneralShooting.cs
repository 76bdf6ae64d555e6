using UnityEngine;

public class enemyGeneralShooting : MonoBehaviour {
	
	private GameObject enemyGeneral;
	private Light myLight;
	public GameObject bulletPrefab;
	public Transform bulletPos;
	
	// Use this for initialization
	void Start () {
		// Grab the General AI and the Light component 
		enemyGeneral = GetComponentInParent<Animator>().gameObject;
		myLight = GetComponent<Light>();
		// The light stays off until the player is in range and the firing cycle starts.
		myLight.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

		// Can't shoot while the player possesses this character
		if(enemyGeneral.GetComponent<NavMeshAgent>().isActiveAndEnabled){
			// Only an AI-driven general shoots; with its agent disabled the player is controlling
			// it.
			shootAI();
		}
	}
	
	// General shooting AI 
	void shootAI(){
		// Grab the general distance from the target 
		RaycastHit hit;
		// This vector gives the ray direction and, scaled by 150, the bullet force; its length of
		// 12 does not limit the ray.
		Vector3 vec = transform.TransformDirection (Vector3.forward) * 12.0f;
		AudioSource shootSound = GetComponentInParent<AudioSource>();
		
		// Raycast to find the distance from the target 
		if (Physics.Raycast (transform.position, vec, out hit)) {
			
			// Shoot is raycast finds the player 
			if (hit.collider.gameObject.tag == "Player") {
				
				// Set the general AI to look at the player 
				enemyGeneral.transform.LookAt(hit.transform.position);

				// Get the source object name 
				enemyGeneral.GetComponentInParent<enemyGeneral>().setEnemyName(hit.collider.gameObject.name);

				// Grab the distance between the player and the general 
				float distance = hit.distance;
				
				// If the player is close in range 
				if (distance <= 15.0f) {
					
					// If the shoot sound is not playing
					// play the sound 
					if(shootSound.isPlaying == false){
						shootSound.volume = 1.0f;
						shootSound.Play();
					}

					// Show the general's light 
					myLight.enabled = true;

					// Slowly deplete the range of the light to make 
					// it flicker 
					myLight.range = Mathf.Lerp (myLight.range, 0.35f, 4.0f * Time.deltaTime);

					// If the light goes back up to 0.29 set to 0.10					
					if (myLight.range > 0.29f) {
						myLight.range = 0.1f;
					}

					// Once it hits 0.10 attack, this mimis the enemy 
					// stopping to attack the player 
					if (myLight.range == 0.1f || myLight.range <= 0.20f) {
						GameObject enemyBullet;
						enemyBullet = Instantiate(bulletPrefab, bulletPos.transform.position, bulletPos.transform.rotation) as GameObject;
						enemyBullet.GetComponent<enemyBullet>().setHitName(enemyGeneral.name);
						
						// Have the enemy shoot in the direction the player is facing 
						Rigidbody rigidBody;
						rigidBody = enemyBullet.GetComponent<Rigidbody>();
						rigidBody.AddForce(vec * 150.0f);
						// Bullets expire after half a second even if they hit nothing.
						Destroy(enemyBullet, 0.5f);
					}
				}

				// If player moves away while the enemy 
				// is about to shoot, disable the light 
				// and set the flicking to 0 and stop 
				// the sound 
				if (distance > 15.0f) {
					if(shootSound.isPlaying){
						shootSound.Stop();
					}
					// Beyond 15 units the flicker resets, but the light itself is left enabled.
					myLight.range = 0.0f;
				}
			}
		}
	}
}
