/*
 * Referees a bowling game for one or two players. It snapshots the pins' starting transforms and
 * spawns a ball named "Bola" whenever none exists. When ContarBolos is called after a throw, it
 * counts the pins that moved out of place and adds them, plus strike and spare bonuses, to the
 * current player's total. It then advances the ball, frame and player, and re-racks the pins when
 * a new turn needs them. Scores and turn counters are public fields that PuntuacionBolos reads and
 * rewrites on each throw, and GameOver freezes time when the last player finishes.
 */
using UnityEngine;

public class ArbitroControl : MonoBehaviour {
	
	public GameObject objetoBola;
	
	/// <summary>
	/// Pins found out of place by the current ball; PuntuacionBolos adds it to the score and then
	/// resets it to 0.
	/// </summary>
	public int bolosDerribados = 0;
	public int turnoActual = 0; //Este El turno actual maximo es 2, esto es porque 
								//pueden tirar 3 veces durante la ultima ronda.
	
	public bool gameOver = false;
	
	/// <summary>
	/// Index of the player whose ball is next: 0, or 1 only when two players are active.
	/// </summary>
	public int numeroJugador = 0;

	/// <summary>
	/// Pins knocked down per ball, indexed by player, frame and ball within the frame; frames 0 to
	/// 9 and balls 0 to 2 are written, and bonus checks read the previous frame's entries.
	/// </summary>
	public int[,,] puntuacionBolos = new int[2, 11, 4];
	
	/// <summary>
	/// Frame index of each player; 9 is the last frame, where up to three balls are allowed.
	/// </summary>
	public int[] turnoGeneral = new int[2];
	
	/// <summary>
	/// Frame at which the pins were last re-racked for each player, read only in single-player
	/// mode.
	/// </summary>
	private int[] turnoGuardado = new int[2];
	
	public GameObject[] bolos = new GameObject[10];
	
	/// <summary>
	/// Filled in Start by PosicionBolos; ContarBolos measures each pin's displacement against these
	/// positions.
	/// </summary>
	public Vector3[] posicionBolos = new Vector3[10];
	
	public Quaternion[] rotacionBolos = new Quaternion[10];
	
	/// <summary>
	/// Player the pins were last racked for; when numeroJugador differs from it after a throw, the
	/// pins are re-racked.
	/// </summary>
	public int jugadorGuardado;
	
	private GameObject interfazPantallaObjeto;
	
	private InterfazPantalla interfazPantalla;
	
	/// <summary>
	/// Running total per player, bonuses included.
	/// </summary>
	public int[] puntuacionGlobal = new int[2];
	
	/// <summary>
	/// Prefabs spawned by ColocarBolos at their own stored transforms; element i becomes bolos[i].
	/// </summary>
	public GameObject[] boloPrefabriado = new GameObject[10];
	
	//For Settings
	private bool dosJugadoresActivo = true;


	void Start () 
	{
		// A stored value of 0 means one player and 1 means two; any other value leaves two-player
		// mode on.
		if(PlayerPrefs.GetInt("numeroJugadores") == 0)
		{
			dosJugadoresActivo = false;
		}
		else if(PlayerPrefs.GetInt("numeroJugadores") == 1)
		{
			dosJugadoresActivo = true;
		}
		
		interfazPantallaObjeto = GameObject.Find("InterfazPantalla");
		
		interfazPantalla = interfazPantallaObjeto.GetComponent<InterfazPantalla>();
		
		// The snapshot must exist before the first ContarBolos call, since every pin check
		// compares against it.
		PosicionBolos();

		// Restores normal time in case GameOver had set the scale to 0.
		Time.timeScale = 1;
	}
	
	
	void Update () 
	{
		// Looks the ball up by name every frame, so once the thrown ball is destroyed at the end
		// of the lane, the next frame spawns a new one.
		if(!GameObject.Find("Bola"))
		{
			ReiniciarJuego();
		}
	}
	
	public void ReiniciarJuego()
	{
		GameObject bola = (GameObject)Instantiate(objetoBola, new Vector3(0.1347511f,-6.339464f, -16.10119f), Quaternion.Euler(0,0,0));
		// The name must match the lookup in Update, or a new ball would be spawned every frame.
		bola.name = "Bola";
	}
	
