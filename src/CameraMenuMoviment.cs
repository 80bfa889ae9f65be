/*
 * Drives a menu camera between eight fixed anchor points chosen by the public static string
 * cameraPos, which this class only reads. Start caches the anchors and a state-list panel, then
 * hides the panel. Each Update eases the camera's position and rotation toward the anchor that
 * matches the current string. It also keeps the panel hidden outside two states and quits on
 * Escape.
 */
using UnityEngine;

public class CameraMenuMoviment : MonoBehaviour
{
    /// <summary>
    /// Starts empty, which matches no branch in Update, so the camera stays where it is until a
    /// recognised state name is assigned.
    /// </summary>
    public static string cameraPos = "";
    
    public static GameObject displayListaEstado;

    /// <summary>
    /// Anchors found by path in Start; all eight must exist and be active at that point, or Find
    /// returns null and reading transform throws.
    /// </summary>
    Transform camPos1;
    Transform camPos2;
    Transform camPos3;
    Transform camPos4;
    Transform camPos5;
    Transform camPos6;
    Transform camPos7;
    Transform camPos8;

    void Start()
    {
        camPos1 = GameObject.Find("placa/cameraPosition/point1").transform;
        camPos2 = GameObject.Find("placa/cameraPosition/point2").transform;
        camPos3 = GameObject.Find("placa/cameraPosition/point3").transform;
        camPos4 = GameObject.Find("placa/cameraPosition/point4").transform;
        camPos5 = GameObject.Find("placa/cameraPosition/point5").transform;
        camPos6 = GameObject.Find("placa/cameraPosition/point6").transform;
        camPos7 = GameObject.Find("placa/cameraPosition/point7").transform;
        camPos8 = GameObject.Find("placa/cameraPosition/point8").transform;

        // Static, so every instance shares one panel reference, and the last Start to run sets it.
        displayListaEstado = GameObject.Find("Canvas/Lista_Estado");
        displayListaEstado.SetActive(false);
    }

    void Update()
    {
		// Scales the per-frame blend so speed is roughly frame-rate independent: at 60 fps
		// deltaTime is about 0.0167, value is 0.5, and a 0.2 rate becomes t = 0.1.
		float value = Time.deltaTime * 30;
        //********* Iniciar ************
        if ((cameraPos == "Aulas") || (cameraPos == "Voltar_Aulas"))
        {
            // Each frame covers a fixed fraction of the remaining gap, so motion slows as it nears
            // the anchor. Lerp clamps t at 1, so below about 6 fps a 0.2 rate snaps straight to
            // the target.
            transform.position = Vector3.Lerp(transform.position, camPos2.transform.position, 0.2f * value);
            transform.rotation = Quaternion.Slerp(transform.rotation, camPos2.transform.rotation, 0.2f * value);
        }
        else if (cameraPos == "Voltar")
        {
            transform.position = Vector3.Lerp(transform.position, camPos1.transform.position, 0.2f * value);
            transform.rotation = Quaternion.Slerp(transform.rotation, camPos1.transform.rotation, 0.2f * value);
        }
        else if (cameraPos == "Voltar_2")
        {
            // Same target as "Voltar" but at half the blend rate, so the return is slower.
            transform.position = Vector3.Lerp(transform.position, camPos1.transform.position, 0.1f * value);
            transform.rotation = Quaternion.Slerp(transform.rotation, camPos1.transform.rotation, 0.1f * value);
        }
        else if (cameraPos == "Voltar_3")
        {
            transform.position = Vector3.Lerp(transform.position, camPos3.transform.position, 0.1f * value);
            transform.rotation = Quaternion.Slerp(transform.rotation, camPos3.transform.rotation, 0.1f * value);
        }
        else if (cameraPos == "Logar-se")
        {
            transform.position = Vector3.Lerp(transform.position, camPos4.transform.position, 0.1f * value);
            transform.rotation = Quaternion.Slerp(transform.rotation, camPos4.transform.rotation, 0.1f * value);
        }
        //********* Iniciar ************

        //********* Aulas ************
        else if (cameraPos == "EscolherProva")
        {
            transform.position = Vector3.Lerp(transform.position, camPos3.transform.position, 0.2f * value);
     		transform.rotation = Quaternion.Slerp(transform.rotation, camPos3.transform.rotation, 0.2f * value);
        }

        else if (cameraPos == "FazerQuestoes")
        {
            transform.position = Vector3.Lerp(transform.position, camPos5.transform.position, 0.2f * value);
            transform.rotation = Quaternion.Slerp(transform.rotation, camPos5.transform.rotation, 0.2f * value);
		}

        else if (cameraPos == "Cancelar")
        {
            transform.position = Vector3.Lerp(transform.position, camPos3.transform.position, 0.2f * value);
            transform.rotation = Quaternion.Slerp(transform.rotation, camPos3.transform.rotation, 0.2f * value);
        }

        //********* Aulas ************

        //********* Cadastro ************

        else if(cameraPos == "Cadastro")
        {
            transform.position = Vector3.Lerp(transform.position, camPos6.transform.position, 0.1f * value);
            transform.rotation = Quaternion.Slerp(transform.rotation, camPos6.transform.rotation, 0.1f * value);
        }

        //********* Cadastro ************

        //******** GuidesPainel ******
        
        else if(cameraPos == "Direção Defensiva")
        {
            transform.position = Vector3.Lerp(transform.position, camPos7.transform.position, 0.1f * value);
            transform.rotation = Quaternion.Slerp(transform.rotation, camPos7.transform.rotation, 0.1f * value);
        }

        else if(cameraPos == "Legislação")
        {
            transform.position = Vector3.Lerp(transform.position, camPos8.transform.position, 0.1f * value);
            transform.rotation = Quaternion.Slerp(transform.rotation, camPos8.transform.rotation, 0.1f * value);
        }

        //******** GuidesPainel ******

        if ((cameraPos != "Cadastro")&&(cameraPos != "Estado_txt"))
        {
            displayListaEstado.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Has no effect when running inside the Unity editor.
            Application.Quit();
        }
    }
}
