/*
 * Tracks player one's hit points. It sets 10000 in both stages and subtracts 2 per enemy bullet,
 * draining the HUD bar by the same fraction, and it records who fired. At zero it clears the
 * manager's alive flag and destroys the player model.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerOneHealth : MonoBehaviour {

    public int health;
    public float initHealth;
    string enemyName;
    GameObject playerManager;

    void Start () {
        // Health is set only for these two scene names. Any other scene keeps the Inspector value.
        if (Application.loadedLevelName == "Stage_1") {
            health = 10000;
            initHealth = health;
        }
        if (Application.loadedLevelName == "Stage_2") {
            health = 10000;
            initHealth = health;
        }
        enemyName = string.Empty;
        playerManager = GameObject.Find ("player_Manager");
    }

    void Update () {
        //death state for player one
        //sets alive state false to prompt manager for control switch
        if (health <= 0) {
            // The flag is cleared first so that genPlayerManager stops F1/F2 switching and hands
            // control to player two.
            playerManager.GetComponent<genPlayerManager>().setAlivePlOne = false;
            Destroy (GameObject.Find("humanMake_Model_One"));
        }
    }

    void OnCollisionEnter(Collision col){
        if (col.gameObject.tag == "enemyBullet") {
            health -= 2;
            GameObject playerOneImg = GameObject.Find("playerOneHealthBar");

            // Each hit removes 2/10000 = 0.0002 of the bar, so the bar empties after 5000 hits,
            // exactly when health reaches zero.
            playerOneImg.GetComponent<Image>().fillAmount -= (2/initHealth);
            enemyName = col.gameObject.GetComponent<enemyBullet> ().getHitName ();
        }

    }

    /// <summary>
    /// Returns null when no bullet has hit yet or the shooter no longer exists.
    /// </summary>
    public GameObject getEnemyByHit(){
        return GameObject.Find (enemyName);
    }
}