	public void PosicionBolos()
	{
		for(int i = 0; i < posicionBolos.Length; i++)
		{
			posicionBolos[i] = bolos[i].transform.position;
			rotacionBolos[i] = bolos[i].transform.rotation;
		}
	}
	
	public void ContarBolos()
	{
		for(int i = 0; i < posicionBolos.Length; i++)
		{
			// A pin counts as down when any axis differs from its snapshot by more than this;
			// saved x 0 and current x 0.2 gives 0.2 - 0.155 = 0.045 > 0, so it is counted.
			float tolerancia = 0.155f;
			
			// Pins destroyed by an earlier ball of the same rack test false and are skipped, so
			// each pin is counted once per rack.
			if(bolos[i])
			{
				if((posicionBolos[i].x < bolos[i].transform.position.x - tolerancia || posicionBolos[i].x > bolos[i].transform.position.x + tolerancia)
					|| posicionBolos[i].y < bolos[i].transform.position.y - tolerancia || posicionBolos[i].y > bolos[i].transform.position.y + tolerancia
					|| posicionBolos[i].z < bolos[i].transform.position.z - tolerancia || posicionBolos[i].z > bolos[i].transform.position.z + tolerancia)
				{
					// The one-second delay leaves the fallen pin visible briefly, while the
					// standing pins stay for the next ball of the frame.
					Destroy(bolos[i], 1);
					bolosDerribados++;
					
					Debug.Log("Eliminado.     Bolo numero "+(i+1)+" fuera de posicion. BoloPos("+ bolos[i].transform.position + ") - Posguardada (" + posicionBolos[i]); 
				}
				else
				{
					Debug.Log("No Eliminado.  Bolo numero "+(i+1)+" fuera de posicion. BoloPos("+ bolos[i].transform.position + ") - Posguardada (" + posicionBolos[i]);
				}
				
				Debug.Log("Bolos Derribados: "+bolosDerribados);
			}
		}
		
		PuntuacionBolos();
	}
	
