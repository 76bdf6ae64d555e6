using UnityEngine;
using UnityEngine.UI;

public class enemyGeneralHealth : MonoBehaviour {
	
	public GameObject visualHealth;
	private Image visualHealthImg;
	private float maxHp;
	
	// Use this for initialization
	void Start () {
		// Grab the image display component of the health bar
		visualHealthImg = visualHealth.GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Determine which player is in this game 
		if(GameObject.Find("humanMake_Model_One") != null){
			// Only a player whose NavMeshAgent is disabled, meaning a human controls it, is used
			// as the point the bar turns to face.
			if(GameObject.Find("humanMake_Model_One").GetComponent<NavMeshAgent>().isActiveAndEnabled == false){
				// Find the player, position of his position and 
				// set the gui to look at the position 
				transform.LookAt(GameObject.Find("humanMake_Model_One").transform.position);
			}
		}
		
		if(GameObject.Find("player2") != null){
			// If both players qualify this check runs last, so the bar ends up facing this one.
			if(GameObject.Find("player2").GetComponent<NavMeshAgent>().isActiveAndEnabled == false){
				// Find the player, position of his position and 
				// set the gui to look at the position 
				transform.LookAt(GameObject.Find("player2").transform.position);
			}
		}
	}
	
	// Shrink the general health bar 
	public void setDamageTaken(){
		// A hit takes 1/maxHp off the fill; with maxHp 1000 each bullet removes 0.001. maxHp must
		// be set first, or the step is infinite.
		visualHealthImg.fillAmount -= 1.0f / maxHp;
	}
	
	// Increase the general health bar 
	public void setHealingTaken(){
		// Heals add 5/maxHp, matching the 5 points added to the general's health.
		visualHealthImg.fillAmount += 5.0f / maxHp;
	}
	
	// Set the maximum health of said object 
	public void setMaxHP(float hp){
		maxHp = hp;
	}
}
