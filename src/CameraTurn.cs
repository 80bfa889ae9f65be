/*
 * Turns this object by a one-finger drag, taking yaw and pitch as the angles saved at touch start
 * plus an offset scaled from how far the finger has moved.
 */
using UnityEngine;

public class CameraTurn : MonoBehaviour {

	private Vector3 firstpoint;
	private Vector3 secondpoint;
	private float xAngle;
	private float yAngle;
	private float xAngTemp;
	private float yAngTemp;
	
	void Start()
	{
		xAngle = 0;
		yAngle = 0;
		transform.rotation = Quaternion.Euler(yAngle, xAngle, 0);
	}
	
	void Update()
	{
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				firstpoint = Input.GetTouch (0).position;
				xAngTemp = xAngle;
				yAngTemp = yAngle;
			}
			if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				secondpoint = Input.GetTouch (0).position;
				// A drag across the full screen width adds 180 degrees of yaw, and a full-height
				// upward drag subtracts 90 degrees of pitch.
				xAngle = xAngTemp + (secondpoint.x - firstpoint.x) * 180.0f / Screen.width;
				yAngle = yAngTemp - (secondpoint.y - firstpoint.y) * 90.0f / Screen.height;


				transform.rotation = Quaternion.Euler (yAngle, xAngle, 0.0f);
			
			}
		}
	}
}
