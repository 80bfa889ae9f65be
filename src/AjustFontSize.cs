/*
 * Sets the attached UI Text's font size every frame: 28 on Android and 18 on any other platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class AjustFontSize : MonoBehaviour
{
	private Text text;

	void  Start (){
		this.text = GetComponent<Text>();
	}

	void  Update (){
		if (Application.platform == RuntimePlatform.Android){
			this.text.fontSize = 28;
		}else{
			this.text.fontSize = 18;
		}
	}
}
