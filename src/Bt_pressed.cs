/*
 * Turns a TextMesh into a clickable menu button. It recolors on hover, press and release, and on
 * release it acts by its GameObject name: it loads a scene, moves the menu camera through the
 * static CameraMenuMoviment.cameraPos, fetches quiz questions, scores an answer, or drives login,
 * logout and registration. Answer buttons share the OrganizarQuestoes at "placa/Questions".
 * Answering disables all five, and the nextQuestion coroutine then either enables them again for
 * the next question or submits the score.
 */
using UnityEngine;
using System.Collections;

public class Bt_pressed : MonoBehaviour
{
	public Color corOver;
	public Color corPressed;
	
	private Color corOriginal;
	private TextMesh texto;
	private GameObject cameraAtual;
	
	private OrganizarQuestoes questoes;
	/// <summary>
	/// False after an answer; every mouse handler checks it, so a disabled button keeps its gray
	/// color and ignores clicks.
	/// </summary>
	bool ativo = true;

	// Use this for initialization
	void Start ()
	{
		cameraAtual = GameObject.FindGameObjectWithTag("MainCamera");
		questoes = GameObject.Find("placa/Questions").GetComponent<OrganizarQuestoes>();
		texto = GetComponent<TextMesh>();
		corOriginal = texto.color;
	}
	
	void OnMouseEnter () 
	{
		if(Application.platform != RuntimePlatform.Android && ativo)
			texto.color = corOver;
	}
	
	void OnMouseExit () 
	{
		if(ativo)
			texto.color = corOriginal;
	}
	
	void OnMouseDown () 
	{
		if(ativo)
			texto.color = corPressed;
	}
	
