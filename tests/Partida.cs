// Plays the game through the host's scenes and commands, as a user would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base for the game tests: the constructor sends console output to a buffer and starts the host,
/// and the helpers drive the host with text commands and inspect the engine's drawings and objects.
/// Console output and engine state are shared by the whole process, which is why the assembly turns
/// off parallel test runs.
/// </summary>
public abstract class Partida
{
	/// <summary>
	/// Gathers everything written to the console, so tests can search for sounds, opened links and
	/// ad-SDK calls such as "ChartBoost: showInterstitial".
	/// </summary>
	protected readonly StringWriter salida = new StringWriter();

	protected Partida()
	{
		// Redirecting before the host starts means anything written during start-up is captured
		// too.
		Console.SetOut(salida);
		Anfitrion.Iniciar();
	}

	protected static ArbitroControl Arbitro
	{
		// Looked up again on each read, so after a scene load it returns that scene's referee.
		get { return GameObject.Find("ArbitroControl").GetComponent<ArbitroControl>(); }
	}

	protected static void Jugar(params string[] lineas)
	{
		foreach(string linea in lineas)
		{
			Anfitrion.Ejecutar(linea);
		}
	}

	/// <summary>
	/// Matches one exact drawing record, the kind and text followed by its rectangle, e.g. label
	/// "5" (20, 64, 40, 30).
	/// </summary>
	protected static bool Visto(string dibujo)
	{
		return Motor.dibujado.Contains(dibujo);
	}

	// The nick, the number of players, play.
	protected static void Entrar(int jugadores)
	{
		Jugar("type Ana", "click 200 400");
		if(jugadores == 2)
		{
			// The click at 260 320 switches the menu to two players.
			Jugar("click 260 320");
		}
		// The wait of one second lets the loading screen pass into level 2.
		Jugar("click 200 400", "wait 1");
	}

	// Each ball thrown by touch and knocking that many of the pins still standing; then the next ball is given.
	protected static void Tiradas(params int[] tiradas)
	{
		foreach(int derribados in tiradas)
		{
			// Takes the lowest-numbered pins still present, as many as are to fall: if pins 1 to 3
			// are already down, 2 gives "4 5".
			string[] pines = Enumerable.Range(1, 10).Where(pin => GameObject.Find("bolo" + pin)).Take(derribados).Select(pin => "" + pin).ToArray();
			// The drag up the screen throws the ball; the wait of 4.2 seconds covers scoring,
			// which lands about 3 seconds after the roll, and the new ball, which appears about
			// 1.1 seconds later.
			Jugar("touch began 200 50", "touch moved 200 60", "touch ended 200 400", "roll " + string.Join(" ", pines), "wait 4.2");
		}
	}

	protected static int[] Repetir(int bolos, int veces)
	{
		return Enumerable.Repeat(bolos, veces).ToArray();
	}
}

public class PartidaTests : Partida
{
	[Fact]
	public void ElNickSeGuardaYLlevaAlMenuPrincipal()
	{
		Jugar("click 200 400", "wait 0.1");
		Assert.True(Visto("texture fondoPrincipal (0, 0, 400, 640)"));
		Jugar("type Ana", "click 200 400", "wait 0.1");
		Assert.Equal("Ana", PlayerPrefs.GetString("NickJugador"));
		Assert.True(Visto("texture fondoEnEs (0, 0, 400, 640)"));
	}

