/*
 * Sends a score to a ranking script on the server with an HTTP GET. When the reply arrives, it
 * shows the reply's first ';'-separated field on a scene TextMesh and loads the Ranking scene.
 */
using UnityEngine;
using System.Collections;

public class SubmeterRank : MonoBehaviour 
{
	private string host;
	public string page = "conn/insertRank.php";
	public string[] data;

	void Start () 
	{
		host = HostSite.website + page;
	}
	
	public void inserirRank(string nome, string pontuacao, string modalidade)
	{
		StartCoroutine(getPHP(host + "?nome=" + WWW.EscapeURL(nome) + "&pontuacao=" + WWW.EscapeURL(pontuacao) + "&modalidade=" + WWW.EscapeURL(modalidade)));
	}

	public IEnumerator getPHP(string link)
	{
		WWW site = new WWW(link);
		
		yield return site;

		string siteDataString = removeHosting24(site.text);
		data = siteDataString.Split(new string[] { ";" }, System.StringSplitOptions.None);

		// The prefixes "Ok: " and "Erro: " are removed before the text is shown.
		GameObject.Find("placa/enviarPontuacao/MSG_RANK").GetComponent<TextMesh>().text = data[0].Replace("Ok: ", string.Empty).Replace("Erro: ", string.Empty);

		Application.LoadLevel("Ranking");
	}
	
	string removeHosting24(string content)
	{
		// When the marker is present, keeps only the text before the first '<' and drops the
		// character just before it as well.
		if(content.Contains("Hosting24"))
			content = content.Substring(0, content.IndexOf("<") - 1);
		
		return content;
	}

	public string getDataValue(string data, string index)
	{
		// Returns the text after the first match of index, up to the next '|'. For "a=1|b=2" with
		// "b=" it returns "2".
		string desiredValue = data.Substring(data.IndexOf(index)+index.Length);

		if (desiredValue.Contains("|"))
		 	desiredValue = desiredValue.Remove(desiredValue.IndexOf("|"));

		return desiredValue;
	}
}
