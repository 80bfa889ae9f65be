using UnityEngine;

public class OrganizarQuestoes : MonoBehaviour
{
	public string modalidade = "";
	public string[] pergunta = new string[0];
	public string[] gabarito = new string[0];
	public int q;
	public int respostasAcertadas;
}
