using UnityEngine;
using UnityEngine.UI;

public class playerTwoLogo : MonoBehaviour {
	/* variable declarations */
	
	private GameObject playerTwo;
	
	private playerTwoHealth playerHealth;
	
	private Text msg;
	
	void Start () 
	{
		msg = GameObject.Find ("playerTwoHealthLogo").GetComponent<Text>();
		
		playerTwo = GameObject.Find ("player2");
		
		playerHealth = playerTwo.GetComponent<playerTwoHealth> ();
		
		// Start shows only the current value. Update adds the maximum from the next frame on.
		msg.text = "HP: " + playerHealth.health + "/";
	}
	
	void Update () 
	{	
		/* for determining the current health of our player */
		if (playerTwo != null) 
		{
			msg.text = "HP: " + playerHealth.health + "/" + playerHealth.initHealth;
		}
		
		/* player 2 is still dead so far.. */
		if (playerTwo == null) 
		{
			// Fixed text that matches the 4000 both stages assign.
			msg.text = "HP:0/4000";
		}
	}
}
