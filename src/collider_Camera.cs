using UnityEngine;

public class collider_Camera : MonoBehaviour {
	public Camera_Collision followJS;
	public GameObject aa;
	// Use this for initialization
	void Start () {
	
	}
	void OnCollisionEnter(Collision abox)
	{
		print("fuck");
		// Compares by name, so any object sharing aa's name also counts.
		if(abox.collider.gameObject.name==aa.gameObject.name)
		{
			// Hitting aa moves the follow camera closer each time, down to 1; other hits ease it
			// back out to 8.
			if(followJS.distance>1)
				followJS.distance--;
		}
		else
		{
			if(followJS.distance<8)
				followJS.distance++;
			else
				followJS.distance=8;
		}
	}
}
