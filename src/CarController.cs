/*
 * Drives a car on four WheelColliders and keeps its wheel meshes and volante in step with them.
 * All driving runs only where Network.isServer is true. FixedUpdate turns keyboard, tilt and
 * on-screen button values into steering velH and throttle velV, then sets motor torque through
 * acelerar. Update derives currentSpeed, places and spins the wheel meshes, brakes in freio, turns
 * the volante, and handles marcha changes and engine pitch in engineSound. The button methods only
 * set movingValue, breakValue or embreagem, which those steps read on their next run. marcha
 * indexes motorPower and speedLimit, so both arrays must cover every marcha that can be reached.
 */
using UnityEngine;

using UnityEngine.UI;

public class CarController : MonoBehaviour
{

    private Rigidbody rb;
    public float speed;
    public WheelCollider wheelFE,wheelFD,wheelRE,wheelRD;
    public Transform pnelFE,pnelFD,pnelRE,pnelRD;

    /// <summary>
    /// These limits are blended by speed in FixedUpdate, scaled by velH, and multiplied by 10 when
    /// set on the front colliders.
    /// </summary>
    public float lowSpeedSteerAngle = 3, hightSpeedSteerAngle = 1;
    public float currentSpeed;
    public Transform volante;
    public float volanteSpeed;
    private Vector3 volanteInicialRotation;
    private float velH,velV;
    public bool TRACAO_FRONTAL = true;
    public bool TRACAO_TRAZEIRA = false;
    private float inputX;

    private AudioSource audio;
    /// <summary>
    /// Torque per marcha, copied into speed by engineSound; marcha -1 uses the negated entry 2, so
    /// positive throttle pushes backward.
    /// </summary>
    public int[] motorPower;
    public int[] speedLimit;
    public int marcha;
    public float centerOfMassY;

    public Text speedTXT;
    public RectTransform embreagem_icon, freio_icon, acelerador_icon;
    /// <summary>
    /// Each is 0 or 1 from the on-screen buttons: movingValue adds to the Vertical axis, and
    /// breakValue scales brake torque.
    /// </summary>
    private float movingValue, breakValue;
    /// <summary>
    /// While set, throttle is forced to 0.4 or 0 and marcha can change. On non-mobile platforms,
    /// Update overwrites it every frame from the Q key.
    /// </summary>
    private bool embreagem;
    public bool dirAutoMode = true;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        audio = GetComponent<AudioSource>();

