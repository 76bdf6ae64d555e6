/*
 * Switches direct control between two player characters. The controlled one has its
 * CharacterController and camera enabled, while the other is handed to its NavMeshAgent. F1 and F2
 * switch only while both alive flags are true; the health scripts clear those flags on death. Once
 * one object is destroyed, control and camera go to the survivor every frame, and the game-over
 * camera is enabled when both are gone.
 */
using UnityEngine;

public class genPlayerManager : MonoBehaviour {

    public GameObject playerOne;
    public GameObject playerTwo;

    public Camera plOneCam;
    public Camera plTwoCam;

    public CharacterController ctrlPlayerOne;
    public CharacterController ctrlPlayerTwo;

    public bool setAlivePlOne = true;
    public bool setAlivePlTwo = true;

    Camera gameOverCam;

	void Start () {
        gameOverCam = GameObject.Find("GameOverCamera").GetComponent<Camera>();
        // The game-over camera starts at the origin and later follows the survivor's camera
        // position, so the final view starts where the survivor was.
        gameOverCam.transform.position = Vector3.zero;
    }
	// Update is called once per frame
	void Update () {
        //pick player one all alive.
        if (Input.GetKeyDown (KeyCode.F1) && setAlivePlOne && setAlivePlTwo) {
            plOneCam.enabled = true;
            plTwoCam.enabled = false;
            Animator plOneAnime = playerOne.GetComponent<Animator>();
            // Both animation flags are cleared so that a character taken over mid-stride does not
            // keep walking or running.
            plOneAnime.SetBool ("isWalking", false);
            plOneAnime.SetBool ("isRunning", false);
            // The agent is swapped for the controller only when the agent is active. Pressing F1
            // while already in control leaves the enabled controller as it was.
            if (playerOne.GetComponent<NavMeshAgent> ().isActiveAndEnabled) {
                playerOne.GetComponent<NavMeshAgent> ().enabled = false;
                ctrlPlayerOne.enabled = true;
            }
            ctrlPlayerTwo.enabled = false;
            playerTwo.GetComponent<NavMeshAgent> ().enabled = true;
        }
        //pick player two all alive.
        if (Input.GetKeyDown (KeyCode.F2) && setAlivePlTwo && setAlivePlOne) {
            plTwoCam.enabled = true;
            plOneCam.enabled = false;
            Animator plTwoAnime = playerTwo.GetComponent<Animator>();
            plTwoAnime.SetBool ("isWalking", false);
            plTwoAnime.SetBool ("isRunning", false);
            if (playerTwo.GetComponent<NavMeshAgent> ().isActiveAndEnabled) {
                playerTwo.GetComponent<NavMeshAgent> ().enabled = false;
                ctrlPlayerTwo.enabled = true;
            }
            ctrlPlayerOne.enabled = false;
            playerOne.GetComponent<NavMeshAgent> ().enabled = true;
        }
        //only player two left.
        if (playerOne == null && playerTwo != null) {
            plTwoCam.enabled = true;
            gameOverCam.transform.position = plTwoCam.transform.position;
            playerTwo.GetComponent<NavMeshAgent> ().enabled = false;
            ctrlPlayerTwo.enabled = true;
        }
        //only player one left.
        if (playerTwo == null && playerOne != null) {
            plOneCam.enabled = true;
            gameOverCam.transform.position = plOneCam.transform.position;
            playerOne.GetComponent<NavMeshAgent>().enabled = false;
            ctrlPlayerOne.enabled = true;
        }
        //both players are dead.
        if (playerOne == null && playerTwo == null) {
            // Nothing here disables the players' cameras when the game-over camera is turned on.
            gameOverCam.enabled = true;
        }
    }
}
