using UnityEngine;
using System.Collections;

/// <summary>
/// On placa/LOGIN. Sends the login and password to the site; "Ok:" swaps EfetuarLogin for Logado
/// with the player's name, "Erro:" shows the site's message in the login form.
/// </summary>
public class Login : MonoBehaviour
{
	public GameObject EfetuarLogin;
	public GameObject Logado;
	public string[] data;
	bool errorMsg;
	
	public string page = "conn/login.php";
	
	string host = "";
	
	void Start ()
	{
		host = HostSite.website + page;
		
		// Back in the menu from another scene: logs in again with the kept credentials.
		if (!string.IsNullOrEmpty(StaticLogin.login))
			logarSe(StaticLogin.login, StaticLogin.senha);
	}
	
	public void logarSe(string login, string senha){
		// Sent in a POST form, so the password stays out of the URL.
		WWWForm form = new WWWForm();
		form.AddField("login", login ?? "");
		form.AddField("senha", senha ?? "");
		StartCoroutine(getPHP(host, form, login));
	}
	
	public IEnumerator getPHP (string link, WWWForm form, string login)
	{
		WWW site = new WWW (link, form);
		
		yield return site;
		
		// No reply at all is a server failure too.
		if (site.text.Contains ("<html>") || site.text == "") {
			this.data = null;
			this.errorMsg = true;
		} else {
			data = site.text.Split(';');
			
			if(data[0].Contains("Erro:")){
				Debug.Log(data[0]);
				GameObject.Find("placa/LOGIN/efetuar_login/label_MSG").GetComponent<TextMesh>().text = data[0].Replace("Erro:","");
			}else if(data[0].Contains("Ok:")){
				Debug.Log(data[0]);
				EfetuarLogin.SetActive(false);
				Logado.SetActive(true);
				GameObject.Find("placa/LOGIN/logado/label_myName").GetComponent<TextMesh>().text = login;
			}
		}
	}
	
	void OnGUI () 
	{
		if (errorMsg) {
			this.errorMsg = false;
			GameObject.Find("placa/LOGIN/efetuar_login/label_MSG").GetComponent<TextMesh>().text ="Desculpe, servidor em manutenção. \nTente novamente mais tarde";
		}
	}
}
