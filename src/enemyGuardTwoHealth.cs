using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A billboard health bar that turns toward whichever player is under direct control.
/// </summary>
public class enemyGuardTwoHealth : MonoBehaviour {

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
            // A player counts as active when its NavMeshAgent is off. If both players qualify,
            // player2 is checked last and wins.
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
    /*Resets the health visual slider for this model*/
    public void setDamageTaken() {
        // Each hit removes 1/maxHp of the bar. For example, with maxHp = 400 that is 0.0025 per
        // hit. If setMaxHP was never called, maxHp is 0 and the step is infinite.
        visualHealthImg.fillAmount -= (1 / maxHp);
    }

    public void setHealingTaken() {
        // Healing restores twice the step that damage removes.
        visualHealthImg.fillAmount += (2 / maxHp);
    }

    public void setMaxHP(float hp) {
        maxHp = hp;
    }
}
