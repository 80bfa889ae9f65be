using UnityEngine;
using System.Collections;

public class getPertgunasOnline : MonoBehaviour
{
	public void pegarPertuntasBanco(string modalidade){
	}
}
