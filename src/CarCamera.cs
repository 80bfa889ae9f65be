/*
 * Controls the player's view of the car and runs a legacy Unity Network session. cameraIndex and
 * carPos, advanced together by changeCamera, choose between a first-person camera parented to the
 * first mount and chase views that LateUpdate places behind carPos with damping. Update swaps in
 * the VR camera object while ativarRV is set. Once connected, OnGUI sends RPCs to the other peers:
 * the server sends the car's position and rotation and the volante's rotation, and a client sends
 * its head rotation, which the [RPC] methods apply on arrival. Start must find an object tagged
 * Player that has a Rigidbody.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarCamera : MonoBehaviour {

	public int PORT = 25001;
	public GameObject head,volante;
	public string IP = "localhost";

	public float distancia = 6.4f;
	public float height = 1.4f;
	public float rotationDamping = 3.0f;
	public float heightDamping = 2.0f;
	public float zoomRacio = 0.5f;
	public float DefaultFOV = 60f;
	[HideInInspector]
	public int cameraIndex = 1;

	private GameObject car;
	private Transform carPos;
	private float heightCash;
	/// <summary>
	/// Only y is used: LateUpdate aims at it and then refreshes it from carPos, so the chase yaw
	/// trails the car by one frame.
	/// </summary>
	private Vector3 rotationVector;
	private Rigidbody rb;
	private Camera camera1;
	private float yaw = 0.0f;
	private float pitch = 0.0f;
	public Transform[] cameraPos;
	public GameObject cameraRV,msgErro,connectingWindows,inputIPWindows,menuWindows;
	public bool ativarRV = true;
	public Text ipInput;
	private int cameraDirection;
	private Vector3 firstpoint;
	private Vector3 secondpoint;
	public float xAngle = 2;
	private float xAngTemp;
	
	public Transform defaultPos;
	public GameObject infoScreen,win_driveOption;
	public bool autoStart;

	// Use this for initialization
	void Start(){
		car = GameObject.FindGameObjectWithTag("Player");
		carPos = cameraPos[0];
		rb = car.GetComponent<Rigidbody>();
		camera1 = GetComponent<Camera>();
		heightCash = height;

		IP = GetIP();
		if(autoStart)
			startClientAsServer();

	}

	/// <summary>
	/// Set only by a press that starts above the bottom 30% of the screen, and cleared on release.
	/// </summary>
	private bool pressedMiddle;
	
	void LateUpdate() {
		if(car!=null){
			if(cameraIndex>1){ //nao e em primeira-pessoa
				float wantedRot = rotationVector.y;
				float wantedHeight = carPos.position.y + height;
				float currentRot = transform.eulerAngles.y;
				float currentHeight = transform.position.y;

				// Lerp factors scale with deltaTime, so a rotationDamping of 3 at 60 fps closes 5%
				// of the remaining yaw gap per frame.
				currentRot = Mathf.LerpAngle(currentRot,wantedRot,rotationDamping*Time.deltaTime);
				currentHeight = Mathf.Lerp(currentHeight,wantedHeight,heightDamping*Time.deltaTime);

				Quaternion currentRotation = Quaternion.Euler(0,currentRot,0);
				// The camera is placed distancia behind the mount along the damped yaw and then
				// given the damped height, so yaw and height settle at their own rates.
				transform.position = carPos.position;
				transform.position -= currentRotation*Vector3.forward*distancia;
				transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
				transform.LookAt(carPos);



				Vector3 localVelocity = carPos.InverseTransformDirection(rb.velocity);
				rotationVector.y = carPos.eulerAngles.y;
				float acc = rb.velocity.magnitude;
				// The view widens with speed: at a speed of 20, with zoomRacio 0.5 and DefaultFOV
				// 60, the field of view becomes 70.
				camera1.fieldOfView = DefaultFOV+acc*zoomRacio;
			}
		}
	}

	//_______________________________________________________________________________
	public void Update(){
		// Escape first leaves VR; a second press, with VR already off, loads the Menu scene.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(ativarRV)
				ativarRV = false;
			else
				Application.LoadLevel("Menu");
		}

		// This is re-applied every frame, so AtivarVR and the connection callbacks only need to
		// flip ativarRV.
		if(ativarRV){
			cameraRV.SetActive(true);
			camera1.enabled = false;
		}else{
			cameraRV.SetActive(false);
			camera1.enabled = true;
		
			if(Input.GetKeyUp(KeyCode.C))
				changeCamera();
		}


		if(cameraIndex==1){ 
			transform.parent= cameraPos[0];
		}

		if(cameraIndex==2){ //3rd person
			// While the button is held above the bottom 30%, the camera stays on mount 1 for
			// moveCameraOnFinger to orbit. Otherwise it is unparented and the mount's local yaw is
			// zeroed.
			if(!(Input.GetMouseButton(0) && Input.mousePosition.y>Screen.height*0.3f)){
				transform.parent=null;
				cameraPos[1].localEulerAngles = new Vector3(cameraPos[1].localEulerAngles.x,0,cameraPos[1].localEulerAngles.z);
			}
		}

	}

	public void setCameraDirection(int direction){
		cameraDirection =direction;
	}

	public void changeCamera(){
		// After the last mount, this wraps back to mount 0 in first person and resets the pose and
		// field of view. With three mounts, cameraIndex goes 1, 2, 3, 1 and carPos uses mounts 1,
		// 2, 0.
		if(cameraIndex>=cameraPos.Length){
			cameraIndex=0;
			carPos = cameraPos[cameraIndex];

			transform.parent = cameraPos[0];
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			camera1.fieldOfView = DefaultFOV;
		}
		else{
			carPos = cameraPos[cameraIndex];
		}
		cameraIndex++;
	}

	public void AtivarVR(){
		ativarRV = !ativarRV;
	}

	//_______multiplayer________________________________________________________________
	void OnGUI(){
		if(Network.peerType ==NetworkPeerType.Disconnected){
			return;
		}  
		if(Network.peerType== NetworkPeerType.Client)
		{
			GUI.Label(new Rect(0,0,400,30), "Connected as Client");
			// A client sends its head rotation, and the other side applies it to its own camera in
			// RodarCamera.
			GetComponent<NetworkView>().RPC("RodarCamera", //Function we are calling. 
			                                RPCMode.Others,  //Remote Procedure Call Mode, make sure they are the same!
			                                head.transform.eulerAngles);
		}
		if(Network.peerType== NetworkPeerType.Server)
		{
			GUI.Label (new Rect (0, 0, 400, 30), "Connected as Server, ip: " + IP);
			
			GetComponent<NetworkView>().RPC("RePosicionarCarro", //Function we are calling. 
			                                RPCMode.Others,  //Remote Procedure Call Mode, make sure they are the same!
			                                car.transform.position);
			GetComponent<NetworkView>().RPC("RotacionarCarro", //Function we are calling. 
			                                RPCMode.Others,  //Remote Procedure Call Mode, make sure they are the same!
			                                car.transform.eulerAngles);
			GetComponent<NetworkView>().RPC("RotacionarVolante", //Function we are calling. 
			                                RPCMode.Others,  //Remote Procedure Call Mode, make sure they are the same!
			                                volante.transform.eulerAngles);
			moveCameraOnFinger();
		}
	}
	

	/// <summary>
	/// A press above the bottom 30% saves the start point and xAngle. While it is held, yaw is
	/// xAngle plus 180 degrees per screen width dragged, set on the camera in first person or on
	/// mount 1 otherwise. Without a drag in first person, the camera eases toward defaultPos.
	/// </summary>
	private void moveCameraOnFinger(){
		if(Input.GetMouseButtonDown(0)){
			
			if(Input.mousePosition.y>Screen.height*0.3f)
			{
				firstpoint = Input.mousePosition;
				xAngTemp = xAngle;
				pressedMiddle = true;
			}
	
		}
		
		if(Input.GetMouseButton(0) && pressedMiddle){
			if(cameraIndex == 2){
				transform.SetParent(cameraPos[1]);
			}
		
			secondpoint = Input.mousePosition;
			float xAngleZoom = xAngTemp + (secondpoint.x - firstpoint.x) * 180.0f / Screen.width;
			if(cameraIndex == 1){
				transform.localRotation =  Quaternion.Euler(0.0f, xAngleZoom, 0.0f);
			}else{
				cameraPos[1].localRotation =  Quaternion.Euler(0.0f, xAngleZoom, 0.0f);
			}
				
		}else{
			Quaternion rotation = Quaternion.identity;
			if (car != null) {
				if (cameraIndex == 1) {
					rotation = Quaternion.LookRotation (defaultPos.position - transform.position);
					transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * 2.0f);
				}
			}
		}
		
		if(Input.GetMouseButtonUp(0)){
			pressedMiddle = false;
		}
	
	}

	//MULTIPLAYER--------------------------------------------------
	public void startClientAsServer(){
		// Hosting starts only while disconnected, with up to 10 connections on PORT; the info
		// screen opens either way.
		if(Network.peerType== NetworkPeerType.Disconnected)
			Network.InitializeServer(10, PORT);
		infoScreen.SetActive (true);
		win_driveOption.SetActive (false);
		
	}
	
	public void startClientAsClient()
	{
		if(Network.peerType ==NetworkPeerType.Disconnected){
			IP = ipInput.text;
			// Connecting is asynchronous; OnConnectedToServer or OnFailedToConnect later closes
			// the connecting window.
			Network.Connect(IP, PORT);

			connectingWindows.SetActive(true);
			ativarRV = true;
		}
	}
	
	private string GetIP() {
		return Network.player.ipAddress;
	}

	[RPC]
	void RodarCamera (Vector3 rot){
		transform.eulerAngles = rot;
	}
	[RPC]
	void RePosicionarCarro (Vector3 pos){
		car.transform.position = pos;
	}
	[RPC]
	void RotacionarCarro (Vector3 rot){
		car.transform.eulerAngles = rot;
	}
	[RPC]
	void RotacionarVolante(Vector3 rot){
		volante.transform.eulerAngles = rot;
	}

	void OnFailedToConnect(NetworkConnectionError info){
		msgErro.SetActive (true);
		connectingWindows.SetActive(false);
	}
	
	void OnConnectedToServer(){
		connectingWindows.SetActive(false);
		inputIPWindows.SetActive (false);
		menuWindows.SetActive(false);
		ativarRV = true;
		
	}
	
	void OnServerInitialized(){
		connectingWindows.SetActive(false);
		inputIPWindows.SetActive (false);
		menuWindows.SetActive(false);
	}
	//-------------------------------------------------------------------------------
	public void loadTutorialScene(){
		Application.LoadLevel("tutorial_direcao");
	}
	public void loadMenu(){
		Application.LoadLevel("menu");
	}

}
