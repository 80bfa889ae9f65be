using Xunit;

// The site stand-in's rules that the menu's jobs rest on.
public class SiteTests : Teste
{
	[Fact]
	public void CadastroPedeTodosOsCamposENomeLivre()
	{
		Assert.Equal("Erro: Preencha todos os campos;", Pedir("conn/cadastrar.php?nome=davi&senha=1&confirmarSenha=1&email=d%40a.com"));
		Assert.StartsWith("Ok:", Pedir("conn/cadastrar.php?nome=davi&senha=1&confirmarSenha=1&email=d%40a.com&estado=MG"));
		Assert.Equal("Erro: Este nome já está cadastrado;", Pedir("conn/cadastrar.php?nome=davi&senha=2&confirmarSenha=2&email=e%40a.com&estado=MG"));
		Assert.StartsWith("Ok:", Pedir("conn/login.php?login=davi&senha=1"));
		Assert.StartsWith("Erro:", Pedir("conn/login.php?login=eva&senha=1"));
	}

	[Fact]
	public void PerguntasPorModalidadeERankingPedeNomeEPontos()
	{
		string mecanica = Pedir("conn/perguntas.php?modalidade=Mecanica");
		Assert.Equal(3, mecanica.Split(';').Length - 1);
		Assert.Contains("pergunta:A embreagem serve para|a:", mecanica);
		Assert.DoesNotContain("PARE", mecanica);
		Assert.Equal(9, Pedir("conn/perguntas.php?modalidade=").Split(';').Length - 1);
		Assert.StartsWith("Erro:", Pedir("conn/perguntas.php?modalidade=Outra"));

		Assert.StartsWith("Erro:", Pedir("conn/insertRank.php?pontuacao=15&modalidade=Mecanica"));
		Assert.StartsWith("Erro:", Pedir("conn/insertRank.php?nome=gil&pontuacao=muito&modalidade=Mecanica"));
		Assert.StartsWith("Ok: ", Pedir("conn/insertRank.php?nome=gil&pontuacao=45&modalidade="));
	}
}
