/*
 * When the object named Hero enters the trigger, spawns every enemy prefab once and hands each the
 * Panel1 found in Awake.
 */
using UnityEngine;

public class addEnmey : MonoBehaviour {
	public GameObject[] enemy;
	public GameObject panel1;
	public bool addOrno;
	void Awake()
	{
		panel1=GameObject.Find("Panel1");	
	}
	// Use this for initialization
	void Start () {
	 	addOrno=true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider a)
	{
		if(addOrno==true)
		{
 			for(int i=0;i<enemy.Length;i++)
			{
				if(a.collider.gameObject.name=="Hero")
				{
					GameObject enemy_1;
					// Offsets grow 5 units per index: index 0 lands at x+0, z+10; index 1 at x+5,
					// z+15.
					enemy_1=(GameObject)Instantiate(enemy[i],new Vector3(this.gameObject.transform.position.x+5*i,this.gameObject.transform.position.y,this.gameObject.transform.position.z+5+5*(i+1)),this.gameObject.transform.rotation);
					enemy_1.GetComponent<Enemy_2>().panel1=panel1;//给每个怪设置Panel.
					addOrno=false;
				}
		
			}
		}
	}
}
