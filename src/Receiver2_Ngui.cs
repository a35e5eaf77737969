/*
 * Shows the Panel8 object on start and handles button messages that hide it, quit, or load scenes
 * by name.
 */
using UnityEngine;

public class Receiver2_Ngui : MonoBehaviour {
	public GameObject panel7;
	// Use this for initialization
	void Start () {
		panel7=GameObject.Find("Panel8");
		NGUITools.SetActive (panel7,true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void ReceiverAgain()
	{
		Application.LoadLevel("2");
		// Time scale persists across loads, so a replay resets it to normal.
		Time.timeScale=1;
	}
	void ReceiverOver()
	{
	Application.Quit();
	}
	void ReceiverBack()
	{
		Application.LoadLevel("1");
	}
	void ReceiverNext()
	{
			Application.LoadLevel("3");	
		
	}
	void ReceiverNext3()
	{
	Application.LoadLevel("4");	
	}
	
	void ReceiverKnow()
	{
		NGUITools.SetActive (panel7,false);
	}
}
