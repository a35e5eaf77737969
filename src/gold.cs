using UnityEngine;

public class gold : MonoBehaviour {
	public AudioClip goldClip;
	public hero heroScript;
	// Use this for initialization
	void Start () {
		heroScript=GameObject.Find("Hero").GetComponent<hero>();
	}
	
	// Update is called once per frame
	void Update () {
		// Play is called every frame; the rotate clip is replayed if it ever stops.
		animation.Play("gold_rotate");
	}
	void OnTriggerEnter(Collider a)
	{
		if(a.gameObject.name=="Hero")
		{
		// Each coin gives 100 gold, saved to PlayerPrefs at once so the total survives a scene
		// load.
		heroScript.goldnumber+=100;
			PlayerPrefs.SetInt("GoldNumber",heroScript.goldnumber);
			audio.PlayOneShot(goldClip);
			Destroy(this.gameObject,0.3f);
		}
	}
}
