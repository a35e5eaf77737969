/*
 * On the first damage message, plays an opening sound and animation, then after 2 seconds destroys
 * itself and spawns 1 to 5 gold copies one unit apart.
 */
using UnityEngine;
using System.Collections;

public class break_Other : MonoBehaviour {
	public GameObject gold;
	public bool PlayOrno;
	public AudioClip Open_muisce;
	public int a;
	// Use this for initialization
	void Start () {
	PlayOrno=true;
		gold=GameObject.Find("gold");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator ReceiveInjure(int a)	
	{
		if(PlayOrno)
		{
	
	audio.PlayOneShot(Open_muisce);
	animation.CrossFade("Open");
	PlayOrno=false;
	yield return new WaitForSeconds(2);
	a=Random.Range(1,6);
			
	// Destroy waits for the end of the frame, so the loop below still runs.
	Destroy(this.gameObject);
	for(int i=0;i<a;i++)
	{
		Instantiate(gold,new Vector3(transform.position.x+i*1,transform.position.y+1,transform.position.z),transform.rotation);
	}
		}
	}
}
