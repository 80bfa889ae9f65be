/*
 * Asks the site's questions page for one modalidade, splits the reply into records and fills the
 * parallel arrays of the OrganizarQuestoes on the same object. It then resets q and the count of
 * right answers, so the quiz starts again at question 0. An HTML page or an "Erro:" reply goes to
 * the Pergunta label instead, and the arrays are left as they were.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// On placa/Questions. Loads the questions of a modalidade ("" = all mixed) from the site into
/// OrganizarQuestoes, one record per question: pergunta:...|a:...|...|e:...|gabarito:x;
/// </summary>
public class getPertgunasOnline : MonoBehaviour
{
	public string[] data;
	
	public string page = "conn/perguntas.php";
	
	public void pegarPertuntasBanco(string modalidade){
		// A null modalidade is sent as empty, and the site answers an empty modalidade with the
		// questions of every modalidade.
		StartCoroutine(getPHP(HostSite.website+page+"?modalidade="+WWW.EscapeURL(modalidade ?? "")));
	}
	
	public IEnumerator getPHP (string link)
	{
		WWW site = new WWW (link);
		
		yield return site;
		
		TextMesh textoPergunta = transform.Find("Pergunta").GetComponent<TextMesh>();
		
		if (site.text.Contains ("<html>")) {
			textoPergunta.text = "Desculpe, servidor em manutenção. \nTente novamente mais tarde";
		} else {
			// Replies end in ';', so the empty piece after it is dropped.
			data = site.text.TrimEnd(';').Split(';');
			
			if(data[0].Contains("Erro:")){
				Debug.Log(data[0]);
				textoPergunta.text = data[0].Replace("Erro:","");
			}else{
				OrganizarQuestoes questoes = GetComponent<OrganizarQuestoes>();
				// The three arrays share one index per question: after a reply of two records,
				// pergunta[1], respostas[1] and gabarito[1] all come from the second record.
				questoes.pergunta = new string[data.Length];
				questoes.respostas = new string[data.Length][];
				questoes.gabarito = new string[data.Length];
				
				for(int i = 0; i < data.Length; i++){
					questoes.pergunta[i] = getDataValue(data[i], "pergunta:");
					questoes.respostas[i] = new string[] { getDataValue(data[i], "|a:"), getDataValue(data[i], "|b:"), getDataValue(data[i], "|c:"), getDataValue(data[i], "|d:"), getDataValue(data[i], "|e:") };
					questoes.gabarito[i] = getDataValue(data[i], "|gabarito:");
				}
				// These are set only after the arrays are full, so OrganizarQuestoes.Update starts
				// showing from the first question of the new set.
				questoes.q = 0;
				questoes.respostasAcertadas = 0;
			}
		}
	}
	
	/// <summary>
	/// Returns the text after the first occurrence of index, up to the next '|' or the end of the
	/// record: in "pergunta:Quanto?|a:Dez|gabarito:a", "|a:" gives "Dez" and "|gabarito:" gives
	/// "a".
	/// </summary>
	public string getDataValue (string data, string index)
	{
		string value = data.Substring (data.IndexOf (index) + index.Length);
		if (value.Contains ("|")){value = value.Remove(value.IndexOf("|"));}
		return value;
	}
}
