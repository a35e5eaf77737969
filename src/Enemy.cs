/*
 * Drives a melee enemy: FixedUpdate turns the distance to the object named Hero into run and
 * attack flags, and Update plays the matching animation and movement. A drop in HP between frames,
 * made by damage messages, starts a half-second hurt animation. At zero HP it plays death and is
 * destroyed after 4 seconds.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
	public int enemy_1Hp=100;
	public GameObject hero;

	public bool run_bool;
	public bool attack_bool;
	public bool hadInjurt_bool;
	public int now_enemy1HP;
	public float distance_1;
	
	// Use this for initialization
	void Start () {
		this.hero=GameObject.Find("Hero");
		
		
		animation["attack"].speed=0.5f;
		now_enemy1HP=enemy_1Hp;
		
	
	}
	
	// Update is called once per frame
	void Update () {
		if(enemy_1Hp<1)
		{
			enemy_1Hp=0;
			run_bool=false;
		attack_bool=false;
		hadInjurt_bool=false;
			animation.CrossFade("death");
			Destroy(this.gameObject,4);
		}
		if(run_bool)
		{	
		
			animation.CrossFade("run");
			transform.LookAt(hero.transform);
			transform.Translate(Vector3.forward*Time.deltaTime*2);
		}
		if(attack_bool)
		{
			ReceiverToAttack();
			transform.LookAt(hero.transform);
		}
		// now_enemy1HP holds last frame's HP, so a change from 100 to 95 starts the hurt routine
		// once.
		if(now_enemy1HP>enemy_1Hp)
			StartCoroutine(RecriverHadInjurt());
		
		
		now_enemy1HP=enemy_1Hp;
	}
	void FixedUpdate()
	{
		if(enemy_1Hp>0){
		distance_1 =Vector3.Distance(transform.position,hero.transform.position);
		// Runs only between 1.5 and 20 units; at exactly 1.5 neither running nor attacking is set.
		if(distance_1<20 && distance_1>1.5f)
		{
			run_bool=true;
		}
		else
		{
			
			run_bool=false;
		}
		if((!animation.IsPlaying("injurt")) & distance_1<1.5f)
			attack_bool=true;
		else
			attack_bool=false;
		}
	}
	void ReceiveInjure(int a)
	{
		enemy_1Hp-=a;
		print("intjurt"+a);
	}
	void ReceiverToAttack()
	{
		animation.CrossFade("attack");
	}
	void ReceiveJinengInjure1()
	{ 
		print("Jineng1");
	}
	void ReceiveJinengInjure2()
	{
		print("Jineng2");
	}
	void ReceiverAttack()
	{
	if(Vector3.Distance(transform.position,hero.transform.position)<2)
	{
		
		hero.SendMessage("RecriverInjurt_enemy1",5);
			
	}	
	}
	IEnumerator RecriverHadInjurt()
	{
		animation.CrossFade("injurt");
		yield return new WaitForSeconds(0.5f);
	animation.Stop("injurt");
	}
}
