using UnityEngine;

/// <summary>
/// Draws the in-game scoreboard for the current player, the strike and spare banners, the
/// player-change notice and the end screen. All rects are in a 400x640 reference layout scaled to
/// the real screen.
/// </summary>
public class InterfazPantalla : MonoBehaviour {

	private Vector3 scale;
	private float originalWidth = 400;  // define here the original resolution
	private float originalHeight = 640; // you used to create the GUI contents 

	public Texture2D imagenMarcador;

	public Texture2D marcadorStrike;
	public Texture2D marcadorSpare;
	/// <summary>
	/// Banner timer in seconds. At 0 the strike banner stays hidden. Any value from 0.1 up to 4
	/// shows it and keeps counting, so starting at 0.1 shows it for about 3.9 s. It then rests at 4
	/// until set again.
	/// </summary>
	public float tiempoStrike;
	/// <summary>
	/// Same timing rule as tiempoStrike, for the spare banner.
	/// </summary>
	public float tiempoSpare;

	public GUIStyle estiloPuntuaciones;
	public GUIStyle estiloPuntuacionesGrande;
	public GUIStyle estiloPuntuacionesPequenio;
	public GUIStyle estiloJugadoresCentrales;
	/// <summary>
	/// Cumulative totals per frame for the current player, rebuilt on every OnGUI call.
	/// </summary>
	public int[] puntosPorTurno = new int[10];

	private GameObject arbitroControlObjeto;
	private ArbitroControl arbitroControl;
	private int jugadorGuardado;
	public float tiempoJugadorCentral;

	public Texture2D fondoEnEs;
	public Texture2D fondoEnEn;

	public Texture2D texturaEstrella;
	public GUIStyle estiloEnBlanco;
	public GUIStyle estiloLetras;

	void Start () {
	
		// Keeps the device screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		arbitroControlObjeto = GameObject.Find("ArbitroControl");
		// Requires a scene object named ArbitroControl with this component; if there is none, Find
		// returns null and this line throws.
		arbitroControl = arbitroControlObjeto.GetComponent<ArbitroControl>();

	}

	void OnGUI(){

		//Calculate the ratio between your original resolution 
		//and the device current resolution
		scale.x = Screen.width/originalWidth;
		// Float division, e.g. an 800x1280 screen gives scale (2, 2), so each reference unit
		// covers two pixels.
		scale.y = Screen.height/originalHeight;
		scale.z = 1;
		
		//Save the current GUI.matrix so it can be restored at the end
		var svMat = GUI.matrix; 
		//Apply the scale to your current GUI.matrix that moves, 
		//rotate, and scales them  
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);

		//Poner el marcador en la pantalla
		if(tiempoStrike >= 0.1f && tiempoStrike < 4)
		{
			GUI.DrawTexture (new Rect(0, 280, originalWidth, 150), marcadorStrike);
			tiempoStrike = tiempoStrike + 1 * Time.deltaTime;
		}

		if(tiempoSpare >= 0.1f && tiempoSpare < 4)
		{
			GUI.DrawTexture (new Rect(0, 280, originalWidth, 150), marcadorSpare);
			tiempoSpare = tiempoSpare + 1 * Time.deltaTime;
		}

