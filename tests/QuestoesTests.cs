/*
 * Takes a registered, logged-in user through the three-question legislation quiz and follows the
 * score to the ranking scene.
 */
using UnityEngine;
using Xunit;

// The quiz through Bt_pressed, its score sent to the ranking.
public class QuestoesTests : Teste
{
	[Fact]
	public void ProvaDeLegislacaoEnviaAPontuacaoAoRanking()
	{
		Pedir("conn/cadastrar.php", "nome=fabi&senha=1234&confirmarSenha=1234&email=f%40a.com&estado=RJ");
		StaticLogin.login = "fabi";
		StaticLogin.senha = "1234";
		Program.MontarMenu();
		Assert.True(Cena.QuadrosAte(() => GameObject.Find("placa/LOGIN/logado").activeSelf));

		Program.Clicar("placa/botoes/Questões_Legislação");
		OrganizarQuestoes questoes = GameObject.Find("placa/Questions").GetComponent<OrganizarQuestoes>();
		Assert.True(Cena.QuadrosAte(() => questoes.pergunta.Length > 0));
		Assert.Equal("Legislação", questoes.modalidade);
		Assert.Equal(3, questoes.pergunta.Length);
		Cena.Quadro();
		Assert.Equal("A placa de PARE obriga o condutor a", Texto("placa/Questions/Pergunta").text);
		Assert.Equal("c) parar o veículo antes de seguir", Texto("placa/Questions/Awnser_c").text);

		// Clicks the right answer from gabarito, or a wrong one (b when the right one is a, else
		// a), then runs frames until the question changes or the quiz panel closes.
		void Responder(params bool[] cliques)
		{
			int q = questoes.q;
			foreach (bool certa in cliques)
				Program.Clicar("placa/Questions/Awnser_" + (certa ? questoes.gabarito[q] : questoes.gabarito[q] == "a" ? "b" : "a"));
			Cena.QuadrosAte(() => questoes.q != q || !questoes.gameObject.activeSelf);
		}
		Responder(true);
		Assert.Equal(1, questoes.respostasAcertadas);
		// After a miss, a click on the right answer before the next question does not count.
		Responder(false, true);
		Assert.Equal(1, questoes.respostasAcertadas);
		Assert.Equal(2, questoes.q);
		// After a miss the answers are clickable again on the new question.
		Assert.True(GameObject.Find("placa/Questions/Awnser_a").GetComponent<BoxCollider>().enabled);
		Responder(true);
		Assert.False(questoes.gameObject.activeSelf);
		// Two right answers out of three give 30 points; the message shows "Carregando..." until
		// the site replies, after which the Ranking scene loads.
		Assert.Equal("Pontuaçao: <b>30</b>\n[Carregando...]", Texto("placa/enviarPontuacao/MSG_RANK").text);

		Assert.True(Cena.QuadrosAte(() => Application.loadedLevelName == "Ranking"));
		Assert.Equal("fabi, sua pontuação de 30 foi registrada", Texto("placa/enviarPontuacao/MSG_RANK").text);
	}
}
