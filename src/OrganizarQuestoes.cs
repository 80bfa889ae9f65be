using UnityEngine;

/// <summary>
/// On placa/Questions. Holds the loaded questions and shows question q on its child "Pergunta" and
/// its answers as "a) ..." to "e) ..." on Awnser_a..Awnser_e, so that an answer button's text
/// starts with its letter (Bt_pressed compares it with gabarito[q]).
/// </summary>
public class OrganizarQuestoes : MonoBehaviour
{
	public string modalidade = "";
	public string[] pergunta = new string[0];
	public string[][] respostas = new string[0][];
	public string[] gabarito = new string[0];
	public int q;
	public int respostasAcertadas;
	
	void Update ()
	{
		if (q < pergunta.Length) {
			transform.Find("Pergunta").GetComponent<TextMesh>().text = pergunta[q];
			
			for (int i = 0; i < 5; i++) {
				string letra = "" + (char)('a' + i);
				transform.Find("Awnser_" + letra).GetComponent<TextMesh>().text = letra + ") " + respostas[q][i];
			}
		}
	}
}
