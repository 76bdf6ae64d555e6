/*
 * Shows the current stage's progress in the UI Text on this object, re-reading the counter every
 * frame. On Stage_1 it reads stageOneManager.countWaves and appends "/4". On Stage_2 it reads
 * gameManager.guardsKilled and appends "/50". Once the goal is reached, the "fixedText" label
 * reads "Stage Complete" and the counter is replaced by an exit prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class score : MonoBehaviour {

	private int wavesCleared;

	private string finalTextStgOne;

	private int numOfGuards;
	private string finalTextStgTwo;

	private Text text;
	private Text aboveText;


	// Use this for initialization
	void Start () {

		if(Application.loadedLevelName == "Stage_1") {
			wavesCleared = GameObject.Find ("stage1Manager").GetComponent<stageOneManager>().countWaves;
		}

		if(Application.loadedLevelName == "Stage_2") {
			numOfGuards = GameObject.Find ("gameManager").GetComponent<gameManager>().guardsKilled;
		}

		aboveText = GameObject.Find("fixedText").GetComponent<Text>();
		text = GetComponent<Text>();
		finalTextStgOne = "/4";
		finalTextStgTwo = "/50";

	
	}
	
	// Update is called once per frame
	void Update () {

		if(Application.loadedLevelName == "Stage_1") {
			wavesCleared = GameObject.Find ("stage1Manager").GetComponent<stageOneManager>().countWaves;
			text.text = wavesCleared + finalTextStgOne;
			// Example: 2 cleared waves show "2/4"; at 4 or more the counter text becomes the exit
			// prompt instead.
			if(wavesCleared >= 4) {
				aboveText.text = "Stage Complete";
				finalTextStgTwo = "Guide to the Exit";
				text.text = finalTextStgTwo;
			}
		}

		if(Application.loadedLevelName == "Stage_2") {
			numOfGuards = GameObject.Find ("gameManager").GetComponent<gameManager>().guardsKilled;
			text.text = numOfGuards + finalTextStgTwo;
			if(numOfGuards >= 50) {
				aboveText.text = "Stage Complete";
				finalTextStgTwo = "Guide to the Exit";
				text.text = finalTextStgTwo;
			}
		}


	
	}
}
