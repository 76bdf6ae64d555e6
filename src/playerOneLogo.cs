using UnityEngine;
using UnityEngine.UI;

public class playerOneLogo : MonoBehaviour {
    string health;
    GameObject playerOne;
    playerOneHealth initHealth;

    Text msg;

	/// <summary>
	/// The first text lacks the maximum; Update fills it in from the next frame.
	/// </summary>
	void Start () {
        msg = GameObject.Find ("playerOneHealthLogo").GetComponent<Text>();
        playerOne = GameObject.Find ("humanMake_Model_One");
        initHealth = playerOne.GetComponent<playerOneHealth>();
        health = "HP: " + initHealth.health + "/";
        msg.text = health;
	}

	void Update () {
        if (playerOne != null) {
            health = "HP: " + initHealth.health + "/" + initHealth.initHealth;
            msg.text = health;
        }
        if (playerOne == null) {
            // The maximum is fixed text here and has to match the 10000 set in playerOneHealth.
            health = "HP:0/10000";
            msg.text = health;
        }
    }


}
