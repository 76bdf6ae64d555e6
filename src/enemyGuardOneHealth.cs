using UnityEngine;
using UnityEngine.UI;

public class enemyGuardOneHealth : MonoBehaviour {
	
	public GameObject visualHealth;
	private Image visualHealthImg;
	private float maxHp;
	
	// Use this for initialization
	void Start () {
		// Grab the image display component of the 
		// health bar 
		visualHealthImg = visualHealth.GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Determine which player is in this game 
		if(GameObject.Find("humanMake_Model_One") != null){
			if(GameObject.Find("humanMake_Model_One").GetComponent<NavMeshAgent>().isActiveAndEnabled == false){
				// Find the player, position of his position and 
				// set the gui to look at the position 
				transform.LookAt(GameObject.Find("humanMake_Model_One").transform.position);
			}
		}
		
		if(GameObject.Find("player2") != null){
			if(GameObject.Find("player2").GetComponent<NavMeshAgent>().isActiveAndEnabled == false){
				// Find the player, position of his position and 
				// set the gui to look at the position 
				transform.LookAt(GameObject.Find("player2").transform.position);
			}
		}
	}
	
	// Decrease the image to the health bar 
	public void setDamageTaken(){
		// A hit takes 1/maxHp off the fill; with maxHp 500 each bullet removes 0.002. maxHp must
		// be set first.
		visualHealthImg.fillAmount -= 1.0f / maxHp;
	}
	
	// Increase the health bar 
	public void setHealingTaken(){
		// Heals add 2/maxHp, matching the 2 points the guard gains per beam hit.
		visualHealthImg.fillAmount += 2.0f / maxHp;
	}
	
	// Set the maximum health of the game object 
	public void setMaxHP(float hp){
		maxHp = hp;
	}
}
