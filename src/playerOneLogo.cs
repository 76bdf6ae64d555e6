/*
 * Shows player one's HP as text, reading playerOneHealth every frame. Once the model is destroyed,
 * Unity's null check succeeds and a fixed zero reading is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerOneLogo : MonoBehaviour {
    GameObject playerOne;
    playerOneHealth playerHealth;

    Text msg;

	void Start () {
        msg = GameObject.Find ("playerOneHealthLogo").GetComponent<Text>();
        playerOne = GameObject.Find ("humanMake_Model_One");
        playerHealth = playerOne.GetComponent<playerOneHealth>();
        // The first text omits the maximum until Update fills it in.
        msg.text = "HP: " + playerHealth.health + "/";
	}

	void Update () {
        if (playerOne != null) {
            msg.text = "HP: " + playerHealth.health + "/" + playerHealth.initHealth;
        }
        if (playerOne == null) {
            // The hard-coded 10000 matches the health set for both stages.
            msg.text = "HP:0/10000";
        }
    }


}
