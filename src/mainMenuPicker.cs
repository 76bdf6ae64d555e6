/*
 * Runs the main menu. It keeps the cursor visible, spins the background 4 degrees per frame about
 * the y axis, and starts Stage_1 or quits.
 */
using UnityEngine;

public class mainMenuPicker : MonoBehaviour {

    public GameObject uiBGMain;
    Vector3 rotator;

    void Start () {
        rotator = new Vector3 (0f, 45f, 0f);
	}
	
	void Update () {
        Cursor.visible = true;
        uiBGMain.transform.Rotate(rotator,4f);
    }

    public void startNewGame(){
        Application.LoadLevel ("Stage_1");
    }
    public void exitGame(){
        Application.Quit ();
    }
}
