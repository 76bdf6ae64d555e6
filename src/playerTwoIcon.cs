using UnityEngine;

using UnityEngine.UI;
public class playerTwoIcon : MonoBehaviour {
	private RawImage playerTwoImg;
	// Use this for initialization
	void Start () 
	{
		playerTwoImg = GetComponent<RawImage>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The icon turns red as soon as no object named "player2" exists, and nothing here turns
		// it back.
		if (GameObject.Find("player2") == null) 
		{
			playerTwoImg.color = Color.red;
		}
	}
}
