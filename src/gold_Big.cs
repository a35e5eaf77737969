using UnityEngine;

public class gold_Big : MonoBehaviour {
	public AudioClip goldClip;
	public hero heroScript;
	// Use this for initialization
	void Start () {
		heroScript=GameObject.Find("Hero").GetComponent<hero>();
	}
	
	// Update is called once per frame
	void Update () {
		animation.Play("gold_rotate");
	}
	void OnTriggerEnter(Collider a)
	{
		if(a.gameObject.name=="Hero")
		{
			// This large coin gives 1000 gold, saved to PlayerPrefs under the same key as small
			// coins.
			heroScript.goldnumber+=1000;
			PlayerPrefs.SetInt("GoldNumber",heroScript.goldnumber);
			audio.PlayOneShot(goldClip);
			Destroy(this.gameObject,0.3f);
		}
	}
}
