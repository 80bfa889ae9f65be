using UnityEngine;
using System.Collections;

public class Login : MonoBehaviour
{
	public GameObject EfetuarLogin;
	public GameObject Logado;
	
	public void logarSe(string login, string senha){
	}
}
