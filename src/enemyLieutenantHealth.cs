/*
 * Drives the lieutenant's floating health bar. The fill image moves by 1/maxHp per hit and 3/maxHp
 * per heal, mirroring the point changes in enemyLieutenant. Each frame the bar turns to face
 * whichever player has its NavMeshAgent disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemyLieutenantHealth : MonoBehaviour {
    public GameObject visualHealth;
    Image visualHealthImg;

    float maxHp;

    // Use this for initialization
    void Start () {
        visualHealthImg = visualHealth.GetComponent<Image>();
    }



    // Update is called once per frame
    void Update () {
        // A player with its agent disabled is the directly controlled one. If both players
        // qualify, player2 is checked last and wins.
        if (GameObject.Find ("humanMake_Model_One") != null
            && !GameObject.Find ("humanMake_Model_One").GetComponent<NavMeshAgent> ().isActiveAndEnabled) {
            transform.LookAt (GameObject.Find ("humanMake_Model_One").transform.position);
        }
        if (GameObject.Find ("player2") != null
                   && !GameObject.Find ("player2").GetComponent<NavMeshAgent> ().isActiveAndEnabled) {
            transform.LookAt (GameObject.Find ("player2").transform.position);
        }
    }

    public void setDamageTaken(){
        visualHealthImg.fillAmount -= 1f / maxHp;
    }

    public void setHealingTaken(){
        visualHealthImg.fillAmount += 3f / maxHp;
    }

    /// <summary>
    /// This is set from the lieutenant's Start. A zero here would make each fill step infinite.
    /// </summary>
    public void setMaxHP(float hp){
        maxHp = hp;
    }

}
