/*
 * Fires player one's minigun from the mouse when the parent NavMeshAgent is off, and from the
 * parent movement status when it is on. Each Update copies that status into flag. It then either
 * runs shoot and stores the returned target through setEnemyPos, or calls shootAI on "attack" and
 * silences the gun on "regroup". Both firing paths ramp the Light's range and fire one bullet each
 * time the range passes 0.29 and snaps back to 0.1.
 */
using UnityEngine;

public class playerOneShooting : MonoBehaviour 
{
	/*variable declarations */

	public Transform bulletPos;

	public GameObject bulletPrefab;

	/// <summary>
	/// Its range also sets the pace of shots for both firing paths, not only the flash.
	/// </summary>
	private Light myLight;

	private GameObject minigunBarrelOne;

	private GameObject minigunBarrelTwo;

	private NavMeshAgent playerAI;
	
	private GameObject hitlocationPlOne;
	
	private GameObject pos;
	
	private player_inactive_Movement movement;
	
	private string flag;

	void Start () {
		minigunBarrelOne = GameObject.Find ("minigun_barrel_1");

		minigunBarrelTwo = GameObject.Find ("minigun_barrel_2");
		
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
	
		if (playerAI.isActiveAndEnabled == false) 
		{
			// Switched off on every manual frame, so the flash shows only on frames where shoot
			// re-enables it with the button held.
			myLight.enabled = false;
			
			// shoot returns pos unchanged unless its ray hits an enemy-tagged collider, so the
			// shared target keeps the last enemy hit.
			setEnemyPos(shoot());
		}
		
		if (playerAI.isActiveAndEnabled == true) 
		{
			pos = this.gameObject;
			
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
			
			if(flag == "regroup")
			{
				myLight.enabled = false;
				
				GetComponentInParent<AudioSource>().Stop();
				
				minigunBarrelOne.transform.Rotate (0, 0, 0 * Time.deltaTime);

				minigunBarrelTwo.transform.Rotate (0, 0, 0 * Time.deltaTime);
			}
		}
	}

	private GameObject shoot()
	{
		RaycastHit hit;

		// TransformDirection ignores scale, so fwd is 7 units long. The raycasts use it only as a
		// direction and have no length limit. The bullet force fwd * 380 is a push of 2660 along
		// the barrel.
		Vector3 fwd = transform.TransformDirection (Vector3.forward) * 7;
		
		ParticleSystem debugParticleOne = GetComponent<ParticleSystem>();
		
		AudioSource minigunSpin = GetComponentInParent<AudioSource>();

		if (Input.GetMouseButton (0) && playerAI.gameObject.GetComponent<Animator>().GetBool("isRunning") == false) 
		{
			if (!minigunSpin.isPlaying) 
			{
				minigunSpin.volume = 1;
				
				minigunSpin.Play();
			}
			
			Cursor.visible = false;

			minigunBarrelOne.transform.Rotate(0, 0, 45 * Time.deltaTime);
			
			minigunBarrelTwo.transform.Rotate(0 , 0, 45 * Time.deltaTime);
			
			myLight.enabled = true;

			// Worked example at 60 fps: each frame closes 8 × 0.0167 ≈ 13% of the gap to 0.35.
			// From 0.1 the range passes 0.29 after about 10 frames, so roughly six shots a second.
			myLight.range = Mathf.Lerp(myLight.range, 0.35f, 8.0F * Time.deltaTime);
			
			if(myLight.range > 0.29f)
			{
				myLight.range = 0.1f;
			}
			
			// True right after the snap-back above, so one bullet per ramp cycle.
			if(myLight.range == 0.1f)
			{
				debugParticleOne.Play();

				GameObject bullet = Instantiate(bulletPrefab, bulletPos.transform.position,bulletPos.transform.rotation) as GameObject;

				bullet.GetComponent<playerBulletScript>().setSourceHitName("humanMake_Model_One");
			
				Rigidbody instantiatedProjectile = bullet.GetComponent<Rigidbody>();

				instantiatedProjectile.AddForce(fwd * 380);
					
				Destroy (bullet, 0.5f);
			}
			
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
			minigunSpin.Stop();

			debugParticleOne.Stop();
			
			myLight.enabled = false;
		}
		
		return pos;
	}
	
	/*method for player one AI shooting */
	private void shootAI()
	{
		RaycastHit hit;
		
		// Stays past the range when the ray finds no enemy, so the minigun winds down.
		float distance = float.MaxValue;
		
		Vector3 fwd = transform.TransformDirection (Vector3.forward) * 7;
		
		AudioSource minigunSpin = GetComponentInParent<AudioSource>();

		if (Physics.Raycast (transform.position, fwd, out hit)) 
		{
			if(hit.collider.gameObject.tag == "enemy" && playerAI.gameObject.GetComponent<Animator>().GetBool("isRunning") == false)
			{
				/* getting the distance between the shooting source and the enemy target */
				distance = hit.distance;
				
				// Uses a 10-unit cut, wider than the 7-unit check in Update, measured by
				// hit.distance rather than by the target's position.
				if(distance <= 10)
				{
					if (!minigunSpin.isPlaying) 
					{
						minigunSpin.volume = 1;
						
						minigunSpin.Play();
					}
					
					minigunBarrelOne.transform.Rotate(0, 0, 45 * Time.deltaTime);

					minigunBarrelTwo.transform.Rotate(0 , 0, 45 * Time.deltaTime);
					
					myLight.enabled = true;
					
					// At half the manual rate (4 × deltaTime), this is about 21 frames per shot at
					// 60 fps.
					myLight.range = Mathf.Lerp(myLight.range, 0.35f, 4.0F * Time.deltaTime);
					
					if(myLight.range > 0.29f)
					{
						myLight.range = 0.1f;
					}
					
					if(myLight.range == 0.1f)
					{
						ParticleSystem debugParticleTwo = GetComponent<ParticleSystem>();

						debugParticleTwo.Play();
					
						GameObject bullet = Instantiate(bulletPrefab, bulletPos.transform.position,bulletPos.transform.rotation) as GameObject;

						bullet.GetComponent<playerBulletScript>().setSourceHitName("humanMake_Model_One");
						
						Rigidbody instantiatedProjectile = bullet.GetComponent<Rigidbody>();

						instantiatedProjectile.AddForce(fwd * 380);
						
						Destroy (bullet, 0.5f);
					}
				}

			}
		}
		
		// Also taken when the ray misses, hits a non-enemy, or the Animator is running, since
		// distance then stays float.MaxValue.
		if(distance > 10)
		{
			if(minigunSpin.isPlaying )
			{
				minigunSpin.Stop();
			}
			
			// Zeroing the range makes the next ramp start from 0. The first shot after a pause
			// then comes about 26 frames later instead of 21.
			myLight.range = 0;

			minigunBarrelOne.transform.Rotate (0, 0, 0 * Time.deltaTime);
		
			minigunBarrelTwo.transform.Rotate (0, 0, 0 * Time.deltaTime);
		}
	}
	
	/*for sharing the player's shooting target position with other objects */
	public void setEnemyPos(GameObject pos)
	{
		hitlocationPlOne = pos;
	}
	
	public GameObject getEnemyPos()
	{
		return hitlocationPlOne;
	}
}