	void OnMouseUp () 
	{
		if(ativo){
			texto.color = corOriginal;
			
			cameraAtual.GetComponent<Animator>().enabled = false;
			// Stores the button name as the camera target; later branches may replace it, as the
			// quiz and logout branches do.
			CameraMenuMoviment.cameraPos = name;
			
			// Names are matched exactly, accents included, so renaming a button in the scene
			// changes what it does.
			if(name == "mod_Aprendizado"){
				Application.LoadLevel("selectDD");
			}else if(name == "mod_Simulador"){
				Application.LoadLevel("ModuloDeDirecao");
			}else if(name == "Mecânica"){
				Application.LoadLevel("mecanic1");
			}else if(name == "Ranking" || name == "Visualizar_Rank"){
				Application.LoadLevel("Ranking");
			}else if(name == "tour_placas"){
				Application.LoadLevel("legislação");
			}else if(name == "jogo_de_memoria"){
				Application.LoadLevel("JogoDaMemoria");
			}else if(name == "Sair"){
				Application.Quit();
			}else if(name == "Questões_Misturadas" || name == "Questões_Direção_Defensiva" || name == "Questões_Mecanica" || name == "Questões_Legislação"){
				CameraMenuMoviment.cameraPos = "FazerQuestoes";
				
				if(name == "Questões_Misturadas"){
					// The mixed-questions button maps to an empty modalidade, which serves both as
					// the fetch filter and as the value sent with the score.
					questoes.modalidade = "";
				}else if(name == "Questões_Direção_Defensiva"){
					questoes.modalidade = "DirecaoDefensiva";
				}else if(name == "Questões_Mecanica"){
					questoes.modalidade = "Mecanica";
				}else if(name == "Questões_Legislação"){
					questoes.modalidade = "Legislação";
				}
					
				GameObject.Find("placa/Questions").GetComponent<getPertgunasOnline>().pegarPertuntasBanco(questoes.modalidade);
				
				
			}else if(name.StartsWith("Awnser_")){
				
				// A hit is when this button's text starts with the answer key for question q. Hit or
				// miss, all five answers are disabled until nextQuestion, so each question takes one
				// answer.
				if(GetComponent<TextMesh>().text.StartsWith (questoes.gabarito[questoes.q])){
					print ("acertou");
					// Each hit is worth 15 points in the score that nextQuestion shows and
					// submits.
					questoes.respostasAcertadas++;
					
					
				}else{
					print ("Errou");
					
				}
				
				questoes.transform.Find("Awnser_a").GetComponent<Bt_pressed>().desabilitar();
				questoes.transform.Find("Awnser_b").GetComponent<Bt_pressed>().desabilitar();
				questoes.transform.Find("Awnser_c").GetComponent<Bt_pressed>().desabilitar();
				questoes.transform.Find("Awnser_d").GetComponent<Bt_pressed>().desabilitar();
				questoes.transform.Find("Awnser_e").GetComponent<Bt_pressed>().desabilitar();
				
				// Runs on this button, whose GameObject stays active, so the coroutine goes on
				// after desabilitar.
				StartCoroutine(nextQuestion());
				
			}else if(name == "Logar-me"){
					
					TypeField login = GameObject.Find("placa/LOGIN/efetuar_login/Login_txt").GetComponent<TypeField>();
					TypeField senha = GameObject.Find("placa/LOGIN/efetuar_login/Senha_txt").GetComponent<TypeField>();
					
					login.GetComponent<TextMesh>().text = login.texto;
					// The password mesh shows getStringCriptografada's result, while logarSe
					// receives the typed texto values.
					senha.GetComponent<TextMesh>().text = login.getStringCriptografada(senha.texto);
					
					Login scriptLogin = GameObject.Find("placa/LOGIN").GetComponent<Login>();
					scriptLogin.logarSe(login.texto, senha.texto);
					
					
			}else if(name == "Desloga-se"){
				Login logg = GameObject.Find("placa/LOGIN").GetComponent<Login>();
				logg.EfetuarLogin.SetActive(true);
				logg.Logado.SetActive(false);
				CameraMenuMoviment.cameraPos = "Logar-se";
				Debug.Log("Ate mais");
				
				// Clears the static credentials after swapping the logged-in panel back to the
				// login form.
				StaticLogin.login = null;
				StaticLogin.senha = null;
				
			}else if(name == "Cadastrar-me"){
				
				TypeField nomeCadastrar 			= GameObject.Find("placa/Cadastro_/Cadastrando/NomeCadastrar_txt").GetComponent<TypeField>();
				TypeField senhaCadastrar			= GameObject.Find("placa/Cadastro_/Cadastrando/SenhaCadastrar_txt").GetComponent<TypeField>();
				TypeField confirmarSenhaCadastrar	= GameObject.Find("placa/Cadastro_/Cadastrando/ConfirmarSenhaCadastrar_txt").GetComponent<TypeField>();
				TypeField email						= GameObject.Find("placa/Cadastro_/Cadastrando/EmailCadastrar_txt").GetComponent<TypeField>();
				TextMesh estado 					= GameObject.Find("placa/Cadastro_/Cadastrando/Estado_txt").GetComponent<TextMesh>();
				
				
				nomeCadastrar.GetComponent<TextMesh>().text = nomeCadastrar.texto;
				email.GetComponent<TextMesh>().text = email.texto;
				// Both password meshes show getStringCriptografada output; cadastrarSe gets the
				// typed texto, and estado comes from the label's text.
				senhaCadastrar.GetComponent<TextMesh>().text = nomeCadastrar.getStringCriptografada(senhaCadastrar.texto);
				confirmarSenhaCadastrar.GetComponent<TextMesh>().text = confirmarSenhaCadastrar.getStringCriptografada(confirmarSenhaCadastrar.texto);
				
				Cadastrar scriptCadastrar = GameObject.Find("placa/Cadastro_").GetComponent<Cadastrar>();
				scriptCadastrar.cadastrarSe(nomeCadastrar.texto, senhaCadastrar.texto, confirmarSenhaCadastrar.texto, email.texto, estado.text);
				
				// Swaps the form for the message panel, showing a loading text and hiding Voltar_5
				// until Cadastrar's reply handler or OnGUI turns it back on.
				GameObject.Find("placa/Cadastro_/Cadastrando/").gameObject.SetActive(false);
				GameObject.Find("placa/Cadastro_/ExibirMenssagem").gameObject.SetActive(true);
				
					GameObject.Find("placa/Cadastro_/ExibirMenssagem/label_MSG").GetComponent<TextMesh>().text = "Carregando...";
					GameObject.Find("placa/Cadastro_/ExibirMenssagem/Voltar_5").SetActive(false);
					
				
				
				
			}else if(name == "Voltar_5"){
				
				GameObject.Find("placa/Cadastro_/Cadastrando/").gameObject.SetActive(true);
				GameObject.Find("placa/Cadastro_/ExibirMenssagem").gameObject.SetActive(false);
				
				// Success is read from the message text that Cadastrar wrote: on success the
				// camera goes to login, otherwise back to the form.
				if(GameObject.Find("placa/Cadastro_/ExibirMenssagem/label_MSG").GetComponent<TextMesh>().text.Contains("cadastrado com sucesso")){
					CameraMenuMoviment.cameraPos = "Logar-se";
				}else{
					CameraMenuMoviment.cameraPos = "Cadastro";
				}
				
			}else if(name == "Voltar_4"){
				CameraMenuMoviment.cameraPos = "Logar-se";
			}else if(name == "Voltar_6"){
				CameraMenuMoviment.cameraPos = "Logar-se";	
			}else if(name == "Prova"){
				// The exam choice opens only while the logged-in panel is active; otherwise the
				// player is sent to login.
				if(GameObject.Find("placa/LOGIN/logado").activeSelf == true){
					CameraMenuMoviment.cameraPos = "EscolherProva";	
				}else{
					CameraMenuMoviment.cameraPos = "Logar-se";
				}
			}else if(name == "Estado_txt"){
				CameraMenuMoviment.displayListaEstado.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Grays the text, clears ativo and turns off the BoxCollider, so mouse events stop reaching
	/// this button.
	/// </summary>
	private void desabilitar(){
		
		texto.color = new Color(0.35f, 0.35f, 0.35f); 
		ativo = false;
		GetComponent<BoxCollider>().enabled = false;
	}
	
	private void habilidar(){
		texto.color = corOriginal; 
		ativo = true;
		GetComponent<BoxCollider>().enabled = true;
	}
	
	/// <summary>
	/// Waits half a second, then moves on while questions remain; with 10 questions the last index
	/// is 9, so an answer at q = 9 submits instead.
	/// </summary>
	IEnumerator nextQuestion(){
		
				yield return new WaitForSeconds(.5f);
				if(questoes.q < questoes.pergunta.Length-1){
					questoes.transform.Find("Awnser_a").GetComponent<Bt_pressed>().habilidar();
					questoes.transform.Find("Awnser_b").GetComponent<Bt_pressed>().habilidar();
					questoes.transform.Find("Awnser_c").GetComponent<Bt_pressed>().habilidar();
					questoes.transform.Find("Awnser_d").GetComponent<Bt_pressed>().habilidar();
					questoes.transform.Find("Awnser_e").GetComponent<Bt_pressed>().habilidar();
					
					
					
					
					questoes.q++; // "mais uma tentativaa..."
				}else{
					GameObject.Find("placa/enviarPontuacao/MSG_RANK").SetActive(true);
					
					// Example: 7 hits show and submit 105 points.
					GameObject.Find("placa/enviarPontuacao/MSG_RANK").GetComponent<TextMesh>().text = "Pontuaçao: <b>"+ questoes.respostasAcertadas*15 +"</b>\n[Carregando...]";
					GameObject.Find("placa/Questions").SetActive(false);
					GameObject.Find("placa/enviarPontuacao/Visualizar_Rank").gameObject.SetActive(false);
					
					// The player name is read from the logged-in panel's label, and modalidade
					// goes with the score.
					GameObject.Find("placa/enviarPontuacao").GetComponent<SubmeterRank>().inserirRank( GameObject.Find("placa/LOGIN/logado/label_myName").GetComponent<TextMesh>().text, ""+questoes.respostasAcertadas*15  , questoes.modalidade);
				}
		
	}
	
	
}
