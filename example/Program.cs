// Plays the engine's part for the menu: builds the objects that the menu scripts look up, runs
// frames, and clicks and types its way through registering, logging in and one quiz, printing what
// the screen shows. Needs the site stand-in running (see README.md).
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// An argument replaces the site address. It must end in '/', because the scripts append
		// their page, such as conn/login.php, straight onto it.
		if (args.Length > 0)
			HostSite.website = args[0];
		MontarMenu();
		// This first frame runs every Start, so Login has built its page address before anything
		// is clicked.
		Cena.Quadro();
		// Ticks modulo 100000 gives 0 to 99999, for example "aluno4213". A new name on each run
		// matters because the site refuses a name it already holds.
		string nome = "aluno" + DateTime.Now.Ticks % 100000;

		Clicar("placa/botoes/Cadastro");
		// Sixty frames at the stub's fixed 0.02 s step are 1.2 seconds of game time for the menu
		// to react before the screen is printed.
		Cena.Quadros(60);
		Mostrar("Cadastro");
		// Each field is clicked first, and the text then arrives as one frame's typed input.
		Digitar("placa/Cadastro_/Cadastrando/NomeCadastrar_txt", nome);
		Digitar("placa/Cadastro_/Cadastrando/SenhaCadastrar_txt", "1234");
		Digitar("placa/Cadastro_/Cadastrando/ConfirmarSenhaCadastrar_txt", "1234");
		Digitar("placa/Cadastro_/Cadastrando/EmailCadastrar_txt", nome + "@autoescola.com");
		Mostrar("formulário", "placa/Cadastro_/Cadastrando/NomeCadastrar_txt", "placa/Cadastro_/Cadastrando/SenhaCadastrar_txt");
		Clicar("placa/Cadastro_/Cadastrando/Cadastrar-me");
		// This waits at most the default 10 seconds of QuadrosAte, and the run goes on whether or
		// not the reply came.
		Esperar("placa/Cadastro_/ExibirMenssagem/label_MSG");
		Mostrar("cadastro enviado", "placa/Cadastro_/ExibirMenssagem/label_MSG");
		Clicar("placa/Cadastro_/ExibirMenssagem/Voltar_5");
		Cena.Quadros(60);
		Mostrar("de volta ao login");

		Digitar("placa/LOGIN/efetuar_login/Login_txt", nome);
		Digitar("placa/LOGIN/efetuar_login/Senha_txt", "1234");
		Clicar("placa/LOGIN/efetuar_login/Logar-me");
		// Logado is switched on only when the site's login reply starts with "Ok:".
		Cena.QuadrosAte(() => GameObject.Find("placa/LOGIN/logado").activeSelf);
		Mostrar("logado", "placa/LOGIN/logado/label_myName");
		Clicar("placa/botoes/Prova");
		Cena.Quadros(60);
		Mostrar("escolher prova");

		Clicar("placa/botoes/Questões_Legislação");
		OrganizarQuestoes questoes = GameObject.Find("placa/Questions").GetComponent<OrganizarQuestoes>();
		// Pergunta is the empty array until getPertgunasOnline has filled it from the site's
		// reply.
		Cena.QuadrosAte(() => questoes.pergunta.Length > 0);
		// The quiz ends when the Questions object is deactivated, and that ends the loop.
		while (questoes.gameObject.activeSelf) {
			Cena.Quadro();
			// q counts from zero, so q = 0 prints as "questão 1".
			Mostrar("questão " + (questoes.q + 1), "placa/Questions/Pergunta", "placa/Questions/Awnser_a", "placa/Questions/Awnser_b", "placa/Questions/Awnser_c", "placa/Questions/Awnser_d", "placa/Questions/Awnser_e");
			// The index is kept so that the wait below can tell when the click has moved the quiz
			// to the next question.
			int q = questoes.q;
			// The answer is always a, so the score is the number of questions whose gabarito is a.
			Clicar("placa/Questions/Awnser_a");
			Cena.QuadrosAte(() => questoes.q != q || !questoes.gameObject.activeSelf);
		}
		Mostrar("fim da prova", "placa/enviarPontuacao/MSG_RANK");
		// The stub's LoadLevel only records the scene name, so a non-empty name means the rank
		// step has loaded a scene.
		Cena.QuadrosAte(() => Application.loadedLevelName != "");
		Mostrar("ranking enviado", "placa/enviarPontuacao/MSG_RANK");
	}

	// The menu scene: the objects that the menu scripts find by name and path.
	public static void MontarMenu()
	{
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Animator>();
		camera.AddComponent<CameraMenuMoviment>();
		GameObject placa = new GameObject("placa");
		GameObject pontos = Filho("cameraPosition", placa);
		// There are eight points, at x = 10 up to 80 and height 2, each turned 45° more about y
		// than the one before, so point8 is turned 360°, the same as 0°.
		for (int i = 1; i <= 8; i++) {
			GameObject ponto = Filho("point" + i, pontos);
			ponto.transform.position = new Vector3(10 * i, 2, 0);
			ponto.transform.rotation = Quaternion.Euler(0, 45 * i, 0);
		}
		Filho("Lista_Estado", new GameObject("Canvas"));

		GameObject questions = Filho("Questions", placa);
		questions.AddComponent<OrganizarQuestoes>();
		questions.AddComponent<getPertgunasOnline>();
		Texto("Pergunta", questions);
		foreach (string letra in new[] { "a", "b", "c", "d", "e" })
			Botao("Awnser_" + letra, questions);

		GameObject login = Filho("LOGIN", placa);
		Login scriptLogin = login.AddComponent<Login>();
		scriptLogin.EfetuarLogin = Filho("efetuar_login", login);
		scriptLogin.Logado = Filho("logado", login);
		// Logado starts off, so the login form is what shows first.
		scriptLogin.Logado.SetActive(false);
		Campo("Login_txt", scriptLogin.EfetuarLogin);
		Campo("Senha_txt", scriptLogin.EfetuarLogin);
		Texto("label_MSG", scriptLogin.EfetuarLogin);
		Botao("Logar-me", scriptLogin.EfetuarLogin);
		Texto("label_myName", scriptLogin.Logado);
		Botao("Desloga-se", scriptLogin.Logado);

		GameObject cadastro = Filho("Cadastro_", placa);
		cadastro.AddComponent<Cadastrar>();
		GameObject cadastrando = Filho("Cadastrando", cadastro);
		foreach (string campo in new[] { "NomeCadastrar_txt", "SenhaCadastrar_txt", "ConfirmarSenhaCadastrar_txt", "EmailCadastrar_txt" })
			Campo(campo, cadastrando);
		// The field comes filled with "SP", since the site's register page answers "Erro:" when
		// the estado is empty.
		Botao("Estado_txt", cadastrando).text = "SP";
		Botao("Cadastrar-me", cadastrando);
		GameObject mensagem = Filho("ExibirMenssagem", cadastro);
		// The message panel stays hidden until a registration is sent.
		mensagem.SetActive(false);
		Texto("label_MSG", mensagem);
		Botao("Voltar_5", mensagem);

		GameObject pontuacao = Filho("enviarPontuacao", placa);
		pontuacao.AddComponent<SubmeterRank>();
		Texto("MSG_RANK", pontuacao).gameObject.SetActive(false);
		Botao("Visualizar_Rank", pontuacao);

		GameObject botoes = Filho("botoes", placa);
		foreach (string nome in new[] { "Logar-se", "Cadastro", "Prova", "Voltar", "Sair", "mod_Aprendizado", "mod_Simulador", "Mecânica", "Ranking", "tour_placas", "jogo_de_memoria", "Questões_Misturadas", "Questões_Direção_Defensiva", "Questões_Mecanica", "Questões_Legislação" })
			Botao(nome, botoes);
	}

	/// <summary>
	/// Each object's path for GameObject.Find is its parent's path, a '/', and its own name, so the
	/// names here must match the paths the scripts and Main use.
	/// </summary>
	static GameObject Filho(string nome, GameObject pai)
	{
		GameObject o = new GameObject(nome);
		o.transform.SetParent(pai.transform);
		return o;
	}

	static TextMesh Texto(string nome, GameObject pai) => Filho(nome, pai).AddComponent<TextMesh>();

	/// <summary>
	/// A button's label is its own name. The BoxCollider is what takes pointer events in the
	/// engine, and Bt_pressed turns the label yellow on hover and red when pressed.
	/// </summary>
	static TextMesh Botao(string nome, GameObject pai)
	{
		TextMesh texto = Texto(nome, pai);
		texto.text = nome;
		texto.gameObject.AddComponent<BoxCollider>();
		Bt_pressed botao = texto.gameObject.AddComponent<Bt_pressed>();
		botao.corOver = new Color(1, 1, 0);
		botao.corPressed = new Color(1, 0, 0);
		return texto;
	}

	static void Campo(string nome, GameObject pai) => Texto(nome, pai).gameObject.AddComponent<TypeField>();

	// A click on what the last frame showed: the engine sends OnMouseDown and OnMouseUp to the
	// object under the pointer.
	public static void Clicar(string caminho)
	{
		// The frame before the click lets objects switched on by the last step run Start first.
		// The frame after it lets scripts act on the click.
		Cena.Quadro();
		GameObject o = GameObject.Find(caminho);
		o.SendMessage("OnMouseDown");
		o.SendMessage("OnMouseUp");
		Cena.Quadro();
	}

	// Clicks a field and types into it.
	public static void Digitar(string caminho, string texto)
	{
		Clicar(caminho);
		// The text is set after the click's frames, so the field takes it during the next frame.
		// Quadro then clears it, so it is typed only once.
		Input.inputString = texto;
		Cena.Quadro();
	}

	// Runs frames until the site's reply replaces "Carregando...".
	public static void Esperar(string caminho)
	{
		TextMesh texto = GameObject.Find(caminho).GetComponent<TextMesh>();
		Cena.QuadrosAte(() => texto.text != "Carregando...");
	}

	static void Mostrar(string passo, params string[] caminhos)
	{
		// Each path prints as its last segment with its text, for example "label_myName:
		// aluno4213".
		Console.WriteLine("== " + passo + " | câmera: " + CameraMenuMoviment.cameraPos + " | cena: " + Application.loadedLevelName);
		foreach (string caminho in caminhos)
			Console.WriteLine("   " + caminho.Substring(caminho.LastIndexOf('/') + 1) + ": " + GameObject.Find(caminho).GetComponent<TextMesh>().text);
	}
}
