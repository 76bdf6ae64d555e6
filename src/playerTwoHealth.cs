using UnityEngine;

using UnityEngine.UI;

public class playerTwoHealth : MonoBehaviour
{
	/* variable declarations */
	public int health;
	
	public float initHealth;
	
	private string enemyName;
	
	private GameObject playerManager;

	void Start()
	{
		// Both stages start player two at 4000. In other scenes health keeps its inspector value.
		if (Application.loadedLevelName == "Stage_1") 
		{
			health = 4000;

			initHealth = health;
		}

		if (Application.loadedLevelName == "Stage_2") 
		{
			health = 4000;

			initHealth = health;
		}
		
		enemyName = string.Empty;
		
		playerManager = GameObject.Find ("player_Manager");
	}
	
	void Update()
	{
		/* used to determine the player's alive state */
		if (health <= 0) 
		{
			// This is checked every frame, so it runs again on each frame while health stays at or
			// below zero.
			playerManager.GetComponent<genPlayerManager> ().setAlivePlTwo = false;
			
			Destroy (GameObject.Find ("player2"));
		}
	}
	
	void OnCollisionEnter (Collision col)
	{
		/* for lowering player health */
		if (col.gameObject.tag == "enemyBullet") 
		{
			// Each enemy bullet costs 3 points. The bar loses the same share of its maximum, for
			// example 3/4000 = 0.00075 of its fill.
			health -= 3;
			
			GameObject healthBar = GameObject.Find ("playerTwoHealthBar");
			
			healthBar.GetComponent<Image>().fillAmount -= (3/initHealth);
			
			/* for sharing the enemy's name with other objects */
			enemyName = col.gameObject.GetComponent<enemyBullet>().getHitName();
		}
	}

	/* for determining the enemy object that fired the last bullet */
	public GameObject getEnemyByHit()
	{
		// Returns null when no object has the recorded name.
		return GameObject.Find(enemyName);
	}
}
