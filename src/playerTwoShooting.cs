/*
 * Fires player two's laser from the mouse when the parent NavMeshAgent is off. Otherwise it fires
 * from the parent movement status, aiming at whatever player one's shooting script reports as its
 * target. Both firing paths ramp the Light's range and spawn a bullet on each frame the range is
 * at or below 0.2, so shots come in bursts. The chosen target is shared through setEnemyPos and
 * getEnemyPos.
 */
using UnityEngine;

public class playerTwoShooting : MonoBehaviour 
{
	/*variable declarations */
	
	public Transform bulletPos;

	public GameObject bulletPrefab;
	
	private Light myLight;

	private NavMeshAgent playerAI;
	
	private GameObject hitlocationPlTwo;
	
	private GameObject pos;
	
	private player_inactive_Movement movement;
	
	private string flag;
	
	void Start () {
	
		playerAI = GetComponentInParent<NavMeshAgent> ();
		
		myLight = GetComponent<Light>();
		
		myLight.enabled = false;
		
		pos = this.gameObject;
		
		setEnemyPos (pos);
		
		movement = GetComponentInParent<player_inactive_Movement>();
		
		flag = movement.status;
	}
	
	void Update () 
	{
		flag = movement.status;
		
		// In manual mode the light is cleared each frame and re-lit by shoot only while the button
		// is held; the returned target is stored for getEnemyPos.
		if (playerAI.isActiveAndEnabled == false) 
		{
			myLight.enabled = false;
			
			setEnemyPos(shoot());
		}
		
		if (playerAI.isActiveAndEnabled == true) 
		{
			// The AI's target is player one's, the one its movement chases in attack.
			GameObject playerOne = GameObject.Find("humanMake_Model_One");
			
			pos = null;
			
			if (playerOne != null)
			{
				// Looked up by name every frame. If player one is gone, pos stays null and flag
				// becomes "regroup".
				pos = playerOne.GetComponentInChildren<playerOneShooting>().getEnemyPos();
			}
			
			float distance = 0.0f;
			
			if (pos != null) 
			{
				setEnemyPos (pos);
				
				distance = Vector3.Distance(transform.position, pos.transform.position);
			}
			
			if(pos == null)
			{
				flag = "regroup";
			}
			
			if (distance <= 7 && flag == "attack")
			{
				shootAI();
			}
			
			// Unlike player one, the laser also goes quiet when the target is farther than 7
			// units.
			if(flag == "regroup" || distance > 7)
			{
				myLight.enabled = false;
				
				GetComponentInParent<AudioSource>().Stop();

			}
		}
	}
	
	private GameObject shoot()
	{
		RaycastHit hit;
		
		// fwd is 7 units long, so bullets get a push of 7 × 300 = 2100. The raycasts use no length
		// limit.
		Vector3 fwd = transform.TransformDirection (Vector3.forward) * 7;

		AudioSource laserSFX = GetComponentInParent<AudioSource>();

		// There is no Animator check here, so player two can fire while running.
		if (Input.GetMouseButton (0)) 
		{
			if (!laserSFX.isPlaying) 
			{
				laserSFX.volume = 1;

				laserSFX.Play();
			}
			
			Cursor.visible = false;
			
			myLight.enabled = true;
			
			myLight.range = Mathf.Lerp(myLight.range, 0.35f, 4.0F * Time.deltaTime);
			
			if(myLight.range > 0.29f)
			{
				myLight.range = 0.1f;
			}
			
			// Worked example at 60 fps with 4 × deltaTime: from 0.1 the range stays at or below
			// 0.2 for about 8 frames, firing each frame. It then passes 0.29 near frame 21 and
			// snaps back, starting the next burst.
			if(myLight.range == 0.1f || myLight.range <= 0.2f)
			{
				GameObject bullet = Instantiate(bulletPrefab, bulletPos.transform.position,bulletPos.transform.rotation) as GameObject;

				bullet.GetComponent<playerBulletScript>().setSourceHitName("player2");
			
				Rigidbody instantiatedProjectile = bullet.GetComponent<Rigidbody>();
				
				instantiatedProjectile.AddForce(fwd * 300);
				
				Destroy (bullet, 0.5f);
			}
			
			// Only enemy-tagged hits replace pos; otherwise the previous target is returned.
			if (Physics.Raycast (transform.position, fwd, out hit)) 
			{
				if(hit.collider.gameObject.tag == "enemy")
				{
					pos = hit.collider.gameObject;
				}
			}
			
		}
		
		if(Input.GetMouseButtonUp(0)) 
		{
			laserSFX.Stop();
			
			myLight.enabled = false;
		}
		
		return pos;
	}
	
	/*method for player two AI shooting */
	private void shootAI()
	{
		RaycastHit hit;
		
		// Stays past the range when the ray finds no enemy, so the laser winds down.
		float distance = float.MaxValue;
		
		Vector3 fwd = transform.TransformDirection (Vector3.forward) * 7;
		
		AudioSource laserSFX = GetComponentInParent<AudioSource>();

		if (Physics.Raycast (transform.position, fwd, out hit)) 
		{
			if(hit.collider.gameObject.tag == "enemy")
			{
				/* getting the distance between the shooting source and the enemy target */
				distance = hit.distance;
				
				// The limit here is hit.distance along the ray, not the distance to the shared
				// target checked in Update.
				if(distance <= 7)
				{
					if (!laserSFX.isPlaying) 
					{
						laserSFX.volume = 1;

						laserSFX.Play();

					}
					
					myLight.enabled = true;
					
					myLight.range = Mathf.Lerp(myLight.range, 0.35f, 4.0F * Time.deltaTime);
					
					if(myLight.range > 0.29f)
					{
						myLight.range = 0.1f;
					}
					
					if(myLight.range == 0.1f || myLight.range <= 0.2f)
					{
						GameObject bullet = Instantiate(bulletPrefab, bulletPos.transform.position,bulletPos.transform.rotation) as GameObject;

						bullet.GetComponent<playerBulletScript>().setSourceHitName("player2");

						Rigidbody instantiatedProjectile = bullet.GetComponent<Rigidbody>();
						
						instantiatedProjectile.AddForce(fwd * 300);
						
						Destroy (bullet, 0.5f);
					}
				}
				
			}
		}
		
		if(distance > 7)
		{
			if(laserSFX.isPlaying )
			{
				laserSFX.Stop();
			}
			// Beyond 7 units, or with no enemy in the line of fire, the light range is zeroed,
			// which restarts the ramp when firing resumes.
			myLight.range = 0;
		}
	}

	public void setEnemyPos(GameObject pos)
	{
		hitlocationPlTwo = pos;
	}
	
	public GameObject getEnemyPos()
	{
		return hitlocationPlTwo;
	}
}