		if(arbitroControl.gameOver == false)
		{

			//Poner el marcador en la pantalla
			GUI.DrawTexture (new Rect(0, 0, originalWidth, 180), imagenMarcador);

			//Calculo de turnos
			for(int i = 0; i < puntosPorTurno.Length; i++)
			{
				// Frames 0-7 can look two frames ahead for a double-strike bonus; for frame 8,
				// only frame 9 follows.
				if(i < 8) //Turnocero a turno 7 = 0-7
				{
					//Strike
					if(arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] == 10)
					{
						//Next Strike
						if(arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 1, 0] == 10)
						{
							// With two strikes in a row, the bonus takes the first ball two frames
							// ahead, e.g. 10 + 10 + 7 = 27.
							puntosPorTurno[i] = arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 0, 0] 
								+ arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 1, 0]
								+ arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 2, 0];
						}
						else //Next no Strike 
						{
							// A strike followed by 3 and 4 gives 10 + 3 + 4 = 17.
							puntosPorTurno[i] = arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 0, 0] 
								+ arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 1, 0]
									+ arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 1, 1];
						}
					}
						//Spare
						else if(arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] + arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 1] == 10)
					{
						// The spare bonus is the next first ball, e.g. 6 + 4 + 5 = 15.
						puntosPorTurno[i] = arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 0, 0] 
							+ arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 0, 1]
								+ arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 1, 0];
					}
						//Otros casos
						else
					{
						puntosPorTurno[i] = arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 0, 0] + arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 0, 1];
					}
				}
					//Turno 8
					else if( i == 8)
				{
					//Strike
					if(arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] == 10)
					{
						//Next Strike
						if(arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 1, 0] == 10)
						{
							// Frame 9 holds up to three balls, so after a strike in frame 9 its
							// own second ball is the second bonus ball.
							puntosPorTurno[i] = arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 0, 0] 
								+ arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 1, 0]
								+ arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 1, 1];
						}
						else //Next no Strike 
						{
							puntosPorTurno[i] = arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 0, 0] 
								+ arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 1, 0]
									+ arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 1, 1];
						}
					}
						//Spare
						else if(arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] + arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 1] == 10)
					{
						puntosPorTurno[i] = arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 0, 0] 
							+ arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 0, 1]
								+ arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 1, 0];
					}
						//Otros casos
						else
					{
						puntosPorTurno[i] = arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 0, 0] + arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 0, 1];
					}
				}
					//Turno 9
					else
			{
				// The last frame scores just its three balls, with no bonus from later frames.
				puntosPorTurno[i] = arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 0, 0] + arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 0, 1] + arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i + 0, 2];
			}
			
			//Operar con los turnos anteriores
			if(i != 0)
			{
				// The loop runs in ascending order, so the previous entry is already a running
				// total, e.g. 17 then 9 gives 26.
				puntosPorTurno[i] = puntosPorTurno[i] + puntosPorTurno[i - 1];
			}
			
		}

		//Dibujar los turnos jugados en pantalla		
			float coordenadaX = 20;
			float coordenadaY = 64;
		// Frames 0-5 go on the upper row and 6-9 on the lower one, 63 units apart.
		for(int i = 0; i < 10; i++)
		{
			//Poner los otros en la simetría siguiente
			if(i >= 6)
			{
				coordenadaY = 138;
			}
			//Volver al principio de la fila
			if(i == 6)
			{
				coordenadaX = 20;
			}
			//Mostrar solo la informacion del jugador que esta jugando
			if(arbitroControl.turnoGeneral[arbitroControl.numeroJugador] >= i)
			{
				// Only frames up to the current one are drawn, so the totals of later frames stay
				// hidden.
				GUI.Label(new Rect(coordenadaX, coordenadaY, 40, 30), "" + puntosPorTurno[i], estiloPuntuacionesPequenio);
				
				//Mover el proximo punto
				coordenadaX = coordenadaX + 63;
			}
			
			
		}

		//Dibujar los bolos derribados en pantalla del jugador actual
		float coordenadaTiradaX = 29 + 2;
		
		//Bolos derribados por turno en la primera fila
		for(int i = 0; i < 6; i++)
		{
			//Se utiliza para que no salgan derribados bolos de un turno que no toca
			if(arbitroControl.turnoGeneral[arbitroControl.numeroJugador] >= i)
			{
				// Each ball box is 18 wide, and each frame adds a further gap of 27.
				for(int s = 0; s < 2; s++)
				{
					//Es el turno que se esta tirando colocar los bolos, para que no aparezcan 
					//los derribados de los proximos turnos
					if(arbitroControl.turnoActual > s || i < arbitroControl.turnoGeneral[arbitroControl.numeroJugador])
					{
						if(arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] == 10 && s == 0)
						{
							// A strike shows X in the first box and leaves the second blank.
							GUI.Label(new Rect(coordenadaTiradaX, 35, 20, 20), "X", estiloPuntuaciones);
						}
						else if(arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] == 10 && s == 1)
						{
							GUI.Label(new Rect(coordenadaTiradaX, 35, 20, 20), "" + "", estiloPuntuaciones);
						}
						else if(arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] + arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 1] >= 10 && arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] < 10 && s == 1)
						{
							GUI.Label(new Rect(coordenadaTiradaX, 35, 20, 20), "/", estiloPuntuaciones);
						}
						else
						{
							GUI.Label(new Rect(coordenadaTiradaX, 35, 20, 20), "" + arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, s], estiloPuntuaciones);
						}
						coordenadaTiradaX = coordenadaTiradaX + 18;
					}
				}
			}
			coordenadaTiradaX = coordenadaTiradaX + 27;
		}

		//Bolos derribados por turno en la segunda fila
		coordenadaTiradaX = 29 + 2;
		for(int i = 6; i < 10; i++)
		{
			if(arbitroControl.turnoGeneral[arbitroControl.numeroJugador] >= i)
			{
				//Turnos de dos tiros
				if(i != 9)
				{
					for(int s = 0; s < 2; s++)
					{
						if(arbitroControl.turnoActual > s || i < arbitroControl.turnoGeneral[arbitroControl.numeroJugador])
						{
							if(arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] == 10 && s == 0)
							{
								GUI.Label(new Rect(coordenadaTiradaX, 110, 20, 20), "X", estiloPuntuaciones);
							}
							else if(arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] == 10 && s == 1)
							{
								GUI.Label(new Rect(coordenadaTiradaX, 110, 20, 20), "", estiloPuntuaciones);
							}
							else if(arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] + arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 1] >= 10 && arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] < 10 && s == 1)
							{
								GUI.Label(new Rect(coordenadaTiradaX, 110, 20, 20), "/", estiloPuntuaciones);
							}
							else
							{
								GUI.Label(new Rect(coordenadaTiradaX, 110, 20, 20), "" + arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, s], estiloPuntuaciones);
							}
							coordenadaTiradaX = coordenadaTiradaX + 18;
						}
					}
				}
				//Ultimo turno con tres tiros
				else
				{
					// Steps back one box so that the three boxes of the last frame fit the width a
					// two-ball frame takes with its gap.
					coordenadaTiradaX = coordenadaTiradaX - 18;
					for(int s = 0; s < 3; s++)
					{
						if(arbitroControl.turnoActual > s || i < arbitroControl.turnoGeneral[arbitroControl.numeroJugador])
						{
							// In the last frame a box shows X for a first ball of 10, a second 10
							// after a first 10, or a third ball of 10.
							if((arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] == 10 && s == 0)
								|| (arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] == 10 && arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 1] == 10 && s == 1)
								|| (arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 2] == 10 && s == 2))
							{
								GUI.Label(new Rect(coordenadaTiradaX, 110, 20, 20), "X", estiloPuntuaciones);
							}
							else if((arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] + arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 1] >= 10 && arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 0] < 10 && s == 1)
								|| (arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 1] + arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 2] >= 10 && arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, 1] < 10 && s == 2))
							{
								// A spare mark goes on box 2 when balls 1 and 2 reach 10, or on
								// box 3 when balls 2 and 3 do.
								GUI.Label(new Rect(coordenadaTiradaX, 110, 20, 20), "/", estiloPuntuaciones);
							}
							else
							{
								GUI.Label(new Rect(coordenadaTiradaX, 110, 20, 20), "" + arbitroControl.puntuacionBolos[arbitroControl.numeroJugador, i, s], estiloPuntuaciones);
							}
							coordenadaTiradaX = coordenadaTiradaX + 18;
						}
					}
				}
			}
			coordenadaTiradaX = coordenadaTiradaX + 27;
		}

		//Guardar y mostrar la puntuacion del jugador actual
		arbitroControl.puntuacionGlobal[arbitroControl.numeroJugador] = puntosPorTurno[arbitroControl.turnoGeneral[arbitroControl.numeroJugador]];
		// The value just stored is the running total at the current frame, shown as e.g. "J1: 87";
		// the end screen reads these stored totals.
		GUI.Label(new Rect(275, 115, 100, 100), "J" + (arbitroControl.numeroJugador + 1) + ": " + arbitroControl.puntuacionGlobal[arbitroControl.numeroJugador], estiloPuntuacionesGrande);


		//Final del juego
		}
		else
		{

			// Language 0 is Spanish and 1 is English; GetInt yields 0 when the key was never set.
			if(PlayerPrefs.GetInt("IdiomaEscogido") == 0)
			{
				GUI.DrawTexture (new Rect(0, 0, originalWidth, originalHeight), fondoEnEs);
			}
			else if(PlayerPrefs.GetInt("IdiomaEscogido") == 1)
			{
				GUI.DrawTexture (new Rect(0, 0, originalWidth, originalHeight), fondoEnEn);
			}

			//Textos de las puntuaciones finales
			string jGlobal1;
			string jGlobal2;

				// These labels stay in Spanish whichever language is chosen.
				jGlobal1 = "Jugador 1: ";
				jGlobal2 = "Jugador 2: ";

			//Dibujar puntuaciones del juego
			GUI.Label(new Rect(130, 250, 300, 40), jGlobal1 + arbitroControl.puntuacionGlobal[0], estiloLetras);
			// numeroJugadores stores the player count minus one, so 1 means two players.
			if(PlayerPrefs.GetInt("numeroJugadores") == 1)
			{
				GUI.Label(new Rect(130, 280, 300, 40), jGlobal2 + arbitroControl.puntuacionGlobal[1], estiloLetras);
			}

			//Dibujar la estrella en el ganador
			if(PlayerPrefs.GetInt("numeroJugadores") == 0  || 
    		   arbitroControl.puntuacionGlobal[0] >=  arbitroControl.puntuacionGlobal[1])
				{
					// With one player the star always goes on the first row; a tie also goes to
					// player 1.
					GUI.DrawTexture(new Rect(100, 250, 25, 25), texturaEstrella);
				}
				else
				{
					GUI.DrawTexture(new Rect(100, 280, 25, 25), texturaEstrella);
				}

			//Botones del menu final
			if(GUI.Button(new Rect(50, 470, 140, 40), "", estiloEnBlanco))
			{
				Application.LoadLevel("menuPrincipal");
			}
			else if(GUI.Button(new Rect(200, 470, 150, 40), "", estiloEnBlanco))
			{
				// Reloads the current scene to play again.
				Application.LoadLevel(Application.loadedLevel);
			}

		}




		//Poner el jugador actual pasados unos segundos
		if(jugadorGuardado != arbitroControl.numeroJugador && tiempoJugadorCentral == 0)
		{
			// Starts the notice timer only when the player has changed and no notice is running.
			tiempoJugadorCentral = 0.1f;
		}
		//Esperar antes de mostrar el jugador
		if(tiempoJugadorCentral > 0 && tiempoJugadorCentral <= 2)
		{
			// For the first 2 s, waits without showing anything.
			tiempoJugadorCentral = tiempoJugadorCentral + 1 * Time.deltaTime;
		}
		// The notice stays up from 2 s to 7 s, about 5 s.
		if(tiempoJugadorCentral > 2 && tiempoJugadorCentral < 7)
		{
			
			//MOstrar el jugador guardado porque ya ha pasado el tiempo de intervalo
			int numero = jugadorGuardado + 1;
			// Names the opposite of the saved player; with two players, that is the one now
			// throwing. A saved 0 shows "Jugador 2".
			if(numero == 1)
			{
				numero = 2;
			}
			else if(numero == 2)
			{
				numero = 1;
			}
			GUI.Label(new Rect(85, 460, 400, 120), "Jugador " + (numero), estiloJugadoresCentrales);
				
				tiempoJugadorCentral = tiempoJugadorCentral + 1 * Time.deltaTime;
		}
		//Terminar de mostrar el jugador
		if(tiempoJugadorCentral >= 7)
		{
			// Saving the new player only at this point makes the notice run once per change.
			jugadorGuardado = arbitroControl.numeroJugador;
			tiempoJugadorCentral = 0;
		}



		GUI.matrix = svMat; // Restore the GUI.matrix to keep the GUI unaffected 
	}
	
}
