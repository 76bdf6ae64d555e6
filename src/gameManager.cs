/*
 * Handles pausing, the game-over and win popups, and scene changes. Each frame it takes the player
 * whose NavMeshAgent is disabled as the active one. Escape toggles pause by setting the time scale
 * and enabling or disabling that player's movement script. The popups are shown from per-frame
 * checks on the active player and on stage progress. The public methods serve as UI button
 * handlers.
 */
using UnityEngine;

public class gameManager : MonoBehaviour {
    public Transform pauseMenu;
    public Transform gameOverPopUp;
    public Transform winPopUp;
    Transform successPopUp;
    GameObject activePlayer;
    public GameObject stageManagerStatus;

    public int guardsKilled;

    GameObject exitDoorLeft;
    GameObject exitDoorRight;


    /// <summary>
    /// Awake runs before every Start, so the cursor is hidden from the first frame.
    /// </summary>
    void Awake(){
        //hides cursor
        Cursor.visible = false;
    }

	void Start () {
        exitDoorLeft = GameObject.Find("leftDoorExit");
        exitDoorRight = GameObject.Find("rightDoorExit");
        guardsKilled = 0;
        pauseMenu.gameObject.SetActive (false);
        gameOverPopUp.gameObject.SetActive (false);
        winPopUp.gameObject.SetActive (false);
        // The time scale is reset because a pause can leave it at 0, and retry reloads the scene
        // without restoring it.
        Time.timeScale = 1;
	}

    // Update is called once per frame
    void Update()
    {
        //gets activeplayer and sets it to variable
        if (GameObject.Find ("humanMake_Model_One") != null
            && !GameObject.Find ("humanMake_Model_One").GetComponent<NavMeshAgent> ().isActiveAndEnabled) {
            activePlayer = GameObject.Find ("humanMake_Model_One");
        }
        if (GameObject.Find ("player2") != null
            && !GameObject.Find ("player2").GetComponent<NavMeshAgent> ().isActiveAndEnabled) {
            activePlayer = GameObject.Find ("player2");
        }
            // Escape does nothing when there is no active player.
            if (Input.GetKeyDown (KeyCode.Escape) && activePlayer != null) {
                if (!pauseMenu.gameObject.activeInHierarchy) {

                    Cursor.visible = true;
                    pauseMenu.gameObject.SetActive (true);
                    Time.timeScale = 0;
                    activePlayer.GetComponent<player_inactive_Movement> ().enabled = false;
                } else {
                    Cursor.visible = false;
                    pauseMenu.gameObject.SetActive (false);
                    activePlayer.GetComponent<player_inactive_Movement> ().enabled = true;
                    Time.timeScale = 1;
                }
            }
            //game over state
            if (activePlayer == null) {
                Cursor.visible = true;
                gameOverPopUp.gameObject.SetActive (true);
            }
            //win state stage1
            if (Application.loadedLevelName == "Stage_1" && stageManagerStatus.GetComponent<stageOneManager> ().countWaves == 4) {
                Cursor.visible = true;
                winPopUp.gameObject.SetActive (true);
            }
            //win state stage2
            if (Application.loadedLevelName == "Stage_2" && guardsKilled >= 50 && !exitDoorLeft.activeSelf && !exitDoorRight.activeSelf) {
                Cursor.visible = true;
                winPopUp.gameObject.SetActive (true);
            }
    }

    public void resume()
    {
        pauseMenu.gameObject.SetActive (false);
        Cursor.visible = false;
        activePlayer.GetComponent<player_inactive_Movement> ().enabled = true;
        Time.timeScale = 1;
    }

    public void returnToMainMenu(){
        Time.timeScale = 1;
        Application.LoadLevel ("MainMenu");
    }
    public void exitGame(){
        // This ends the process outright, unlike the main menu's Application.Quit.
        System.Diagnostics.Process.GetCurrentProcess ().Kill ();
    }
    public void retry(){
        Application.LoadLevel (Application.loadedLevelName);
    }
    /// <summary>
    /// Stage_1 leads to Stage_2, and Stage_2 returns to the main menu.
    /// </summary>
    public void continueGame(){
        if (Application.loadedLevelName == "Stage_1") {
            Application.LoadLevel ("Stage_2");
        }
        if (Application.loadedLevelName == "Stage_2") {
            Application.LoadLevel ("MainMenu");
        }
    }
}
