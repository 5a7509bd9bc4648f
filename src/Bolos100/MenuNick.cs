using UnityEngine;

/// <summary>
/// Nickname entry screen; it moves on to the main menu only once a nick has been typed.
/// </summary>
public class MenuNick : MonoBehaviour {

	private Vector3 scale;
	private float originalWidth = 400;  // define here the original resolution
	private float originalHeight = 640; // you used to create the GUI contents 

	public Texture2D fondoPrincipal;
	public GUIStyle estiloEnBlanco;
	
	public GUIStyle estiloPuntos;
	public string nickJugador;
	
	void OnGUI()
	{
		//Calculate the ratio between your original resolution 
		//and the device current resolution
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;
		
		//Save the current GUI.matrix so it can be restored at the end
		var svMat = GUI.matrix; 
		//Apply the scale to your current GUI.matrix that moves, 
		//rotate, and scales them  
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);

		//Fondo de pantalla
		GUI.DrawTexture (new Rect(0, 0, originalWidth, originalHeight), fondoPrincipal);

		// TextField returns the edited text every frame, so it must be assigned back. Input is
		// capped at 25 characters.
		nickJugador = GUI.TextField(new Rect(91, 320, 210, 40), nickJugador, 25, estiloPuntos);

		//Botones de acceso
		if(GUI.Button(new Rect(134, 380, 130, 43), "", estiloEnBlanco) && nickJugador != string.Empty)
		{
			// The nick persists under the NickJugador key.
			PlayerPrefs.SetString("NickJugador", nickJugador);
			Application.LoadLevel("MenuPrincipal");
		}



		GUI.matrix = svMat; // Restore the GUI.matrix to keep the GUI unaffected 
	}

}
