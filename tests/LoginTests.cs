using UnityEngine;
using Xunit;

// Typing in the fields, registration, login and logout, against the site stand-in.
public class LoginTests : Teste
{
	/// <summary>
	/// Object paths of the login form, the registration form and the panel that shows the site's
	/// reply.
	/// </summary>
	const string login = "placa/LOGIN/efetuar_login/", cadastro = "placa/Cadastro_/Cadastrando/", mensagem = "placa/Cadastro_/ExibirMenssagem/";

	[Fact]
	public void DigitarNosCamposDeLogin()
	{
		Program.MontarMenu();
		Program.Clicar("placa/botoes/Logar-se");
		// The '|' and ';' typed are dropped, the password is shown as one star per character, and
		// both fields are copied into StaticLogin; TrimEnd('|') strips a cursor bar the display
		// may add.
		Program.Digitar(login + "Login_txt", "ana|");
		Program.Digitar(login + "Senha_txt", "12;3");
		TypeField campoLogin = GameObject.Find(login + "Login_txt").GetComponent<TypeField>();
		TypeField campoSenha = GameObject.Find(login + "Senha_txt").GetComponent<TypeField>();
		Assert.Equal("ana", campoLogin.texto);
		Assert.Equal("ana", Texto(login + "Login_txt").text.TrimEnd('|'));
		Assert.Equal("123", campoSenha.texto);
		Assert.Equal("***", Texto(login + "Senha_txt").text.TrimEnd('|'));
		Assert.Equal("ana", StaticLogin.login);
		Assert.Equal("123", StaticLogin.senha);

		// The backspace removes the last "a", then letters are taken only up to 16 characters:
		// "an" plus 14 letters.
		Program.Digitar(login + "Login_txt", "\bbcdefghijklmnopqrstuvwxyz");
		Assert.Equal("anbcdefghijklmno", campoLogin.texto);

		Application.platform = RuntimePlatform.Android;
		// On Android the password field ends as "45", not "12345".
		Program.Digitar(login + "Senha_txt", "45");
		Assert.Equal("45", campoSenha.texto);
		Assert.Equal("45", StaticLogin.senha);
	}

	[Fact]
	public void CadastrarSeMostraARespostaDoSite()
	{
		// LigarSite is needed here because the registration request goes to HostSite.website.
		LigarSite();
		Program.MontarMenu();
		Program.Clicar("placa/botoes/Cadastro");
		Program.Digitar(cadastro + "NomeCadastrar_txt", "bia");
		Program.Digitar(cadastro + "SenhaCadastrar_txt", "1234");
		// Passwords that do not match: while the reply is loading the message reads
		// "Carregando..." and the back button is hidden; afterwards back returns to the
		// registration form.
		Program.Digitar(cadastro + "ConfirmarSenhaCadastrar_txt", "4321");
		Program.Digitar(cadastro + "EmailCadastrar_txt", "bia@autoescola.com");
		Program.Clicar(cadastro + "Cadastrar-me");
		Assert.Equal("Carregando...", Texto(mensagem + "label_MSG").text);
		Assert.False(GameObject.Find(mensagem + "Voltar_5").activeSelf);
		Program.Esperar(mensagem + "label_MSG");
		Assert.Equal(" As senhas não conferem", Texto(mensagem + "label_MSG").text);
		Program.Clicar(mensagem + "Voltar_5");
		Assert.Equal("Cadastro", CameraMenuMoviment.cameraPos);
		Assert.True(GameObject.Find(cadastro).activeSelf);

		// Four backspaces clear "4321"; a successful registration sends back to the login form,
		// and the new user can then log in on the site.
		Program.Digitar(cadastro + "ConfirmarSenhaCadastrar_txt", "\b\b\b\b1234");
		Program.Clicar(cadastro + "Cadastrar-me");
		Program.Esperar(mensagem + "label_MSG");
		Assert.Equal("Usuário cadastrado com sucesso", Texto(mensagem + "label_MSG").text);
		Program.Clicar(mensagem + "Voltar_5");
		Assert.Equal("Logar-se", CameraMenuMoviment.cameraPos);
		Assert.StartsWith("Ok:", Pedir("conn/login.php", "login=bia&senha=1234"));
	}

	[Fact]
	public void LogarSeEDeslogarSe()
	{
		// The user is created directly on the site before the menu is built.
		Pedir("conn/cadastrar.php", "nome=caio&senha=1234&confirmarSenha=1234&email=caio%40a.com&estado=SP");
		Program.MontarMenu();
		Program.Clicar("placa/botoes/Logar-se");
		Program.Digitar(login + "Login_txt", "caio");
		Program.Digitar(login + "Senha_txt", "errada");
		Program.Clicar(login + "Logar-me");
		Cena.QuadrosAte(() => Texto(login + "label_MSG").text != "");
		Assert.Equal(" Login ou senha incorretos", Texto(login + "label_MSG").text);
		// Without a login, the quiz button keeps the camera at the login form.
		Program.Clicar("placa/botoes/Prova");
		Assert.Equal("Logar-se", CameraMenuMoviment.cameraPos);

		// Six backspaces erase "errada" before the right password is typed.
		Program.Digitar(login + "Senha_txt", "\b\b\b\b\b\b1234");
		Program.Clicar(login + "Logar-me");
		GameObject logado = GameObject.Find("placa/LOGIN/logado");
		Assert.True(Cena.QuadrosAte(() => logado.activeSelf));
		Assert.False(GameObject.Find(login).activeSelf);
		Assert.Equal("caio", Texto("placa/LOGIN/logado/label_myName").text);
		Program.Clicar("placa/botoes/Prova");
		Assert.Equal("EscolherProva", CameraMenuMoviment.cameraPos);

		// The menu loaded again after another scene logs in again with StaticLogin.
		Cena.Limpar();
		// The menu built again, on a cleared scene, finds StaticLogin still set and logs in by
		// itself.
		Program.MontarMenu();
		Assert.True(Cena.QuadrosAte(() => GameObject.Find("placa/LOGIN/logado").activeSelf));
		Assert.Equal("caio", Texto("placa/LOGIN/logado/label_myName").text);

		// Logging out clears StaticLogin and shows the login form again.
		Program.Clicar("placa/LOGIN/logado/Desloga-se");
		Assert.Null(StaticLogin.login);
		Assert.Null(StaticLogin.senha);
		Assert.True(GameObject.Find(login).activeSelf);
		Assert.False(GameObject.Find("placa/LOGIN/logado").activeSelf);
		Assert.Equal("Logar-se", CameraMenuMoviment.cameraPos);
	}
}
