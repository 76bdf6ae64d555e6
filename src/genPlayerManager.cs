using UnityEngine;

/// <summary>
/// Switches direct control between two characters: the controlled one uses its CharacterController
/// and camera, the other follows its NavMeshAgent.
/// </summary>
public class genPlayerManager : MonoBehaviour {

    public GameObject playerOne;
    public GameObject playerTwo;

    public Camera plOneCam;
    Vector3 plOneCamPos;
    public Camera plTwoCam;
    Vector3 plTwoCamPos;

    public CharacterController ctrlPlayerOne;
    public CharacterController ctrlPlayerTwo;

    public bool setAlivePlOne = true;
    public bool setAlivePlTwo = true;

    GameObject lastPlayerActiveCam;
    Camera gameOverCam;

	void Start () {
        lastPlayerActiveCam = GameObject.Find("GameOverCamera");
        gameOverCam = lastPlayerActiveCam.GetComponent<Camera>();
        // The game-over camera is parked at the origin until a survivor's camera position is
        // copied onto it.
        gameOverCam.transform.position = new Vector3(0,0,0);
    }
	// Update is called once per frame
	void Update () {
        //pick player one all alive.
        if (Input.GetKeyDown (KeyCode.F1) && setAlivePlOne && setAlivePlTwo) {
            plOneCam.enabled = true;
            plTwoCam.enabled = false;
            Animator plOneAnime = playerOne.GetComponent<Animator>();
            plOneAnime.SetBool ("isWalking", false);
            plOneAnime.SetBool ("isRunning", false);
            // The agent is turned off before enabling the controller so the two do not both move
            // the character.
            if (playerOne.GetComponent<NavMeshAgent> ().isActiveAndEnabled) {
                playerOne.GetComponent<NavMeshAgent> ().enabled = false;
                ctrlPlayerOne.GetComponent<CharacterController>().enabled = true;
            }
            ctrlPlayerTwo.GetComponent<CharacterController>().enabled = false;
            playerTwo.GetComponent<NavMeshAgent> ().enabled = true;
        }
        //pick player two all alive.
        if (Input.GetKeyDown (KeyCode.F2) && setAlivePlTwo && setAlivePlOne) {
            plTwoCam.enabled = true;
            plOneCam.enabled = false;
            Animator plOneAnime = playerTwo.GetComponent<Animator>();
            plOneAnime.SetBool ("isWalking", false);
            plOneAnime.SetBool ("isRunning", false);
            if (playerTwo.GetComponent<NavMeshAgent> ().isActiveAndEnabled) {
                playerTwo.GetComponent<NavMeshAgent> ().enabled = false;
                ctrlPlayerTwo.GetComponent<CharacterController>().enabled = true;
            }
            ctrlPlayerOne.GetComponent<CharacterController>().enabled = false;
            playerOne.GetComponent<NavMeshAgent> ().enabled = true;
        }
        //only player two left.
        if (playerOne == null && playerTwo != null) {
            plTwoCam.enabled = true;
            plTwoCamPos = plTwoCam.transform.position;
            gameOverCam.transform.position = plTwoCamPos;
            playerTwo.GetComponent<NavMeshAgent> ().enabled = false;
            ctrlPlayerTwo.GetComponent<CharacterController>().enabled = true;
        }
        //only player one left.
        if (playerTwo == null && playerOne != null) {
            plOneCam.enabled = true;
            plOneCamPos = plOneCam.transform.position;
            gameOverCam.transform.position = plOneCamPos;
            playerOne.GetComponent<NavMeshAgent>().enabled = false;
            ctrlPlayerOne.GetComponent<CharacterController>().enabled = true;
        }
        //both players are dead.
        if (playerOne == null && playerTwo == null) {
            // With both gone the game-over camera is enabled, left at the survivor's last camera
            // position.
            gameOverCam.enabled = true;
        }
    }
}
