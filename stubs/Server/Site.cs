// Stand-in for the game's web site (its PHP pages under conn/): a small working replacement that
// answers requests as the scripts read them, text/plain UTF-8, records ending in ';', "Ok: ..."
// or "Erro: ..." first. Users and scores live in memory while it runs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class Site
{
	Dictionary<string, string> senhas = new Dictionary<string, string>();
	List<string> ranking = new List<string>();
	// One question a line: the modalidade, a tab, then the record as the game reads it.
	string[] perguntas = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "perguntas.txt"));
	HttpListener ouvinte = new HttpListener();

	public static void Main(string[] args)
	{
		Site site = new Site(args.Length > 0 ? args[0] : "http://localhost:8080/");
		Console.WriteLine("Site no ar em " + string.Join(" ", site.ouvinte.Prefixes));
		Thread.Sleep(Timeout.Infinite);
	}

	public Site(string endereco)
	{
		ouvinte.Prefixes.Add(endereco);
		ouvinte.Start();
		new Thread(Atender) { IsBackground = true }.Start();
	}

	void Atender()
	{
		while (true) {
			HttpListenerContext contexto = ouvinte.GetContext();
			string resposta;
			lock (this)
				resposta = Responder(contexto.Request.Url.AbsolutePath, HttpUtility.ParseQueryString(contexto.Request.Url.Query),
					HttpUtility.ParseQueryString(new StreamReader(contexto.Request.InputStream).ReadToEnd()));
			byte[] corpo = Encoding.UTF8.GetBytes(resposta);
			contexto.Response.ContentType = "text/plain; charset=utf-8";
			contexto.Response.OutputStream.Write(corpo);
			contexto.Response.Close();
		}
	}

	// Registration and login read their fields, passwords included, from a POST form only.
	string Responder(string pagina, NameValueCollection campos, NameValueCollection formulario)
	{
		switch (pagina) {
			case "/conn/cadastrar.php":
				return Cadastrar(formulario["nome"], formulario["senha"], formulario["confirmarSenha"], formulario["email"], formulario["estado"]);
			case "/conn/login.php":
				return Logar(formulario["login"], formulario["senha"]);
			case "/conn/perguntas.php":
				return Perguntas(campos["modalidade"] ?? "");
			case "/conn/insertRank.php":
				return InserirRank(campos["nome"], campos["pontuacao"], campos["modalidade"]);
		}
		return "Erro: Página não encontrada;";
	}

	string Cadastrar(string nome, string senha, string confirmarSenha, string email, string estado)
	{
		if (string.IsNullOrEmpty(nome) || string.IsNullOrEmpty(senha) || string.IsNullOrEmpty(confirmarSenha) || string.IsNullOrEmpty(email) || string.IsNullOrEmpty(estado))
			return "Erro: Preencha todos os campos;";
		if (senha != confirmarSenha)
			return "Erro: As senhas não conferem;";
		if (senhas.ContainsKey(nome))
			return "Erro: Este nome já está cadastrado;";
		senhas[nome] = senha;
		return "Ok: Usuário " + nome + " cadastrado;";
	}

	string Logar(string login, string senha)
	{
		if (login == null || !senhas.TryGetValue(login, out string certa) || certa != senha)
			return "Erro: Login ou senha incorretos;";
		return "Ok: Bem-vindo, " + login + ";";
	}

	// All the questions for an empty modalidade.
	string Perguntas(string modalidade)
	{
		string[] registros = perguntas.Where(p => modalidade == "" || p.StartsWith(modalidade + "\t"))
			.Select(p => p.Substring(p.IndexOf('\t') + 1) + ";").ToArray();
		return registros.Length == 0 ? "Erro: Nenhuma pergunta para esta modalidade;" : string.Concat(registros);
	}

	string InserirRank(string nome, string pontuacao, string modalidade)
	{
		if (string.IsNullOrEmpty(nome))
			return "Erro: Nome não informado;";
		if (!int.TryParse(pontuacao, out int pontos))
			return "Erro: Pontuação inválida;";
		ranking.Add(nome + "|" + pontos + "|" + modalidade);
		return "Ok: " + nome + ", sua pontuação de " + pontos + " foi registrada;";
	}
}
