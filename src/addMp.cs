using UnityEngine;

public class addMp : MonoBehaviour {
	public AudioClip addMpClip;
	public hero heroScript;
	// Use this for initialization
	void Start () {
		heroScript=GameObject.Find("Hero").GetComponent<hero>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider a)
	{
		if(a.gameObject.name=="Hero")
		{
			// Adds 30 mana with no upper limit here.
			heroScript.heroMp+=30;
			audio.PlayOneShot(addMpClip);
			// The short delay lets the pickup sound start before the object goes.
			Destroy(this.gameObject,0.3f);
		}
	}
}
