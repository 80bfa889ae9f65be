// Stand-in for the game's web site (its PHP pages under conn/): a small working replacement that
// answers GET requests as the scripts read them, text/plain UTF-8, records ending in ';', "Ok: ..."
// or "Erro: ..." first. Users and scores live in memory while it runs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class Site
{
	Dictionary<string, string> senhas = new Dictionary<string, string>();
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
				resposta = Responder(contexto.Request.Url.AbsolutePath, HttpUtility.ParseQueryString(contexto.Request.Url.Query));
			byte[] corpo = Encoding.UTF8.GetBytes(resposta);
			contexto.Response.ContentType = "text/plain; charset=utf-8";
			contexto.Response.OutputStream.Write(corpo);
			contexto.Response.Close();
		}
	}

	string Responder(string pagina, NameValueCollection campos)
	{
		switch (pagina) {
			case "/conn/cadastrar.php":
				return Cadastrar(campos["nome"], campos["senha"], campos["confirmarSenha"], campos["email"], campos["estado"]);
			case "/conn/login.php":
				return Logar(campos["login"], campos["senha"]);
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
}
