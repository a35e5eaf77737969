using UnityEngine;

public class Particle_Play : MonoBehaviour {
	
	public ParticleSystem particle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Emission follows the left mouse button: on while held, off on release.
		if (Input.GetMouseButtonDown(0)) {
        	particle.enableEmission = true;
		
		}
		
		if (Input.GetMouseButtonUp(0)) {
			 particle.enableEmission = false;
		 }
		
	}
}
