using UnityEngine;
using UnityEngine.UI;

public class playerTwoLogo : MonoBehaviour {
	/* variable declarations */
	
	private string health;
	
	private GameObject playerTwo;
	
	private playerTwoHealth initHealth;
	
	private Text msg;
	
	void Start () 
	{
		msg = GameObject.Find ("playerTwoHealthLogo").GetComponent<Text>();
		
		playerTwo = GameObject.Find ("player2");
		
		initHealth = playerTwo.GetComponent<playerTwoHealth> ();
		
		// Start shows only the current value. Update adds the maximum from the next frame on.
		health = "HP: " + initHealth.health + "/";
		
		msg.text = health;
	}
	
	void Update () 
	{	
		/* for determining the current health of our player */
		if (playerTwo != null) 
		{
			health = "HP: " + initHealth.health + "/" + initHealth.initHealth;
			
			msg.text = health;
		}
		
		/* player 2 is still dead so far.. */
		if (playerTwo == null) 
		{
			// Fixed text that matches the 4000 both stages assign.
			health = "HP:0/4000";
			
			msg.text = health;
		}
	}
}
