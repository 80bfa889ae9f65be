/*
 * Brakes cars passing through this trigger. While a collider whose parent is tagged "car" stays
 * inside with currentSpeed above 30, it freezes waypoint steering and calls freiar with
 * breakForce. Leaving clears the flag and the brakes.
 */
using UnityEngine;
[System.Serializable]
[AddComponentMenu("pontos de seguran├ºa/BreakPoint")]
public class BreakPoint : MonoBehaviour
{

	public int breakForce = 80;


	// Use this for initialization
	void Start ()
	{
	
	}
	
	void  OnTriggerStay (Collider other){
		if(other.transform.parent.tag == "car"){
			if(other.transform.parent.GetComponent<AI_controller>().currentSpeed >30)
			{
				other.transform.parent.GetComponent<AI_controller>().setFlag(1);
				other.transform.parent.GetComponent<AI_controller>().freiar(this.breakForce);
			}
		}
	}
	
	void  OnTriggerExit ( Collider other  ){
		if(other.transform.parent.tag == "car"){
			other.transform.parent.GetComponent<AI_controller>().setFlag(0);
			other.transform.parent.GetComponent<AI_controller>().stopFreio();
		}
	}
}
