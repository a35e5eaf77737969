// A plain stand-in for the part of Unity 4's UnityEngine that src/ calls: not the engine, with no
// renderer, audio device or scene files. A level is laid out in code; Engine.Frame() is the host's
// one frame, Engine.Reset() a fresh, empty level.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		public static implicit operator bool(Object o){return o!=null&&!o.destroyed;}
		public static void Destroy(Object o){Destroy(o,0);}
		public static void Destroy(Object o,float seconds)
		{
			float at=Time.time+seconds,due;
			if(o!=null&&(!Engine.doomed.TryGetValue(o,out due)||due>at))
				Engine.doomed[o]=at;
		}
		public static Object Instantiate(Object original)
		{
			// A component passed here fails the cast, while Unity's Instantiate also takes a
			// component and copies its whole GameObject.
			var g=(GameObject)original;
			return Instantiate(g,g.transform.position,g.transform.rotation);
		}
		public static Object Instantiate(Object original,Vector3 position,Quaternion rotation)
		{
			var g=(GameObject)original;
			// The copy here always starts active and Untagged, whatever the original is; Unity's
			// copy keeps the original's active state and tag.
			var c=new GameObject(g.name+"(Clone)");
			c.parts=g.parts.Select(p=>p.Copy(c)).ToList();
			c.transform=c.GetComponent<Transform>();
			c.transform.position=position;
			c.transform.rotation=rotation;
			foreach(var b in c.parts.OfType<MonoBehaviour>())
			{
				b.started=false;
				Engine.Call(b,"Awake",null);
			}
			return c;
		}
		public static Object[] FindObjectsOfType(Type type){return Engine.All<Component>().Where(type.IsInstanceOfType).ToArray();}
		internal virtual void Die(){destroyed=true;}
	}

	public class GameObject : Object
	{
		internal List<Component> parts=new List<Component>();
		public string tag="Untagged";
		public bool activeSelf=true;
		public Transform transform;
		public GameObject gameObject{get{return this;}}
		public GameObject(string name,params Type[] components)
		{
			this.name=name;
			Engine.scene.Add(this);
			transform=AddComponent<Transform>();
			foreach(var t in components)
				Attach((Component)Activator.CreateInstance(t));
		}
		/// <summary>
		/// Only the flag changes, with no OnEnable or OnDisable call, both of which Unity makes.
		/// </summary>
		public void SetActive(bool value){activeSelf=value;}
		internal override void Die()
		{
			base.Die();
			Engine.scene.Remove(this);
			parts.ForEach(p=>p.destroyed=true);
		}
		public T AddComponent<T>() where T : Component,new(){return (T)Attach(new T());}
		Component Attach(Component c)
		{
			c.gameObject=this;
			parts.Add(c);
			if(c is MonoBehaviour b)
				Engine.Call(b,"Awake",null);
			return c;
		}
		public T GetComponent<T>() where T : Component{return parts.OfType<T>().FirstOrDefault();}
		public Component GetComponent(string type){return parts.FirstOrDefault(c=>c.GetType().Name==type);}
		public void SendMessage(string method){SendMessage(method,null);}
		/// <summary>
		/// A method that no script has is skipped without notice, while Unity by default logs an
		/// error that the message had no receiver.
		/// </summary>
		public void SendMessage(string method,object value)
		{
			foreach(var b in parts.OfType<MonoBehaviour>().ToList())
				Engine.Call(b,method,value);
		}
		public static GameObject Find(string name){return Engine.scene.FirstOrDefault(g=>g.activeSelf&&g.name==name);}
		public static GameObject FindGameObjectWithTag(string tag){return Engine.scene.FirstOrDefault(g=>g.activeSelf&&g.tag==tag);}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform{get{return gameObject.transform;}}
		public Animation animation{get{return GetComponent<Animation>();}}
		public AudioSource audio{get{return GetComponent<AudioSource>();}}
		public Collider collider{get{return GetComponent<Collider>();}}
		public T GetComponent<T>() where T : Component{return gameObject.GetComponent<T>();}
		internal override void Die()
		{
			base.Die();
			gameObject.parts.Remove(this);
		}
		internal virtual Component Copy(GameObject owner)
		{
			var c=(Component)MemberwiseClone();
			c.gameObject=owner;
			return c;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine)
		{
			var r=new Routine{owner=this,body=routine};
			Engine.routines.Add(r);
			r.Run();
		}
		public static void print(object message){Console.WriteLine(message);}
	}

	class Routine
	{
		public MonoBehaviour owner;
		public IEnumerator body;
		public float wake;
		public void Run()
		{
			if(!body.MoveNext())
				Engine.routines.Remove(this);
			else
				wake=Time.time+(body.Current is WaitForSeconds w?w.seconds:0);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds){this.seconds=seconds;}
	}

	// The host's part: the scene, the frame and the engine's own calls.
	public static class Engine
	{
		public static List<GameObject> scene=new List<GameObject>();
		internal static List<Routine> routines=new List<Routine>();
		internal static Dictionary<Object,float> doomed=new Dictionary<Object,float>();

		// The named method, private or public, gets the value if it takes one; an IEnumerator runs as a coroutine.
		internal static void Call(MonoBehaviour b,string method,object value)
		{
			var m=b.GetType().GetMethod(method,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
			var r=m==null?null:m.Invoke(b,m.GetParameters().Length==0?null:new[]{value});
			if(r is IEnumerator routine)
				b.StartCoroutine(routine);
		}
		internal static List<T> All<T>(){return scene.Where(g=>g.activeSelf).SelectMany(g=>g.parts.OfType<T>()).ToList();}
		static void Each(string method)
		{
			foreach(var b in All<MonoBehaviour>())
				if(b.started&&b.gameObject.activeSelf)
					Call(b,method,null);
		}
		public static void Frame(int count=1)
		{
			for(;count>0;count--)
			{
				// Game time grows by deltaTime every frame whatever timeScale holds, while Unity
				// scales both by timeScale.
				Time.time+=Time.deltaTime;
				foreach(var b in All<MonoBehaviour>())
					if(!b.started)
					{
						b.started=true;
						Call(b,"Start",null);
					}
				Each("FixedUpdate");
				Physics.Step();
				Each("Update");
				routines.RemoveAll(r=>!r.owner);
				foreach(var r in routines.ToList())
					if(r.owner.gameObject.activeSelf&&Time.time>=r.wake)
						r.Run();
				Each("LateUpdate");
				foreach(var d in doomed.Where(d=>d.Value<=Time.time).ToList())
				{
					doomed.Remove(d.Key);
					d.Key.Die();
				}
				Input.Clear();
			}
		}
		public static void Reset()
		{
			scene.Clear();
			routines.Clear();
			doomed.Clear();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 eulerAngles{get{return rotation.eulerAngles;}}
		public void LookAt(Transform target)
		{
			var d=target.position-position;
			double deg=180/Math.PI;
			rotation=Quaternion.Euler((float)(-Math.Atan2(d.y,Math.Sqrt(d.x*d.x+d.z*d.z))*deg),(float)(Math.Atan2(d.x,d.z)*deg),0);
		}
		public void Translate(Vector3 v){position+=rotation*v;}
	}

	public struct Vector3
	{
		public float x,y,z;
		public Vector3(float x,float y,float z){this.x=x;this.y=y;this.z=z;}
		public static Vector3 forward{get{return new Vector3(0,0,1);}}
		public static Vector3 back{get{return new Vector3(0,0,-1);}}
		internal float this[int i]{get{return i==0?x:i==1?y:z;}}
		public Vector3 normalized{get{float m=Distance(this,new Vector3());return m==0?this:this*(1/m);}}
		public static Vector3 operator+(Vector3 a,Vector3 b){return new Vector3(a.x+b.x,a.y+b.y,a.z+b.z);}
		public static Vector3 operator-(Vector3 a,Vector3 b){return a+-b;}
		public static Vector3 operator-(Vector3 a){return a*-1;}
		public static Vector3 operator*(Vector3 a,float f){return new Vector3(a.x*f,a.y*f,a.z*f);}
		public static Vector3 operator*(float f,Vector3 a){return a*f;}
		public static float Distance(Vector3 a,Vector3 b){var d=a-b;return (float)Math.Sqrt(d.x*d.x+d.y*d.y+d.z*d.z);}
		public static Vector3 Lerp(Vector3 a,Vector3 b,float t){return a+(b-a)*Math.Clamp(t,0f,1f);}
	}

	// Keeps Euler angles in 0 to 360, applied Z, then X, then Y.
	public struct Quaternion
	{
		Vector3 angles;
		public Vector3 eulerAngles{get{return angles;}}
		static float Wrap(float a){return (a%360+360)%360;}
		public static Quaternion Euler(float x,float y,float z){return new Quaternion{angles=new Vector3(Wrap(x),Wrap(y),Wrap(z))};}
		static void Turn(ref float a,ref float b,float degrees)
		{
			double r=degrees*Math.PI/180,cos=Math.Cos(r),sin=Math.Sin(r);
			float was=a;
			a=(float)(a*cos-b*sin);
			b=(float)(was*sin+b*cos);
		}
		public static Vector3 operator*(Quaternion q,Vector3 v)
		{
			Turn(ref v.x,ref v.y,q.angles.z);
			Turn(ref v.y,ref v.z,q.angles.x);
			Turn(ref v.z,ref v.x,q.angles.y);
			return v;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f){return Math.Abs(f);}
		public static float Lerp(float a,float b,float t){return a+(b-a)*Math.Clamp(t,0f,1f);}
		public static float LerpAngle(float a,float b,float t)
		{
			float d=((b-a)%360+360)%360;
			return Lerp(a,a+(d>180?d-360:d),t);
		}
	}

	public static class Time
	{
		public static float time,deltaTime=0.02f,timeScale=1;
	}

	public static class Random
	{
		static System.Random numbers=new System.Random();
		public static int Range(int min,int max){return numbers.Next(min,max);}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string,int> kept=new Dictionary<string,int>();
		/// <summary>
		/// Values live only in memory for the run, unlike Unity, which saves them to disk.
		/// </summary>
		public static void SetInt(string key,int value){kept[key]=value;}
		public static int GetInt(string key){int v;kept.TryGetValue(key,out v);return v;}
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static bool quitAsked;
		/// <summary>
		/// Only the name is recorded and the scene stays as it is, while Unity unloads it and loads
		/// the named level.
		/// </summary>
		public static void LoadLevel(string name){loadedLevelName=name;}
		public static void Quit(){quitAsked=true;}
	}

	public static class Input
	{
		static HashSet<int> down=new HashSet<int>(),up=new HashSet<int>();
		public static bool GetMouseButtonDown(int button){return down.Contains(button);}
		public static bool GetMouseButtonUp(int button){return up.Contains(button);}
		// The host's part: the button goes down, or up, for the next frame.
		public static void Press(int button){down.Add(button);}
		public static void Release(int button){up.Add(button);}
		internal static void Clear(){down.Clear();up.Clear();}
	}

	public struct Color
	{
		public static Color red;
	}

	public static class Debug
	{
		public static void DrawLine(Vector3 start,Vector3 end,Color color){}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
	}

	public class AnimationState
	{
		public float speed=1;
	}

	// A clip plays until another replaces it or it is stopped.
	public class Animation : Component
	{
		Dictionary<string,AnimationState> states=new Dictionary<string,AnimationState>();
		string playing;
		public AnimationState this[string clip]
		{
			get
			{
				if(!states.ContainsKey(clip))
					states[clip]=new AnimationState();
				return states[clip];
			}
		}
		/// <summary>
		/// Any name counts as playing here, while Unity plays only a clip that the component holds.
		/// </summary>
		public void Play(string clip){playing=clip;}
		public void CrossFade(string clip){playing=clip;}
		public void Stop(string clip){if(playing==clip)playing=null;}
		public bool IsPlaying(string clip){return playing==clip;}
		internal override Component Copy(GameObject owner)
		{
			var a=(Animation)base.Copy(owner);
			a.states=new Dictionary<string,AnimationState>();
			return a;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		float until;
		public bool isPlaying{get{return Time.time<until;}}
		public void Play(){PlayOneShot(clip);}
		public void PlayOneShot(AudioClip c){if(c!=null)until=Math.Max(until,Time.time+c.length);}
	}

	// A box of size around its object's position.
	public class Collider : Component
	{
		/// <summary>
		/// The box stays aligned with the axes and ignores rotation and scale, unlike Unity's
		/// BoxCollider, which turns and scales with its object.
		/// </summary>
		public Vector3 size=new Vector3(1,1,1);
		public bool isTrigger;
		internal bool Holds(Vector3 p,Vector3 half)
		{
			var d=p-transform.position;
			return Math.Abs(d.x)<size.x/2+half.x&&Math.Abs(d.y)<size.y/2+half.y&&Math.Abs(d.z)<size.z/2+half.z;
		}
	}

	public class BoxCollider : Collider
	{
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
	}

	public static class Physics
	{
		static HashSet<Tuple<Collider,Collider>> touching=new HashSet<Tuple<Collider,Collider>>();
		// The nearest box that the segment enters, leaving out boxes that hold the start point.
		public static bool Linecast(Vector3 start,Vector3 end,out RaycastHit hit)
		{
			hit=new RaycastHit();
			float best=2;
			foreach(var c in Engine.All<Collider>())
			{
				float near=c.Holds(start,new Vector3())?2:0,far=1;
				for(int i=0;i<3;i++)
				{
					float s=start[i],d=end[i]-s,lo=c.transform.position[i]-c.size[i]/2,hi=lo+c.size[i];
					if(d==0)
					{
						if(s<lo||s>hi)
							near=2;
						continue;
					}
					float a=(lo-s)/d,b=(hi-s)/d;
					near=Math.Max(near,Math.Min(a,b));
					far=Math.Min(far,Math.Max(a,b));
				}
				if(near<=far&&near<best)
				{
					best=near;
					hit.collider=c;
					hit.point=start+(end-start)*near;
				}
			}
			return best<2;
		}
		static void Enter(Collider a,Collider b,bool trigger)
		{
			if(trigger)
				a.gameObject.SendMessage("OnTriggerEnter",b);
			else
				a.gameObject.SendMessage("OnCollisionEnter",new Collision{collider=b});
		}
		// Two boxes that begin to overlap: OnTriggerEnter to both where either is a trigger, else OnCollisionEnter.
		internal static void Step()
		{
			// Any two overlapping boxes get the messages here; Unity sends them only where a
			// Rigidbody is involved.
			var boxes=Engine.All<Collider>();
			var now=new HashSet<Tuple<Collider,Collider>>();
			for(int i=0;i<boxes.Count;i++)
				for(int j=i+1;j<boxes.Count;j++)
				{
					Collider a=boxes[i],b=boxes[j];
					var pair=Tuple.Create(a,b);
					if(a.gameObject==b.gameObject||!a.Holds(b.transform.position,b.size*0.5f)||!now.Add(pair)||touching.Contains(pair))
						continue;
					Enter(a,b,a.isTrigger||b.isTrigger);
					Enter(b,a,a.isTrigger||b.isTrigger);
				}
			touching=now;
		}
	}
}
