/*
 * Uses the same chase-and-attack logic as the basic enemy, plus sounds, an HP bar and label
 * refreshed whenever HP drops, a half-second flash of Panel1 while hurt, skill damage with
 * knockback, and a single random pickup on death. It loads the win scene once every Enemy_2 has no
 * HP left.
 */
using UnityEngine;
using System.Collections;

public class Enemy_2 : MonoBehaviour {
	public int enemy_1Hp=100;
	public GameObject hero;
	public bool getgold=true;
	public GameObject gold;
	public GameObject addHp;
	public GameObject addMp;
	public bool run_bool;
	public bool attack_bool;
	public bool hadInjurt_bool;
	public int now_enemy1HP;
	public float distance_1;
	public UISlider enemyHp;
	public UILabel enemyHp_text;
	public GameObject panel1;
	public GameObject clone;
	
	public AudioClip enemy_attack;
	public AudioClip enemy_Injurt;
	public AudioClip enemy_dead;
	void Awake()
	{
		// Found in Awake, so a spawner that sets panel1 right after Instantiate overwrites this
		// value.
		panel1=GameObject.Find("Panel1");	
	}
	// Use this for initialization
	void Start () {
		this.hero=GameObject.Find("Hero");
		
		
		animation["attack"].speed=0.5f;
		animation["idle"].speed=0.5f;
		now_enemy1HP=enemy_1Hp;
		// The pickups are cloned from these scene objects, so they must exist when Start runs.
		this.gold=GameObject.Find("gold");
		this.addHp=GameObject.Find("addHp");
		this.addMp=GameObject.Find("addMp");
	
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
			// The collider goes at once, while the body stays 4 seconds for the death animation.
			Destroy(this.gameObject.GetComponent("BoxCollider"),0);
			Destroy(this.gameObject,4);
			// Loads the win scene once no other enemy of this kind lives.
			bool last=true;
			// Includes this one, whose HP is already clamped to 0.
			foreach(Enemy_2 other in FindObjectsOfType(typeof(Enemy_2)))
				if(other.enemy_1Hp>0)
					last=false;
			if(last)
				Application.LoadLevel("win");
			// getgold becomes false in whichever drop branch runs, so the death sound and the drop
			// happen on the first dead frame only.
			if(getgold==true)
			{
			audio.PlayOneShot(enemy_dead);
			}
			if(getgold==true)
			{
			// The integer range excludes 4: 0 drops gold, 1 an MP pickup, 2 or 3 an HP pickup.
			int a=Random.Range(0,4);
				if(a==0)
				{
				clone=(GameObject)Instantiate(gold);
						clone.transform.position=new Vector3(this.gameObject.transform.position.x,1,this.gameObject.transform.position.z);
						getgold=false;
				}
				if(a>1)
				{
				clone=(GameObject)Instantiate(addHp);
						clone.transform.position=new Vector3(this.gameObject.transform.position.x,1,this.gameObject.transform.position.z);
						getgold=false;
				}
				if(a==1)
				{
				clone=(GameObject)Instantiate(addMp);
						clone.transform.position=new Vector3(this.gameObject.transform.position.x,1,this.gameObject.transform.position.z);
						getgold=false;
				}
			}
			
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
		if(now_enemy1HP>enemy_1Hp)
			{	StartCoroutine(RecriverHadInjurt());
				enemyHp=GameObject.Find("enemy_Hp").GetComponent<UISlider>();
				// Fraction of a fixed 100, so 70 HP shows 0.7.
				enemyHp.sliderValue=enemy_1Hp/100f;
				enemyHp_text=GameObject.Find("enemyHp_text").GetComponent<UILabel>();
				enemyHp_text.text=enemy_1Hp.ToString();
			}
		
		
		now_enemy1HP=enemy_1Hp;
	}
	void FixedUpdate()
	{
		if(enemy_1Hp>0){
		distance_1 =Vector3.Distance(transform.position,hero.transform.position);
		if(distance_1<20 && distance_1>1.5f)
		{
			run_bool=true;
		}
		else
		{
			// Beyond 20 units it idles; under 1.5 it stops to attack.
			if(distance_1>20)
			{
			animation.Play("idle");
			}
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
	void ReceiveJinengInjure1(int a)
	{ 
		enemy_1Hp-=a;
	}
	void ReceiveJinengInjure2(int a)
	{
		enemy_1Hp-=a;
		// Local-space move of 4 units backward, away from where it faces.
		transform.Translate(-Vector3.forward*4);
	}
	void ReceiverAttack()
	{
	if(Vector3.Distance(transform.position,hero.transform.position)<2)
	{
		
		hero.SendMessage("RecriverInjurt_enemy1",10);
		audio.PlayOneShot(enemy_attack);	
	}	
	}
	IEnumerator RecriverHadInjurt()
	{
		audio.PlayOneShot(enemy_Injurt);
		animation.CrossFade("injurt");
		NGUITools.SetActive(panel1,true);
		yield return new WaitForSeconds(0.5f);
	animation.Stop("injurt");
		NGUITools.SetActive(panel1,false);
	}
}
