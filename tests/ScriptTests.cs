/*
 * xUnit checks of the src scripts: each test lays out a small level with the stub UnityEngine,
 * steps it with Engine.Frame and asserts on fields, positions, playing clips and statics. The
 * constructor runs before every test, and Engine.Reset empties the static scene, coroutines and
 * pending destroys so that no test sees another's objects. PlayerPrefs, Time, Input and
 * Application keep their values across tests, so the coin test compares with the gold read at its
 * start and the boss test clears loadedLevelName before relying on it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each script's work, then the rules it rests on; each lays out a fresh level.
public class ScriptTests
{
	public ScriptTests()
	{
		Engine.Reset();
	}
	static GameObject At(string name,float x,float z,params Type[] parts)
	{
		var g=new GameObject(name,parts);
		g.transform.position=new Vector3(x,0,z);
		return g;
	}
	static GameObject Hero()
	{
		var g=At("Hero",0,0,typeof(hero),typeof(BoxCollider));
		g.tag="Player";
		return g;
	}
	static Camera_Collision Camera(GameObject target,params Type[] parts)
	{
		// target is assigned after the constructor has run every Awake, but before the first Frame
		// runs Start.
		var g=At("Main Camera",0,-3,parts.Prepend(typeof(Camera_Collision)).ToArray());
		g.tag="MainCamera";
		g.GetComponent<Camera_Collision>().target=target.transform;
		return g.GetComponent<Camera_Collision>();
	}
	static GameObject Pickup(string name,float x,Type script)
	{
		var g=At(name,x,0,typeof(BoxCollider),typeof(AudioSource),typeof(Animation),script);
		g.GetComponent<BoxCollider>().isTrigger=true;
		return g;
	}
	static void Near(Vector3 expected,GameObject g)
	{
		Assert.InRange(Vector3.Distance(expected,g.transform.position),0,0.05f);
	}
	static GameObject[] Named(string name)
	{
		return Engine.scene.Where(g=>g.name==name).ToArray();
	}

	[Fact]
	public void FollowCameraSettlesBehindTheHeroAndLooksAtIt()
	{
		var h=Hero();
		var cam=Camera(h).transform;
		Engine.Frame(60);
		// 60 frames are 1.2 s, so the camera is expected partway up toward the height of 5 that it
		// reaches by 300 frames.
		Assert.InRange(cam.position.y,3,4.9f);
		Engine.Frame(240);
		Near(new Vector3(0,5,-10),cam.gameObject);
		// From (0,5,-10) the Hero at the origin lies 5 down and 10 ahead, so LookAt pitches down
		// by atan(5/10), 26.57 degrees, which rounds to 26.6.
		Assert.Equal(26.6f,cam.eulerAngles.x,1);
		// Facing the Hero: put behind the target at once, its yaw not eased.
		cam.position=new Vector3(0,0,-3);
		h.transform.rotation=Quaternion.Euler(0,180,0);
		Engine.Frame();
		Near(new Vector3(0,5,-10),cam.gameObject);
		Assert.Equal(0f,cam.eulerAngles.y,1);
	}

	[Fact]
	public void BlockerOnTheProbeLinePullsTheCameraButTerrainDoesNot()
	{
		var h=Hero();
		h.transform.rotation=Quaternion.Euler(0,90,0);
		var cam=Camera(h).transform;
		var rock=At("Rock",-5,0,typeof(BoxCollider));
		rock.GetComponent<BoxCollider>().size=new Vector3(1,10,1);
		Engine.Frame(300);
		// The Hero faces +x, so the camera's free place is x -10; the 1-wide rock at x -5 spans
		// -5.5 to -4.5, and the camera is expected at the face nearest the Hero.
		Assert.Equal(-4.5f,cam.position.x,2);
		rock.tag="terrain";
		Engine.Frame();
		Assert.Equal(-10f,cam.position.x,2);
	}

	[Fact]
	public void HittingAaBringsTheCameraCloserAndOtherHitsMoveItOutUpToEight()
	{
		var follow=Camera(Hero(),typeof(BoxCollider),typeof(collider_Camera));
		var adjust=follow.GetComponent<collider_Camera>();
		adjust.followJS=follow;
		adjust.aa=At("aa",50,50,typeof(BoxCollider));
		var rock=At("Rock",50,50,typeof(BoxCollider));
		Engine.Frame(60);
		// Read in order, the expected values have a hit from the box in aa take one off distance
		// (8 to 7) and a hit from any other box add one but never pass 8, so 9 drops to 8, 7 rises
		// to 8 and 8 stays.
		var hits=new[]{adjust.aa,rock,adjust.aa,rock,rock};
		var distances=new[]{9,8,7,8,8};
		for(int i=0;i<hits.Length;i++)
		{
			hits[i].transform.position=follow.transform.position;
			// The box then moves away, so the pair stops touching and the next placement is a new
			// overlap; Physics.Step reports only pairs that were not touching in the step before.
			Engine.Frame(2);
			hits[i].transform.position=new Vector3(50,0,50);
			Assert.Equal(distances[i],follow.distance);
			Assert.Equal(-distances[i],follow.transform.position.z,2);
		}
	}

	[Fact]
	public void MeleeEnemyChasesAttacksButNotWhileHurtAndDies()
	{
		var h=Hero().GetComponent<hero>();
		var e=At("Enemy",0,10,typeof(Animation),typeof(Enemy));
		var clip=e.GetComponent<Animation>();
		Engine.Frame();
		e.SendMessage("ReceiverAttack");
		Assert.Equal(100,h.heroHp);
		Engine.Frame(250);
		Assert.InRange(e.transform.position.z,1.4f,1.5f);
		Assert.True(clip.IsPlaying("attack"));
		e.SendMessage("ReceiverAttack");
		Assert.Equal(95,h.heroHp);
		e.SendMessage("ReceiveInjure",10);
		Engine.Frame(2);
		Assert.True(clip.IsPlaying("injurt"));
		Assert.False(e.GetComponent<Enemy>().attack_bool);
		Engine.Frame(30);
		Assert.True(clip.IsPlaying("attack"));
		e.SendMessage("ReceiveInjure",90);
		// 197 frames are 3.94 s and 207 frames are 4.14 s after the killing hit, so the destroy is
		// expected to fall between them.
		Engine.Frame(197);
		Assert.True(clip.IsPlaying("death"));
		Assert.True(e);
		Engine.Frame(10);
		Assert.False(e);
	}

	[Fact]
	public void BossShowsItsHpIsKnockedBackAndDropsOnePickupOnDeath()
	{
		var h=Hero().GetComponent<hero>();
		var panel1=At("Panel1",0,0);
		var slider=At("enemy_Hp",0,0,typeof(UISlider)).GetComponent<UISlider>();
		var label=At("enemyHp_text",0,0,typeof(UILabel)).GetComponent<UILabel>();
		foreach(var drop in new[]{"gold","addHp","addMp"})
			At(drop,0,-90);
		var e=At("Boss",0,1,typeof(Animation),typeof(AudioSource),typeof(BoxCollider),typeof(Enemy_2));
		var other=At("Boss2",0,60,typeof(Animation),typeof(AudioSource),typeof(Enemy_2));
		// Application is static and an earlier test may have loaded a level, so the name is
		// cleared before the no-win check.
		Application.loadedLevelName=null;
		Engine.Frame(2);
		e.SendMessage("ReceiverAttack");
		Assert.Equal(90,h.heroHp);
		e.SendMessage("ReceiveInjure",40);
		Engine.Frame();
		// 40 off leaves 60 of 100: the bar shows the fraction 0.6 and the label the number.
		Assert.Equal(0.6f,slider.sliderValue);
		Assert.Equal("60",label.text);
		Assert.True(panel1.activeSelf);
		Engine.Frame(30);
		Assert.False(panel1.activeSelf);
		e.SendMessage("ReceiveJinengInjure2",10);
		Assert.Equal(5,e.transform.position.z,2);
		e.SendMessage("ReceiveJinengInjure1",50);
		Engine.Frame(5);
		Assert.Null(e.GetComponent<BoxCollider>());
		// Another boss still lives: no win yet.
		Assert.Null(Application.loadedLevelName);
		// Only one clone is expected, at the knocked-back spot raised to height 1; the three
		// templates are bare objects far off at z -90.
		Near(new Vector3(0,1,5),Assert.Single(Engine.scene,g=>g.name.EndsWith("(Clone)")));
		other.SendMessage("ReceiveInjure",100);
		Engine.Frame();
		Assert.Equal("win",Application.loadedLevelName);
	}

	static addEnmey Spawner(params string[] enemies)
	{
		var s=At("Spawner",10,10,typeof(BoxCollider),typeof(addEnmey));
		s.GetComponent<BoxCollider>().isTrigger=true;
		s.GetComponent<addEnmey>().enemy=enemies.Select(n=>At(n,0,-90,typeof(Animation),typeof(AudioSource),typeof(Enemy_2))).ToArray();
		return s.GetComponent<addEnmey>();
	}

	[Fact]
	public void SpawnerPlacesEachEnemyOnceForTheHeroAndHandsItPanel1()
	{
		var panel1=At("Panel1",0,0);
		var spawner=Spawner("Boss","Boss2");
		// This hides Panel1 only after the Spawner's Awake has run; GameObject.Find skips inactive
		// objects, so a lookup made later would miss it, yet the clone is expected to hold this
		// very object.
		NGUITools.SetActive(panel1,false);
		var h=Hero();
		At("Rock",10,10,typeof(BoxCollider));
		Engine.Frame();
		Assert.Empty(Named("Boss(Clone)"));
		for(int i=0;i<2;i++)
		{
			// Each pass moves the Hero in and out so that the next entry is a fresh overlap; a
			// single copy on both passes shows that each enemy is placed once.
			h.transform.position=spawner.transform.position;
			Engine.Frame();
			Near(new Vector3(10,0,20),Assert.Single(Named("Boss(Clone)")));
			Near(new Vector3(15,0,25),Assert.Single(Named("Boss2(Clone)")));
			h.transform.position=new Vector3();
			Engine.Frame();
		}
		Assert.Same(panel1,Named("Boss(Clone)")[0].GetComponent<Enemy_2>().panel1);
	}

	[Fact]
	public void PickupsRaiseHpAndMpAndGoShortlyAfter()
	{
		var h=Hero();
		var hp=Pickup("addHp",5,typeof(addHp));
		Pickup("addMp",10,typeof(addMp));
		Engine.Frame();
		h.transform.position=new Vector3(5,0,0);
		// Ten frames of contact raise HP by 30, to 130, while the pickup is still there; it is
		// gone by 20 frames (0.4 s).
		Engine.Frame(10);
		Assert.Equal(130,h.GetComponent<hero>().heroHp);
		Assert.True(hp);
		Engine.Frame(10);
		Assert.False(hp);
		h.transform.position=new Vector3(10,0,0);
		Engine.Frame();
		Assert.Equal(130,h.GetComponent<hero>().heroMp);
	}

	[Fact]
	public void CoinsAddGoldAndSaveIt()
	{
		var h=Hero().GetComponent<hero>();
		var coin=Pickup("gold",5,typeof(gold));
		Pickup("gold_Big",10,typeof(gold_Big));
		Engine.Frame();
		int start=h.goldnumber;
		h.transform.position=new Vector3(5,0,0);
		Engine.Frame();
		Assert.Equal(start+100,PlayerPrefs.GetInt("GoldNumber"));
		h.transform.position=new Vector3(10,0,0);
		Engine.Frame(20);
		Assert.Equal(start+1100,h.goldnumber);
		Assert.Equal(start+1100,PlayerPrefs.GetInt("GoldNumber"));
		Assert.False(coin);
	}

	[Fact]
	public void HeroLosesHpToEnemiesAndStartsTheNextLevelWithTheSavedGold()
	{
		var h=Hero();
		Pickup("gold",5,typeof(gold));
		Engine.Frame();
		h.transform.position=new Vector3(5,0,0);
		Engine.Frame();
		h.SendMessage("RecriverInjurt_enemy1",7);
		Assert.Equal(93,h.GetComponent<hero>().heroHp);
		Engine.Reset();
		var next=Hero().GetComponent<hero>();
		Engine.Frame();
		// PlayerPrefs survives Engine.Reset, so the new Hero's Start reads the gold that the old
		// one saved.
		Assert.Equal(h.GetComponent<hero>().goldnumber,next.goldnumber);
	}

	[Fact]
	public void ChestOpensOnceAndLeavesARowOfCoins()
	{
		At("gold",0,-90);
		var c=At("Chest",2,3,typeof(Animation),typeof(AudioSource),typeof(break_Other));
		Engine.Frame();
		c.SendMessage("ReceiveInjure",1);
		Assert.True(c.GetComponent<Animation>().IsPlaying("Open"));
		c.SendMessage("ReceiveInjure",1);
		Engine.Frame(110);
		Assert.False(c);
		var coins=Named("gold(Clone)");
		// Named returns scene order, which is creation order, so one to five coins are expected in
		// a row from x 2, one apart, at height 1.
		Assert.InRange(coins.Length,1,5);
		for(int i=0;i<coins.Length;i++)
			Near(new Vector3(2+i,1,3),coins[i]);
	}

	[Fact]
	public void MenuButtonsShowPanelsLoadLevelsAndQuit()
	{
		var panel8=At("Panel8",0,0);
		var menu=At("Menu",0,0,typeof(Receiver2_Ngui));
		Engine.Frame();
		Assert.True(panel8.activeSelf);
		menu.SendMessage("ReceiverKnow");
		Assert.False(panel8.activeSelf);
		Time.timeScale=0;
		foreach(var button in new[]{"ReceiverAgain:2","ReceiverBack:1","ReceiverNext:3","ReceiverNext3:4"})
		{
			menu.SendMessage(button.Split(':')[0]);
			Assert.Equal(button.Split(':')[1],Application.loadedLevelName);
		}
		Assert.Equal(1f,Time.timeScale);
		menu.SendMessage("ReceiverOver");
		Assert.True(Application.quitAsked);
	}

	[Fact]
	public void RiverPlaysItsClipAndRestartsItsSound()
	{
		var river=At("River",0,0,typeof(Animation),typeof(AudioSource),typeof(Water));
		river.GetComponent<Water>().water_mu=new AudioClip{length=1};
		Engine.Frame(60);
		Assert.True(river.GetComponent<Animation>().IsPlaying("water_run"));
		Assert.Equal(0.3f,river.GetComponent<Animation>()["water_run"].speed);
		Assert.True(river.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void SparksFollowTheLeftMouseButton()
	{
		var sparks=At("Sparks",0,0,typeof(ParticleSystem),typeof(Particle_Play));
		var particle=sparks.GetComponent<ParticleSystem>();
		sparks.GetComponent<Particle_Play>().particle=particle;
		Input.Press(0);
		// A press counts for one frame only, since Engine.Frame clears the input at the end of
		// each frame; emission is expected to stay on through the second frame.
		Engine.Frame(2);
		Assert.True(particle.enableEmission);
		Input.Release(0);
		Engine.Frame();
		Assert.False(particle.enableEmission);
	}
}
