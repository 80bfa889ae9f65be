using UnityEngine;
using UnityEngine.UI;

public class CheckPointCollider : MonoBehaviour
{

	private bool good_col;
	private bool bad_col;

	//lose muda por causa de bater com um objeto qualquer
	public bool lose; 
	public bool concluido;
	public CarController car;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		//so qnd der stay no checkPoint good e nao der nenhum erro... 
		if(good_col && !bad_col && !lose && car.marcha == 0){ 
			// Never reset here, so the stop stays counted even if the car later leaves the zone.
			concluido = true;
		}
	}

	void OnTriggerStay(Collider other) {
		if(other.tag == "checkPoint_good"){
			good_col = true;
		}

		if(other.tag == "checkPoint_bad"){
			bad_col = true;
		}
	}

	/// <summary>
	/// Leaving a bad zone clears its flag, so it blocks completion only while overlapped.
	/// </summary>
	void OnTriggerExit(Collider other) {
		if(other.tag == "checkPoint_good"){
			good_col = false;
		}

		if(other.tag == "checkPoint_bad"){
			bad_col = false;
		}
	}

	void OnCollisionEnter(Collision other) {
		// Solid hits on anything but zone-tagged objects lose; nothing here clears lose.
		if(other.gameObject.tag != "checkPoint_good" && other.gameObject.tag != "checkPoint_bad"){	
			lose = true;
		}
	}
}
