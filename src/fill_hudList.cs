/*
 * Creates one prefab per cidade entry under this transform and labels each with the entry. It then
 * sets the Scrollbar two levels up to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class fill_hudList : MonoBehaviour 
{
	public GameObject prefab;
	public string[] cidade;

	void Start () 
	{
		foreach (string c in cidade) 
		{
			GameObject obj = Instantiate<GameObject> (prefab);
			
			obj.transform.SetParent (transform);
			obj.transform.GetChild(0).GetComponent<Text>().text = c;
			obj.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
		}
		
		transform.parent.parent.Find ("Scrollbar").GetComponent<Scrollbar>().value = 1;
	}
}
