using UnityEngine;
using System.Collections;

public class Cadastrar : MonoBehaviour
{
	public string[] data;
	bool errorMsg;
	
	public string page = "conn/cadastrar.php";
	
	string host = "";
	
	
	// Use this for initialization
	void Start ()
	{
		host = HostSite.website + page;
	}
	
	public void cadastrarSe(string login, string senha, string confirmarSenha, string email, string estado){
		
		// Every field goes in a POST form, with null sent as empty, so the passwords stay out of the URL.
		WWWForm form = new WWWForm();
		form.AddField("nome", login ?? "");
		form.AddField("senha", senha ?? "");
		form.AddField("confirmarSenha", confirmarSenha ?? "");
		form.AddField("email", email ?? "");
		form.AddField("estado", estado ?? "");
		StartCoroutine(getPHP(host, form));
		// The log line leaves out both password fields.
		print(host+"?nome="+login+"&email="+email+"&estado="+estado);
		
	}
	
	public IEnumerator getPHP (string link, WWWForm form)
	{
		WWW site = new WWW (link, form);
		
		yield return site;
		
		// Any reply containing "<html>", or none at all, is treated as a server failure; OnGUI
		// shows the maintenance message on its next pass.
		if (site.text.Contains ("<html>") || site.text == "") {
			this.data = null;
			this.errorMsg = true;
		} else {
			
			data = site.text.Split(';');
			
			// Replies end in ';', so the empty piece after it is dropped, e.g. "Ok:1;" becomes
			// ["Ok:1"].
			if(data.Length >1){
				System.Collections.ArrayList arrayList = new System.Collections.ArrayList( data );
				arrayList.RemoveAt( data.Length - 1 );
				data = (string[])arrayList.ToArray( typeof( string ) );
			}
			
		// Only the first field decides. With neither prefix the label keeps "Carregando...", but
		// Voltar_5 is still re-enabled.
		if(data[0].Contains("Erro:")){
			Debug.Log(data[0]);
			GameObject.Find("placa/Cadastro_/ExibirMenssagem/label_MSG").GetComponent<TextMesh>().text = data[0].Replace("Erro:","");
			
			
		}else if(data[0].Contains("Ok:")){
			Debug.Log(data[0]);
			GameObject.Find("placa/Cadastro_/ExibirMenssagem/label_MSG").GetComponent<TextMesh>().text ="Usuário cadastrado com sucesso";
			
			
		}
		GameObject.Find("placa/Cadastro_/ExibirMenssagem/Voltar_5").SetActive(true);
			
		}
	}
	
	public string getDataValue (string data, string index)
	{
		// Returns the text after index up to the next '|', e.g. "a:1|b:2" with "b:" gives "2".
		string value = data.Substring (data.IndexOf (index) + index.Length);
		if (value.Contains ("|")){value = value.Remove(value.IndexOf("|"));}
		return value;
	}
	
	void OnGUI () 
	{
		if (errorMsg) {
			this.errorMsg = false;
			GameObject.Find("placa/Cadastro_/ExibirMenssagem/label_MSG").GetComponent<TextMesh>().text ="Desculpe, servidor em manutenção. \nTente novamente mais tarde";
			GameObject.Find("placa/Cadastro_/ExibirMenssagem/Voltar_5").SetActive(true);
		}
	}
}
