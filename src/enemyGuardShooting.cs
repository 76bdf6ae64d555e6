using UnityEngine;

/// <summary>
/// Fires at a "Player"-tagged object straight ahead, with a Light on this object acting as the
/// aiming indicator.
/// </summary>
public class enemyGuardShooting : MonoBehaviour {

	Light myLight;
	public GameObject bulletPrefab;
	public Transform bulletPos;
	private GameObject enemyGuard;

    // Use this for initialization
	void Start () {
		// The guard root is the nearest parent with an Animator, and its NavMeshAgent gates all
		// shooting.
		enemyGuard = GetComponentInParent<Animator>().gameObject;
		myLight = GetComponent<Light>();
		myLight.enabled = false;
	}

	// Update is called once per frame
	void Update () {
		if (enemyGuard.GetComponent<NavMeshAgent>().isActiveAndEnabled == true) {
            shootAI();
        }
	}

	void shootAI () {
		RaycastHit hit;
		// The length of 12 only matters as bullet force, since Physics.Raycast with no distance
		// argument casts an unlimited distance.
		Vector3 fwd = transform.TransformDirection(Vector3.forward) * 12;
		float distance; //distance to an object raycast has hit
        AudioSource shotSound = GetComponentInParent<AudioSource>();

		if (Physics.Raycast(transform.position, fwd, out hit)) { 
			if (hit.collider.gameObject.tag == "Player") { //something the raycast has hit is an object w/tag "Player"
			enemyGuard.transform.LookAt(hit.transform.position); //guard will look at Player
				// Which chase script receives the target depends on the scene, so a new stage
				// needs its own branch here.
				if (Application.loadedLevelName == "Stage_1") {
					enemyGuard.GetComponentInParent<enemyGuard>().setEnemyName(hit.collider.gameObject.name);
				}
				if (Application.loadedLevelName == "Stage_2") {
					enemyGuard.GetComponentInParent<enemyGuardStandAlone>().setEnemyName(hit.collider.gameObject.name);
				}
				distance = hit.distance;
				if (distance <= 15) {
                    if (!shotSound.isPlaying)
                    {
                        shotSound.volume = 1.0F;
                        shotSound.Play();
                    }
					myLight.enabled = true;
					// Each frame moves the range about 4*deltaTime of the way toward .35, and it
					// wraps back to .1 once it passes .29. At 60 fps that is roughly 7% of the gap
					// per frame.
					myLight.range = Mathf.Lerp(myLight.range, .35f, 4 * Time.deltaTime); //light visual used to see if Guard has Player in headsights
				if (myLight.range > .29f) {
					myLight.range = .1f;
				}
					
					// This also holds for range values between .2 and .29, which is when shooting
					// pauses.
					if (myLight.range == .1f || myLight.range <= .2f) { //player is in headsights for a consecutive amount of time
					GameObject bullet =  Instantiate(bulletPrefab, bulletPos.transform.position, bulletPos.transform.rotation) as GameObject;
					bullet.GetComponent<enemyBullet>().setHitName(enemyGuard.name);
					Rigidbody rb = bullet.GetComponent<Rigidbody>();
					rb.AddForce(fwd * 150);
				
					// Bullets live half a second, so their reach is limited by this lifetime as
					// well as by the force.
					Destroy(bullet, .5f);
					}
				}
				// Past 15 units the sound stops and the range resets, which restarts the light
				// cycle the next time the player is in range.
				if (distance > 15) {
                    if (shotSound.isPlaying)
                    {
                        shotSound.Stop();
                    }
					myLight.range = 0;
				}
			}
		}
	}

}