	[Fact]
	public void ElMenuEscogeJugadoresBolaIdiomaTiendaYJuego()
	{
		Jugar("type Ana", "click 200 400", "click 260 320", "click 165 205", "click 367 515", "click 200 467");
		Assert.Equal(1, PlayerPrefs.GetInt("numeroJugadores"));
		Assert.Equal(1, PlayerPrefs.GetInt("numeroBola"));
		Assert.True(Visto("texture fondoEnEn (0, 0, 400, 640)"));
		Assert.Contains("open URL: https://play.google.com/store/apps/developer?id=SollaVan", salida.ToString());
		Jugar("click 200 400");
		Assert.True(Visto("texture fondoCargando (0, 0, 400, 640)"));
		Jugar("wait 1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(Visto("texture imagenMarcador (0, 0, 400, 180)"));
	}

	[Fact]
	public void ArrastrarYDeslizarColocaYLanzaLaBola()
	{
		Jugar("type Ana", "click 200 400", "click 165 205", "click 200 400", "wait 1");
		Jugar("touch began 100 50", "touch moved 100 60", "touch moved 120 60", "touch moved 160 60");
		GameObject bola = GameObject.Find("Bola");
		Assert.Equal(0.8f, bola.transform.position.x, 3);
		Assert.Equal(Vector3.zero, bola.GetComponent<Rigidbody>().fuerza);
		Jugar("touch ended 160 400");
		Assert.Equal(new Vector3(-40 * 55, 0, -200050), bola.GetComponent<Rigidbody>().fuerza);
		Assert.Equal("materialBola2", bola.GetComponent<Renderer>().material.name);
	}

	[Fact]
	public void UnaTiradaSeCuentaYDaOtraBola()
	{
		Entrar(1);
		GameObject bola = GameObject.Find("Bola");
		Jugar("roll 1 2 3");
		Assert.Contains("the ball has not been thrown", salida.ToString());
		Jugar("touch began 200 50", "touch moved 200 60", "touch ended 200 400", "roll 1 2 3", "wait 2.8");
		Assert.Equal(0, Arbitro.puntuacionBolos[0, 0, 0]);
		Jugar("wait 0.2");
		Assert.Equal(3, Arbitro.puntuacionBolos[0, 0, 0]);
		Assert.Same(bola, GameObject.Find("Bola"));
		Jugar("wait 1.1");
		Assert.False(bola);
		Assert.True(GameObject.Find("Bola"));
		Assert.Null(GameObject.Find("bolo1"));
		// Pins 4 and 5 fall, so the frame scores 3 + 2 = 5, and the pins are set up again.
		Tiradas(2);
		Assert.Equal(new Vector3(0, -6.2f, -125), GameObject.Find("bolo1").transform.position);
		Assert.True(Visto("label \"5\" (20, 64, 40, 30)"));
	}

	[Fact]
	public void UnJugadorJuegaHastaElFinal()
	{
		Entrar(1);
		// Frame scores 20, 19, 9, 25, 19, 9, 0, 20: the fourth frame's running total is 73. The
		// balls 10 and 3 so far put the running score at 137.
		Tiradas(10, 7, 3, 9, 0, 10, 10, 5, 4, 0, 0, 8, 2, 10, 3);
		Assert.True(Visto("label \"X\" (31, 35, 20, 20)"));
		Assert.True(Visto("label \"/\" (112, 35, 20, 20)"));
		Assert.True(Visto("label \"73\" (209, 64, 40, 30)"));
		Assert.True(Visto("label \"J1: 137\" (275, 115, 100, 100)"));
		Tiradas(4);
		Assert.True(Visto("label \"Jugador 1: 145\" (130, 250, 300, 40)"));
		Assert.True(Visto("texture texturaEstrella (100, 250, 25, 25)"));
		Assert.Contains("ChartBoost: showInterstitial", salida.ToString());
		Jugar("click 270 490", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(Arbitro.gameOver);
	}

	[Fact]
	public void DosJugadoresJueganHastaElFinal()
	{
		Entrar(2);
		for(int turno = 0; turno < 10; turno++)
		{
			Tiradas(1, 1);
			// Player 2 scores 4 per frame, so before his turn in round t the label shows 4t;
			// player 1 ends at 20 and player 2 at 40.
			Assert.True(Visto("label \"J2: " + (turno * 4) + "\" (275, 115, 100, 100)"));
			Tiradas(2, 2);
		}
		Assert.True(Visto("label \"Jugador 1: 20\" (130, 250, 300, 40)"));
		Assert.True(Visto("label \"Jugador 2: 40\" (130, 280, 300, 40)"));
		Assert.True(Visto("texture texturaEstrella (100, 280, 25, 25)"));
		Jugar("click 120 490", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
	}
}
