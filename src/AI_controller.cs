/*
 * Drives a car along chains of waypoint Transforms with four WheelColliders and moves the visible
 * wheel meshes and an optional steering wheel to match. Start takes the nearest object tagged
 * "Path" when no waypoints are set. Each FixedUpdate runs getSteer, which writes velH and velV,
 * then turns those into front-wheel torque and steer angle. Update derives currentSpeed and places
 * the meshes. Other scripts pause waypoint following with setFlag(1) plus freiar and resume it
 * with setFlag(0) plus stopFreio.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AI_controller : MonoBehaviour
{


	/// <summary>
	/// FixedUpdate blends between these steer limits by speed: the low value at rest, the high one
	/// from velocity magnitude 200 upward.
	/// </summary>
	public float lowSpeedSteerAngle = 10.0f;
	public float hightSpeedSteerAngle = 1.0f;
	/// <summary>
	/// Horizontal distance at which the current waypoint counts as reached and the index moves on.
	/// </summary>
	public float distFromPath = 2.0f;

	private Rigidbody rb;
	public float speed;
	public WheelCollider wheelFE, wheelFD;// wheel dianteira
	public WheelCollider wheelRE, wheelRD;// wheel traseira
	public Transform pnelFE;//painel
	public Transform pnelFD;
	public Transform pnelRE;
	public Transform pnelRD;
	public float currentSpeed;
	
	public Transform volante;
	public float volanteSpeed;
	
	private Vector3 volanteInicialRotation;

	public float centerOfMassY;
	
	private float velH, velV;

	public Transform[] path_objs; // my new list
	private Transform[] end_path;

	private bool freiando = false;
	private float inputX;
	
	public int currentPath;
	private int flag; //[0-DEFAULT|1-Freiando]

	void  Start (){
		rb = GetComponent<Rigidbody>();
		rb.centerOfMass = new Vector3 (rb.centerOfMass.x, centerOfMassY, 0f);
		
		if(volante != null)
		this.volanteInicialRotation = volante.eulerAngles;
		
		currentPath = 0;
		if (path_objs.Length == 0) 
		{

		// get nearest path
			float minDistance = Mathf.Infinity;
			// Squared distances keep the order without a square root, and ties keep the first
			// object found; if none exists, path_objs stays empty and getSteer does nothing.
			foreach (GameObject temp_path in GameObject.FindGameObjectsWithTag("Path"))
			{
				float dist_path = (temp_path.transform.position - transform.position).sqrMagnitude;
				if (dist_path < minDistance)
				{
					minDistance = dist_path;
					// GetComponentsInChildren includes the parent's own Transform, so index 0 is
					// the path root, which getSteer later reads PathScript from.
					path_objs = temp_path.GetComponentsInChildren<Transform>();
					currentPath = 0;
					
				}
			}
		}
	}
	
	void  FixedUpdate (){
		IA_controll();
		// Only the front wheels are driven; velV is only ever 1 or 0, so torque is either speed or
		// none.
		wheelFE.motorTorque = velV * speed;
		wheelFD.motorTorque = velV * speed;
		
		// Example: at velocity 100, speedFactor 0.5 gives Lerp(10, 1, 0.5) = 5.5; with velH 0.5
		// that is 2.75, and the tenfold scale below sets 27.5 degrees.
		float speedFactor = rb.velocity.magnitude / 200f;
        float currentSteerAngle = Mathf.Lerp(lowSpeedSteerAngle, hightSpeedSteerAngle, speedFactor);
        currentSteerAngle *= velH;
		
		this.wheelFE.steerAngle = 10*currentSteerAngle;
		this.wheelFD.steerAngle = 10*currentSteerAngle;
	}
	
	void  Update (){
		// Shown speed comes from the rear-left wheel only: 500 rpm gives 40, the value BreakPoint
		// compares with 30.
		this.currentSpeed = Mathf.Round(this.wheelRE.rpm * 0.08f);
		rodarAroda (this.wheelFE.rpm, this.wheelFD.rpm, this.wheelRE.rpm, this.wheelRD.rpm);
		WheelPosition();
		girarVolante();
	}
	
	
	void IA_controll()
	{
		
		// While flag is 1, waypoints do not advance, velH keeps its last value and velV the 0 that
		// freiar sets.
		if(flag==0)
		{
			getSteer();
		}
	}
	void getSteer(){
		if (path_objs.Length > 0)
		{
		
			if(currentPath > path_objs.Length )
			{
				currentPath = 0;
			}
		
		// next segment [get vector to next segment]
			
			Vector3 relativeVectorA = transform.InverseTransformPoint( new Vector3(
				path_objs[currentPath].position.x,
					transform.position.y,
				path_objs[currentPath].position.z));
		
			// The waypoint was moved to the car's own height, so only horizontal distance counts
			// here.
			if(relativeVectorA.magnitude <= this.distFromPath )
				{	
					currentPath++;
					if(currentPath >= path_objs.Length)
					{
						currentPath = 0;
						// After the last waypoint, the root's PathScript.endPath lists follow-on
						// paths; one is picked at random (upper bound exclusive), or else the same
						// path loops from index 0.
						end_path =  path_objs[0].GetComponent<PathScript>().endPath;
						
						if (end_path != null && end_path.Length > 0) {
							path_objs = end_path[UnityEngine.Random.Range(0, end_path.Length)].GetComponentsInChildren<Transform>();
						}
						
						
					}
				}
		
		
		// this is how much to turn our wheel by: [it returns a value between -1 to 1]
			velH = relativeVectorA.x / relativeVectorA.magnitude;
			
			velV = 1;
		}
		
	}
	
	public void  rodarAroda (float roda1,float roda2,float roda3,float roda4){
		// rpm / 60 * 360 is degrees per second, scaled by frame time: 60 rpm spins the mesh 360
		// degrees per second.
		pnelFE.Rotate((roda1/60*360)*Time.deltaTime,0,0);
		pnelFD.Rotate((roda2/60*360)*Time.deltaTime,0,0);
		pnelRE.Rotate((roda3/60*360)*Time.deltaTime,0,0);
		pnelRD.Rotate((roda4/60*360)*Time.deltaTime,0,0);
		
		pnelFE.localEulerAngles = new Vector3 (pnelFE.localEulerAngles.x,wheelFE.steerAngle - pnelFE.localEulerAngles.z, pnelFE.localEulerAngles.z);
		pnelFD.localEulerAngles = new Vector3 (pnelFD.localEulerAngles.x,wheelFD.steerAngle - pnelFD.localEulerAngles.z, pnelFD.localEulerAngles.z);
	}
	
	/// <summary>
	/// Rear wheels get the full amount and the fronts a quarter by integer division: 80 gives 80
	/// and 20.
	/// </summary>
	public void  freiar (int ammount){
		this.wheelRE.brakeTorque = ammount;
		this.wheelRD.brakeTorque = ammount;	
		this.wheelFE.brakeTorque = ammount/4;
		this.wheelFD.brakeTorque = ammount/4;	
		this.wheelFE.motorTorque = 0;
		this.wheelFD.motorTorque = 0;
		// Kept at 0 while flag is 1, so FixedUpdate does not put the torque back.
		velV = 0;
	}
	
	/// <summary>
	/// Only clears the brakes; torque returns when getSteer next sets velV, which needs flag 0.
	/// </summary>
	public void  stopFreio (){
		this.wheelRE.brakeTorque = 0;
		this.wheelRD.brakeTorque = 0;	
		this.wheelFE.brakeTorque = 0;
		this.wheelFD.brakeTorque = 0;
	}
	
	public void  girarVolante (){
		//girar volante
		if(volante != null){
			InputVolante();
			// Follows the player's Horizontal axis, not the AI's velH: z is 180 plus up to 150
			// degrees either way.
			volante.eulerAngles = new Vector3 (volante.eulerAngles.x, volante.eulerAngles.y,180 + ( Input.GetAxis("Horizontal") * 150)) ;
		}
	}
	
	void  InputVolante (){
		if(Input.GetAxis("Horizontal") > 0 && inputX < 1){
			inputX += Time.deltaTime * 2;
		}else if(Input.GetAxis("Horizontal") < 0 && inputX > -1){
			inputX -= Time.deltaTime * 2;
		}
	}
	
	void  WheelPosition (){
		RaycastHit hit; Vector3 newPanelPosition;
		// Each wheel casts along its collider's -up for radius plus suspension travel; on a hit
		// the mesh sits one radius above the hit point, otherwise at full suspension extension.
		if(Physics.Raycast(wheelFE.transform.position ,-wheelFE.transform.up , out hit, wheelFE.radius + wheelFE.suspensionDistance)){
			
			newPanelPosition = hit.point + (wheelFE.transform.up * wheelFE.radius);
		}else{	
			newPanelPosition = wheelFE.transform.position - (wheelFE.transform.up * wheelFE.suspensionDistance);
		}
		pnelFE.position = newPanelPosition;


		
		if(Physics.Raycast(wheelFD.transform.position ,-wheelFD.transform.up, out hit, wheelFD.radius + wheelFD.suspensionDistance)){
			
			newPanelPosition =  hit.point + (wheelFD.transform.up * wheelFD.radius );
		}else{	
			newPanelPosition =  wheelFD.transform.position - (wheelFD.transform.up * wheelFD.suspensionDistance);
		}
		pnelFD.position = newPanelPosition;
		
		if(Physics.Raycast(wheelRD.transform.position ,-wheelRD.transform.up, out hit, wheelRD.radius + wheelRD.suspensionDistance)){
			
			newPanelPosition =  hit.point + (wheelRD.transform.up * wheelRD.radius );
		}else{	
			newPanelPosition =  wheelRD.transform.position - (wheelRD.transform.up * wheelRD.suspensionDistance);
		}
		pnelRD.position = newPanelPosition;
		
		
		if(Physics.Raycast(wheelRE.transform.position ,-wheelRE.transform.up, out hit, wheelRE.radius + wheelRE.suspensionDistance)){
			
			newPanelPosition =  hit.point + (wheelRE.transform.up * wheelRE.radius );
		}else{	
			newPanelPosition =  wheelRE.transform.position - (wheelRE.transform.up * wheelRE.suspensionDistance);
		}
		pnelRE.position = newPanelPosition;

	}
	
	/// <summary>
	/// BreakPoint sets 1 while braking and 0 on trigger exit; any nonzero value stops getSteer.
	/// </summary>
	public void setFlag (int flagState){
		this.flag = flagState;
	}
	
	
}
