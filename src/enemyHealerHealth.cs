using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A billboard health bar for the healer. It only shrinks, since the healer itself is never healed.
/// </summary>
public class enemyHealerHealth : MonoBehaviour {

    public GameObject visualHealth;
    private Image visualHealthImg;
    private float maxHp;
    
    // Use this for initialization
	void Start () {
        visualHealthImg = visualHealth.GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
        //Only one player will be active at a time. The active player'll be called - this is only used for the canvas
        if (GameObject.Find("humanMake_Model_One") != null) {
            // The controlled player has its NavMeshAgent turned off. If both players match,
            // player2, checked second, sets the final facing.
            if (GameObject.Find("humanMake_Model_One").GetComponent<NavMeshAgent>().isActiveAndEnabled == false) {
                transform.LookAt(GameObject.Find("humanMake_Model_One").transform.position);
            }
        }
        if (GameObject.Find("player2") != null) {
            if (GameObject.Find("player2").GetComponent<NavMeshAgent>().isActiveAndEnabled == false) {
                transform.LookAt(GameObject.Find("player2").transform.position);
            }
        }
	}

    public void setDamageTaken() {
		// Each bullet removes 1/maxHp. With the 400 given by enemyHealer, that is 0.0025 of the
		// bar per hit.
		visualHealthImg.fillAmount -= (1 / maxHp);
    }

    /// <summary>
    /// This must be called before the first hit, otherwise the division by zero empties the bar at
    /// once.
    /// </summary>
    public void setMaxHP(float hp) {
        maxHp = hp;
    }
}
