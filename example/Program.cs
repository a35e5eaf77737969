// Does Unity's part for one level laid out in code, walks the Hero through it, sends what
// the player's input, the clips' events and the buttons would send, and prints what happens.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the level with At and Pickup, then alternates between changing state and running
/// Engine.Frame, reading each result straight from fields, PlayerPrefs, Application or
/// Engine.scene. Walk moves the Hero held in h and then runs frames, so whatever the Hero touches
/// reacts in Physics.Step during those frames, not at the assignment. Each printed value depends on
/// every frame run before it, so adding or reordering steps shifts the timing that later lines
/// count on. Engine.Reset at the end empties the scene but not PlayerPrefs, which is how the new
/// Hero starts with the gold saved earlier.
/// </summary>
static class Program
{
	static hero h;
	/// <summary>
	/// The GameObject constructor runs each script's Awake before the position is set here, so
	/// Awake sees the origin; Start waits for the next Engine.Frame.
	/// </summary>
	static GameObject At(string name,float x,float z,params Type[] parts)
	{
		var g=new GameObject(name,parts);
		g.transform.position=new Vector3(x,0,z);
		return g;
	}
	/// <summary>
	/// Marking the box a trigger makes Physics.Step send OnTriggerEnter to both this object and the
	/// Hero instead of OnCollisionEnter.
	/// </summary>
	static void Pickup(string name,float x,float z,Type script)
	{
		At(name,x,z,typeof(BoxCollider),typeof(AudioSource),typeof(Animation),script).GetComponent<BoxCollider>().isTrigger=true;
	}
	/// <summary>
	/// One frame is enough for a pickup, because an overlap that begins is reported in that frame's
	/// physics step.
	/// </summary>
	static void Walk(float x,float z,int frames)
	{
		h.transform.position=new Vector3(x,0,z);
		Engine.Frame(frames);
	}
	static void Say(string what,object value)
	{
		Console.WriteLine(what+": "+value);
	}

