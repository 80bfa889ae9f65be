/*
 * Brakes the AI car in this trigger zone while the nextHand zone also holds a car, and releases it
 * otherwise. Each zone keeps the last car-tagged collider that stayed inside it.
 */
using UnityEngine;

public class direcaoScript : MonoBehaviour 
{
	public direcaoScript nextHand;
	Collider thisColl;
	void Start () 
	{
	
	}
	
	void Update () 
	{
		if (nextHand.thisColl != null && thisColl != null) 
		{
			thisColl.transform.parent.GetComponent<AI_controller>().setFlag(1);
			thisColl.transform.parent.GetComponent<AI_controller>().freiar(140);
		}
		else if (thisColl != null)
		{
			thisColl.transform.parent.GetComponent<AI_controller>().stopFreio();
			thisColl.transform.parent.GetComponent<AI_controller>().setFlag(0);
		}
	}
	
	void OnTriggerStay(Collider other) 
	{
		if (other.transform.parent.tag == "car")
			thisColl = other;
	}

	void OnTriggerExit(Collider other)
	{
		if (other.transform.parent.tag == "car")
			thisColl = null;
	}
}