	public void PuntuacionBolos()
	{
		puntuacionGlobal[numeroJugador] += bolosDerribados;
		
		// Frame 1 bonus: a strike in frame 0 doubles every ball of this frame, while a spare
		// doubles only the first ball. A strike followed by 7 and 3 gives 10 + 7 + 7 + 3 + 3 = 30.
		if(turnoGeneral[numeroJugador] == 1)
		{
			if(puntuacionBolos[numeroJugador,  turnoGeneral[numeroJugador]-1, 0] == 10) // Duplicar puntuacion del strike anterior 
			{
 				puntuacionGlobal[numeroJugador] += bolosDerribados;
			}
			else if(puntuacionBolos[numeroJugador,  turnoGeneral[numeroJugador]-1, 0] + puntuacionBolos[numeroJugador,  turnoGeneral[numeroJugador]-1, 1] >= 10 && turnoActual == 0) // Duplicar puntuacion del spare
			{
				puntuacionGlobal[numeroJugador] += bolosDerribados;
			}
		}
		// Same bonus rule for frames 2 to 9, applied on the first two balls only.
		if(turnoGeneral[numeroJugador] >= 2 && turnoGeneral[numeroJugador] < 10 && turnoActual < 2)
		{
			if(puntuacionBolos[numeroJugador,  turnoGeneral[numeroJugador]-1, 0] == 10) // Duplicar puntuacion del strike anterior 
			{
 				puntuacionGlobal[numeroJugador] += bolosDerribados;
			}
			else if(puntuacionBolos[numeroJugador,  turnoGeneral[numeroJugador]-1, 0] == 10 && puntuacionBolos[numeroJugador,  turnoGeneral[numeroJugador]-2, 0] == 10) //Triplicar puntuacion del strike ante anterior
			{
 				puntuacionGlobal[numeroJugador] += bolosDerribados;
				
				if(turnoActual == 0)
				{
					puntuacionGlobal[numeroJugador] += puntuacionBolos[numeroJugador,  turnoGeneral[numeroJugador]-1, 0];
				}
			}
			else if(puntuacionBolos[numeroJugador,  turnoGeneral[numeroJugador]-1, 0] + puntuacionBolos[numeroJugador,  turnoGeneral[numeroJugador]-1, 1] >= 10 && turnoActual == 0) // Duplicar puntuacion del spare anterior 
			{
				puntuacionGlobal[numeroJugador] += bolosDerribados;
			}
		}
		
		// A strike records 10, plays this object's AudioSource and sets tiempoStrike on the
		// interface.
		if(bolosDerribados == 10) //Cambios de jugador y de turno por strike
		{
			puntuacionBolos[numeroJugador, turnoGeneral[numeroJugador], turnoActual] = bolosDerribados;
			
			GetComponent<AudioSource>().Play();
			
			interfazPantalla.tiempoStrike = 0.1f;

			// Outside the last frame a strike ends the frame at once. In two-player mode player 0
			// advances a frame and hands over to player 1, whose finish advances their own frame
			// and returns play to player 0; with one player, player 0 simply moves to the next
			// frame.
			if(turnoGeneral[numeroJugador] != 9)
			{	
				turnoActual = 0;
				if(!dosJugadoresActivo || (dosJugadoresActivo && numeroJugador == 1))
				{
					numeroJugador = 0;
					if(dosJugadoresActivo)
					{
						turnoGeneral[1] += 1;
					}
					else
					{
						turnoGeneral[0] += 1;
					}
				}
				else
				{
					numeroJugador = 1;
					turnoGeneral[0] += 1;
				}
			}
			else if(turnoGeneral[numeroJugador] >= 9)
			{
				// In the last frame a strike moves on to the next ball until the third ball. After
				// that the game ends, or play passes to player 1 when player 0 of two has just
				// finished.
				if(turnoActual != 2)
				{
					turnoActual++;
				}
				else
				{
					turnoActual = 0;
					if(!dosJugadoresActivo || (dosJugadoresActivo && numeroJugador == 1)) //Si estamos en la ultima ronda y hay segunda jugador gameOver
					{
						GameOver();
					}
					else  //Si no hay 2 jugadores el Game over se hara cuando acabe el segundo jugador
					{
						numeroJugador = 1;
					}
				}	
			}
		}
		else if(bolosDerribados < 10) // Cuando no hay strike podemos contar spares
		{
			puntuacionBolos[numeroJugador, turnoGeneral[numeroJugador], turnoActual] = bolosDerribados;
			
			// Shows the spare cue when the frame's first two balls total at least 10; the last
			// frame is left out.
			if(turnoGeneral[numeroJugador] != 9 && puntuacionBolos[numeroJugador, turnoGeneral[numeroJugador], 0] + puntuacionBolos[numeroJugador, turnoGeneral[numeroJugador], 1] >= 10)
			{
				interfazPantalla.tiempoSpare = 0.1f;
			}
			
			if(turnoGeneral[numeroJugador] != 9)
			{	
				// After the second ball the turn hands over exactly as after a strike; after the
				// first ball it moves on to the second.
				if(turnoActual == 1)
				{
					if(!dosJugadoresActivo || (dosJugadoresActivo && numeroJugador == 1))
					{
						if(dosJugadoresActivo)
						{
							turnoGeneral[1] += 1;
						}
						else
						{
							turnoGeneral[0] += 1;
						}
						
						numeroJugador = 0;
					}
					else
					{
						turnoGeneral[0]++;
						numeroJugador = 1;
					}
					
					turnoActual = 0;
				}
				else if(turnoActual == 0)
				{
					turnoActual ++;
				}
			}
			else if(turnoGeneral[numeroJugador] >= 9)
			{
				// Last frame: the first ball always leads to a second, and a second ball that
				// completes 10 earns a third. An open second ball or any third ball ends this
				// player's game and bumps the frame index to 10.
				if(turnoActual == 0)
				{
					turnoActual++;
				}
				else if(turnoActual == 1 && puntuacionBolos[numeroJugador, turnoGeneral[numeroJugador], 0] + puntuacionBolos[numeroJugador, turnoGeneral[numeroJugador], 1] >= 10)
				{
					turnoActual++;
				}
				else
				{
					turnoActual ++;
					if(!dosJugadoresActivo || (dosJugadoresActivo && numeroJugador == 1))
					{
						turnoGeneral[numeroJugador] ++;
						GameOver();
						turnoActual = 0;
					}
					else
					{
						turnoGeneral[numeroJugador] ++;
						numeroJugador = 1;
						turnoActual = 0;
					}
				}	
			}
		}
		
		bolosDerribados = 0;
		
		// Pins are re-racked when the player changes, when a single player starts a new frame, or
		// at the last-frame points below; otherwise the standing pins stay for the next ball. A
		// lone player moving from frame 3 to 4 finds 4 above the saved 3, so the rack is renewed
		// and 4 is saved.
		if(jugadorGuardado != numeroJugador)
		{
			jugadorGuardado = numeroJugador;	

 			ColocarBolos(); 
			
			print ("Bolos Colocados 2");
		}
		else if(turnoGeneral[numeroJugador] != 9 && turnoGeneral[numeroJugador] > turnoGuardado[numeroJugador])
		{
			
			if(!dosJugadoresActivo)
			{
				ColocarBolos();
				
				turnoGuardado[numeroJugador] = turnoGeneral[numeroJugador];
				print ("Bolos Colocados 1");
			}
		}
		else if(turnoGeneral[numeroJugador] == 9)
		{
			// A fresh rack is placed when the ball index is back at 0, or before a bonus ball that
			// follows a strike or a spare.
			if(turnoActual == 0){
				ColocarBolos();			
			}
			else if(puntuacionBolos[numeroJugador, 9, 0] >= 10 && turnoActual == 1)
			{
				ColocarBolos();
				print ("Bolos Colocados 4 jugador" + numeroJugador + " turno " + turnoActual);
			}	
			else if(puntuacionBolos[numeroJugador, 9, 1] >= 10 && turnoActual == 2)
			{
				ColocarBolos();
				print ("Bolos Colocados 5 jugador" + numeroJugador + " turno " + turnoActual);
			}
			else if(puntuacionBolos[numeroJugador, 9, 0] + puntuacionBolos[numeroJugador, 9, 1] >= 10 && turnoActual == 2 && puntuacionBolos[numeroJugador, 9, 0] < 10)
			{
				ColocarBolos();
				print ("Bolos Colocados 6 jugador" + numeroJugador + " turno " + turnoActual);
			}
			else if(puntuacionBolos[numeroJugador, 9, 1] + puntuacionBolos[numeroJugador, 9, 2] >= 10 && turnoActual == 2 && puntuacionBolos[numeroJugador, 9, 1] < 10)
			{
				ColocarBolos();
				print ("Bolos Colocados 7 jugador" + numeroJugador + " turno " + turnoActual);
			}
		}
	}
	
	private void ColocarBolos()
	{
		// Destroys the remaining pins, then spawns a full rack named bolo1 to bolo10, the names
		// ControladorRebotes checks for its sound.
		for(int i = 0; i < posicionBolos.Length; i++) 
		{
			if(bolos[i])
			{
				Destroy(bolos[i]);
			}
		}
		
		for(int i = 0; i < boloPrefabriado.Length; i++)
		{
			GameObject boloNuevo = (GameObject)GameObject.Instantiate(boloPrefabriado[i]);
			bolos[i] = boloNuevo;
			boloNuevo.name = "bolo"+(i+1);
		}
	}
	
	private void GameOver() 
	{
		// Runs the ChartBoostAndroid init, start, cache and show-interstitial calls before marking
		// the game over.
		ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
		ChartBoostAndroid.onStart();
		ChartBoostAndroid.cacheInterstitial(null);
		ChartBoostAndroid.showInterstitial(null);
		
		gameOver = true;
		
		print("Game Over");
		// A scale of 0 stops physics and every deltaTime-driven timer until Start sets it back to
		// 1.
		Time.timeScale = 0;
	}
}
