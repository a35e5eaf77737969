using UnityEngine;

public class Water : MonoBehaviour {
	public AudioClip water_mu;
	// Use this for initialization
	void Start () {
		animation["water_run"].speed=0.3f;
		animation.Play("water_run");
	}
	
	// Update is called once per frame
	void Update () {
		// Restarts the water clip whenever it stops, so it loops without the source's loop flag.
		if(audio.isPlaying==false)
		{
			audio.clip=water_mu;
			audio.Play();
		}
	}
}
