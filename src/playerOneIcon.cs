/*
 * Turns player one's portrait red once the model can no longer be found. The colour is never
 * restored.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerOneIcon : MonoBehaviour {
    RawImage playerOneImg;

    void Start () {
        playerOneImg = GetComponent<RawImage>();
    }

    void Update () {
        if(GameObject.Find("humanMake_Model_One") == null){
            playerOneImg.color = Color.red;
        }
    }
}
