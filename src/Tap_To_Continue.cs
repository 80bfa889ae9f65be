/*
 * While PAUSE is set, time is frozen and the first child is shown. Releasing the mouse button or
 * ending the first touch clears PAUSE and sets Time.timeScale back to 1.
 */
using UnityEngine;

public class Tap_To_Continue : MonoBehaviour 
{
	public bool PAUSE;
	GameObject background;
	
	void Start() 
	{
		background = transform.GetChild (0).gameObject;
	}
	
	void Update ()
	{
		if (PAUSE) 
		{
			Time.timeScale = 0;
			background.SetActive (true);
		} 
		else 
		{
			background.SetActive (false);	
		}
		
		if (Input.GetMouseButtonUp (0)) 
		{
			PAUSE = false;
			Time.timeScale = 1;		
		}
		
		if (Input.touches.Length > 0) 
		{	
			if (Input.touches[0].phase == TouchPhase.Ended) 
			{
				PAUSE = false;
				Time.timeScale = 1;			
			}
		}
	}
}