	static void Main()
	{
		// The UI first: Enemy_2 and the spawner look for Panel1 when they wake.
		var panel1=At("Panel1",0,0);
		At("Panel8",0,0);
		var slider=At("enemy_Hp",0,0,typeof(UISlider)).GetComponent<UISlider>();
		var label=At("enemyHp_text",0,0,typeof(UILabel)).GetComponent<UILabel>();
		h=At("Hero",0,0,typeof(hero),typeof(BoxCollider)).GetComponent<hero>();
		h.gameObject.tag="Player";
		var cam=At("Main Camera",0,-3,typeof(Camera_Collision),typeof(BoxCollider),typeof(collider_Camera));
		cam.tag="MainCamera";
		var follow=cam.GetComponent<Camera_Collision>();
		follow.target=h.transform;
		var adjust=cam.GetComponent<collider_Camera>();
		adjust.followJS=follow;
		adjust.aa=At("aa",-50,0,typeof(BoxCollider));
		// Templates, away from the path: the boss's drop and the chest's coins are copies of them.
		Pickup("gold",-90,0,typeof(gold));
		Pickup("addHp",-90,5,typeof(addHp));
		Pickup("addMp",-90,10,typeof(addMp));
		var boss=At("Boss",-90,40,typeof(Animation),typeof(AudioSource),typeof(BoxCollider),typeof(Enemy_2));
		// The spawner's prefab is not a live enemy of the level.
		boss.SetActive(false);
		Pickup("addHp 1",5,0,typeof(addHp));
		Pickup("addMp 1",8,0,typeof(addMp));
		Pickup("gold 1",11,0,typeof(gold));
		Pickup("gold_Big",14,0,typeof(gold_Big));
		var chest=At("Chest",20,3,typeof(Animation),typeof(AudioSource),typeof(break_Other));
		var enemy=At("Enemy",50,0,typeof(Animation),typeof(Enemy));
		var spawner=At("Spawner",80,0,typeof(BoxCollider),typeof(addEnmey));
		spawner.GetComponent<BoxCollider>().isTrigger=true;
		spawner.GetComponent<addEnmey>().enemy=new[]{boss};
		var river=At("River",-30,-30,typeof(Animation),typeof(AudioSource),typeof(Water));
		// After a play of this clip, the AudioSource's isPlaying stays true for 2 seconds.
		river.GetComponent<Water>().water_mu=new AudioClip{length=2};
		var sparks=At("Sparks",0,0,typeof(ParticleSystem),typeof(Particle_Play)).GetComponent<ParticleSystem>();
		sparks.GetComponent<Particle_Play>().particle=sparks;
		var menu=At("Menu",0,0,typeof(Receiver2_Ngui));

		Engine.Frame(60);
		Say("Panel8 shown at start",GameObject.Find("Panel8")!=null);
		Say("camera behind the Hero by",-cam.transform.position.z);
		// Neither box is a trigger, so placing aa on the camera gives both objects
		// OnCollisionEnter in the next physics step.
		adjust.aa.transform.position=cam.transform.position;
		Engine.Frame(3);
		Say("camera behind it after hitting aa",-cam.transform.position.z);
		Walk(5,0,1);
		Say("HP after addHp",h.heroHp);
		Walk(8,0,1);
		Say("MP after addMp",h.heroMp);
		Walk(11,0,1);
		Say("gold after a coin",h.goldnumber);
		Walk(14,0,20);
		Say("gold after gold_Big, saved",PlayerPrefs.GetInt("GoldNumber"));
		Input.Press(0);
		Engine.Frame();
		Say("sparks on the click",sparks.enableEmission);
		Input.Release(0);
		Engine.Frame();
		Say("sparks on the release",sparks.enableEmission);
		Walk(18,3,1);
		// SendMessage calls ReceiveInjure on every script of the chest at once; the 110 frames
		// that follow give 2.2 s for whatever that starts.
		chest.SendMessage("ReceiveInjure",10);
		Engine.Frame(110);
		// Instantiate names each copy after its template plus "(Clone)", so this counts only
		// copies of the gold template.
		Say("coins from the chest",Engine.scene.Count(g=>g.name=="gold(Clone)"));
		Say("river sound playing",river.GetComponent<AudioSource>().isPlaying);
		Walk(35,0,400);
		enemy.SendMessage("ReceiverAttack");
		Say("HP after the Enemy's attack",h.heroHp);
		enemy.SendMessage("ReceiveInjure",100);
		Engine.Frame(210);
		// The reference is still set, but the bool conversion turns false once Die has run for the
		// object.
		Say("Enemy gone after its death",!enemy);

		Walk(80,0,1);
		var clone=GameObject.Find("Boss(Clone)");
		Say("Boss(Clone) spawned at z",clone.transform.position.z);
		Engine.Frame(300);
		clone.SendMessage("ReceiverAttack");
		Say("HP after the boss's attack",h.heroHp);
		clone.SendMessage("ReceiveInjure",40);
		Engine.Frame();
		Say("boss HP bar, label, Panel1",slider.sliderValue+", "+label.text+", "+panel1.activeSelf);
		Engine.Frame(30);
		Say("Panel1 0.6 s later",panel1.activeSelf);
		clone.SendMessage("ReceiveJinengInjure2",10);
		Say("boss knocked back to",Vector3.Distance(clone.transform.position,h.transform.position));
		// The snapshot lets Except keep only what the killing blow created, and Single throws
		// unless that is exactly one object.
		var before=Engine.scene.ToList();
		clone.SendMessage("ReceiveJinengInjure1",50);
		Engine.Frame(5);
		var drop=Engine.scene.Except(before).Single();
		Say("boss drop, its height, level loaded",drop.name+", "+drop.transform.position.y+", "+Application.loadedLevelName);

		menu.SendMessage("ReceiverKnow");
		Say("Panel8 after ReceiverKnow",GameObject.Find("Panel8")!=null);
		foreach(var button in new[]{"ReceiverAgain","ReceiverBack","ReceiverNext","ReceiverNext3"})
		{
			menu.SendMessage(button);
			Say(button+" loads level",Application.loadedLevelName);
		}
		menu.SendMessage("ReceiverOver");
		Say("ReceiverOver quits",Application.quitAsked);

		Engine.Reset();
		var next=At("Hero",0,0,typeof(hero)).GetComponent<hero>();
		Engine.Frame();
		Say("the next level's Hero starts with gold",next.goldnumber);
	}
}
