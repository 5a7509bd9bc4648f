/*
 * Draws the main menu in a fixed 400x640 layout scaled to the screen. Language, player count and
 * ball choice are stored straight into PlayerPrefs keys and read back on every GUI pass, so they
 * persist and the highlighted option follows the stored value. The play button starts a short
 * timer that shows a loading image and then loads the game scene. The selection buttons are hidden
 * while that timer runs.
 */
using UnityEngine;

public class MenuPrincipal : MonoBehaviour {
	
	private Vector3 scale;
	private float originalWidth = 400;  // define here the original resolution
	private float originalHeight = 640; // you used to create the GUI contents 

	public Texture2D fondoEnEs;
	public Texture2D fondoEnEn;
	public Texture2D fondoCargando;

	public Texture2D jugadores1;
	public Texture2D jugadores2;
	public Texture2D bola1;
	public Texture2D bola2;
	public Texture2D bola3;
	public Texture2D bola4;
	public GUIStyle estiloEnBlanco;

	/// <summary>
	/// Zero means not loading; any positive value means the loading screen is showing and counts
	/// elapsed seconds.
	/// </summary>
	private float tiempoCargando;

	void Start ()
	{
		// Time.timeScale persists across scene loads, so resetting it keeps Time.deltaTime, and
		// with it the loading timer, advancing here.
		Time.timeScale = 1;
	}

	void OnGUI()
	{
		//Calculate the ratio between your original resolution 
		//and the device current resolution
		scale.x = Screen.width/originalWidth;
		// Example: on a 800x1280 screen the scale is 2 by 2, so the play button at (90, 375) is
		// drawn at (180, 750).
		scale.y = Screen.height/originalHeight;
		scale.z = 1;
		
		//Save the current GUI.matrix so it can be restored at the end
		var svMat = GUI.matrix; 
		//Apply the scale to your current GUI.matrix that moves, 
		//rotate, and scales them  
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);

		// GetInt returns 0 for a missing key, so Spanish is the default; any value other than 0 or
		// 1 draws no background.
		if(PlayerPrefs.GetInt("IdiomaEscogido") == 0)
		{
			//En Español
			GUI.DrawTexture (new Rect(0, 0, originalWidth, originalHeight), fondoEnEs);
		}
		else if(PlayerPrefs.GetInt("IdiomaEscogido") == 1)
		{
			//En English
			GUI.DrawTexture (new Rect(0, 0, originalWidth, originalHeight), fondoEnEn);
		}

		//Botones de acceso
		if(GUI.Button(new Rect(90, 375, 230, 50), "", estiloEnBlanco))
		{
			// Starting at 0.1 rather than 0 makes the loading checks below true from this same
			// pass.
			tiempoCargando = 0.1f;
		}

		//Botón para acceder a la tienda
		if(GUI.Button(new Rect(120, 450, 180, 35), "", estiloEnBlanco))
		{
			// Opens an external store page in the system browser.
			Application.OpenURL("https://play.google.com/store/apps/developer?id=SollaVan");
		}

		if(GUI.Button(new Rect(305, 495, 35, 40), "", estiloEnBlanco))
		{
			PlayerPrefs.SetInt("IdiomaEscogido", 0);
		}
		if(GUI.Button(new Rect(350, 495, 35, 40), "", estiloEnBlanco))
		{
			PlayerPrefs.SetInt("IdiomaEscogido", 1);
		}


		//Mostrar la pantalla de carga
		if(tiempoCargando > 0)
		{
			//Fondo detiempo de carga
			GUI.DrawTexture (new Rect(0, 0, originalWidth, originalHeight), fondoCargando);
			tiempoCargando = tiempoCargando + 1 * Time.deltaTime;
		}

		// OnGUI can run several times per frame and each call adds deltaTime, so the 0.1 second
		// wait can pass in fewer frames than expected.
		if(tiempoCargando > 0.2f)
		{
			Application.LoadLevel("JuegoBolos");
		}

		// Exact comparison with zero holds because the timer is either untouched at 0 or starts at
		// 0.1 and only grows.
		if(tiempoCargando == 0)
		{

			//Mostrar si hay 1 o 2 jugadores
		if(PlayerPrefs.GetInt("numeroJugadores") == 0)
		{
			// The stored choice is drawn as a plain image and the other option as a button; 0
			// pairs with jugadores1 and 1 with jugadores2.
			GUI.DrawTexture(new Rect(100, 270, 100, 100), jugadores1);

			if(GUI.Button(new Rect(220, 280, 80, 80), jugadores2, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroJugadores", 1);
			}
		}
		else if(PlayerPrefs.GetInt("numeroJugadores") == 1)
		{
			if(GUI.Button(new Rect(110, 280, 80, 80), jugadores1, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroJugadores", 0);
			}
			
			GUI.DrawTexture(new Rect(210, 270, 100, 100), jugadores2);
		}

			//Mostrar bola escogida
		if(PlayerPrefs.GetInt("numeroBola") == 0)
		{
			// The selected ball is drawn larger (80 instead of 70) and 5 higher; every ball stays
			// clickable, and the else-if chain lets one press register per pass.
			if(GUI.Button(new Rect(55, 165, 80, 80), bola1, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 0);
			}
			else if(GUI.Button(new Rect(130, 170, 70, 70), bola2, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 1);
			}
			else if(GUI.Button(new Rect(200, 170, 70, 70), bola3, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 2);
			}
			else if(GUI.Button(new Rect(270, 170, 70, 70), bola4, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 3);
			}
		}
		else if(PlayerPrefs.GetInt("numeroBola") == 1)
		{
			if(GUI.Button(new Rect(60, 170, 70, 70), bola1, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 0);
			}
			else if(GUI.Button(new Rect(125, 165, 80, 80), bola2, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 1);
			}
			else if(GUI.Button(new Rect(200, 170, 70, 70), bola3, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 2);
			}
			else if(GUI.Button(new Rect(270, 170, 70, 70), bola4, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 3);
			}
		}
		else if(PlayerPrefs.GetInt("numeroBola") == 2)
		{
			if(GUI.Button(new Rect(60, 170, 70, 70), bola1, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 0);
			}
			else if(GUI.Button(new Rect(130, 170, 70, 70), bola2, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 1);
			}
			else if(GUI.Button(new Rect(195, 165, 80, 80), bola3, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 2);
			}
			else if(GUI.Button(new Rect(270, 170, 70, 70), bola4, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 3);
			}
		}
		else if(PlayerPrefs.GetInt("numeroBola") == 3)
		{
			if(GUI.Button(new Rect(60, 170, 70, 70), bola1, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 0);
			}
			else if(GUI.Button(new Rect(130, 170, 70, 70), bola2, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 1);
			}
			else if(GUI.Button(new Rect(200, 170, 70, 70), bola3, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 2);
			}
			else if(GUI.Button(new Rect(265, 165, 80, 80), bola4, estiloEnBlanco))
			{
				audio.Play();
				PlayerPrefs.SetInt("numeroBola", 3);
			}
		}
		}

		// Restoring the saved matrix keeps this scaling from leaking into other OnGUI drawing.
		GUI.matrix = svMat; // Restore the GUI.matrix to keep the GUI unaffected 
	}


}
