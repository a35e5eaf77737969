/*
 * Trails the target after other updates at a set distance and height, easing yaw and height unless
 * facing roughly opposite the Player-tagged object, then pulls in to any non-camera, non-terrain
 * collider between target and camera and aims at the target.
 */
using UnityEngine;

public class Camera_Collision : MonoBehaviour
{
	
	public float distance=10.0f;
	public float height=5.0f;
	public float heightDamping=2.0f;
	public float rotationDamping=3.0f;
	public Transform target;
	/// <summary>
	/// Set once in Start; a Player-tagged object must exist by then, since LateUpdate reads its yaw
	/// every frame.
	/// </summary>
	GameObject controller;
	void Start()
	{
		controller=GameObject.FindGameObjectWithTag("Player");
	}
	void Update()
	{
		
	}
	void LateUpdate()
	{
			if(!target)
				return;
				
			if(target){
				bool isOk=true;
			// Raw difference of Euler yaws, with no wrap: camera 10 and player 190 give 180, which
			// skips damping; 350 and 10 give 340, which does not.
			float yawGap=Mathf.Abs(transform.rotation.eulerAngles.y-controller.transform.rotation.eulerAngles.y);
			if(yawGap>130&&yawGap<230)
			{
				isOk=false;	
			}
			else
			{
				isOk=true;
			}
			
				float wantedRotationAngle = target.eulerAngles.y;
			float wantedHeight = target.position.y + height;
			
			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;
				if(isOk)
				{
				
				currentRotationAngle=Mathf.LerpAngle(currentRotationAngle,wantedRotationAngle,rotationDamping*Time.deltaTime);
				currentHeight=Mathf.Lerp(currentHeight,wantedHeight,heightDamping*Time.deltaTime);
				
				Quaternion currentRotation = Quaternion.Euler(0,currentRotationAngle,0);
				
				Vector3 pos=target.position;
				pos-=currentRotation*Vector3.forward*distance;
				pos=new Vector3(pos.x,currentHeight,pos.z);
				// Vector3.Lerp clamps t at 1, so after the first second this places the camera
				// exactly at pos.
				transform.position=Vector3.Lerp( transform.position,pos,Time.time);
				}
				else
				{
					Vector3 pos=target.position;
					
					Quaternion currentRotation = Quaternion.Euler(0,currentRotationAngle,0);
					pos+=currentRotation*Vector3.back*distance;
					pos=new Vector3(pos.x,target.position.y+height,pos.z);
					transform.position=Vector3.Lerp(transform.position,pos,Time.time);	
				}
				
			}
				Vector3 desiredPos=target.position;
			Vector3 toTarget=(target.position-transform.position).normalized;
			
			float agl = transform.eulerAngles.y;
			
			desiredPos-=agl*toTarget;
			
			Debug.DrawLine (target.position,desiredPos,Color.red);
			RaycastHit hit1;
			if(Physics.Linecast(target.position,desiredPos,out hit1)){
				string hitTag=hit1.collider.gameObject.tag;
				if(hitTag != "MainCamera"&&hitTag!="terrain"){
				transform.position=hit1.point;
				}
			}	
				
				transform.LookAt(target);
	}
	
}