        if (volante != null)
            volanteInicialRotation = volante.eulerAngles;

    }

    void FixedUpdate()
    {
        rb.centerOfMass = new Vector3(rb.centerOfMass.x,centerOfMassY,rb.centerOfMass.z);

        if (Network.isServer)
        {

            if (dirAutoMode)
                velH = Input.GetAxis("Horizontal")+Input.acceleration.x;
            else
                velH = inputX;

            // In a forward marcha, throttle stays within 0.4 to 1, so the car keeps pulling;
            // otherwise the sum runs unclamped from -1 to 2.
            if (marcha > 0)
                velV = Mathf.Clamp(Input.GetAxis ("Vertical") + movingValue, 0.4f, 1f);
            else
                velV = Input.GetAxis ("Vertical") + movingValue;

            if (embreagem) {
				if (marcha > 0)
                    velV = 0.4f;
                else
                    velV = 0.0f;
            }

            acelerar();

            // speedFactor reaches 1 at a speed of 200, and Lerp clamps beyond that. With limits 3
            // and 1, the angle at 100 is 2, so full input steers 20 degrees; at 200 it steers 10.
            float speedFactor = rb.velocity.magnitude / 200;
            float currentSteerAngle = Mathf.Lerp(lowSpeedSteerAngle, hightSpeedSteerAngle, speedFactor);

            currentSteerAngle *= velH;

            wheelFE.steerAngle = 10 * currentSteerAngle;
            wheelFD.steerAngle = 10 * currentSteerAngle;
        }

    }

    void Update()
	{
			if (Network.isServer) {
				// For example, radius 0.4 and 500 rpm give 6*0.4*500*60/1000*0.6 = 43.2, shown as
				// 43 Km/h. Negative rpm gives a negative value, which acelerar's reverse limit
				// uses.
				currentSpeed = 6 * wheelFE.radius * wheelFE.rpm * 60 / 1000*0.6f;

            rodarAroda(wheelFE.rpm, wheelFD.rpm, wheelRE.rpm, wheelRD.rpm);

            WheelPosition();

            freio();

            girarVolante();

            engineSound();

				speedTXT.text = Mathf.Round (currentSpeed) + " Km/h";
			}
			if (!Application.isMobilePlatform)
				embreagem = Input.GetKey (KeyCode.Q);

    }

    public void acelerar(){

        // The forward branch needs forward motion along the car's own z and a marcha other than
        // -1; a car standing still takes the other branch.
        if (transform.InverseTransformDirection(rb.velocity).z > 0 && marcha!= -1) //move para a frente
        {
            if (TRACAO_FRONTAL)
            {
                // Torque is cut above 1.3 times the limit plus 5, so a limit of 40 cuts at 57.
                if (currentSpeed < speedLimit[Mathf.Clamp(marcha, 0, speedLimit.Length)] * 1.3f + 5)
                {
                    wheelFE.motorTorque = (speed * velV);
                    wheelFD.motorTorque = (speed * velV);
                }
                else
                {
                    wheelFE.motorTorque = 0;
                    wheelFD.motorTorque = 0;
                }
            }
            if (TRACAO_TRAZEIRA)
            {
                if (currentSpeed < speedLimit[Mathf.Clamp(marcha, 0, speedLimit.Length)] * 1.3f + 5)
                {
                    wheelRE.motorTorque = (speed * velV);
                    wheelRD.motorTorque = (speed * velV);
                }
                else
                {
                    wheelRE.motorTorque = 0;
                    wheelRD.motorTorque = 0;
                }
            }
        }
        else //move para trás
        {
            if (TRACAO_FRONTAL)
            {
                // Reverse torque continues until currentSpeed falls below minus speedLimit[2].
                if (currentSpeed > -speedLimit[2])
                {
                    wheelFE.motorTorque = (speed * velV);
                    wheelFD.motorTorque = (speed * velV);
                }
                else
                {
                    wheelFE.motorTorque = 0;
                    wheelFD.motorTorque = 0;
                }
            }
            if (TRACAO_TRAZEIRA)
            {
                if (currentSpeed > -speedLimit[2])
                {
                    wheelRE.motorTorque = (speed * velV);
                    wheelRD.motorTorque = (speed * velV);
                }
                else
                {
                    wheelRE.motorTorque = 0;
                    wheelRD.motorTorque = 0;
                }
            }
        }
    }

    public void freio(){
        // A breakValue of 1 gives 500 per wheel and drops front motor torque; otherwise the brakes
        // are released each frame before the overrides below.
        if (breakValue > 0) {
            wheelRE.brakeTorque = breakValue * 500;
            wheelRD.brakeTorque = breakValue * 500;
            wheelFE.brakeTorque = breakValue * 500;
            wheelFD.brakeTorque = breakValue * 500;
            wheelFE.motorTorque = 0;
            wheelFD.motorTorque = 0;
        } else {
            wheelRE.brakeTorque = 0;
            wheelRD.brakeTorque = 0;
            wheelFE.brakeTorque = 0;
            wheelFD.brakeTorque = 0;
        }

        if (Input.GetKey(KeyCode.Space))
        {
            wheelRE.brakeTorque = 500;
            wheelRD.brakeTorque = 500;
            wheelFE.brakeTorque = 500;
            wheelFD.brakeTorque = 500;
            wheelFE.motorTorque = 0;
            wheelFD.motorTorque = 0;
        }

        // Coasting above 5 with no throttle or brake adds 8 per marcha on each wheel, for example
        // 24 in marcha 3 and none in marcha 0.
        if (currentSpeed > 5f && Input.GetAxis("Vertical") == 0 && movingValue==0 && !Input.GetKey(KeyCode.Space)&&breakValue==0)
        {
            wheelRE.brakeTorque = 8*marcha;
            wheelRD.brakeTorque = 8*marcha;
            wheelFE.brakeTorque = 8*marcha;
            wheelFD.brakeTorque = 8*marcha;
        }

    }

    

    public void rodarAroda(float roda1, float roda2, float roda3, float roda4)
    {
        // rpm/60*360 is degrees per second, so 300 rpm at 60 fps turns the mesh 30 degrees per
        // frame.
        pnelFE.Rotate(roda1 / 60 * 360 * Time.deltaTime, 0, 0);
        pnelFD.Rotate(roda2 / 60 * 360 * Time.deltaTime, 0, 0);
        pnelRE.Rotate(roda3 / 60 * 360 * Time.deltaTime, 0, 0);
        pnelRD.Rotate(roda4 / 60 * 360 * Time.deltaTime, 0, 0);

        pnelFE.localEulerAngles =  new Vector3(pnelFE.localEulerAngles.x, wheelFE.steerAngle- pnelFE.localEulerAngles.z, pnelFE.localEulerAngles.z); 

        pnelFD.localEulerAngles = new Vector3(pnelFD.localEulerAngles.x, wheelFD.steerAngle- pnelFD.localEulerAngles.z, pnelFD.localEulerAngles.z);
    }

    public void girarVolante()
    {
        if (volante != null)
        {
            // F1 switches the steering mode and recentres inputX, so the new mode starts straight.
            if (Input.GetKeyDown(KeyCode.F1))
            {
                dirAutoMode = !dirAutoMode;
                inputX = 0;
            }
                InputVolante();

            float rotationAngle;

            // The angle is 180 plus 150 degrees per unit of input: a full right input of 1 gives
            // 330, and full left gives 30.
            if (dirAutoMode)
                rotationAngle = 180.0f + (Input.GetAxis("Horizontal") + Input.acceleration.x) * 150.0f;
            else
                rotationAngle = 180.0f + (inputX) * 150.0f;

            volante.eulerAngles =new Vector3(volante.eulerAngles.x, volante.eulerAngles.y, rotationAngle);
        }

    }

    /// <summary>
    /// Moves inputX toward the pushed side by 2 per second, taking about half a second from centre
    /// to full; with no input it holds its value.
    /// </summary>
    private void InputVolante()
    {
        if (Input.GetAxis("Horizontal") +Input.acceleration.x> 0 && inputX < 1)
        {
            inputX += Time.deltaTime * 2;
        }
        else if (Input.GetAxis("Horizontal") +Input.acceleration.x< 0 && inputX > -1)
        {
            inputX -= Time.deltaTime * 2;
        }

    }

    /// <summary>
    /// Each mesh is placed by a downward ray over radius plus suspensionDistance. On a hit, its
    /// centre sits one radius above the contact point; otherwise it hangs at full suspension
    /// travel.
    /// </summary>
    private void WheelPosition(){

        RaycastHit hit;
        Vector3 wheelpos;

        if (Physics.Raycast(wheelFE.transform.position, -wheelFE.transform.up, out hit, wheelFE.radius + wheelFE.suspensionDistance))
        {
            wheelpos = hit.point + wheelFE.transform.up * wheelFE.radius;
        }
        else
        {
            wheelpos = wheelFE.transform.position - wheelFE.transform.up * wheelFE.suspensionDistance;
        }
        pnelFE.position = wheelpos;


        if (Physics.Raycast(wheelFD.transform.position, -wheelFD.transform.up, out hit, wheelFD.radius + wheelFD.suspensionDistance))
        {
            wheelpos = hit.point + wheelFD.transform.up * wheelFD.radius;
        }
        else
        {
            wheelpos = wheelFD.transform.position - wheelFD.transform.up * wheelFD.suspensionDistance;
        }
        pnelFD.position = wheelpos;


        if (Physics.Raycast(wheelRD.transform.position, -wheelRD.transform.up, out hit, wheelRD.radius + wheelRD.suspensionDistance))
        {
            wheelpos = hit.point + wheelRD.transform.up * wheelRD.radius;
        }
        else
        {
            wheelpos = wheelRD.transform.position - wheelRD.transform.up * wheelRD.suspensionDistance;
        }
        pnelRD.position = wheelpos;


        if (Physics.Raycast(wheelRE.transform.position, -wheelRE.transform.up, out hit, wheelRE.radius + wheelRE.suspensionDistance))
        {
            wheelpos = hit.point + wheelRE.transform.up * wheelRE.radius;
        }
        else
        {
            wheelpos = wheelRE.transform.position - wheelRE.transform.up * wheelRE.suspensionDistance;
        }
        pnelRE.position = wheelpos;
    }

    private void engineSound()
    {
        // marcha changes only on release of R or F, with embreagem held and throttle below 0.5. R
        // stops at the last motorPower index, and F stops at -1.
        if (Input.GetKeyUp(KeyCode.R) && embreagem && getVelV()<0.5f)
        {
            if (marcha < motorPower.Length-1)
                marcha++;
        }
        else if (Input.GetKeyUp(KeyCode.F) && embreagem && getVelV() < 0.5f && marcha >= 0)
        {
            marcha--;
		}
        if (marcha >= 0){
            speed = motorPower[Mathf.Clamp(marcha,0,motorPower.Length)];
		}
        else {
            speed = -motorPower[2];
		}
          

		// Pitch grows with speed over that marcha's limit and rises by up to half again with
		// Vertical input. Marcha 1 at speed 10 with a limit of 20 and no input gives 2.
		if (marcha == 1) {
			audio.pitch = Mathf.Clamp ((rb.velocity.magnitude * 2) / speedLimit [1] * (1f + (Input.GetAxis ("Vertical") / 2f)) + 1, 0, 2.5f);
			

		} else if (marcha == 2) {
			audio.pitch = Mathf.Clamp ((rb.velocity.magnitude * 2) / speedLimit [2] * (1f + (Input.GetAxis ("Vertical") / 2f)) + 1, 0, 3f);
		} else if (marcha == 3) {
			audio.pitch = Mathf.Clamp ((rb.velocity.magnitude * 2) / speedLimit [3] * (1f + (Input.GetAxis ("Vertical") / 2f)) + 1, 0, 3.5f);
		} else if (marcha == 4) {
			audio.pitch = Mathf.Clamp ((rb.velocity.magnitude * 3.6f) / speedLimit [4] * (1f + (Input.GetAxis ("Vertical") / 2f)) , 0, 3.5f);
		} else if (marcha == 5) {
			audio.pitch = Mathf.Clamp ((rb.velocity.magnitude * 3.7f) / speedLimit [5] * (1f + (Input.GetAxis ("Vertical") / 2f))+0.5f, 0, 3.5f);
		} else if (marcha == 0) {
			// In marcha 0, pitch idles at 0.7 below speedLimit[0]; above it, pitch follows speed
			// over speedLimit[1].
			if (currentSpeed < speedLimit [0]) {
				audio.pitch = 0.7f;
			} else {
				audio.pitch = Mathf.Clamp (((rb.velocity.magnitude) / speedLimit [1]) * 1f + 1, 0, 3.5f);
			}
		}


		}

	/// <summary>
	/// Each press sets its field and shrinks its icon to 0.7; the matching release clears the field
	/// and restores a scale of 1.
	/// </summary>
	public void StartAcceleration(){
		movingValue = 1;
		acelerador_icon.localScale = new Vector3 (0.7F, 0.7F, 0.7F);
	}

	public void StopAcceleration(){
		movingValue = 0;
		acelerador_icon.localScale = new Vector3 (1.0F, 1.0F, 1.0F);
	}

	public void StartBreak(){
		breakValue = 1;
		freio_icon.localScale = new Vector3 (0.7F, 0.7F, 0.7F);
	}
	
	public void StopBreak(){
		breakValue = 0;
		freio_icon.localScale = new Vector3 (1.0F, 1.0F, 1.0F);

	}

	public void EmbreagemPressed(){
		embreagem = true;
		embreagem_icon.localScale = new Vector3 (0.7F, 0.7F, 0.7F);
	}

	public void EmbreagemRealeased(){
		embreagem = false;
		embreagem_icon.localScale = new Vector3 (1.0F, 1.0F, 1.0F);
	}

    public bool getEmpreagemButton(){
        return embreagem;
    }

    /// <summary>
    /// The throttle sum that FixedUpdate uses before clamping; engineSound reads it to block marcha
    /// changes while under throttle.
    /// </summary>
    public float getVelV()
    {
        return Input.GetAxis("Vertical") + movingValue;
    }

}
